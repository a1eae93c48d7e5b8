using UnityEngine;

/// <summary>
/// Pushes a PathTracer's trace material back in the render queue by pushBackInQueueBy.
/// </summary>
public class AlterMaterialRenderQueue : MonoBehaviour {
	public int pushBackInQueueBy;
}

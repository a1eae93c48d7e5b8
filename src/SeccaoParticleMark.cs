/*
 * Tween mark carrying the renderer visibility flag read by SeccaoFioParticle.
 */
using UnityEngine;

[System.Serializable]
public class SeccaoParticleMark : TweenMark {
	public bool rendererActive;
}

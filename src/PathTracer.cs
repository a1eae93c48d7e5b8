using UnityEngine;
using System.Collections.Generic;

public class PathTracer : MonoBehaviour {

	public float traceSize = 6;
	public float traceWidthAtBase = 0.04f;
	public float traceWidthAtTail = 0.01f;
	/// <summary>
	/// Any value of zero or less turns off timed vanishing, not just -1.
	/// </summary>
	public float vanishTime = -1; // -1 means never to vanish, allow traces to limited at traceSize

	public Material traceMaterial;
	private AnnotationLineRenderer line;

	private float lastUpdateTime;
	private float vanishTimeCounter;
	private float minDist = 0.01f;

	public bool lookAtParentColor = false;
	public bool useGameObjectRenderer = false;
	public float maxContinuousDistance = 0;
	public AnimatorControl animationControl;

	// Use this for initialization
	void Start () {
		// The line lives on a child object so it moves with this transform and can be destroyed on
		// its own.
		GameObject go = new GameObject("PathTracer");
		go.transform.parent = transform;
		line = go.AddComponent<AnnotationLineRenderer>();
		line.Init(traceWidthAtTail, traceWidthAtBase, traceMaterial);
		line.SetPosition(0, transform.position);

		lastUpdateTime = Time.time;
		vanishTimeCounter = 0f;

		if(gameObject.GetComponent<AlterMaterialRenderQueue>() != null)
			line.material.renderQueue += gameObject.GetComponent<AlterMaterialRenderQueue>().pushBackInQueueBy;

	}

	// Update is called once per frame
	void Update () {
		if(lookAtParentColor){
			line.material.color = renderer.material.color;
		}

		// The jump limit scales with animation speed, so faster playback allows longer steps
		// between frames.
		float d  = maxContinuousDistance;
		if(animationControl != null ){
			d *= animationControl.GetAnimationVelocity();
		}

		List<Vector3> positions = line.GetPositions();
		if(Vector3.Distance(positions[positions.Count - 1] , transform.position) > minDist ){
			// A step of d or more is a teleport: the trail restarts at the new position instead of
			// drawing a long segment.
			if(maxContinuousDistance == 0 || Vector3.Distance(positions[positions.Count - 1] , transform.position) < d)
				line.SetPosition(positions.Count, transform.position);

			if(Vector3.Distance(positions[positions.Count - 1] , transform.position) > d){
				line.RemoveAllPointsBefore(positions.Count - 1);
				line.SetPosition(0, transform.position);

				return;
			}
		}


		// Clear Content if not updated for a while
		if(Time.time - lastUpdateTime > 0.5f){
			line.RemoveAllPointsBefore(positions.Count - 1);
			lastUpdateTime = Time.time;
			return;
		}else{
			if(useGameObjectRenderer && !gameObject.renderer.enabled){
				line.RemoveAllPointsBefore(positions.Count - 1);
				return;
			}
				
		}

		if(vanishTime>0f && positions.Count > 1){
			if(vanishTimeCounter > vanishTime){
				vanishTimeCounter = 0;
				line.RemoveAllPointsBefore(1);
						
			}
			vanishTimeCounter += Time.deltaTime;
		}



		// remove parts that exceed length
		int removeTo = -1;
		float d1 = 0;
		// Walks back from the newest point adding segment lengths; once the sum passes traceSize,
		// older points are cut. With traceSize 6 and 1-unit segments, about seven points stay.
		for(int i = positions.Count - 1; i > 0; i--){
			if(d1 > traceSize ){
				removeTo = i;
				break;
			}
			d1 += Vector3.Distance(positions[i] ,  positions[i - 1]);
		}

		if(removeTo != -1){
			line.RemoveAllPointsBefore(removeTo);
		}

		lastUpdateTime = Time.time;
	}
	
	public void Clear(){
		if(line){
			List<Vector3> positions = line.GetPositions();
			line.RemoveAllPointsBefore(positions.Count);
			// Start below pushes the trace material back in the queue again; this undoes its last push.
			if(gameObject.GetComponent<AlterMaterialRenderQueue>() != null)
				traceMaterial.renderQueue -= gameObject.GetComponent<AlterMaterialRenderQueue>().pushBackInQueueBy;
			Object.Destroy(line.gameObject);
		}
		
		// Start builds a fresh line on a new child, so Clear leaves a new one-point trail at the
		// current position.
		Start();
	}
	
	public void SetTraceMaterial(Material mat){
		line.SetMaterial(mat);
	}
}

/*
 * Draws the wind side of the vector lesson and places this wind object according to
 * manager.boatState. Start swaps controller for a new child carrying lr, as BoatBehaviour does.
 * Each frame the object is first turned so that its yaw cancels the parent's local yaw and adds
 * angle. Idle then draws an arrow from this object's forward. Sum draws the resultant of boat plus
 * wind and sizes and turns resultantArrow to match. Sub draws wind minus boat, and Projection
 * hides the line.
 */
using UnityEngine;

public class Wind : MonoBehaviour {

	VetorialUniqueManager manager;
	
	public Material arrowMaterial;
	public Material arrowAuxMaterial;
	public Material mainMaterial;
	public Material auxMaterial;
	public GameObject controller;
	public BoatController boatController;
	public WindController windController;
	public float angle = 180;
	public GameObject resultantArrow;
	public LineRenderer lr;
	/// <summary>
	/// This is -0.51 rather than BoatBehaviour's -0.5, so this line sits 0.01 further along -Z.
	/// </summary>
	Vector3 offset = new Vector3(0, 0, -0.51f);
	
	float ringRadius = 0.08f;
	
	// Use this for initialization
	void Start () {
		manager = GameObject.Find("UniqueLessonManager").GetComponent<VetorialUniqueManager>();
		GameObject auxVector = new GameObject("AuxVector");
		auxVector.transform.position = controller.gameObject.transform.position;
		auxVector.transform.parent = controller.gameObject.transform;
		auxVector.layer = controller.layer;
		controller = auxVector;
		
		lr = controller.AddComponent<LineRenderer>();
		lr.material = arrowMaterial;
		lr.SetVertexCount(2);
		lr.SetPosition(0, controller.gameObject.transform.position + offset);
		lr.SetPosition(1, controller.gameObject.transform.position + new Vector3(ringRadius, 0, 0) + offset);
		lr.SetWidth(0.02f, 0.02f);
		resultantArrow.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		// Example: a parent local yaw of 30 and angle 180 give a local yaw of 150, so the two
		// together add to 180.
		this.transform.localEulerAngles = new Vector3(0, -this.transform.parent.localEulerAngles.y + angle, 90);
	
		float angle_2 = (-this.transform.localEulerAngles.y);
		float cosine = Mathf.Cos(angle_2*Mathf.Deg2Rad);
		float sine = Mathf.Sin(angle_2*Mathf.Deg2Rad);
		
		if(manager.boatState == VetorialUniqueManager.BoatVectorState.Idle) {
			lr.SetVertexCount(2);
			float sign = 1;
			float angle;
			
			// This follows the same construction as the boat's Idle arrow, driven by this object's
			// forward: sign is 1 when the cross with +X is negative and -1 otherwise.
			if(Vector3.Cross(this.transform.forward, new Vector3(1, 0, 0)).y < 0) {
				sign = 1;				
			} else {
				sign = -1;
			}
			
			angle = Mathf.Deg2Rad * sign *(Vector3.Angle(this.transform.forward, new Vector3(1, 0, 0)) + 180);
			
			cosine = Mathf.Cos(angle);
			lr.SetPosition(0, controller.gameObject.transform.position + offset);
			lr.SetPosition(1, controller.gameObject.transform.position + 
			                new Vector3(-Mathf.Clamp(cosine, -1, 1)*ringRadius*2,
			            				Mathf.Clamp(Mathf.Sin(angle), -1, 1)*ringRadius*2,
			            				0) + offset);
		} else if(manager.boatState == VetorialUniqueManager.BoatVectorState.Sum){
			lr.SetVertexCount(2);
			
			cosine = Mathf.Cos((-boatController.angle + 90)*Mathf.Deg2Rad);
			sine = Mathf.Sin((-boatController.angle + 90)*Mathf.Deg2Rad);
			
			// boatPos and windPos rebuild BoatBehaviour's Sum chain from this object's own
			// controller, so the line runs from the controller to the tip of boat plus wind.
			Vector3 boatPos = controller.gameObject.transform.position + 
				new Vector3(cosine*ringRadius, 
			            		sine*ringRadius,
			            		0)
					+ offset;
			
			cosine = Mathf.Cos((-windController.angle + 90)*Mathf.Deg2Rad);
			sine = Mathf.Sin((-windController.angle + 90)*Mathf.Deg2Rad);
			
			Vector3 windPos = boatPos + new Vector3(cosine*ringRadius, 
			                  					    sine*ringRadius,
			                  		                0);
			
			lr.SetPosition(0, controller.gameObject.transform.position + offset);
			lr.SetPosition(1, windPos);
			
			// The object is re-placed at the parent every frame before the 3-unit move along local
			// up, so the moves do not accumulate.
			this.transform.position = this.transform.parent.position;
			this.transform.Translate(Vector3.up*3);
			
			Vector3 resultant = windPos - (controller.gameObject.transform.position + offset);
			
			// This is the signed angle from +Y, positive when the resultant leans toward +X.
			// Example: a resultant of (0.1, 0.1, 0) gives +45.
			float arrowAngle = Vector3.Angle(new Vector3(0, 1, 0), resultant)*(Vector3.Cross(new Vector3(0, 1, 0), resultant).z < 0 ? 1 : -1);
			// Length grows with the resultant's length: at sqrMagnitude 0.02559459 the Y scale is
			// 0.06, and at twice that length it is 0.12.
			resultantArrow.transform.localScale = new Vector3(0.03f, 0.06f*(resultant.magnitude/Mathf.Sqrt(0.02559459f)), 0.03f);
			
			resultantArrow.transform.eulerAngles = new Vector3(0, arrowAngle, 90);
		} else if(manager.boatState == VetorialUniqueManager.BoatVectorState.Sub) {
			lr.SetVertexCount(2);
			
			cosine = Mathf.Cos((-boatController.angle + 90)*Mathf.Deg2Rad);
			sine = Mathf.Sin((-boatController.angle + 90)*Mathf.Deg2Rad);

			// The boat arrow is subtracted as in BoatBehaviour's Sub, so the line ends at wind
			// minus boat.
			Vector3 boatPos = controller.gameObject.transform.position - 
				new Vector3(cosine*ringRadius, 
			            		sine*ringRadius,
			            		0)
					+ offset;
			
			cosine = Mathf.Cos((-windController.angle + 90)*Mathf.Deg2Rad);
			sine = Mathf.Sin((-windController.angle + 90)*Mathf.Deg2Rad);
			
			Vector3 windPos = boatPos + new Vector3(cosine*ringRadius, 
			                  		                sine*ringRadius,
			                  		                0);
			
			lr.SetPosition(0, controller.gameObject.transform.position + offset);
			lr.SetPosition(1, windPos);
			
			this.transform.position = this.transform.parent.position;
			
			// After being re-placed at the parent, the object moves 20 units along its local left
			// each frame.
			this.transform.Translate(Vector3.left*20);
		} else if(manager.boatState == VetorialUniqueManager.BoatVectorState.Projection) {
			lr.SetVertexCount(0);
			// Unlike Sum and Sub, this 2-unit lift is applied in world space.
			this.transform.position = this.transform.parent.position + new Vector3(0, 2, 0);
		}
	}
	
	void SetMainMaterial(bool yes) {
		
		if(yes) {
			this.renderer.material = mainMaterial;
		} else {
			this.renderer.material = auxMaterial;
		}
	}
}

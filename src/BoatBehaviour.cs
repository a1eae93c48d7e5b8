/*
 * Each frame this reads manager.boatState, rebuilds one or two LineRenderer arrows from the boat
 * and wind controller angles, and steps the everything root by a velocity turned through
 * RotatedVector. Start must run before Update: it replaces controller with a new child object that
 * carries lr, and it creates secondAux, a sibling of that child, for lr2. In Sum and Sub, lr2
 * starts where lr ends, so the second arrow is chained tip-to-tail to the first; Idle and
 * Projection hide it. The root is snapped back to idealPos whenever it drifts too far.
 */
using UnityEngine;

/// <summary>
/// Boat half of the vector lesson. Each frame it draws the boat arrow (plus a second arrow chained
/// to it in Sum and Sub), or no arrow in Projection, and moves the "everything" root according to
/// manager.boatState.
/// </summary>
public class BoatBehaviour : MonoBehaviour {

	public UILabel velocityLabel;
	public Transform vento;

	public LineRenderer lr;
	public LineRenderer lr2;
	public Material arrowMaterial;
	public Material auxMaterial;

	/// <summary>
	/// Added to every arrow point, so the lines sit 0.5 units off the controller's position along
	/// Z.
	/// </summary>
	Vector3 offset = new Vector3(0, 0, -0.5f);
	
	/// <summary>
	/// Arrow length in world units: the Sum and Sub arrows are one ringRadius long, and the Idle
	/// arrow is two (0.16).
	/// </summary>
	float ringRadius = 0.08f;

	public GameObject controller;
	public BoatController boatController;
	public WindController windController;
	VetorialUniqueManager manager;

	public GameObject idealPos;

	public GameObject everything;
	// Use this for initialization
	void Start () {
		manager = GameObject.Find("UniqueLessonManager").GetComponent<VetorialUniqueManager>();
		GameObject auxVector = new GameObject("AuxVector");
		auxVector.transform.position = controller.gameObject.transform.position;
		auxVector.transform.parent = controller.gameObject.transform;
		auxVector.layer = controller.layer;
		// From here on controller is the new child, so every later position read in Start and
		// Update uses it rather than the inspector object.
		controller = auxVector;

		lr = controller.AddComponent<LineRenderer>();
		lr.material = arrowMaterial;
		lr.SetVertexCount(2);
		lr.SetPosition(0, controller.gameObject.transform.position + offset);
		// Initial arrow points one ringRadius along +X; Update rewrites both points every frame.
		lr.SetPosition(1, controller.gameObject.transform.position + new Vector3(ringRadius, 0, 0) + offset);
		lr.SetWidth(0.02f, 0.02f);

		secondAux = new GameObject("AuxVector");
		secondAux.transform.position = controller.gameObject.transform.position;
		secondAux.transform.parent = controller.gameObject.transform.parent;
		secondAux.layer = controller.layer;

		lr2 = secondAux.AddComponent<LineRenderer>();
		lr2.material = arrowMaterial;
		lr2.SetVertexCount(2);
		lr2.SetPosition(0, controller.gameObject.transform.position + offset);
		lr2.SetPosition(1, controller.gameObject.transform.position + new Vector3(ringRadius, 0, 0) + offset);
		lr2.SetWidth(0.02f, 0.02f);
		// Stays hidden until a Sum or Sub frame turns it on.
		secondAux.SetActive(false);
	}

	/// <summary>
	/// The first angle is the signed angle between the root's forward and this boat's right. The
	/// signed angle of relativeVector from +X is then added, and a vector of the same length is
	/// rebuilt in XZ with sin on X and cos on Z. Example: with a first angle of 0, (-0.1,0,0) is
	/// 180° from +X with a zero cross, so sign is -1 and 180 is added, giving (0.1·sin180, 0,
	/// 0.1·cos180) = (0, 0, -0.1).
	/// </summary>
	Vector3 RotatedVector(Vector3 relativeVector) {
		float firstVectorAngle = Vector3.Angle(everything.transform.forward, this.transform.right);
		
		float sign = -1;
		if(Vector3.Cross(everything.transform.forward, this.transform.right).y < 0) {
			sign = 1;
		}
		
		firstVectorAngle *= -sign;

		
		sign = -1;
		Vector3 relativeWindVector = new Vector3(1, 0, 0);
		
		if(Vector3.Cross(relativeWindVector, relativeVector).y < 0) {
			sign = 1;
		}
		
		firstVectorAngle += -sign * Vector3.Angle(relativeWindVector, relativeVector);
		
		float vectorMagnitude = relativeVector.magnitude;
		return new Vector3(vectorMagnitude*Mathf.Sin(firstVectorAngle*Mathf.Deg2Rad),
		                   0,
		                   vectorMagnitude*Mathf.Cos(firstVectorAngle*Mathf.Deg2Rad));
	}

	GameObject secondAux;
	
	// Update is called once per frame
	void Update () {
		float cosine = Mathf.Cos(Vector3.Angle(this.transform.forward, vento.forward)*Mathf.Deg2Rad);

		// 9000 is a squared distance, so the reset happens once the root is more than about 94.9
		// units from idealPos.
		if((everything.transform.position - idealPos.transform.position).sqrMagnitude > 9000) {
			everything.transform.position = idealPos.transform.position;
		}

		if(manager.boatState == VetorialUniqueManager.BoatVectorState.Idle) {
			lr.SetVertexCount(2);
			secondAux.SetActive(false);
			float sign = -1;
			float angle;

			// The arrow uses the angle from +X to forward plus 180°, signed by which side of +X
			// forward lies, and is two ringRadius long with -cos on X and sin on Y. Example:
			// forward = +X gives a zero cross, so sign is -1 and the angle is -180°; cos is -1 and
			// sin is about 0, so the end is +0.16 on X.
			if(Vector3.Cross(this.transform.forward, Vector3.right).y < 0) {
				sign = 1;				
			} 
			
			angle = Mathf.Deg2Rad * sign *(Vector3.Angle(this.transform.forward, Vector3.right) + 180);

			cosine = Mathf.Cos(angle);
			lr.SetPosition(0, controller.gameObject.transform.position + offset);
			lr.SetPosition(1, controller.gameObject.transform.position + 
			                new Vector3(-Mathf.Clamp(cosine, -1, 1)*ringRadius*2,
			            		Mathf.Clamp(Mathf.Sin(angle), -1, 1)*ringRadius*2,
			            		0) + offset);
			// In Idle the root drifts by a fixed 0.1 step regardless of the controller angles.
			everything.transform.Translate(RotatedVector(new Vector3(-0.1f, 0, 0)));
		} else if(manager.boatState == VetorialUniqueManager.BoatVectorState.Sum){
			lr.SetVertexCount(2);
			secondAux.SetActive(true);

			// boatController.angle runs clockwise from screen up, so -angle+90 converts it to a
			// counterclockwise angle from +X. Example: 90 (pointing right) gives 0°, so cos is 1
			// and sin is 0.
			cosine = Mathf.Cos((-boatController.angle + 90)*Mathf.Deg2Rad);
			float sine = Mathf.Sin((-boatController.angle + 90)*Mathf.Deg2Rad);
			lr.SetPosition(0, controller.gameObject.transform.position + offset);
			Vector3 thisPos = controller.gameObject.transform.position + 
				new Vector3(cosine*ringRadius, 
			            sine*ringRadius,
			            0)
					+ offset;
			lr.SetPosition(1, thisPos);

			// The wind arrow starts at the boat arrow's tip, so the pair draws boat plus wind.
			lr2.SetPosition(0, thisPos);

			cosine = Mathf.Cos((-windController.angle + 90)*Mathf.Deg2Rad);
			sine = Mathf.Sin((-windController.angle + 90)*Mathf.Deg2Rad);

			lr2.SetPosition(1, thisPos + 
			               new Vector3(cosine*ringRadius, 
			 		               sine*ringRadius,
			 		               0));
			
			float sign = -1;
			// sign turns the unsigned boat-to-wind angle into a signed one, depending on which
			// side of the wind the boat faces.
			if(Vector3.Cross(this.transform.forward, vento.forward).y < 0) {
				sign = 1;
			}

			// boatVelocity is a unit vector at the signed boat-wind angle. Adding the unit wind
			// (1,0,0) and scaling by 0.1 gives the step. Example: aligned boat and wind give an
			// angle of 0, a sum of (2,0,0) and a step of (0.2,0,0).
			Vector3 boatVelocity = new Vector3(Mathf.Cos(Vector3.Angle(this.transform.forward, vento.forward)*Mathf.Deg2Rad*sign), 0, Mathf.Sin(Vector3.Angle(this.transform.forward, vento.forward)*Mathf.Deg2Rad*sign));
			cosine = (new Vector3(1, 0, 0) + boatVelocity).x;
			sine = (new Vector3(1, 0, 0) + boatVelocity).z;

			Vector3 resultingSumVelocity = new Vector3(cosine*0.1f, 0, sine*0.1f);
			everything.transform.Translate(RotatedVector(new Vector3(-resultingSumVelocity.x, 0, -resultingSumVelocity.z)));
			// The label shows the length times 10. For example, a (0.2,0,0) step gives
			// 0.2·10 = "2.00 m/s".
			velocityLabel.text = "V = " + string.Format("{0:F2}", resultingSumVelocity.magnitude*10) + " m/s";
		} else if(manager.boatState == VetorialUniqueManager.BoatVectorState.Sub) {
			lr.SetVertexCount(2);
			secondAux.SetActive(true);

			cosine = Mathf.Cos((-boatController.angle + 90)*Mathf.Deg2Rad);
			float sine = Mathf.Sin((-boatController.angle + 90)*Mathf.Deg2Rad);
			lr.SetPosition(0, controller.gameObject.transform.position + offset);
			// The boat arrow is subtracted, so it points the opposite way, and the chained wind
			// arrow ends at wind minus boat.
			Vector3 thisPos = controller.gameObject.transform.position - 
				new Vector3(cosine*ringRadius, 
			            sine*ringRadius,
			            0)
					+ offset;
			lr.SetPosition(1, thisPos);
			
			lr2.SetPosition(0, thisPos);
			
			cosine = Mathf.Cos((-windController.angle + 90)*Mathf.Deg2Rad);
			sine = Mathf.Sin((-windController.angle + 90)*Mathf.Deg2Rad);
			
			lr2.SetPosition(1, thisPos + 
			                new Vector3(cosine*ringRadius, 
			            		        sine*ringRadius,
			            		        0));
			
			float sign = -1;
			if(Vector3.Cross(this.transform.forward, vento.forward).y < 0) {
				sign = 1;
			}
			
			Vector3 boatVelocity = new Vector3(Mathf.Cos(Vector3.Angle(this.transform.forward, vento.forward)*Mathf.Deg2Rad*sign), 0, Mathf.Sin(Vector3.Angle(this.transform.forward, vento.forward)*Mathf.Deg2Rad*sign));
			// This uses wind minus boat: aligned boat and wind give a zero step, so the root stays
			// put. No label is written in Sub, so the label keeps its last text.
			cosine = (new Vector3(1, 0, 0) - boatVelocity).x;
			sine = (new Vector3(1, 0, 0) - boatVelocity).z;
			
			Vector3 resultingSumVelocity = new Vector3(cosine*0.1f, 0, sine*0.1f);
			everything.transform.Translate(RotatedVector(new Vector3(-resultingSumVelocity.x, 0, -resultingSumVelocity.z)));
		} else if(manager.boatState == VetorialUniqueManager.BoatVectorState.Projection) {
			secondAux.SetActive(false);
			// Zero vertices hides the boat arrow, and the root does not move in Projection.
			lr.SetVertexCount(0);
		}
	}
}

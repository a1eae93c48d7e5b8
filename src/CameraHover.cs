/*
 * Orbits the camera around a shared target object, which is found by name or created. Both are
 * moved by user drag or zoom, or by programmatic tweens. LateUpdate runs each frame in this order:
 * record the pose, honour the mode manager's lock and ignore flags, follow an animated guide or
 * advance a tween, skip input over the GUI, then rotate or pan from InputManager's drag. A
 * positive tweenTime marks a running tween and -1 marks none; rotation, pan and zoom are refused
 * while a tween runs. Optional per-object angle limits and a bounding box constrain where the
 * camera may go.
 */
using UnityEngine;

public class CameraHover : MonoBehaviour {
	
	private GameObject target;
	private bool initialized;
	
	// sensitivities
	private float xSpeed = 0.16f;
	private float ySpeed = 0.16f;
	private float dragSensitivity = 0.007f;
	private float rotSensitivity = 1.0f;
	private float zoomSensitivity = 0.5f;
	private float sensitivityFactor = 1.0f;
	
	// parameters
	public float minDist = 1.0f;
	public float maxDist = 6.0f;
	private const float defaultDistance = 3.0f;
	public float distance = defaultDistance;
	
	private float totalTweenTime = 0.5f;
	private float tweenTime = -1;
	private const float doubleTapMaxDeltaTime = 0.2f;
	
	private ModeManager modeManager;
	private InputManager inputManager;
	
	public bool lockXRotation = false;
	
	// references to follow animation
	private bool isFollowingAnimation = false;
	private GameObject animatedPos;
	private GameObject animatedTarget;
	
	private bool UIWasTouched = false;
	
	// bool flipped camera
	private bool flipped = false;
	
	private Vector3 lastPos = Vector3.zero;
	
	private Vector3 idealTargetPosition;
	public Vector3 idealCameraPosition;
	
	//Limit bounds
	private float minX = 0.0f;
	private float minY = 0.0f;
	private float maxX = 360.0f;
	private float maxY = 360.0f;
	private Transform pivot;
	private Vector2 referenceAngle;
	public BoxCollider limitBounds;
	
	//Global Limit bounds
	private float globalMaxY = 70.0f;
	private float globalMinY = -70.0f;
	
	private Vector3 lastCameraPos;
	private Quaternion lastCameraRot;
	private Vector3 lastTargetPos;
	private Quaternion lastTargetRot;
	
	private bool isInside = true;

	void Awake(){
		if(!initialized){
			Initialize();
		}
	}
	
	void Initialize(){
		initialized = true;
		modeManager = GameObject.Find("ModeManager").GetComponent<ModeManager>();
		inputManager = GameObject.Find("InputManager").GetComponent<InputManager>();
		
		target = GameObject.Find("CameraTarget");
		if(target == null){
			target = new GameObject("CameraTarget");
			target.transform.position = Vector3.zero;
			target.transform.rotation = Quaternion.identity;
		}
		
		// Places the camera distance units along the target's forward axis, looking back at it.
		transform.position = target.transform.position + target.transform.forward * distance;
		transform.LookAt(target.transform);
	}
	
	void LateUpdate() {
		if(!initialized){
			Initialize();
		}
		
		if(limitBounds != null){
			isInside = limitBounds.bounds.Contains(transform.position);
		}
		
		// Saved before any movement this frame, so LimitCameraToBounds can undo all of this
		// frame's motion.
		lastCameraPos = transform.position;
		lastCameraRot = transform.rotation;
		lastTargetPos = target.transform.position;
		lastTargetRot = target.transform.rotation;
		
		if(modeManager.IsCameraLocked()){
			return;
		}
		
		if(isFollowingAnimation) {
			// Following overrides tweens, so the tween is cancelled and the guide objects alone
			// position the camera.
			UpdatePositionToAnimatedObject();
			
			// stop tween when we start to follow another object
			tweenTime = -1;
		}
		
		if(tweenTime > 0) {
			UpdateTweenPositions();
			return;
		}
		
		if(modeManager.IgnoreCameraMoveInput()){
			return;
		}
		
		Camera copyCam = null;
		if(GameObject.Find("Camera") != null){
			copyCam = GameObject.Find("Camera").GetComponent<Camera>();
		}
		if(copyCam != null){
			UIWasTouched = CheckIfOverGUI.IsOverGUI(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));
			if(UIWasTouched){
				if(Input.touchCount == 0 || !Input.GetMouseButton(0)){ //Mouse must be up, or it´ll never lose focus
					UIWasTouched = false;
				}
				return;
			}
		}
		
		// flipped camera tweens back upright once input is released
		if(flipped){
			if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer && !Input.GetMouseButton(0)) {
		    	tweenTime = totalTweenTime;
			}
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
				if (Input.touchCount == 0) {
		    		tweenTime = totalTweenTime;
				}
			}
		}
	
		// Any drag ends following, so the rotate or pan below then starts from where the guide
		// left the camera.
		if(inputManager.GetDrag().magnitude > 0 && isFollowingAnimation) {
			
			// stop following animation if the user drag the camera
			FollowAnimatedObject(null, null);
		}			
		
		// if not dragging, then rotation
		if(!inputManager.IsDragging()) {
			RotateCamera(inputManager.GetDrag().x * xSpeed, - inputManager.GetDrag().y * ySpeed);
			
		}
		// if dragging, then drag
		else {
			DragCamera(- inputManager.GetDrag().x * xSpeed, - inputManager.GetDrag().y * ySpeed);
		}
		
		LimitCameraToBounds();
	}
	
	public void RotateCamera(float x, float y) {
		if(modeManager.IsCameraLocked() || isFollowingAnimation || tweenTime > 0) return;
		x *= rotSensitivity * sensitivityFactor;
		y *= rotSensitivity * sensitivityFactor;
		
	    // Rotate about Y axis
		if(!lockXRotation && CheckXRotationViable(x)){
		    transform.RotateAround(target.transform.position, transform.up, x);
		}

		// if global limit is not locked
		if(globalMinY < globalMaxY){
			
			// Y-axis angle limit
			Vector3 temp = transform.forward; 
			temp.y = 0; 
			
			// limiting forward rotation
			if(transform.forward.y <= 0) { 
				// Pitch is the angle between forward and its horizontal projection. Looking 60
				// degrees down, a y of 15 gives 75, which is over globalMaxY of 70, so the step is
				// dropped.
				if(Vector3.Angle(transform.forward, temp) + y < globalMaxY && CheckYRotationViable(y)) {
				    transform.RotateAround(target.transform.position, transform.right, y);
				}
			}
			// limiting backward rotation
			else if(transform.forward.y > 0 && Vector3.Angle(transform.forward, temp) - y < - globalMinY && CheckYRotationViable(y)) {
				transform.RotateAround(target.transform.position, transform.right, y);
			}
		}
		
		// While up stays within 90 degrees of world up, world up is kept. Otherwise the camera
		// keeps its own up and is marked flipped, to be righted by a later tween.
		if(!flipped && Vector3.Angle(new Vector3(0,1,0), transform.up) < 90) {
	    	transform.LookAt(target.transform, new Vector3(0,1,0));
	    }
		else{
			transform.LookAt(target.transform, transform.up);
			flipped = true;
		}
	
		LimitCameraToBounds();
	}
	
	public void DragCamera(float x, float y) {
		if(modeManager.IsCameraLocked() || isFollowingAnimation || tweenTime > 0) return;
		x *= dragSensitivity * sensitivityFactor;
		y *= dragSensitivity * sensitivityFactor;
		
		// The camera moves in its own plane and the target is shifted by the same world offset, so
		// the viewing direction and distance are unchanged.
		Vector3 movement = transform.position;
		transform.Translate(x, y, 0, Space.Self);
		movement = transform.position - movement;
		// move target the same amount
		target.transform.Translate(movement, Space.World);
	
		LimitCameraToBounds();
	}
	
	void UpdateDistance(float newDistance) {
		
		if(!initialized){
			Initialize();
		}
		
		if(isFollowingAnimation || tweenTime > 0 || modeManager.IsCameraLocked()) return;
		
		// Clamps to the current range: with minDist 1 and maxDist 6, a request of 7 gives 6. The
		// camera is then placed that far back from the target along its forward direction.
		if(newDistance > maxDist) {
			distance = maxDist;
		}
		else if(newDistance < minDist) {
			distance = minDist;
		}
		else {
			distance = newDistance;
		}
		transform.position = target.transform.position + (-transform.forward) * distance;
	}
	
	public void UpdateDistanceDelta(float delta) {
		// With zoomSensitivity 0.5 and a factor of 1, a delta of -0.4 brings the camera 0.2
		// closer.
		UpdateDistance(distance + (delta * sensitivityFactor * zoomSensitivity));
	}
	
	public void LookAt(Transform t){
		if(modeManager.IsCameraLocked()){
			return;
		}
		if(t == null){
			return;
		}
		// The target is not moved here; it glides to idealTargetPosition during the tween, and
		// the camera end point is computed from that new position.
		idealTargetPosition = t.position;
		target.transform.rotation = t.rotation;
		tweenTime = totalTweenTime;
		
		// Uses the target's newly set rotation, so the camera ends distance units along the
		// focused transform's forward axis.
		idealCameraPosition = idealTargetPosition + target.transform.forward*distance;
		
		transform.LookAt(target.transform);
	}
	
	public void LookAtSelectableObject(SelectableObject selectable){
		if(modeManager.IsCameraLocked()){
			return;
		}
		if(selectable == null){
			LookAt(null);
			return;
		}
		idealTargetPosition = selectable.GetCenter().position;
		target.transform.rotation = selectable.GetCenter().rotation;
		tweenTime = totalTweenTime;
		
		// Unlike LookAt, the end point uses the object's own ideal observation distance. The
		// object's distance range and angle limits also replace the current ones.
		idealCameraPosition = selectable.GetCenter().position + selectable.GetCenter().forward * selectable.idealObservationDistance;
		
		minDist = selectable.minObservationDistance;
		maxDist = selectable.maxObservationDistance;
		
		transform.LookAt(target.transform);
		LimitCameraAngles(selectable.minAngleX, selectable.maxAngleX, selectable.minAngleY, selectable.maxAngleY, selectable.GetCenter());
	}
	
	public void SnapToSelectableObject(SelectableObject selectable){
		// Same placement as LookAtSelectableObject, but applied at once with no tween.
		target.transform.position = selectable.GetCenter().position;
		target.transform.rotation = selectable.GetCenter().rotation;
		
		transform.position = selectable.GetCenter().position + selectable.GetCenter().forward * selectable.idealObservationDistance;
		
		minDist = selectable.minObservationDistance;
		maxDist = selectable.maxObservationDistance;
		
		transform.LookAt(target.transform);
		LimitCameraAngles(selectable.minAngleX, selectable.maxAngleX, selectable.minAngleY, selectable.maxAngleY, selectable.GetCenter());
	}

	public void LimitCameraAngles(float minX, float maxX, float minY, float maxY, Transform focus){
		this.minX = minX;
		this.minY = minY;
		this.maxX = maxX;
		this.maxY = maxY;
		this.pivot = focus;
	}
	
	private bool CheckXRotationViable(float x){
		if (pivot == null){
			return true;
		}
		// Limits apply only when minX lies in -180..0 and maxX in 0..180, and the pair is not the
		// 0..360 default. Any other pair allows free yaw.
		if ((minX.Equals(0) && maxX.Equals(360)) || minX > 0 || minX < -180 || maxX < 0 || maxX > 180){
			return true;
		}
		Vector3 projected = EraserForAnnotation.ProjectQintoAB(pivot.position, pivot.position + pivot.up, transform.position);
		Vector3 v2 = transform.position + (pivot.position - projected);
		// The camera offset is flattened against the pivot's up line and measured from
		// pivot.forward, then made negative on the pivot's right side. A step is refused only when
		// it would move further past maxX or minX.
		float angle = Vector3.Angle(pivot.forward, v2 - pivot.position);
		if(Vector3.Angle(pivot.right, v2 - pivot.position) < 90){
			angle = -angle;
		}
		
		if (angle - x > maxX && x < 0){
			return false;
		}
		if (angle - x < minX && x > 0){
			return false;
		}
		return true;
	}
	
	private bool CheckYRotationViable(float y){
		if (pivot == null){
			return true;
		}
		if (minY > 0 || minY < -180 || maxY < 0 || maxY > 180){
			return true;
		}
		Vector3 projected = EraserForAnnotation.ProjectQintoAB(pivot.position, pivot.position + pivot.up, transform.position);
		Vector3 v2 = transform.position + (pivot.position - projected);
		// This is the camera's elevation relative to the pivot, negative when below it. An
		// elevation of 20 with maxY 30 allows a y of up to 10.
		float angle = Vector3.Angle(v2 - pivot.position, transform.position - pivot.position);
		if (projected.y < pivot.position.y){
			angle = -angle;
		}
		if (angle + y > maxY || angle + y < minY){
			return false;
		}
		return true;
	}
 	
	// makes the camera to follow an animation
	public void FollowAnimatedObject(GameObject position, GameObject target) {
		if(modeManager != null && modeManager.IsCameraLocked()){
			return;
		}
		
		// if position and target are valid
		if(position != null && target != null) {
			isFollowingAnimation = true;
			this.animatedPos = position;
			this.animatedTarget = target;
		} 
		// else, it is trying to unfollow the animated object
		else {
			isFollowingAnimation = false;
			animatedPos = null;
			animatedTarget = null;
		}
	}
	
	// moves the camera to a specific spot on the model (to look at one face for example)
	public void MoveCameraToSpot(GameObject obj) {
		if(obj != null) {
			idealTargetPosition = obj.transform.position + obj.transform.forward*distance;
			idealCameraPosition = obj.transform.position;
			tweenTime = totalTweenTime;
		}
	}
	
	private void UpdatePositionToAnimatedObject() {
		// if the position or target objects aren't active anymore or not defined, 
		// stop following	
		if(animatedPos == null || animatedTarget == null || !animatedPos.activeInHierarchy) {
			isFollowingAnimation = false;
		}
		else {
			target.transform.position = animatedTarget.transform.position;
			transform.position = animatedPos.transform.position;
			transform.LookAt(target.transform);
			// Keeping distance in step lets zoom continue from the followed position after
			// following ends.
			distance = Vector3.Distance(target.transform.position, transform.position);
		}
	}
	
	private void UpdateTweenPositions() {
		tweenTime -= Time.deltaTime;
		
		if(tweenTime <= 0) {
			if(flipped){
				transform.LookAt(target.transform, new Vector3(0,1,0));
				flipped = false;
				tweenTime = -1;
			}else{
				//end tween
				transform.position = target.transform.position + (-transform.forward) * distance;
				target.transform.position = idealTargetPosition;
				transform.position = idealCameraPosition;
				transform.LookAt(target.transform, new Vector3(0,1,0));
				tweenTime = -1;
			}
		}
		// still in tween mode
		else {
			if(flipped){
				// Blends the up vector toward world up by the elapsed fraction; 0.25 s into a 0.5
				// s tween it is half way.
				Vector3 upVector = Vector3.Lerp(transform.up, new Vector3(0,1,0), (totalTweenTime - tweenTime)/totalTweenTime);
				transform.LookAt(target.transform, upVector);
			}
			else{
				distance = (transform.position - target.transform.position).magnitude;
				// Each frame closes a growing fraction of the remaining gap: 0.1 s into a 0.5 s
				// tween, the step is 20 percent. The end branch then snaps to the exact ideal
				// positions.
				target.transform.position += (idealTargetPosition - target.transform.position) * ((totalTweenTime - tweenTime)/totalTweenTime);
				transform.position += (idealCameraPosition - transform.position) * ((totalTweenTime - tweenTime)/totalTweenTime);
				transform.LookAt(target.transform);			
			}
		}
	}
	
	// getters and setters for property functions
	public float GetTweenTime() { 
		if(!initialized){
			Initialize();
		}

		return tweenTime; 
	}
	public void SetRotationSensitivity(float sensitivity) { rotSensitivity = sensitivity; }
	public float GetRotationSensitivity() { return rotSensitivity; }
	public void SetDragSensitivity(float sensitivity) { dragSensitivity = sensitivity; }
	public float GetDragSensitivity() { return dragSensitivity; }
	public void SetZoomSensitivity(float sensitivity) { zoomSensitivity = sensitivity; }
	
	public void SetSensitivityFactor(float factor) { sensitivityFactor = factor; }
	
	public void SetTweenTime(float time) { totalTweenTime = time; }
	public GameObject GetTarget() { 
		if(!initialized){
			Initialize();
		}
		return target; 
	}
	
	private void LimitCameraToBounds() {
	    if (limitBounds != null){
			// Restores only when the camera was inside the box at the start of the frame, so a
			// camera already outside can still move back in.
			if (!limitBounds.bounds.Contains(transform.position) && isInside){
				transform.position = lastCameraPos;
			    transform.rotation = lastCameraRot;
				target.transform.position = lastTargetPos;
				target.transform.rotation = lastTargetRot;
			}
		}
	}
}

/*
 * Drives the animation bar UI for one AnimatorControl at a time. Initialize finds the bar's
 * buttons, images and slider by child name and sizes the slider from the screen. ShowAnimationMenu
 * binds an animator and shows the bar. Update then keeps the play/pause look and the slider
 * position in step with the animator each frame. Button handlers forward play, pause, rewind,
 * forward, seek and speed requests to the bound animator, and the play button's GameObject name
 * doubles as its state flag.
 */
using UnityEngine;

public class AnimationManager : MonoBehaviour {

	public GameObject animMenu;
	
	// buttons and images of the menu
	GameObject playBtn;
	UIWidget playImg;		
	SliderAnimationButton sliderThumb;
	UILabel title;
	
	GameObject velocityBar;
	UIWidget clockImg;
	UISprite clockBtn;
	
	public GameObject slider;
	
	private AnimatorControl animator;
	
	private bool initialized = false;
	
	void start(){
		if(!initialized){
			Initialize();
		}
	}
	
	/// <summary>
	/// Runs once, guarded by initialized. Every lookup is by exact child name, so a missing child
	/// leaves its field null. The bar is hidden at the end and stays invisible until
	/// ShowAnimationMenu.
	/// </summary>
	void Initialize(){
		initialized = true;
		animMenu = GameObject.Find("AnimationBar");
		
		// getting references to objects
		foreach(Transform child in animMenu.GetComponentsInChildren(typeof(Transform))){
			// play button
			if(child.gameObject.name == "PlayBtn"){ 
				playBtn = child.gameObject; 
			}
			// play img
			else if(child.gameObject.name == "PlayImg"){ 
				playImg = child.gameObject.GetComponent<UIWidget>(); 
			}
			else if(child.gameObject.name == "ClockBtn"){ 
				clockBtn = child.gameObject.GetComponent<UISprite>(); 
			}
			 // clock img
			else if(child.gameObject.name == "ClockImg"){ 
				clockImg = child.gameObject.GetComponent<UIWidget>(); 
			}
			
			// velocity bar
			else if(child.gameObject.name == "AnimationSpeedBar"){ 
				velocityBar = child.gameObject; 
			}
		}
	
		// configuring slider
		slider = GameObject.Find("AnimationSlider");
		slider.GetComponent<UISlider>().eventReceiver = gameObject;

		GameObject thumb = null;
		foreach(Transform child in slider.GetComponentsInChildren(typeof(Transform))){
			// bg is the slider
			if(child.gameObject.name == "Background") {
				// correcting background position
				slider.transform.localPosition += child.localPosition;
				
				Vector2 relativeSize = child.gameObject.GetComponent<UIStretch>().relativeSize;
				// settign slider size based on initial bg size
				slider.GetComponent<UISlider>().fullSize = new Vector2(relativeSize.x * Screen.width, relativeSize.y * Screen.height);
				slider.GetComponent<UISlider>().sliderValue = 0;
					
				// update collider size
				slider.GetComponent<BoxCollider>().size = new Vector3(relativeSize.x * Screen.width, 1.0f, 1.0f);
				slider.GetComponent<BoxCollider>().center = new Vector3(relativeSize.x * Screen.width * 0.5f, 0.0f, 0.0f);
			}
			if(child.gameObject.name == "AnimSliderThumb"){
				thumb = child.gameObject;
				sliderThumb = thumb.GetComponent<SliderAnimationButton>();
			}
		}
		if(thumb != null){
			thumb.transform.localPosition = Vector3.zero;
		}
		
		// animator is still null at this point, so only the 1x speed button's sprite changes.
		SetAnimationVelocity(1.0f);
		
		animMenu.SetActive(false);
	}
	
	void Update() {
		if(IsShowingAnimationBar() && animator != null) {
			// Comparing against the button's name avoids redoing the sprite and colour swap every
			// frame; only a change in the animator's playing state triggers SetPlaying or
			// SetPaused.
			if(animator.IsPlaying() && playBtn.name != "PauseBtn") {
				SetPlaying();
			}
			else if(!animator.IsPlaying() && playBtn.name != "PlayBtn") {
				SetPaused();
			}
			
			// correct background position while animating
			foreach(Transform child in slider.GetComponentsInChildren(typeof(Transform))){
				// bg is the slider
				if(child.gameObject.name == "Background") {
					slider.transform.localPosition += child.localPosition;
				}
			}
			((UISlider)slider.GetComponent("UISlider")).sliderValue = animator.GetCurrentAnimationTime()/animator.GetTotalAnimationTime();
		}
	}
	
	public void ShowAnimationMenu(AnimatorControl animated){
		if(!initialized){
			Initialize();
		}
		// The play button is reset to its paused look here, and Update switches it to playing on
		// the next frame if this animator is already running.
		animator = animated;
		animMenu.SetActive(true);
		velocityBar.SetActive(false);
		
		// force pause
		playBtn.GetComponent<UISprite>().spriteName = "ButtonBarLeftUp";
		playBtn.name = "PlayBtn";
		playImg.color = new Color(48.0f/255.0f, 103.0f/255.0f, 159.0f/255.0f); 		
	}
	
	// stop animation, resetting to t=0
	public void StopAndHideAnimationMenu(){
		if(animator != null) {
			animator.Stop();
		}
		
		// Closing through ToggleVelocityMenu also restores the clock button's sprite and colour.
		if(velocityBar.activeInHierarchy){
			ToggleVelocityMenu();
		}
		animMenu.SetActive(false);
		
		// reset animation speed
		SetAnimationVelocity(1.0f);
	}
	
	// hide animation menu and let the animation continue
	public void HideAnimationMenu(){
		animMenu.SetActive(false);
		
		// reset animation speed
		SetAnimationVelocity(1.0f);
	}
	
	public void PlayBtn() {
		animator.Play();
	}
	
	public void PauseBtn() {
		animator.Pause();
	}
	
	public void RewindBtn() {
		animator.RewindAnimation();
	}
	
	public void ForwardBtn() {
		animator.ForwardAnimation();
	}
	
	public void CameraBtn() {
		// if there's position and target cameras, then follow the movements
		if(animator.GetComponent<SelectableObject>().cameraGuideForAnimation != null){
			Camera.mainCamera.GetComponent<CameraHover>().FollowAnimatedObject(animator.GetComponent<SelectableObject>().cameraGuideForAnimation, 
				animator.GetComponent<SelectableObject>().cameraTargetForAnimation);
		}
		// else, just set a "still" target and position for camera
		else{
			Camera.mainCamera.GetComponent<CameraHover>().LookAtSelectableObject(animator.GetComponent<SelectableObject>());
		}
	}
		
	// toggle the velocity submenu
	public void ToggleVelocityMenu(){
		if(velocityBar.activeInHierarchy){
			velocityBar.SetActive(false);
			clockBtn.spriteName = "ButtonBarMiddleUp";
			clockImg.color = new Color(48.0f/255.0f, 103.0f/255.0f, 159.0f/255.0f); 
		}
		else{
			velocityBar.SetActive(true);
			clockBtn.spriteName = "ButtonBarMiddleDown";
			clockImg.color = Color.white;
		}	
	}
	
	public void SetAnimationVelocity(float velocity){
		if(!initialized){
			Initialize();
		}
		string name = string.Empty;
		// Only the exact speeds 1, 2, 4, 0.5, 0.25 and 0.125 map to a button name. Any other value
		// leaves name empty, so every speed button ends up released while the animator still
		// receives the value.
		if(velocity.Equals(1.0f)){
			name = "SpeedBtn1";	
		}
		else if(velocity.Equals(2.0f)){
			name = "SpeedBtn2";	
		}
		else if(velocity.Equals(4.0f)){
			name = "SpeedBtn4";	
		}
		else if(velocity.Equals(0.5f)){
			name = "SpeedBtn12";	
		}
		else if(velocity.Equals(0.25f)){
			name = "SpeedBtn14";	
		}
		else if(velocity.Equals(0.125f)){
			name = "SpeedBtn18";	
		}
		// The true argument includes inactive children, since the velocity bar may be hidden.
		// Every speed button is first set from Down to Up, then the one named by the speed is set
		// back to Down.
		foreach(UISprite btn in velocityBar.GetComponentsInChildren(typeof(UISprite), true)){
			if(btn.gameObject.name.Contains("SpeedBtn")){
				btn.spriteName = btn.spriteName.Replace("Down", "Up");
			}
			if(btn.gameObject.name == name){
				btn.spriteName = btn.spriteName.Replace("Up", "Down");
			}
		}
		if(animator != null) {
			animator.SetAnimationVelocity(velocity);
		}
	}
		
	// Animation controller methods
	private void SetPaused() {
		playBtn.GetComponent<UISprite>().spriteName = "ButtonBarLeftUp";
		playBtn.name = "PlayBtn";
		playImg.color = new Color(48.0f/255.0f, 103.0f/255.0f, 159.0f/255.0f); 		
	}
	
	private void SetPlaying() {
		playBtn.GetComponent<UISprite>().spriteName = "ButtonBarLeftDown";
		playBtn.name = "PauseBtn";
		playImg.color = Color.white;
	}
	
	// ngui component interaction
	public void SliderValueChange() {
		// if animating then jump to specific spot in the animation
		if(animator == null) {
			return;
		}
		
		// Only a drag with the thumb held seeks, so slider values written by Update do not feed
		// back into the animator.
		if(sliderThumb.IsPressed()) {
			animator.PlayAnimationAtNormalizedTime(((UISlider)slider.GetComponent("UISlider")).sliderValue);
		}
	}
	
	public bool IsShowingAnimationBar() {
		if(!initialized){
			Initialize();
		}
		
		return animMenu.activeInHierarchy;
	}
	
	public bool IsShowingVelocityBar() {
		return velocityBar.activeInHierarchy;
	}
	
	public AnimatorControl GetAnimator() { return animator; }
}

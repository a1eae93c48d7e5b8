/*
 * Turns a click on an animation control into the matching call on AnimationManager, chosen by the
 * button's GameObject name. The speed buttons carry their multiplier in the name: SpeedBtn18 sets
 * 0.125, SpeedBtn12 sets 0.5 and SpeedBtn4 sets 4. A name not listed does nothing.
 */
using UnityEngine;

public class ButtonCallAnimationManager : MonoBehaviour 
{
	private AnimationManager manager;
	
	void Start()
	{
		// Looked up by name in Start, so an object called "AnimationManager" must exist when this
		// button starts.
		manager = (AnimationManager)GameObject.Find("AnimationManager").GetComponent("AnimationManager");
	}
	
	void OnClick()
	{
		if(gameObject.name == "PlayBtn")
		{
			manager.PlayBtn();
		}
		else if(gameObject.name == "PauseBtn")
		{
			manager.PauseBtn();
		}
		else if(gameObject.name == "RewindBtn")
		{
			manager.RewindBtn();
		}
		else if(gameObject.name == "ForwardBtn")
		{
			manager.ForwardBtn();
		}
		else if(gameObject.name == "CameraBtn")
		{
			manager.CameraBtn();
		}
		else if(gameObject.name == "ClockBtn")
		{
			manager.ToggleVelocityMenu();
		}
		else if(gameObject.name == "SpeedBtn18")
		{
			manager.SetAnimationVelocity(0.125f);
		}
		else if(gameObject.name == "SpeedBtn14")
		{
			manager.SetAnimationVelocity(0.25f);
		}
		else if(gameObject.name == "SpeedBtn12")
		{
			manager.SetAnimationVelocity(0.5f);
		}
		else if(gameObject.name == "SpeedBtn1")
		{
			manager.SetAnimationVelocity(1f);
		}
		else if(gameObject.name == "SpeedBtn2")
		{
			manager.SetAnimationVelocity(2f);
		}
		else if(gameObject.name == "SpeedBtn4")
		{
			manager.SetAnimationVelocity(4f);
		}
	}
}

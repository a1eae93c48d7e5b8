/*
 * Calls TopicManager to move forward or back one topic when NextTopicBtn or PrevTopicBtn is
 * clicked.
 */
using UnityEngine;

public class ButtonCallTopicManager : MonoBehaviour 
{
	private TopicManager manager;
	
	void Start()
	{
		manager = (TopicManager)GameObject.Find("TopicManager").GetComponent("TopicManager");
	}
	
	void OnClick()
	{
		if(gameObject.name == "NextTopicBtn")
		{
			manager.AdvanceTopic();
		}
		else if(gameObject.name == "PrevTopicBtn")
		{
			manager.RetrocessTopic();
		}
	}
}

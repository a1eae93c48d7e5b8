/*
 * Clicking this object tells the TopicManager found at Start to select the lesson index last given
 * through SetLessonIndex.
 */
using UnityEngine;

public class ContextMenuDivisor : MonoBehaviour {

	private TopicManager manager;

    private int lessonIndex;

	void Start () {
	    manager = (TopicManager)GameObject.Find("TopicManager").GetComponent("TopicManager");
	}

    public void SetLessonIndex(int index) {
        lessonIndex = index;
    }

    private void OnClick() {
        manager.SelectLesson(lessonIndex);
    }
}

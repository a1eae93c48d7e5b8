/*
 * Holds a lesson index and a part index set through SetIndexes, and on click asks TopicManager to
 * select that part.
 */
using UnityEngine;

public class ContextMenuButton : MonoBehaviour
{
	private TopicManager manager;
	/// <summary>
	/// Both indexes stay 0 until SetIndexes is called, so an earlier click selects lesson 0, part
	/// 0.
	/// </summary>
	private int lessonIndex;
	private int partIndex;

	void Start ()
	{
		manager = (TopicManager)GameObject.Find ("TopicManager").GetComponent ("TopicManager");
	}

	public void SetIndexes (int lesson, int part)
	{
		lessonIndex = lesson;
		partIndex = part;
	}

	void OnClick ()
	{
		manager.SelectPart (lessonIndex, partIndex);
	}

}

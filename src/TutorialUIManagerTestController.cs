/*
 * Exercises TutorialUIManager by hand: left clicks alternate between bottom text with a hand
 * pointing at handTarget and top text with the hand hidden, and a right click hides both.
 */
using UnityEngine;

public class TutorialUIManagerTestController : MonoBehaviour {

	public Transform container;


	public GameObject handTarget;

	/// <summary>
	/// True when the next left click should show the bottom text and the hand.
	/// </summary>
	bool wasTop = true;

	void Start () 
	{

	}
	
	void Update () 
	{
		if(Input.GetMouseButtonDown(0))
		{
			if(wasTop)
			{
				TutorialUIManager.ShowText("tapea! tapea!", TutorialUIManager.position.bot, container);
				TutorialUIManager.ShowHand(TutorialUIManager.handType.regular, TutorialUIManager.handOrientation.south, handTarget, 0);
				wasTop = false;
			}else
			{
				TutorialUIManager.ShowText("dummmy", TutorialUIManager.position.top, container);
				TutorialUIManager.HideHand();
				wasTop = true;
			}
		}

		if(Input.GetMouseButtonDown(1))
		{
			TutorialUIManager.HideText();
			TutorialUIManager.HideHand();
		}
	
	}
}

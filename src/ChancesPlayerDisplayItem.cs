/*
 * Floating feedback item: it places its render container at the bottom anchor and moves it
 * straight to the top anchor over 0.75 seconds. When the move completes, it destroys its whole
 * game object.
 */
using UnityEngine;

public class ChancesPlayerDisplayItem : PlayerDisplayItem
{
	public GameObject MissPrefab;
	public GameObject renderContainer;
	
	public Transform top;
	public Transform bottom;
	public Transform right;
	public Transform left;
	
	private Vector3[] path = new Vector3[2];
	
	void Start()
	{
		path[0] = bottom.position;
		path[1] = top.position;
		renderContainer.transform.position = bottom.position;
		
		System.Action onCompleted = delegate () { this.End(); };
		
        iTween.MoveTo(renderContainer, iTween.Hash(
			"path", path,
			"time", 0.75f,
			"easetype", iTween.EaseType.linear,
			"oncomplete", onCompleted
		));
	}
	
	private void End()
	{
		Destroy(gameObject);
	}
	
}

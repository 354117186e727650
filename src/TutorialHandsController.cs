/*
 * Keeps a tutorial hand over a target in the game world by projecting the target from the Director
 * camera into the UI camera every frame.
 */
using UnityEngine;
using System.Collections;

public class TutorialHandsController : MonoBehaviour {

	public GameObject target;
	public int offset;

	void Start () {
	
	}
	
	void Update () {
	}

	public void StartUpdatePosition()
	{
		StartCoroutine(UpdatePosition());
	}

	
	/// <summary>
	/// Waits one frame, then on each frame maps the target, raised by offset on y, through viewport
	/// space and places the hand at the UI camera's depth with a fixed small scale. It stops as
	/// soon as either manager or its camera is missing.
	/// </summary>
	private IEnumerator UpdatePosition()
	{
		yield return 0;
		while(this.transform != null)
		{
			Vector3 aux = new Vector3(target.transform.position.x, target.transform.position.y + offset, target.transform.position.z);
			if(DisposableSingleton<UIManager>.instance == null || DisposableSingleton<UIManager>.instance.mainCamera == null || DisposableSingleton<Director>.instance == null || DisposableSingleton<Director>.instance.mainCamera == null)
			{
				yield break;
			}
			Vector3 pos = DisposableSingleton<UIManager>.instance.mainCamera.ViewportToWorldPoint(DisposableSingleton<Director>.instance.mainCamera.WorldToViewportPoint(aux));
			pos.Set(pos.x, pos.y, DisposableSingleton<UIManager>.instance.mainCamera.transform.position.z);
			this.gameObject.transform.position = pos;
			this.gameObject.transform.localScale = new Vector3(0.003f, 0.003f,0.003f );
			yield return 0;
		}
	}

}

/*
 * Floating coin-count label that rises to the top anchor's height and returns to its start over
 * 0.75 seconds, then destroys itself.
 */
using UnityEngine;

public class CoinAmountPlayerDisplayItem : PlayerDisplayItem
{
	public UILabel label;
	
	public Transform top;
	public Transform bottom;
	public Transform right;
	public Transform left;
	
	private Vector3[] path = new Vector3[3];
	
	void Start()
	{
		path[0] = transform.position;
		path[2] = transform.position;
		
		// The first and last points are both the start, so the midpoint is the start. This point
		// keeps the start's x and z and takes the top anchor's y.
		path[1] = Vector3.Scale(path[0]+(path[2]-path[0])/2, Vector3.one - Vector3.up) + Vector3.up*top.position.y;
		
		System.Action onCompleted = delegate () { this.End(); };
		
        iTween.MoveTo(gameObject, iTween.Hash(
			"path", path,
			"time", 0.75f,
			"easetype", iTween.EaseType.linear,
			"oncomplete", onCompleted
		));
	}
	
	public void setAmount(int coins)
	{
		Color damageColor = new Color(1.0f, 0.72f, 0.0f);
		label.text = coins.ToString();
		label.color = damageColor;
	}
	
	private void End()
	{
		Destroy(gameObject);
	}
	
	void OnDrawGizmos()
	{
		iTween.DrawPath(path, Color.red);
		
		Gizmos.color = Color.cyan;
		Gizmos.DrawWireSphere(path[0], 0.1f);
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(path[1], 0.1f);
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(path[2], 0.1f);
	}
}

/*
 * Exposes the first UILabel on this object or its children, cached in Awake.
 */
using UnityEngine;

[AddComponentMenu("NGUI/UI/Button Label")]
public class UIButtonLabel : MonoBehaviour
{
	private UILabel _label;

	void Awake(){
		_label = gameObject.GetComponentInChildren<UILabel> ();
	}

	public UILabel label
	{
		get
		{
			return _label;
		}
	}
}

// Stand-in for NGUI (Tasharen) UICamera: no raycasts; Notify delivers an event (OnClick, OnPress...)
// to a GameObject by SendMessage, as NGUI does for the object under a touch.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		// A disabled button is not hit by a touch.
		UIButton button = go.GetComponent<UIButton>();
		if (button != null && !button.isEnabled) return;
		go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}

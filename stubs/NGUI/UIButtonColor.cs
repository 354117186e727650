// Stand-in for NGUI (Tasharen) UIButtonColor: the button's colour target, kept for UIButton.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;
}

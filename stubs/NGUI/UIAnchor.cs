// Stand-in for NGUI (Tasharen) UIAnchor: keeps its camera; there is no screen to anchor to.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public Camera uiCamera;
}

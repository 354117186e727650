// Stand-in for NGUI (Tasharen) UIRoot: keeps the height limits of the UI.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int minimumHeight = 320;
	public int maximumHeight = 1536;
}

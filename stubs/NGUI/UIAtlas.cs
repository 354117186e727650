// Stand-in for NGUI (Tasharen) UIAtlas: keeps the sprite material.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public Material spriteMaterial { get; set; }
}

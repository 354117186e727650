using UnityEngine;

/// <summary>
/// One stat's row of point sprites on the hero profile: white sprites are points still free,
/// light-blue ones are points placed, including the one being previewed.
/// </summary>
public class ArrayScriptHeroProfile : MonoBehaviour
{
	public UISprite[] SpriteList;
	public Color lightBlue = new Color(0.5f, 0.8f, 1f);

	public void addLightBlueBar()
	{
		foreach (UISprite sprite in SpriteList)
		{
			if (sprite.color == Color.white)
			{
				sprite.color = lightBlue;
				return;
			}
		}
	}

	public int white()
	{
		return Count(Color.white);
	}

	public int lightBlueBars()
	{
		return Count(lightBlue);
	}

	public int totalLvl()
	{
		return SpriteList.Length - white();
	}

	private int Count(Color color)
	{
		int n = 0;
		foreach (UISprite sprite in SpriteList)
		{
			if (sprite.color == color)
			{
				n++;
			}
		}
		return n;
	}
}

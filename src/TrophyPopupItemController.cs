/*
 * Fills one trophy row in a popup. IsChecked toggles the check sprite, IsEmpty hides the trophy
 * and check, and setting Achievement fills the description, background and trophy sprite. IsEmpty
 * should be set before Achievement, because the Achievement setter reads it to decide whether to
 * blank the text.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrophyPopupItemController : MonoBehaviour
{
	private bool _isEmpty;
	private bool _isChecked;
	private Achievement _achievement;

	public UILabel description;
	public UISprite background;
	public UISprite check;
	public UISprite trophy;

	static Dictionary<string, int> acp;

	void Start () {

	}

	public bool IsChecked {
		get {
			return _isChecked;
		}
		set {
			_isChecked = value;
			check.gameObject.SetActive(_isChecked);
		}
	}

	public bool IsEmpty {
		get {
			return _isEmpty;
		}
		set {
			_isEmpty = value;
			trophy.gameObject.SetActive(!_isEmpty);
			check.gameObject.SetActive(!_isEmpty);
		}
	}

	public Achievement Achievement {
		get {
			return _achievement;
		}
		set {
			_achievement = value;
			if(IsEmpty) {
				description.text = string.Empty;
				background.spriteName = this.getBackgroundName();
			} else {
				description.text = _achievement.Description;
				background.spriteName = this.getBackgroundName();
				Log.Debug("<color=white>++++++++_" + _achievement.TrophyAsset + "_</color>");
				trophy.spriteName = _achievement.TrophyAsset;
			}
		}
	}

	/// <summary>
	/// Maps the trophy asset to a background sprite; a null achievement or any other asset falls
	/// back to the copper background.
	/// </summary>
	private string getBackgroundName()
	{
		if(_achievement != null){
		switch (_achievement.TrophyAsset) {
			case "trophy_bronze":
				return "PopupBackCopper";
		
			case "trophy_gold":
				return "PopupBackGold";
			
			case "trophy_silver":
				return "PopupBackSilver";
			}
		}
		return "PopupBackCopper";
	}
}

/*
 * One selectable stat slot on the training screen. Setting heroStatUpgradeId fills up to three
 * level pips, setting statName loads the Stat definition and its icon, and StatVal sets the shown
 * value. A click turns on this slot's own highlight and raises onSelect so the owner can clear the
 * other slots.
 */
using UnityEngine;

public class StatLevelController : MonoBehaviour {

	public UISprite level1Sprite;
	public UISprite level2Sprite;
	public UISprite level3Sprite;
	public UISprite statSprite;
	public UISprite selectedSprite;
	public UILabel statValue;
	private string _heroStatUpgradeId;
	public HeroStatUpgrade heroStatUpgrade;
	private string _statName;
	public Stat stat;

	/// <summary>
	/// The owner sets this after subscribing to onSelect, so repeated setup does not add its
	/// handler twice.
	/// </summary>
	public bool suscribed;

	public delegate void SelectHandler(StatLevelController controller);
	public event SelectHandler onSelect;

	private string _StatVal;

	public string statName {
		set { 
			_statName = value;
			stat = DataModel.current.Stats[_statName];
			statSprite.spriteName = stat.SpriteName;
		}
	}
	public string StatVal {
		get {
			return _StatVal;
		}
		set {
			_StatVal = value;
			statValue.text = _StatVal;
		}
	}
	/// <summary>
	/// A null or unknown id returns early and leaves the previous heroStatUpgrade and pips in
	/// place; this setter only ever sets pips to full and never clears them.
	/// </summary>
	public string heroStatUpgradeId {
		set { 
			_heroStatUpgradeId = value;
			if (_heroStatUpgradeId == null) {
				Log.Warning ("heroStatUpgradeId is null");
				return;
			}
			if (!DataModel.current.HeroesStatsUpgrades.ContainsKey(_heroStatUpgradeId)) {
				return;
			}
			heroStatUpgrade = DataModel.current.HeroesStatsUpgrades[_heroStatUpgradeId];
			if(heroStatUpgrade.UpgradeNum >= 1){
				level1Sprite.spriteName = "TP_Slot_Full";
			}
			if(heroStatUpgrade.UpgradeNum >= 2){
				level2Sprite.spriteName = "TP_Slot_Full";
			}
			if(heroStatUpgrade.UpgradeNum >= 3){
				level3Sprite.spriteName = "TP_Slot_Full";
			}
		}
	}

	public void onClickSelected(){
		selectStat = true;
		if(onSelect != null){
			onSelect(this);
		}
	}
	public bool selectStat {
		set{selectedSprite.enabled = value;}
		get{return selectedSprite.enabled;}
	}
}

/*
 * Drives a test scene for one character rig: UI buttons call into the scene's
 * CharacterAssetController to play attack, special, critical, incapacitated, death and revive
 * animations and to switch level skins. Start must run before any button is used, since it finds
 * the controller and resolves the skill particle prefab once. Only the special button reads that
 * prefab name, and the upgrade and downgrade buttons share actualStage.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

public class AssetControllerTestScene : MonoBehaviour {
	/// <summary>
	/// Current skin level; Start sets it to 1 and each upgrade or downgrade click moves it by one.
	/// </summary>
	int actualStage;
	public CharacterAssetController characterAssetController;
	public UILabel lvlLabel;

	// SpoecialAttacktParticles
	public GameObject specialParticles;
	public GameObject specialParticlesContainer;

	/// <summary>
	/// Stays empty when no hero, enemy or skill entry matches, which makes OnSpecialButton skip the
	/// particle.
	/// </summary>
	private string skillAsset = string.Empty;

	void Start () {
		// Replaces any controller assigned in the Inspector with the first one found in the scene.
		characterAssetController = FindObjectOfType<CharacterAssetController>();
		characterAssetController.debug = true;
		actualStage = 1;

		//get Skill Asset
		string goName = "Entities/Heroes/" + characterAssetController.gameObject.name + "/" + characterAssetController.gameObject.name;
		
		string skilId = string.Empty;
		
		//search the skillId
		//heroe
		foreach( KeyValuePair<string, Hero> hero in DataModel.current.Heroes) {
			if( hero.Value.AssetName.Equals(goName)) {
				skilId = hero.Value.SkillId;
				break;
			}
		}
		// Enemies are searched only when no hero entry matched, so a hero match wins.
		if(string.IsNullOrEmpty(skilId)){
			//enemy
			foreach( KeyValuePair<string, Enemy> hero in DataModel.current.Enemies) {
				if( hero.Value.AssetName.Equals(goName)) {
					skilId = hero.Value.SkillId;
					break;
				}
			}
		}
		
		if(!string.IsNullOrEmpty(skilId)) {
			if( DataModel.current.Skills.ContainsKey(skilId) ) {
				skillAsset = DataModel.current.Skills[skilId].Asset.SelfPrefab;
			} else {
				skillAsset = string.Empty;
			}
		}
		
	}
	
	public void OnAttackButtonHigh(){
		attack (CharacterAssetController.AnimationId.attack_upper_1);
	}
	
	public void OnAttackButtonMid(){
		attack (CharacterAssetController.AnimationId.attack_middle_1);
	}
	
	public void OnAttackButtonLow(){
		attack (CharacterAssetController.AnimationId.attack_lower_1);
	}
	
	public void attack(CharacterAssetController.AnimationId animId){
		characterAssetController.PlayAttackAnimation(animId, false, false, () => {}, 1f);
	}
	
	public void OnSpecialButton(){
		CharacterAssetController.AnimationId animId = CharacterAssetController.AnimationId.special_ability;
		
		// Unlike a normal attack, this passes true as the second flag and 1.66, and the particle
		// call below uses the same 1.66.
		characterAssetController.PlayAttackAnimation(animId, true, false, () => {}, 1.66f);
		
		if(!string.IsNullOrEmpty(skillAsset)) {
			characterAssetController.PlayParticle(skillAsset, 1.66f, characterAssetController.particlesContainer.transform, false, false);
		}
	
	}
	public void OnCritButton(){
		CharacterAssetController.AnimationId animId = CharacterAssetController.AnimationId.attack_middle_1;
		
		// Plays the same animation as the mid attack; only the third flag is true.
		characterAssetController.PlayAttackAnimation(animId, false, true, () => {}, 1f);
	
	}

	public void onIncapacitateButton(){
		characterAssetController.playIncapacitatedAnimation(CharacterAssetController.AnimationId.incapacitated);
	}

	public void onDeathButton(){
		characterAssetController.playDeathAnimation(CharacterAssetController.AnimationId.death);
	}

	public void onReviveButton(){
		characterAssetController.PlayAnimation();
	}

	/// <summary>
	/// From level 2 this shows "Actual lvl:3" and sets skin "lv3"; nothing here bounds actualStage,
	/// so downgrading from 1 asks for "lv0".
	/// </summary>
	public void onUpgradeButton(){
		actualStage ++;
		lvlLabel.text="Actual lvl:" + actualStage.ToString();
		characterAssetController.SetSkin("lv" + actualStage);
		characterAssetController.playUpgradeAnimation();
	}

	public void onDowngradeButton(){
		actualStage --;
		lvlLabel.text="Actual lvl:" + actualStage.ToString();
		characterAssetController.SetSkin ("lv" + actualStage);
		characterAssetController.playUpgradeAnimation();
	}

}

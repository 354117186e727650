using UnityEngine;

/// <summary>
/// Takes care of buying towers.
/// </summary>
public class Arsenal : DisposableSingleton<Arsenal> {

	/// <summary>
	/// Buys the tower and charges the wallet.
	/// </summary>
	/// <returns><c>FALSE</c> if it wasn't possible to buy the given tower.</returns>
	/// <param name="tower">The tower to buy.</param>
	public bool BuyTower(TowerEntity tower){
		// The tile is checked before withdrawing, so no coins are taken for a tile that can't be
		// used. A failed withdrawal returns before any state changes.
		if (tower.tile == null || !tower.tile.isFree || !tower.tile.isBuildable) return false;
		if (DisposableSingleton<Wallet>.instance.Withdraw (tower.towerEntityDefinition.price) == false) return false;

		// After payment, the preview tower becomes a game entity: it is registered, reparented,
		// its offsets are reset and its range indicator is removed.
		tower.characterAssetController.PlayAnimation(CharacterAssetController.AnimationId.idle);
		DisposableSingleton<EntityFactory>.instance.OnEntityAddedToGame( tower );
		tower.transform.parent = DisposableSingleton<Level>.instance.characterContainer;
		tower.GetComponent<EntityPrefabBehaviour>().container.transform.GetChild(0).transform.localPosition = Vector3.zero;
		tower.rangeDetector.transform.localPosition = Vector3.zero;
		tower.rangeDetector.DestroyRangeIndicator();
		
		// The tile is occupied before the tower is positioned on it, with the definition's grid
		// offset.
		tower.tile.Occupy(tower);
		tower.position2D = VectorUtils.GetPosition2D(tower.tile.worldPosition) + tower.towerEntityDefinition.gridOffset;
		
		// Towers with a time-based skill start with a reset cooldown.
		if (tower.characterDefinition.skillDataModel != null && tower.characterDefinition.skillDataModel.Trigger != null && tower.characterDefinition.skillDataModel.Trigger.Type.ToString().Equals("TIMEBASED")) {
			tower.resetSkillCooldown();
		}


		DisposableSingleton<TowerButtonsUI>.instance.UpdatePrices ();
		
		// During the tutorial, the button cooldown applies only after the buy-tower step. Once the
		// tutorial is done, it always applies.
		if (Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone 
		    && TutorialState.CurrentStep > TutorialState.Step.TUT_STEP_BUY_TOWER) {
			// cooldown the button of the bought tower
			foreach (BuyTowerButtonBehaviour towerButton in DisposableSingleton<TowerButtonsUI>.instance.buttons) {
				if (towerButton.tdef.templateId == tower.towerEntityDefinition.templateId){
					towerButton.onCoolDown(tower.characterCooldown);
					break;
				}
			}
		} else if (Singleton<UserProfileManager>.instance.userProfile.tutorialState == UserProfile.TutorialState.tutorialDone) {
				foreach (BuyTowerButtonBehaviour towerButton in DisposableSingleton<TowerButtonsUI>.instance.buttons) {
					if (towerButton.tdef.templateId == tower.towerEntityDefinition.templateId){
						towerButton.onCoolDown(tower.characterCooldown);
						break;
					}
				}
			}
		
		// Records the definition id as a used card.
		DisposableSingleton<MinigameManager>.instance.usedCards.Add(tower.entityDefinition.id);

		Reporting.HeroAction(Reporting.heroAction.buyTower.ToString(), tower.towerEntityDefinition.templateId, tower.tile.point.x, tower.tile.point.z);
		
		return true;
	}
	
	/// <summary>
	/// Instantiates a tower for the preview. Just for previewing. Not really in buyable state.
	/// </summary>
	/// <returns>The preview tower.</returns>
	/// <param name="def">The definition of the tower to preview.</param>
	public TowerEntity CreatePreviewTower(TowerEntityDefinition def){
		// Returns null when there are not enough coins, so callers must check. The tower spawns
		// far off-screen until it is placed.
		if (DisposableSingleton<Wallet>.instance.HasEnoughCoins(def.price) == false) return null;
		TowerEntity tower = Singleton<EntityPool>.instance.GetEntityForPreview(def, DisposableSingleton<Level>.instance.previewContainer, new Vector2(-9999999,-9999999)) as TowerEntity;
		tower.characterAssetController.PlayAnimation(CharacterAssetController.AnimationId.drag);
		return tower;
	}
}

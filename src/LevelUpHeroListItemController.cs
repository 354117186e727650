/*
 * Shows one hero's level and XP bar on the level-up screen, then animates the bar to where that
 * hero's share of the pooled battle XP takes it. Configure reads the hero's pre-battle XP and
 * level, turns the progression thresholds for the hero's rarity into a start and end fill, and
 * starts the fillBar coroutine. fillBar then steps the bar each frame, raising the level label
 * each time the bar fills.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// One instance sits on each row of the level-up list and is configured once per row.
/// </summary>
public class LevelUpHeroListItemController : MonoBehaviour {

	public UILabel level;
	public UISprite progressBar;
	string levelName = "Level ";
	int maxLevel = 20;


	public void Awake() {
	}
   
	public void Configure(TowerEntityDefinition tower){	
       
		//Render character configuration
		RenderCharacterController.RenderCharacterConfig config = RenderCharacterController.GetDefaultConfig();
		config.showAffinityIcon = true;
		GetComponent<RenderCharacterController> ().Configure ((CharacterEntityDefinition)tower, config);
		 
		// Index 0 of the pre-battle entry holds XP and index 1 holds the level.
		int xp = DisposableSingleton<Level>.instance.preBattleXps [tower.id][0];
		int level = DisposableSingleton<Level>.instance.preBattleXps [tower.id][1];		

		this.level.text = levelName + level;

		progressBar.gameObject.SetActive (true);

		// A hero at the level cap gets a full bar and no animation.
		if (level == maxLevel) progressBar.fillAmount = 1;
		else {

			string rarityId = DataModel.current.Heroes [tower.towerTemplateId].RarityId;
			HeroProgression progression = DataModel.current.HeroProgressions [rarityId];

			foreach(string s in progression.Level.Keys) {
				Log.Debug(s);
			}

			// getting number of investible cards
			List<string> deckList = Singleton<UserProfileManager>.instance.userProfile.currentDeck.heroCardIds;

			// The pooled XP is split by integer division among non-empty slots of the current
			// deck.
			int nbInvestibleCard = 0;
			foreach(string s in deckList) {
				if(s != null && s.Length > 0) {
					nbInvestibleCard++;
				}			
			}
		
			// Thresholds are keyed "l" plus a level number. With xp 150, l1 = 100 and l2 = 200,
			// startPct is (150-100)/(200-100) = 0.5.
			int prevLevelXp = (level == 0) ? 0 : progression.Level[getLevelName(level)];
			int curLevelXp = progression.Level[getLevelName(level +1)];

			int nextLevel = level;
			int nextXP = xp + (DisposableSingleton<Level>.instance.xpPool / nbInvestibleCard);

			float startPct = (1.0f*xp - prevLevelXp) / (curLevelXp - prevLevelXp);

			float endPct = startPct;

			int tmpXp = 0; 

			if (DisposableSingleton<Level>.instance.xpPool > 0) {			
				// Walks the thresholds upward: each bound below nextXP becomes nextLevel, and the
				// first bound at or above it gives endPct as the fraction between the previous
				// bound (tmpXp) and this one.
				for(int i = 0;i <= (maxLevel - level);i++) {
				
					int levelMaxXp = ((level == 0) && (i == 0))? 0 : progression.Level[getLevelName(level+i)] - 1;
	
					if(levelMaxXp < nextXP) {
						nextLevel = level + i;
					} else {
						endPct = (1.0f*nextXP - tmpXp) / (levelMaxXp - tmpXp);
						break;
					}
				
					tmpXp = levelMaxXp;
				}
			}

			this.progressBar.fillAmount = startPct;

			StartCoroutine(fillBar(level,nextLevel,startPct, endPct));
		}	      
	}
	
	public IEnumerator fillBar(int startLevel, int endLevel, float startPct, float endPct) 
	{
		while (SceneTransitionManager.IsTransitioning())
			yield return 0;

		yield return new WaitForSeconds(1);

		// The distance to travel is counted in whole bars, so two level-ups from 0.5 to 0.3 give
		// 0.3 - 0.5 + 2 = 1.8.
		double end = endPct - startPct + (endLevel - startLevel);

		double step = 0.02;

		int currentLevel = startLevel;

		double newPct = startPct;

		playSound("levelUpGrowingBar");		

		while(true) {		
		
			// Crossing a full bar raises the label and restarts the fill from zero, but not at
			// level 20.
			if(newPct >= 0.999) {
				this.level.text = levelName + (++currentLevel);
				if(currentLevel == 20) {
					break;
				}
				playSound("levelUpReachNewLevel");
				playSound("levelUpGrowingBar");	
				newPct = 0;
			}
		
			this.progressBar.fillAmount = (float)newPct;

			if(end <= 0.0001) {
				break;
			}
		
			newPct += step;
			end -= step;
		
			yield return 0;
		}	
	}

	string getLevelName(int level) {
		string s = "l" + level;
		return  s;
	}
	
	void playSound(string keySound) {
		Singleton<AudioManager>.instance.playSoundFromStringKey(keySound);
	}

}

/*
 * Fills one hero slot after a battle: it renders the hero, shows its pre-battle level and animates
 * the experience bar from its pre-battle XP to that XP plus an even share of the level's XP pool.
 * Configure reads XP thresholds from the hero's rarity progression under keys "l" plus the level,
 * works out the start fraction, end fraction and end level, and hands them to fillBar, which steps
 * the bar frame by frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeroExperienceItemController: MonoBehaviour{
	public UILabel level;
	public UISprite progressBar;

	private const int maxLevel = 20;

	public void Awake(){
	}

	public void Configure(TowerEntityDefinition tower)
	{
		var characterConfig = RenderCharacterController.GetDefaultConfig ();
		characterConfig.showAffinityIcon = true;
		characterConfig.showApIcon = true;
		GetComponent<RenderCharacterController>().Configure (tower, characterConfig);

		// preBattleXps holds XP at index 0 and level at index 1 for each tower id.
		var newXp = DisposableSingleton<Level>.instance.preBattleXps [tower.id] [0];
		var newLevel = DisposableSingleton<Level>.instance.preBattleXps [tower.id] [1];

		level.text = "" + newLevel;

		// A hero already at maxLevel shows a full bar and gets no animation.
		if (newLevel == maxLevel) {
			progressBar.fillAmount = 1f;
		} else {

			var rid = DataModel.current.Heroes[tower.towerTemplateId].RarityId;
			var progression = DataModel.current.HeroProgressions [rid];

			foreach (var d in progression.Level.Keys)
			    Log.Debug(d);

			var userProfile = Singleton<UserProfileManager>.instance.userProfile;
			List<string> heroCardIds = userProfile.decks [userProfile.currentDeckId].heroCardIds;

			// The pool is split evenly over the non-empty slots of the current deck: a pool of 300
			// with 3 heroes gives each 100.
			var totalHeroes = 0;
			foreach (var hid in heroCardIds) {
				if (hid != null && hid.Length > 0)
					totalHeroes++;
			}

			// Calculate level up amount
			var minXp = newLevel == 0 ? 0 : progression.Level [getLevelName (newLevel)];
			var maxXp = progression.Level [getLevelName(newLevel + 1)];
			var endLevel = newLevel;
			var finalXp = (newXp + (DisposableSingleton<Level>.instance.xpPool / totalHeroes));

			var startPct = (1f * newXp - minXp) / (maxXp - minXp);
			var endPct = startPct;

			var prevMin = 0;

			if (DisposableSingleton<Level>.instance.xpPool > 0) {
				// Each threshold minus one is treated as the top of a level. With newLevel 1, l1
				// 100, l2 200, l3 400 and finalXp 250, tops 99 and 199 lie below 250 so endLevel
				// becomes 2, and top 399 gives endPct (250-199)/(399-199) = 0.255.
				for (var index = 0; index <= maxLevel - newLevel; index++) {
					var max = (newLevel == 0 && index == 0) ? 0 : progression.Level [getLevelName (newLevel + index)] - 1;

					if (max < finalXp) { 
						endLevel = newLevel + index; 
					} else {
						endPct = (1f * finalXp - prevMin) / (max - prevMin);
						break;
					}
					prevMin = max;

				}
			}


			progressBar.fillAmount = startPct;
			StartCoroutine(fillBar(newLevel, endLevel, startPct, endPct));
		}
	}

	public IEnumerator fillBar(int startLevel, int endLevel, float startPct, float endPct) {
		while(SceneTransitionManager.IsTransitioning()) {
			yield return 0;
		}
		// Waits for any scene transition to end, then one more second, before animating.
		yield return new WaitForSeconds(1);

        //adjust when start level and end level are not the same
        double end = endPct - startPct + (endLevel - startLevel);
		// 0.02 per frame, so a full bar takes 50 frames.
		var step = 0.02d;

		var currentLevel = startLevel;
		double newPct = startPct;
		playSound ("levelUpGrowingBar");

		while (true) {
			// Reaching about full raises the shown level and restarts the bar from empty, stopping
			// for good at maxLevel.
			if (newPct >= 0.999) {
				level.text = "" + (++currentLevel);
				if (currentLevel == maxLevel) {
					break;
				}
				playSound ("levelUpReachNewLevel");
				playSound ("levelUpGrowingBar");
				newPct = 0;
			}
			progressBar.fillAmount = (float)newPct;
			if (end <= 0.0001) {
				break;
			}
			newPct += step;
			end -= step;
			yield return 0;
		}
	}

	private string getLevelName(int level) {
		return "l" + level;
	}

	void playSound(string keySound) {
		Singleton<AudioManager>.instance.playSoundFromStringKey(keySound);
	}
}

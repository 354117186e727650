/*
 * Declares an achievement type enum and two static lists of rows pairing quest or enemy targets
 * with achievement ids; the lists stay null until assigned elsewhere.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementsManager : MonoBehaviour {

	public enum achievementType {
		win, 
		kill
	}
	
	public static List<questTable> toCompleted;
	public class questTable {
		public string questId = string.Empty;
		public string achievementId = string.Empty;
	}
	
	
	public static List<enemiesTable> toKill;
	public class enemiesTable {
		public string enemyId = string.Empty;
		public int amountToCompleted;
		public int currentAmount;
		public string achievementId = string.Empty;
	}
}

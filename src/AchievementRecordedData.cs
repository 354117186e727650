/*
 * Stores progress values per achievement id and sub-key, turns them into one delimited string, and
 * sends it through the session manager. For each achievement id in a successful response, it
 * queues an unlock popup. The class has no MonoBehaviour base, so its coroutines run on the
 * AchievementsListener singleton. The shared counter achShowCount links the popup coroutines to a
 * waiter coroutine, which sets the listener's allAchievementWasShow flag once every popup from the
 * response has started. Values must be recorded with updateRecord before a save sends them, and
 * clearData drops them all.
 */
using System.Collections;
using System.Collections.Generic;
using static ServerUtilities;

public class AchievementRecordedData
{
	/// <summary>
	/// Popups started from the latest response; reset in each response callback, raised by
	/// showPopUpAchievement and polled by waitToChangeAllAchievementWasShow.
	/// </summary>
	private int achShowCount;
	/// <summary>
	/// Achievement id mapped to that achievement's sub-key values.
	/// </summary>
	private Dictionary<string, AchievementRecordedDataAnd> achievementNode;

	public AchievementRecordedData ()
	{
		achievementNode = new Dictionary<string, AchievementRecordedDataAnd> ();
	}

	/// <summary>
	/// Adds or overwrites, so updateRecord("a","x",3) then updateRecord("a","x",5) leaves 5 stored
	/// under "a"/"x".
	/// </summary>
	public void updateRecord (string achievementId, string andId, int newAmountValue)
	{
		if (achievementNode.ContainsKey (achievementId)) {
			achievementNode [achievementId].updateInfo (andId, newAmountValue);
		} else {
			AchievementRecordedDataAnd and = new AchievementRecordedDataAnd ();
			and.updateInfo (andId, newAmountValue);
			
			achievementNode.Add (achievementId, and);
		}
	}

	public void saveRecordedSpecificData (string achivementId)
	{
		Singleton<AchievementsListener>.instance.StartCoroutine (saveRecordedSpecificDataCorrunine (achivementId));
	}

	/// <summary>
	/// Sends only one achievement; an id with no recorded values sends nothing.
	/// </summary>
	private IEnumerator saveRecordedSpecificDataCorrunine (string achivementId)
	{
		if (achievementNode.ContainsKey (achivementId)) {
			
			string message = string.Empty;
			// For id "a" holding x=5 the finished message is "#a#&x&$5$".
			message = message + "#" + achivementId + "#";
			message = achievementNode [achivementId].attachInformation (message);
			if (message.Length > 0) {
				yield return new UnityEngine.WaitForEndOfFrame ();
				Singleton<SessionManager>.instance.AddNewAchievementStatusInformation (message, (AchievementsRequest response) => {
					if (response.error != null) {
						Log.Error ("addAchievement: " + response.error, new object[0]);
						return;
					}
					// Reset before starting popups so the waiter counts only this response's
					// popups.
					achShowCount = 0;
					
					for (int a = 0; a < response.achievementId.Count; a++) {
						Singleton<AchievementsListener>.instance.StartCoroutine (showPopUpAchievement (response.achievementId [a]));
					}
					Singleton<AchievementsListener>.instance.StartCoroutine (waitToChangeAllAchievementWasShow (response.achievementId.Count));
				});
			}
		}

		yield return 0;
	}

	private IEnumerator waitToChangeAllAchievementWasShow (int count)
	{
		// With a count of zero the flag is set on the first check, without waiting a frame.
		while (achShowCount < count) {
			yield return new UnityEngine.WaitForEndOfFrame ();
		}
	
		Singleton<AchievementsListener>.instance.allAchievementWasShow = true;
	
	}

	private IEnumerator showPopUpAchievement (string achievementId)
	{
		// Each popup coroutine waits until no achievement popup is open before counting itself and
		// showing.
		while (Singleton<AchievementsListener>.instance.isAchievementPopUp) {
			yield return new UnityEngine.WaitForEndOfFrame ();
		} 
	
		achShowCount++;
		PopupManager.ShowPopup (AchievementsUnlockedPopupDataModel.ShowAchievementUnlockAnimation (achievementId),
			SceneRegistry.Scene.AchievementsUnlocked);
              
	}

	/// <summary>
	/// Holds one achievement's sub-key values, each key kept once with its latest value.
	/// </summary>
	private class AchievementRecordedDataAnd
	{
		private Dictionary<string, int> andInformation;

		public AchievementRecordedDataAnd ()
		{
			andInformation = new Dictionary<string, int> ();
		}

		public void updateInfo (string andId, int newAmountValue)
		{
			if (andInformation.ContainsKey (andId)) {
				andInformation [andId] = newAmountValue;
			} else {
				andInformation.Add (andId, newAmountValue);
			}
		}

		/// <summary>
		/// Appends one "&amp;key&amp;$value$" segment per entry, in the dictionary's enumeration
		/// order.
		/// </summary>
		public string attachInformation (string message)
		{
			string andsMessage = message;
			foreach (KeyValuePair<string, int> and in andInformation) {
				andsMessage = andsMessage + "&" + and.Key + "&" + "$" + and.Value + "$";
			}
			return andsMessage;
		}
	}

	public void saveRecordedData ()
	{
		Singleton<AchievementsListener>.instance.StartCoroutine (saveRecordedDataCorrutine ());
	}

	private IEnumerator saveRecordedDataCorrutine ()
	{

		string message = string.Empty;		
		// Two achievements give, for example, "#a#&x&$5$#b#&y&$2$"; an empty store gives an empty
		// message and nothing is sent.
		foreach (KeyValuePair<string, AchievementRecordedDataAnd> achInfo in achievementNode) {

			string achivementId = achInfo.Key;
			message = message + "#" + achivementId + "#";
			message = achievementNode [achivementId].attachInformation (message);
		}
		
		if (message.Length > 0) {
			yield return new UnityEngine.WaitForEndOfFrame ();			
			// Cleared before the request; only the waiter coroutine sets it true again, so after
			// an error response it stays false.
			Singleton<AchievementsListener>.instance.allAchievementWasShow = false;
			Singleton<SessionManager>.instance.AddNewAchievementStatusInformation (message, (AchievementsRequest response) => {
				// Errors are dropped without logging here, unlike the single-achievement save.
				if (response.error != null) {
					return;
				}            
				
				achShowCount = 0;
				for (int a = 0; a < response.achievementId.Count; a++) {
					Singleton<AchievementsListener>.instance.StartCoroutine (showPopUpAchievement (response.achievementId [a]));
				}
				Singleton<AchievementsListener>.instance.StartCoroutine (waitToChangeAllAchievementWasShow (response.achievementId.Count));
			});
		}

		yield return 0;
	}

	public void clearData ()
	{
		// Replaces the store, so previously recorded values are not sent by later saves.
		achievementNode = new Dictionary<string, AchievementRecordedDataAnd> ();
	}
}

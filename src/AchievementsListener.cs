/*
 * Tracks gameplay events against achievement conditions during a play session. Callers queue
 * StackEventAchievement objects through AddEventAchievementTostack. The coroutine started by
 * InitListener takes one event per frame, adds its counters to per-target
 * InformationAchievementElement totals, and rechecks every achievement still available. It removes
 * each achievement whose AND conditions are all met and reports each newly obtained one.
 * ClearListener only stops intake: the coroutine drains the queue, saves and clears recorded
 * progress, then sets isAllEventProcess, which WaitUntilListenerEnd polls before running its
 * callback. The queue, totals, running flag and available list are static and shared by all
 * instances.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class AchievementsListener : Singleton<AchievementsListener>
{

	#region  variables
	/// <summary>
	/// Raised and lowered by AchievementsUnlockedPopupController while its popup exists.
	/// </summary>
	public bool isAchievementPopUp;
	/// <summary>
	/// True outside a listening session; InitListenCorrouitine clears it at start and sets it again
	/// only after the queue is drained and progress saved.
	/// </summary>
	public bool isAllEventProcess = true;
	public bool allAchievementWasShow = true;
	/// <summary>
	/// Per-instance record of each condition's latest total, updated on every check and saved then
	/// cleared when a session ends.
	/// </summary>
	AchievementRecordedData achievementRecordedData = new AchievementRecordedData ();
	public  List<string> achievementStateBefore = new List<string> ();
	/// <summary>
	/// Checked before reporting, so an id still in this list is not reported or saved again.
	/// </summary>
	public List<string> achievementsObtained = new List<string> ();
	//This variable has the reference of any event that needs to be listened by the player in order to give him a reward or a trophy.
	//Example : killing 3 cats, killing666 rats, killing 100 enemies.

	public enum posibleEventType
	{
		kill,
		evolve,
		questComplete,
		action,
		heroAction,
		questAction
	}

	/// <summary>
	/// One entry per distinct target id, accumulating across every event of a session; replaced
	/// with an empty dictionary when the session ends.
	/// </summary>
	static Dictionary<string, InformationAchievementElement> infoAchievList = new Dictionary<string, InformationAchievementElement> ();
	/// <summary>
	/// A FIFO queue, so events are processed in arrival order, one per frame.
	/// </summary>
	static Queue<StackEventAchievement> eventStack = new Queue<StackEventAchievement> ();
	static bool running = false;
	/// <summary>
	/// Ids still open for checking; filled by SetAvailableAchievement and shrunk as achievements
	/// complete.
	/// </summary>
	static List<string> availableAchievement = new List<string> ();
	//This is an aux variable that contains the available achievements to review , and conditions what they have to comply.
	#endregion

	#region Functions that will be used by external scripts

	public void AchievementKnowledgeEvent (string targetId, string targetType, string RegionId, string QuestId, Dictionary<string, int> parameterKeyAndIncrementAmount)
	{
		// A target's first event creates its totals entry; later events add to it. Either way
		// every available achievement is rechecked afterwards.
		if (infoAchievList.ContainsKey (targetId))
			AddNewInformation (targetId, parameterKeyAndIncrementAmount);
		else
			AddNewElementAndInformation (targetId, targetType, RegionId, QuestId, parameterKeyAndIncrementAmount);
		CheckAchievementProgress ();
	}

	void AddNewInformation (string targetId, Dictionary<string, int> parameterKeyAndIncrementAmount)
	{
		infoAchievList [targetId].UpdateParameters (parameterKeyAndIncrementAmount);
	}

	void AddNewElementAndInformation (string targetId, string targetType, string RegionId, string QuestId, Dictionary<string, int> parameterKeyAndIncrementAmount)
	{
		var newInfo = new InformationAchievementElement (targetId, targetType, RegionId, QuestId, parameterKeyAndIncrementAmount);
		infoAchievList.Add (targetId, newInfo);
	}

	/// <summary>
	/// Events arriving while no session is running are dropped, not kept for a later session.
	/// </summary>
	public void AddEventAchievementTostack (StackEventAchievement newEvent)
	{
		if (running)
			eventStack.Enqueue (newEvent);
	}

	/// <summary>
	/// Only ends intake; pending events are still processed and the end-of-session save still runs.
	/// </summary>
	public void ClearListener ()
	{
		running = false;
	}



	public void InitListener ()
	{
		StartCoroutine (InitListenCorrouitine ());
	}
	#endregion

	bool isRunning ()
	{
		return running;
	}

	IEnumerator InitListenCorrouitine ()
	{
		running = true;
		isAllEventProcess = false;
		SetAvailableAchievement ();
		// Keeps looping after ClearListener until the queue is empty, so no accepted event is
		// lost.
		while (isRunning() || eventStack.Count>0) {
			if (eventStack.Count > 0) {
				var currentEvent = eventStack.Dequeue ();
				AchievementKnowledgeEvent (currentEvent.targetId, currentEvent.targetType, currentEvent.RegionId, currentEvent.QuestId, currentEvent.parameterKeyAndIncrementAmount);
			}
			yield return 0;
		}
		// Progress is saved before the totals and record are cleared, and isAllEventProcess is set
		// last so waiters resume only after both.
		achievementRecordedData.saveRecordedData();
		infoAchievList = new Dictionary<string, InformationAchievementElement>();
		achievementRecordedData.clearData();
		isAllEventProcess = true;
	}

	void CheckAchievementProgress ()
	{
		// Walks backwards because a completed achievement is removed from this list during the
		// call, and removing index i leaves lower indices unchanged.
		for (int i = availableAchievement.Count - 1; i >= 0; i--) {
			string currentAchievementKey = availableAchievement [i];
			Achievement currentAchievement = DataModel.current.Achievements [currentAchievementKey];
			ContrastAchievementAndInformation (currentAchievement);
		}
	}

	void ContrastAchievementAndInformation (Achievement achievement)
	{
		bool isAchievFinished = true;
		// For each target, only the first matching OR condition adds its count, so a target counts
		// once per AND condition. Example: need 10 deadAmount, two matching targets with 3 and 4
		// plus a saved 2 gives 9, unmet; one more kill makes 10 and it passes.
		for (int i = 0; i < achievement.AndConditions.Count; i++) {
			var currentAndCond = achievement.AndConditions [i];
			int counCurrentLoyal = 0;
			foreach (var info in infoAchievList) {
				var currentInfoElem = info.Value;
				for (int j = 0; j < currentAndCond.OrConditions.Count; j++) {
					var orCond = currentAndCond.OrConditions [j];
					bool bIsOk = CheckIfConditionIsFulfilled (orCond, currentInfoElem);
					if (bIsOk) {
						counCurrentLoyal += currentInfoElem.parametersCountList [orCond.DistinctiveElement];
						break;
					}
				}
			}

			//Sum last saved count
			if(Singleton<UserProfileManager>.instance.userProfile.unlockedAchievements.ContainsKey(achievement.Id))
			{
				// Adds the amount saved in the profile for this condition, keyed by the AND
				// condition's Id as a string.
				counCurrentLoyal += Singleton<UserProfileManager>.instance.userProfile.unlockedAchievements [achievement.Id].conditions["" + currentAndCond.Id].currentAmount;
			}

			// One unmet AND condition leaves the achievement unfinished, but every condition's
			// total is still recorded.
			isAchievFinished = isAchievFinished && !(counCurrentLoyal < currentAndCond.DistinctiveElementAmount);

			achievementRecordedData.updateRecord(achievement.Id, currentAndCond.Id, counCurrentLoyal);
		}

		// A finished achievement leaves the available list even if already obtained; reporting and
		// the specific save happen only the first time.
		if (isAchievFinished) {
			for (int i = 0; i < availableAchievement.Count; i++) {
				if (availableAchievement [i] == achievement.Id)
				{
					if(!Singleton<AchievementsListener>.instance.achievementsObtained.Contains(availableAchievement [i]))
					{
						Singleton<AchievementsListener>.instance.achievementsObtained.Add(availableAchievement [i]);
						Reporting.AchievementObtained(availableAchievement [i]);
						achievementRecordedData.saveRecordedSpecificData(availableAchievement [i]);
					}
					availableAchievement.RemoveAt (i);
					break;
				}
			}
		}
	}

	bool CheckIfConditionIsFulfilled (OrConditions orCond, InformationAchievementElement infoData)
	{
		// An empty QuestId, RegionId or TargetId on the OR condition matches anything. The target
		// must also carry the counter key that the caller then reads.
		return (orCond.QuestId == string.Empty || orCond.QuestId == infoData.QuestId)
		&& (orCond.RegionId == string.Empty || orCond.RegionId == infoData.RegionId)
		&& (orCond.TargetId == string.Empty || orCond.TargetId == infoData.id)
		&& infoData.parametersCountList.ContainsKey (orCond.DistinctiveElement);
	}

	void SetAvailableAchievement ()
	{
		if (DataModel.current != null) {
			foreach (var achievDat in DataModel.current.Achievements) {
				Achievement actAchiev = achievDat.Value;
				string currenKey = actAchiev.Id;
				var userAchievements = Singleton<UserProfileManager>.instance.userProfile.unlockedAchievements;
				// Achievements absent from the profile or with status 0 are checked; other
				// statuses are skipped.
				if (!userAchievements.ContainsKey (currenKey) || userAchievements [currenKey].status == 0)
					availableAchievement.Add (currenKey);
			}
		}
	}


	#region reset variables PlayTime;
	public void WaitUntilListenerEndCorrutine (Action callback)
	{
		StartCoroutine (WaitUntilListenerEnd (callback));
	}

	public IEnumerator WaitUntilListenerEnd (Action callback)
	{
		// If no session is running the flag is already true and the callback runs without waiting
		// a frame.
		ClearListener ();
		while (!isAllEventProcess) {
			yield return 0;
		}
		callback.Invoke ();
	}


	public void SetAchievementStateBefore ()
	{
		achievementStateBefore = new List<string> ();
		foreach (var achiev in Singleton<UserProfileManager> .instance.userProfile.unlockedAchievements) {
			if (achiev.Value.status == 1) {
				achievementStateBefore.Add (achiev.Value.id);
			}
		}
	}
	#endregion
	public void WaitToShowAll (Action callback)
	{
		StartCoroutine (WaitToShowAllCorrutine (callback));
	}

	public IEnumerator WaitToShowAllCorrutine (Action callback)
	{
		while (!allAchievementWasShow) {
			yield return 0;
		}
		callback.Invoke ();
	}

}

//This variable has the reference of the information that we need to know to track the progress about any achievement.
//Example : Killed a cat on quest1,killed a rat on quest67, evolved a Boo on quest7742,killed 90 enemies on quest66.

public class InformationAchievementElement
{
	public string id;
	public string targetType;
	public string QuestId;
	public string RegionId;
	public Dictionary<string, int> parametersCountList = new Dictionary<string, int> ();

	public enum distinctiveElement
	{
		deadAmount,
		numberOfhits,
		speedUpWave,
		elementalType,
		evolvedTimes,
		questPassed,
		coinsLeft,
		castSpell,
		countTower,
		sellTower,
		healAmount,
		heroAp,
		spendAp
	}

	public enum posibleTargetType
	{
		enemy,
		hero,
		quest,
		action,
		wave
	}

	public enum posibleActionsKey
	{
		speedUpWave
	}

	public InformationAchievementElement (string _id, string _targetType, string _RegionId, string _QuestId, Dictionary<string, int> _newParametersCountList)
	{
		id = _id;
		targetType = _targetType;
		QuestId = _QuestId;
		RegionId = _RegionId;
		// Copies the entries, so later changes to the caller's dictionary leave these totals
		// alone.
		foreach (var key in _newParametersCountList.Keys)
			parametersCountList.Add (key, _newParametersCountList [key]);
	}

	public void UpdateParameters (Dictionary<string, int> _updateParametersCountList)
	{
		// Example: deadAmount 3 plus an event carrying deadAmount 1 and numberOfhits 5 gives
		// deadAmount 4 and a new numberOfhits 5.
		foreach (var key in _updateParametersCountList.Keys) {
			if (parametersCountList.ContainsKey (key))
				parametersCountList [key] += _updateParametersCountList [key];
			else
				parametersCountList.Add (key, _updateParametersCountList [key]);
		}
	}
}

/*
 * Carries one gameplay event to AchievementsListener's queue. The increment dictionary is kept by
 * reference and read only when the event is dequeued; the constructor takes RegionId before
 * QuestId.
 */
using System.Collections.Generic;

public class StackEventAchievement
{
	public string targetId;
	public string targetType;
	public string QuestId;
	public string RegionId;
	public Dictionary<string,int> parameterKeyAndIncrementAmount;
	
	public StackEventAchievement(string _targetId,  string _targetType, string _RegionId,string _QuestId, 
	                             Dictionary<string,int> _parameterKeyAndIncrementAmount)
	{
		targetId = _targetId;
		targetType = _targetType;
		QuestId = _QuestId;
		RegionId = _RegionId;
		parameterKeyAndIncrementAmount = _parameterKeyAndIncrementAmount;
	}
}

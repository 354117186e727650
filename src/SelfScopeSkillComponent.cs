/*
 * Scope whose only target is the skill's own executer, returned in a new list.
 */
using System.Collections.Generic;
using UnityEngine;

public class SelfScopeSkillComponent : ScopeSkillComponent { 

	public override List<Entity> entityList { 
		get { 
			List<Entity> returnList = new List<Entity> (); 
			returnList.Add (skill.executerEntity);
			return returnList;
		} 
	}
}

/*
 * Collects the entities the skill's executer currently has in range, copying them into a new list
 * on every read.
 */
using System.Collections.Generic;
using UnityEngine;

public class RangeScopeSkillComponent : ScopeSkillComponent {

	public override List<Entity> entityList {
		get { 
			List<Entity> returnList = new List<Entity> (); 
			if (skill.executerEntity is CharacterEntity) {
				CharacterEntity charEntity = (skill.executerEntity as CharacterEntity);
				foreach (Entity tmp in charEntity.rangeDetector.entitiesInRange) {
					returnList.Add (tmp);
				}
			} else if (skill.executerEntity is InteractiveEntity) {
				// Interactive executers use the range detector of a TNT child; without one the
				// list stays empty.
				TNT tNT = (skill.executerEntity as InteractiveEntity).GetComponentInChildren<TNT>();
				if (tNT != null) {
					foreach (Entity tmp in tNT.rangeDetector.entitiesInRange) {
						returnList.Add (tmp);
					}
				}
			} else {
				// Any other executer type logs an error and gets an empty list.
				Log.Error ("RangeScopeSkill is only for character Entities or Interactive Entities");
			}
				
			return returnList;
		} 
	}
}

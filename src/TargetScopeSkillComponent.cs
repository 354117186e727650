/*
 * Returns the first entity under the level's character container whose definition id matches
 * Scope.Target as text, or an empty list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TargetScopeSkillComponent : ScopeSkillComponent { 

	public override List<Entity> entityList { 
		get { 
			List<Entity> availables = new List<Entity> ();

			foreach (Entity entity in DisposableSingleton<Level>.instance.characterContainer.GetComponentsInChildren<Entity>())
				if(entity.entityDefinition.id.Equals(skill.datamodel.Scope.Target.ToString())){
					availables.Add (entity);
					break;
				}

			return availables;
		} 
	}
}

/*
 * Narrows the range scope to the one attacker with the lowest ratio of current to maximum health.
 * Princesses are skipped, and so are enemies for towers and towers for enemies.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class WeakestScopeSkillComponent : RangeScopeSkillComponent
{
	public override List<Entity> entityList {
		get {
			List<Entity> availablesByRange = base.entityList;
			List<Entity> availables = new List<Entity>();
			AttackerCharacterEntity weakestCharacter = null;
			
			float lowestHealth = Mathf.Infinity;
			
			foreach (Entity tmp in availablesByRange) 
			{
				if (!(tmp is AttackerCharacterEntity))
					continue;

				if (tmp is PrincessEntity)
					continue;
				
				if (skill.executerEntity is TowerEntity && tmp is EnemyEntity)
					continue;
				
				if (skill.executerEntity is EnemyEntity && tmp is TowerEntity)
					continue;
				
				AttackerCharacterEntity attCharacter = (tmp as AttackerCharacterEntity);
				float healthProgress = (attCharacter.currentHp / attCharacter.hp);
				
				// Strict less-than keeps the earliest entry on a tie; clearing the list first
				// means it holds at most one entity, or none when nothing qualifies.
				if (healthProgress < lowestHealth)
				{
					lowestHealth = healthProgress;
					weakestCharacter = attCharacter;
					availables.Clear();
					availables.Add (weakestCharacter);
					
				}
			}
			
			return availables;
		}
	}
}

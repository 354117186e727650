/*
 * The base scope yields an empty target list; subclasses override entityList, and both filters
 * below read it again on every call.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScopeSkillComponent : SkillComponent {
	public virtual List<Entity> entityList {
		get {
			return new List<Entity> ();
		}
	}

	public List<Entity> sameTeamList(Entity.TEAM team) {
		List<Entity> availables = new List<Entity> ();

		foreach (Entity entity in entityList)
			if (entity.team == team)
				availables.Add (entity);

		return availables;
	}

	public List<Entity> rivalTeamList(Entity.TEAM team) {
		List<Entity> availables = new List<Entity> ();

		foreach (Entity entity in entityList)
			if (entity != null && entity is CharacterEntity && !(entity as CharacterEntity).deadFlag && entity.team != team
				&& entity.team != Entity.TEAM.NEUTRAL)
				availables.Add(entity);

		return availables;
	}
}

/*
 * Scope that picks the first living rival character in the caster's range detector. It then
 * projects a line from the caster through that target to a screen edge and sweeps a capsule along
 * the line to collect more rival entities. Positions use x and z as the plane, and the edge is
 * found against Screen.width and Screen.height. If no first target exists, an empty list is
 * returned.
 */
using System.Collections.Generic;
using UnityEngine;

public class BeamScopeSkillComponent : ScopeSkillComponent
{
	public override List<Entity> entityList {
		get {
			List<Entity> listEntities = new List<Entity>();
			CharacterEntity mainTarget = null;
			// The hard cast requires the caster to be a CharacterEntity, or an
			// InvalidCastException is thrown.
			foreach (Entity curEntity in ((CharacterEntity)skill.executerEntity).rangeDetector.entitiesInRange)
			{
				if (curEntity != null && curEntity is CharacterEntity && !((CharacterEntity)curEntity).deadFlag)
				{
					if (curEntity.team != Entity.TEAM.NEUTRAL && curEntity.team != skill.executerEntity.team)
					{
						mainTarget = curEntity as CharacterEntity;
						break;
					}
				}
			}
			
			if (mainTarget == null) {
				return listEntities;
			}
			
			listEntities.Add(mainTarget);
			
			Vector3 finalPoint = Vector3.zero;
			
			float deltaX = skill.executerEntity.transform.position.x;
			float xEnemy = mainTarget.transform.position.x;
			
			float deltaY = skill.executerEntity.transform.position.z;
			float yEnemy = mainTarget.transform.position.z;
			
			// Vertical lines, with equal x, skip the slope math and take the else branch below,
			// aiming straight up or down at x = deltaX.
			float slope = 2147483647.0f;
			float finalX = deltaX;
			
			if(xEnemy - deltaX != 0)
			{
				// Line through caster and target as z = slope*x + yIntercept. For example, caster
				// (0,0) and target (2,4) give slope 2 and intercept 0, so the top edge is hit at x
				// = Screen.height/2.
				slope = (yEnemy - deltaY)/(xEnemy - deltaX);
				float y;
				float yIntercept = deltaY - slope*deltaX;
				
				// Moving right, the line is checked against the top or bottom edge and clamped to
				// the right edge when x exceeds Screen.width. Moving left, it is clamped to the
				// left edge (x = 0, z = yIntercept) when x goes negative.
				if(xEnemy > deltaX)
				{
					//Arctangente positiva
					if(yEnemy > deltaY)
					{
						finalX = (Screen.height - yIntercept)/slope; //Topo da tela
						if(finalX > Screen.width)
						{
							y = slope*(Screen.width) + yIntercept; //Lado direito da tela
							finalPoint = new Vector3(Screen.width, 0, y);
						}else
						{
							finalPoint = new Vector3(finalX, 0, Screen.height);
						}
					}
					//Arctangente negativa
					else
					{
						finalX = (0 - yIntercept)/slope; //Lado de baixo da tela
						if(finalX > Screen.width)
						{
							y = slope*(Screen.width) + yIntercept; //Lado direito da tela
							finalPoint = new Vector3(Screen.width, 0, y);
						}else
						{
							finalPoint = new Vector3(finalX, 0, 0);
						}
					}
				}
				else
				{
					if(yEnemy > deltaY)
					{
						//Arctangente negativa
						finalX = (Screen.height - yIntercept)/slope; //Topo da Tela
						
						if(finalX < 0)
						{
							y = yIntercept; //Lado esquerdo da tela
							finalPoint = new Vector3(0, 0, y);
						}else
						{
							finalPoint = new Vector3(finalX, 0, Screen.height);
						}
					}
					else
					{
						finalX = (0 - yIntercept)/slope; //Lado de baixo da tela
						if(finalX < 0)
						{
							y = yIntercept; //Lado esquerdo da tela
							finalPoint = new Vector3(0, 0, y);
						}else
						{
							finalPoint = new Vector3(finalX, 0, 0);
						}
					}
				}
			}else
			{
				if(yEnemy > deltaY)
				{
					finalPoint = new Vector3(deltaX, 0, Screen.height);
				}else
				{
					finalPoint = new Vector3(deltaX, 0, 0);
				}
			}
			
			RaycastHit[] raycastHits;
			// CapsuleCastAll takes the two capsule ends and a direction. The capsule spans from
			// the caster's collider position (with y dropped) to finalPoint at the collider
			// radius, swept along Vector3.up.
			raycastHits = Physics.CapsuleCastAll(Vector3.Scale(skill.executerEntity.mainCollider.transform.position,Vector3.one-Vector3.up), finalPoint, skill.executerEntity.mainCollider.radius, Vector3.up);
			
			foreach (RaycastHit ray in raycastHits) {
				Entity entity = ColliderListener.GetEntity(ray.collider);
				// Hits are kept only for non-neutral rivals. No deduplication is done, so the main
				// target can appear twice in the list.
				if (entity != null && entity.team != skill.executerEntity.team && (entity.team != Entity.TEAM.NEUTRAL)) {
					listEntities.Add(entity);
				}
			}
			
			return listEntities;
		}
	}
}

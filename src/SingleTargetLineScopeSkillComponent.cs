/*
 * Picks the nearest enemy in a straight line from the executer, for player-activated skills only.
 * Scope.Value selects the direction. The enemies under the level's character container are scanned
 * once, keeping the closest one on the far side of the executer within that direction's row or
 * column.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class SingleTargetLineScopeSkillComponent : LastScopeSkillComponent
{
	private float distance = Mathf.Max(DisposableSingleton<Scenario>.instance.mapWidth, DisposableSingleton<Scenario>.instance.mapHeight);

	public override List<Entity> entityList {
		get {
			List<Entity> availables = new List<Entity>();

			if (skill.trigger is PlayerActivatedTriggerSkillComponent)
			{
				Vector3 skillDirection = Vector3.Scale(skill.executerEntity.mainCollider.transform.position, Vector3.one - Vector3.up);
				
				switch ((int)skill.datamodel.Scope.Value)
				{
				case 1:
					skillDirection += Vector3.left * distance;
					break;
				case 2:
					skillDirection += Vector3.right * distance;
					break;
				case 3:
					skillDirection += Vector3.back * distance;
					break;
				case 4:
					skillDirection += Vector3.forward * distance;
					break;
				}
				
				EnemyEntity hitEntity = null;
				// Only interactive executers supply a tile point; any other executer is measured
				// from point (0, 0).
				Point executerPosition = new Point(0, 0);
				if (skill.executerEntity is InteractiveEntity)
				{
					executerPosition = (skill.executerEntity as InteractiveEntity).tile.point;
				}
				foreach (EnemyEntity enemy in DisposableSingleton<Level>.instance.characterContainer.GetComponentsInChildren<EnemyEntity>())
				{
					// 1 looks toward lower x, 2 toward higher x, 3 toward lower z and 4 toward
					// higher z; any other value selects nothing.
					switch((int)skill.datamodel.Scope.Value)
					{
					case 1:
						// Same tile row and smaller x; among those the largest x wins, so enemies
						// at x 2 and 4 with the executer at 5 give the one at 4.
						if (Grid.WorldPosToTileCoord(enemy.transform.position).z == executerPosition.z){
							if (enemy.transform.position.x < executerPosition.x){
								if (hitEntity == null){
									hitEntity = enemy;
								}
								else if (enemy.transform.position.x > hitEntity.transform.position.x){
									hitEntity = enemy;
								}
							}
						}
						break;
					case 2:
						if (Grid.WorldPosToTileCoord(enemy.transform.position).z == executerPosition.z){
							if (enemy.transform.position.x > executerPosition.x){
								if (hitEntity == null){
									hitEntity = enemy;
								}
								else if (enemy.transform.position.x < hitEntity.transform.position.x){
									hitEntity = enemy;
								}
							}
						}
						break;
					case 4:
						// The column cases compare tile x, then pick by world z, mirroring the row
						// cases.
						if (Grid.WorldPosToTileCoord(enemy.transform.position).x == executerPosition.x){
							if (enemy.transform.position.z > executerPosition.z){
								if (hitEntity == null){
									hitEntity = enemy;
								}
								else if (enemy.transform.position.z < hitEntity.transform.position.z){
									hitEntity = enemy;
								}
							}
						}
						break;
					case 3:
						if (Grid.WorldPosToTileCoord(enemy.transform.position).x == executerPosition.x){
							if (enemy.transform.position.z < executerPosition.z){
								if (hitEntity == null){
									hitEntity = enemy;
								}
								else if (enemy.transform.position.z > hitEntity.transform.position.z){
									hitEntity = enemy;
								}
							}
						}
						break;
					}
				}
				
				if (hitEntity != null)
					availables.Add(hitEntity);
			}
			else
			{
				// Any other trigger logs this error and yields an empty list.
				Log.Error("ERROR: CHARACTER WITH singletargetLineScope DOES NOT HAVE player activated!");
			}
			
			return availables;
		}
	}
}

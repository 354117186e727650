using System.Collections.Generic;
using UnityEngine;

/// Singleton to create the right action for a given entity. 
public class InteractActionFactory : DisposableSingleton<InteractActionFactory>
{
	public GameObject merlinParticles;

	/// <summary>
	/// Adds the action component and registers it, making the list on first use.
	/// </summary>
	public void AttachAction<T>(CharacterEntity e) where T : InteractAction
	{
		T action = e.actions.AddComponent<T>();
		if (e.actionList == null)
		{
			e.actionList = new List<InteractAction>();
		}
		e.actionList.Add(action);
	}
}

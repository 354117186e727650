using UnityEngine;
using System.Collections;

/// Base for components we can add to an entity
public class InteractAction : MonoBehaviour
{
	protected CharacterEntity executioner;
	
	// Use this for initialization
	void Start()
	{
		// The action must be a child of the character's actions object; its parent holds the
		// CharacterEntity.
		executioner = transform.parent.GetComponent<CharacterEntity>();
	}
	
	/// Do the action against a target CharacterEntity
	public virtual IEnumerator ExecuteCoroutine(CharacterEntity target)
	{
		yield return 0;
	}
	
	/// Check if this Action is compatible with the given entities, eg. an attack would accept an enemy but not a team mate or neutral object.
	public virtual bool CanInteract(CharacterEntity target)
	{
		if (target == null || executioner == null)
		{
			return false;
		}
		if (target.deadFlag || executioner.deadFlag)
		{
			return false;
		}
		if (target.isOnPreviewMode || executioner.isOnPreviewMode)
		{
			return false;
		}
		return true;
	}
}

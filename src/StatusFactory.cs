/*
 * Creates and removes statuses on characters. AddStatus builds a GameObject named after the id
 * under the character's statuses transform and adds a Status bound to that character. It builds a
 * new StatusDefinition from DataModel.current.Statuses and runs Init, so the effect applies at
 * once, then records the status in statusList. RemoveStatus drops it from that list and destroys
 * its GameObject, letting the effect revert in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class StatusFactory : DisposableSingleton<StatusFactory>
{
    #region Private functions

    Status CreateStatus(CharacterEntity c, string statusId)
    {
		Status s = null;
		if(c != null)
		{
			s = CreateGameObject(c.statuses.transform, statusId).AddComponent<Status>();
			s.characterEntity = c;
		}
		
        return s; 
    }

    GameObject CreateGameObject(Transform parent, string name)
    {
        GameObject go = new GameObject(name)
        {
            transform =
            {
                parent = parent, 
                localPosition = Vector3.zero, 
                localRotation = Quaternion.identity,
            }
        };
        return go;
    }

    #endregion

    public Status AddStatus(CharacterEntity c, string statusId, Entity applier)
    {
        if (c == null)
        {
            return null;
        }
        Status s = CreateStatus(c, statusId);
		// An applier that is not a CharacterEntity becomes null here.
		s.applier = applier as CharacterEntity;
        StatusDefinition sd = new StatusDefinition(DataModel.current.Statuses[statusId]);
        s.Init(sd);
        c.statusList.Add(s);
        return s;
    }
	
	public Status AddStatus(CharacterEntity c, string statusId)
	{
		if (c == null)
		{
			return null;
		}
		Status s = CreateStatus(c, statusId);
		StatusDefinition sd = new StatusDefinition(DataModel.current.Statuses[statusId]);
		s.Init(sd);
		c.statusList.Add(s);
		return s;
	}

    public void RemoveStatus(CharacterEntity c, Status status)
    {
        if (c.statusList.Contains(status))
        {
            c.statusList.Remove(status);
        }

        if (status != null)
        {
            GameObject.Destroy(status.gameObject);
        }
    }

}

/*
 * Copies asset name, id and affinity from a Princess data row. A null or empty id logs an error
 * and leaves all three unset.
 */
using UnityEngine;
using SimpleJSON;

public class PrincessEntityTemplate : EntityTemplate{

    public PrincessEntityTemplate( Princess princessDefinition)
	{
        Princess princess = princessDefinition;
		if ( string.IsNullOrEmpty(princess.Id))
		{
			Log.Error("KingEntityTemplate: couldn't find id in <King>DataModel.");
			return;
		}
        this.assetName = princess.AssetName;
		this.id = princess.Id;
		this.affinityId = princess.AffinityId;
	}
}

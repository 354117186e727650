/*
 * Princess definition built from JSON. It reports the PrincessEntity type, loads its template
 * lazily from DataModel and adds a half-tile grid offset.
 */
using UnityEngine;
using SimpleJSON;
using System;

public class PrincessEntityDefinition:CharacterEntityDefinition
{

	private PrincessEntityTemplate		_princessTemplate;	//lazy load

	public string 			princessTemplateId;

	
	public PrincessEntityDefinition(LitJson.JsonData  definition):base(definition)
	{
		// This JSON id is also the key into DataModel.current.Princesses.
		this.princessTemplateId = (string)definition["id"];
		this.assetBundleId = (int)definition["assetBundleId"];
	}
	
	public override Type entityType
	{
		get { 
			return typeof(PrincessEntity);
		}
	}
	
	public override string affinityId 
	{
		// Reads always come from the template, so a value set here only reaches the base property.
		get{ return princessTemplate.affinityId; }
		set{ base.affinityId = value; }
	}
	
	public PrincessEntityTemplate princessTemplate{
		get { 
			if ( _princessTemplate == null) 
			{
				_princessTemplate = new PrincessEntityTemplate( DataModel.current.Princesses[this.princessTemplateId] );
			}
			if ( _princessTemplate == null ) 
			{
				Debug.LogError("No princessTemplate found ! , kingTemplateId: " + princessTemplateId + " , doesn't exist !!");
			}
			return _princessTemplate;
		}
	}
	
	public override Vector2 gridOffset{
		// Shifts by half a tile toward negative y.
		get{return new Vector2( 0.0f, -0.5f * Grid.TILE_SIZE);}
	}
}

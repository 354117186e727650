/*
 * Tower definition for NPCs. After the base constructor parses the JSON, it overwrites the combat
 * and reward fields that the JSON contains; absent keys keep the base values.
 */
using UnityEngine;
using System;
using LitJson;

public class NPCEntityDefinition : TowerEntityDefinition
{
	
	#region Public Methods

	public NPCEntityDefinition(JsonData definition) : base(definition)
	{
		_setValues(definition);
	}

	#endregion

	#region Public Properties
	
	public override Type entityType 
	{
		get { return typeof(NPCEntity); }
	}
	
	#endregion

	#region Private Methods
	
	void _setValues(JsonData definition)
	{
		if(definition.Contains("attackDamage"))
		{
			// GetFloat reads the stored value whether it is an integer or a double.
			this.attackDamage = definition["attackDamage"].GetFloat();
		}
		if(definition.Contains("damageType"))
		{
			// LitJson's explicit int conversion expects an integer-typed value, so damageType, hp
			// and salePrice must be stored as whole numbers.
			this.damageType = (int)definition["damageType"];
		}
		if(definition.Contains("hp"))
		{
			this.hp = (int)definition["hp"];
		}
		if(definition.Contains("attackSpeed"))
		{
			this.attackSpeed = definition["attackSpeed"].GetFloat();
		}
		if(definition.Contains("range"))
		{
			this.range = definition["range"].GetFloat();
		}
		if(definition.Contains ("xp")) {
			Log.Debug(("definition type" + definition["xp"].GetJsonType ()));
			// xp is read through GetFloat and then truncated, so 2.7 becomes 2.
			this.xp = (int)definition["xp"].GetFloat ();
		}
		if(definition.Contains("salePrice"))
		{
			this.salePrice = (int)definition["salePrice"];
		}
	}
	
	#endregion
}

/*
 * Definition type for NPC enemies; it reuses the enemy definition parsing and only reports
 * NPCEnemyEntity as the type to build.
 */
using System;
using LitJson;
using UnityEngine;

public class NPCEnemyEntityDefinition : EnemyEntityDefinition
{
    #region Public Methods
    public NPCEnemyEntityDefinition(JsonData definition) : base(definition)
    {
    }
   
    #endregion

    #region Public Properties

    public override Type entityType 
    {
	    get { return typeof(NPCEnemyEntity); }
    }
    #endregion
}

/*
 * Bomb definition with nothing beyond the area definition's radius.
 */
using UnityEngine;

public class SpecialPowerBombDefinition : SpecialPowerAreaDefinition {
	
}

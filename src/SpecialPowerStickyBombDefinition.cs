/*
 * Sticky bomb definition; it adds nothing, and the bomb's range detector reads its inherited
 * radius.
 */
using UnityEngine;
using LitJson;

public class SpecialPowerStickyBombDefinition : SpecialPowerBombDefinition
{
}

/*
 * Mine power definition; it adds nothing to the base fields.
 */
using UnityEngine;
using LitJson;

public class SpecialPowerMineDefinition : SpecialPowerDefinition
{
}

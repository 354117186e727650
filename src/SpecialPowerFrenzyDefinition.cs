/*
 * Frenzy power definition; it adds nothing to the base fields.
 */
using UnityEngine;
using LitJson;

public class SpecialPowerFrenzyDefinition : SpecialPowerDefinition
{
}

/*
 * Power definition with an added radius field.
 */
using UnityEngine;

public class SpecialPowerAreaDefinition : SpecialPowerDefinition
{
	public float radius;
}

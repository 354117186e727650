/*
 * Stores block and dodge values, and each setter clamps its input into the range 0 to 1.
 */
using UnityEngine;

public class ChancesDefinition
{
	private float _block = 0f;

	public float block
	{
		get
		{
			return _block;
		}
		set
		{
			// For example, setting 1.5 stores 1, and setting -0.2 stores 0.
			_block = Mathf.Clamp01(value);
		}
	}

	private float _dodge = 0.05F;

	public float dodge
	{
		get
		{
			return _dodge;
		}
		set
		{
			_dodge = Mathf.Clamp01(value);
		}
	}
}

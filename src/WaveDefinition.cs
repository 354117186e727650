/*
 * Copies one wave's data and gathers every subwave whose WaveId matches, in the data table's
 * enumeration order. Level changes the factor fields each time an infinite wave repeats, while
 * marker and delay times are read from the stored Wave object.
 */
using System.Collections.Generic;

public class WaveDefinition
{

	public string id;

	private Wave _waveObject;

	public float factorHP;

	public float factorAD;

	public float factorAS;

	public float factorSpeed;

	public float factorDodge;

	public float factorBlock;

	public float factorCoins;

	public float factorXP;

	public bool isInfinite;

	public int maxGold;

	public List<SubWaveDefinition> subWaves = new List<SubWaveDefinition>();

	public WaveDefinition(Wave wave)
	{


		_waveObject = wave;
		id = _waveObject.Id;
		factorHP = wave.FactorHP;
		factorAD = wave.FactorAD;
		factorAS = wave.FactorAS;
		factorSpeed = wave.FactorSpeed;
		factorDodge = wave.FactorDodge;
		factorBlock = wave.FactorBlock;
		factorCoins = wave.FactorCoins;
		factorXP = wave.FactorXP;
		maxGold = wave.MaxGold;
		isInfinite = wave.IsInfinite;

		foreach (string subwaveId in DataModel.current.Subwaves.Keys)
		{
			Subwave subwave = DataModel.current.Subwaves[subwaveId];

			if (subwave.WaveId == id)
			{
				subWaves.Add(new SubWaveDefinition(subwave.Id));
			}
		}
	}

	/// <summary>
	/// Gets the total enemy count.
	/// </summary>
	/// <returns>total enemy number the wave has</returns>
	public int GetTotalEnemyCount()
	{
		int returnValue = 0;

		foreach (SubWaveDefinition def in subWaves)
		{
			returnValue += def.enemyList.Count;
		}

		return returnValue;
	}

	/// <summary>
	/// Returns the subwave with the smallest initDelay, keeping the earliest in the list on ties.
	/// Returns null when there are none.
	/// </summary>
	public SubWaveDefinition GetFirstSubWave()
	{
		if (subWaves.Count == 0)
		{
			return null;
		}

		SubWaveDefinition result = subWaves[0];

		foreach (SubWaveDefinition def in subWaves)
		{
			if (def.initDelay < result.initDelay)
			{
				result = def;
			}
		}

		return result;
	}

	/// <summary>
	/// The value comes straight from the wave data, in seconds. SubWave divides the early-call
	/// reward by it.
	/// </summary>
	public int getTimeInSecsToShowMarker()
	{
		int result = 5;

		result = _waveObject.WaveMarkerDurationTime;

		return result;
	}

	/// <summary>
	/// The number of seconds Level waits on the mini-game clock, after this wave is dequeued,
	/// before building its subwaves.
	/// </summary>
	public int getDelayInSecsToAppearAfterLastEvent()
	{
		int result = 5;

		result = _waveObject.DelayToAppearAfterLastEvent;

		return result;
	}
}

/*
 * Copies one subwave row from the data tables, keyed by its id. Its distinct-enemy list stays
 * empty until LevelDefinition.getEnemyPreviewList fills it.
 */
using System.Collections.Generic;

public class SubWaveDefinition
{

	public List<string> enemyList;

	public float initDelay;

	public float spawnDelay;

	public string spawnPointId;

	public int maxGold;

	public float waveMarkerDisplayTime;

	public string sbwaveId;

	private List<string> enemiesGroupDistinct = new List<string>();

	public SubWaveDefinition(string subwaveId)
	{
		Subwave subwave = DataModel.current.Subwaves[subwaveId];

		enemyList = subwave.EnemyList;

		initDelay = subwave.InitDelay;

		spawnDelay = subwave.SpawnDelay;

		spawnPointId = subwave.SpawnPointId;

		maxGold = subwave.MaxGold;

		waveMarkerDisplayTime = subwave.WaveMarkerPreviewTime;

		this.sbwaveId = subwaveId;
	}

	public void setEnemiesGroupDistinct(List<string> enemiesList)
	{
		this.enemiesGroupDistinct = enemiesList;
	}

	public List<string> getEnemiesGroupDistinct()
	{
		return this.enemiesGroupDistinct;
	}
}

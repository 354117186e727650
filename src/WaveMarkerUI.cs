/*
 * Creates and configures one marker per subwave under this object. Only the first marker for each
 * spawn point is visible: later ones get a panel alpha of 0 but still count down and register.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaveMarkerUI : DisposableSingleton<WaveMarkerUI>
{
	public Transform waveMarkerDisplayPrefab;

	public void CreateWaveMarkerDisplay(WaveDefinition waveDef, List<SubWave> subwavesList)
	{
        List<string> spawnPointIds = new List<string>();
		foreach (SubWave _subwave in subwavesList)
		{
            Transform go = Instantiate(waveMarkerDisplayPrefab) as Transform;
            WaveMarkerDisplay display = go.gameObject.GetComponent<WaveMarkerDisplay>();
            display.transform.parent = this.transform;
            // Ids are compared here exactly as given, while each marker uppercases them for its
            // own lookup.
            if(spawnPointIds.Contains(_subwave.definition.spawnPointId)){
                display.panel.alpha = 0f;
            }else{
                spawnPointIds.Add(_subwave.definition.spawnPointId);
            }
           
			display.transform.localScale = Vector3.one;
			display.transform.localPosition = Vector3.zero;
			display.Configure(_subwave);
		}
	}
}

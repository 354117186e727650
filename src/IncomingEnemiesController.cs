/*
 * Shows a row of the current subwave's distinct enemy types before a battle. The scene model is
 * taken from SceneTransitionManager or created and registered there, and Start then builds one
 * render panel per enemy id under IncomingEnemies, centred on the container.
 */
using System.Collections.Generic;
using UnityEngine;

public class IncomingEnemiesController : PopupController {

	public class Model : SceneModel
	{
		public SubWave subwave;
	}

	public GameObject IncomingEnemies;
	new Model model=null;
	public GameObject renderPanelPrefab;

	public IncomingEnemiesController(SubWave subwave)
	{
		model = SceneTransitionManager.CurrentSceneDM as Model;
		if(model==null)
		{
			model = new Model();
			SceneTransitionManager.ReplaceCurrentSceneModel(model);
		}
		
		// The subwave comes from Level's actualSubWave, not from the constructor argument.
		model.subwave = DisposableSingleton<Level>.instance.actualSubWave;
	}

	void Start()
	{
		model=(SceneTransitionManager.CurrentSceneDM as Model);
		if(model==null)
		{
			model = new Model();
			SceneTransitionManager.ReplaceCurrentSceneModel(model);
		}
		configureScene();
	}

	public void configureScene()
	{
		GenerateEnemyPreview();
	}

	/// <summary>
	/// Reads the enemy list straight from Level, not from model.subwave.
	/// </summary>
	private void GenerateEnemyPreview()
	{

		List<string> list = DisposableSingleton<Level>.instance.actualSubWave.definition.getEnemiesGroupDistinct();
		
		float stepposition=70f;
		// Panels are spaced 98 units apart (70 × 1.4).
		float characterStepPosition= stepposition * 1.4f;
		
		// This centres the row, so with 3 enemies startPointX is 98 × 2 / 2 = 98 and the panels
		// land at -98, 0 and 98.
		float startPointX = characterStepPosition * (list.Count - 1) / 2;

		int index=0;
		//Recorremos los personajes.
		foreach(string enemyId in list)
		{
			float charPosition = index * characterStepPosition - startPointX;
			
			// Throws if an enemy id has no entry in the definition table or the entry is not an
			// enemy definition.
			EnemyEntityDefinition def = (EnemyEntityDefinition)Singleton<EntityDefinitionFactory>.instance.entityDefinitions[enemyId];
			GameObject newCharacter = Instantiate(renderPanelPrefab) as GameObject;
			newCharacter.name = def.assetName;
			newCharacter.transform.parent = IncomingEnemies.transform;
			newCharacter.transform.localPosition = new Vector3(charPosition, 0, 0);
			Log.Debug("Prebattle: loading asset: " + def.assetName);
			newCharacter.GetComponent<RenderCharacterController>().Configure(def, RenderCharacterController.GetDefaultConfig());
			newCharacter.transform.localScale = new Vector3(1, 1, 1);
			
			Transform t = newCharacter.transform.FindChild("Render");
			Vector3 v3=t.localScale;
			// The definition's scale multiplies the Render child's own x and y scale, and z is
			// forced to 1.
			t.localScale = new Vector3(def.scale * v3.x, def.scale * v3.y, 1f);
			
			index++;
		}
		
	}
	
	/// <summary>
	/// Includes inactive children, because GetComponentsInChildren is passed true.
	/// </summary>
	private void SetLayerRecursively(GameObject go, int layerNumber)
	{
		foreach (Transform trans in go.GetComponentsInChildren<Transform>(true))
		{
			trans.gameObject.layer = layerNumber;
		}
	}

}

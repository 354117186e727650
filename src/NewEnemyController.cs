/*
 * Shows a popup describing one enemy type: localized name, description, stats and skill texts, a
 * skill icon, and a rendered model scaled to fit. When opened from an in-game marker, it pauses
 * the minigame on Start and restores the saved pause and fast-forward state on close; otherwise
 * closing just closes the popup.
 */
using UnityEngine;

public class NewEnemyController : PopupController
{
	public class Model : PopupDataModel
	{
		public EnemyEntityDefinition enemyEntityDef;

		/// <summary>
		/// True by default, so the popup pauses the minigame unless the caller sets this to false.
		/// </summary>
		public bool comeFromMarker = true;
	}
	
	public GameObject newEnemyNotification;
	public GameObject newEnemyCenterBody;
	public GameObject newEnemyTransform;
	public GameObject newEnemyPreFab;
	public GameObject maxEnemySize;
	public UILabel EnemyName;
	public UILabel EnemyDescription;
	public UILabel EnemyHP;
	public UILabel EnemySpeed;
	public UILabel EnemySkillName;
	public UILabel EnemySkillDescription;
	public UISprite SkillSprite;
	EnemyEntityDefinition enemyEntityDef;

	bool isPaused;
	bool isFastForward;

	new Model model
	{
		get { return this.popupModel as Model; }
	}
	
	public void Start()
	{
		if(model.comeFromMarker)
		{
			// Both flags are saved before pausing so that closing the popup restores the state
			// from before it opened.
			isPaused = DisposableSingleton<MinigameManager>.instance.isPaused;
			isFastForward = DisposableSingleton<MinigameManager>.instance.isFastForward;
			DisposableSingleton<MinigameManager>.instance.isPaused = true;
		}
		
		enemyEntityDef = model.enemyEntityDef;
		setLabels ();
		setEnemyAsset ();
	}
	
	void setLabels ()
	{
		// Each label is looked up under the enemy's templateId plus a fixed suffix.
		EnemyName.text = Localization.instance.Get (enemyEntityDef.templateId+"_name");
		EnemyDescription.text = Localization.instance.Get (enemyEntityDef.templateId+"_description");
		EnemyHP.text = Localization.instance.Get (enemyEntityDef.templateId+"_hp");
		EnemySpeed.text = Localization.instance.Get (enemyEntityDef.templateId+"_speed");
		EnemySkillName.text = Localization.instance.Get (enemyEntityDef.templateId+"_special_name");
		EnemySkillDescription.text = Localization.instance.Get (enemyEntityDef.templateId+"_special");
	}
	
	void setEnemyAsset()
	{
		string skillname = enemyEntityDef.skillId;
		
		// If the enemy's skill id is not among the known skills, the icon is hidden instead of
		// left showing an old sprite.
		if (DataModel.current.Skills.ContainsKey (skillname))
		{
			SkillSprite.spriteName = DataModel.current.Skills [skillname].Asset.Icon;
		}
		else
		{
			SkillSprite.enabled = false;
		}
		
		GameObject newCharacter = Instantiate (newEnemyPreFab) as GameObject;
		newCharacter.name = enemyEntityDef.assetName;
		newCharacter.transform.parent = newEnemyTransform.transform;
		newCharacter.transform.localPosition = new Vector3 (0, 0, 0);
		Log.Debug ("Prebattle: loading asset: " + enemyEntityDef.assetName);
		newCharacter.GetComponent<RenderCharacterController> ().Configure (enemyEntityDef, RenderCharacterController.GetDefaultConfig ());
		newCharacter.transform.localScale = new Vector3 (1, 1, 1);
		
		Transform t = newCharacter.transform.FindChild ("Render");
		Vector3 v3 = t.localScale;
		// Enemies further from scale 1 are drawn smaller: scale 1 gives 0.9, while 1.2 and 0.8
		// both give 0.7.
		float characterSize = 0.9f - Mathf.Abs (enemyEntityDef.scale - 1.0f);
		// Both x and y use maxEnemySize's x scale, so the model keeps square proportions whatever
		// its own Render scale was.
		t.localScale = new Vector3 (characterSize * maxEnemySize.transform.localScale.x,
		                           characterSize * maxEnemySize.transform.localScale.x,
		                            1f);
		            
	}
	
	public void closeNewEnemyScene()
	{
		playSound ("okPopupButton");
		Log.Debug("closeNewEnemyScene");
		// In the marker case, the saved minigame flags are restored and the marker's notification
		// display is destroyed instead of calling Close.
		if(model.comeFromMarker)
		{
			DisposableSingleton<MinigameManager>.instance.isPaused = isPaused;
			DisposableSingleton<MinigameManager>.instance.isFastForward = isFastForward;
			Singleton<NewEnemyNotificationUI>.instance.newEnemyMarker.destroyNotificationDisplay ();
		}
		else
		{
			Close();
		}
	}
	
	void playSound(string keySound)
	{
		Singleton<AudioManager>.instance.playSoundFromStringKey(keySound);
	}
}

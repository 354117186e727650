/*
 * Shows one character as an animated skeleton prefab under heroAvatar and fills the nearby icons,
 * labels and buttons from a RenderCharacterConfig. Every Configure overload stores the config and
 * hands a CharacterWrapper to _Configure. That method replaces the previous instance, loads the
 * prefab, picks skin and animation, then updates each assigned widget. playCharacterAnimation and
 * the two navigation methods act on the stored character and instance.
 */
using UnityEngine;
using System.Collections;

public class RenderCharacterController : MonoBehaviour
{
  public GameObject heroAvatar;
  public UISprite affinityIcon;
  public GameObject ApIcon;    
  public UISprite Rarity;
  public UISprite skillIcon;
  public UIButton trainingButton;
  public UIButton previewButton;
  public GameObject costObject;
  public UILabel costLabel;
  public GameObject deckCostObject;
  public UILabel deckCostLabel;

  private GameObject renderGameObject;
  /// <summary>
  /// Last configured character; its id lets _Configure skip rebuilds, and the navigation methods
  /// read it.
  /// </summary>
  private CharacterWrapper character;
  private RenderCharacterConfig _config;

  /// <summary>
  /// Unset bools default to false, so a fresh config loops, shows affinity, rarity and skill icons,
  /// uses the max-level skin and leaves the rest off.
  /// </summary>
  public class RenderCharacterConfig
  {
    public bool specialAbilityAnimation;
    public bool showApIcon;
    public bool showCost;
    public bool showDeckCost;
    public bool trainingButton;
    public bool previewButton;
    public bool dragAnimation;
    public bool playANewAnimation;

    public bool showAffinityIcon = true;
    public bool animationLoop = true;
    public bool showRarityIcon = true;
    public bool showSkillIcon = true;
    public bool maxLevel = true;
    public string playNewAnimationString = string.Empty;
  }

  public static RenderCharacterConfig GetDefaultConfig()
  {
    return new RenderCharacterConfig();
  }

  public static RenderCharacterConfig GetStopConfig()
  {
    RenderCharacterConfig config = new RenderCharacterConfig();
    config.animationLoop = false;
    return config;
  }

  public void Configure(TowerEntityTemplate _characterTemplate, RenderCharacterConfig config)
  {
    CharacterWrapper character = _characterTemplate == null ? null : new CharacterWrapper(_characterTemplate);
    _config = config;
    _Configure(character);
  }

  public void Configure(CharacterEntityDefinition _character, RenderCharacterConfig config)
  {
    CharacterWrapper character = _character == null ? null : new CharacterWrapper(_character);
    _config = config;
    _Configure(character);
  }

  public void Configure(CharacterWrapper _character, RenderCharacterConfig config)
  {
    _config = config;
    _Configure(_character);
  }

  private void _Configure(CharacterWrapper _character)
  {
    // Null hides this object and clears character, so the next non-null character is always
    // rebuilt, even with the same id.
    if (_character == null)
    {
      this.gameObject.SetActive(false);
      this.character = _character;
      return;
    }

    // For the same id the new config is already in _config but nothing is reapplied, so widgets
    // keep their earlier state until another character arrives.
    if (this.character != null && this.character.id == _character.id)
    {
      return;
    }

    if (renderGameObject != null)
    {
      Destroy(renderGameObject);
    }

    this.character = _character;

    this.gameObject.SetActive(true);

    // Loading from the cache if the Prefab is in one
    GameObject prefabCache;

    // A positive bundle id selects the preloaded prefab keyed by that id; otherwise Resources
    // loads it by asset name.
    if ( character.characterDef != null && character.characterDef.assetBundleId > 0 )
    {
      prefabCache = Singleton<CurrentGame>.instance.characterPrefabs[character.characterDef.assetBundleId];
    }
    else
    {
      prefabCache = Resources.Load(character.assetName, typeof(GameObject)) as GameObject;
    }

    // On a missing prefab the object stays active with character already set, so a repeat call
    // with the same id stops at the id check.
    if (prefabCache == null)
    {
      Log.Error("RenderCharacterController._Configure... missing asset: " + character.assetName + ", bundle id: " + (character.characterDef != null ? character.characterDef.assetBundleId : 0) );
      return;
    }
    this.renderGameObject = (GameObject)Instantiate(prefabCache, Vector3.zero, Quaternion.Euler(270f, 0f, 0f));
    // Copies heroAvatar's layer before reparenting, then resets localPosition and localScale so
    // the model sits at the avatar's origin at unit scale.
    SetLayerRecursively(renderGameObject, heroAvatar.layer);
    renderGameObject.transform.parent = this.heroAvatar.transform;
    renderGameObject.transform.localPosition = Vector3.zero;
    renderGameObject.transform.localScale = Vector3.one;

    SkeletonAnimation skeletonAnimation = renderGameObject.GetComponentInChildren<SkeletonAnimation>();
    SkeletonComponent skeletonComponent = renderGameObject.GetComponentInChildren<SkeletonComponent>();
    skeletonComponent.alwaysAnimate = true;

    if (skeletonAnimation == null)
    {
      Log.Error("skeleton not found!");
      return;
    }

    // Only tower definitions get a level skin, named one past the maximum: maxPossibleHeroLevel 4
    // gives lv5; a missing skin is logged and the current skin stays.
    if (_character.characterDef is TowerEntityDefinition && _config.maxLevel)
    {
      // set skin according to max allowed level,
      string skinName = "lv" + (((TowerEntityDefinition)_character.characterDef).maxPossibleHeroLevel + 1);
      Spine.Skin skin = skeletonAnimation.skeleton.Data.FindSkin(skinName);
      if (skin != null)
      {
        skeletonAnimation.skeleton.SetSkin(skin);
        skeletonAnimation.skeleton.SetSlotsToSetupPose();
      }
      else
      {
        Log.Error("TowerEntity.Upgrade()... couldn't find the skin " + skinName + " of templateId=" + _character.templateId);
      }
    }

    // With looping off no animation is chosen here; playCharacterAnimation can set one later.
    if (_config.animationLoop)
    {
      skeletonAnimation.loop = true;
      // Heroes use special ability, drag or idle in that order of precedence; other characters use
      // the configured custom animation or else run.
      if (_character.isHero())
      {
        if (_config.specialAbilityAnimation)
        {
          StartCoroutine(showSpecialAbility(skeletonAnimation));
        }
        else if (_config.dragAnimation)
        {
          skeletonAnimation.animationName = "drag";
        }
        else
        {
          skeletonAnimation.animationName = "idle";
        }
      }
      else if (_config.playANewAnimation)
      {
          skeletonAnimation.animationName = _config.playNewAnimationString;
      }
      else
      {
        skeletonAnimation.animationName = "run";
      }
    }


    if (affinityIcon != null)
    {
      // The sprite is looked up by affinity id as a string; both active state and enabled follow
      // showAffinityIcon.
      affinityIcon.spriteName = DataModel.current.Affinities[_character.affinityId.ToString()].SpriteName.ToString();
			affinityIcon.gameObject.SetActive(_config.showAffinityIcon);
			affinityIcon.enabled = _config.showAffinityIcon;		
    }
    
    // Only heroes get cost labels, read from their TowerEntityDefinition; labels are filled even
    // when the object is hidden.
    if (costObject != null && _character.isHero())
    {
      costObject.SetActive(_config.showCost);
      costLabel.text = ((TowerEntityDefinition)_character.characterDef).price.ToString();
    }
    if (deckCostObject != null && _character.isHero())
    {
      deckCostObject.SetActive(_config.showDeckCost);
      deckCostLabel.text = ((TowerEntityDefinition)_character.characterDef).deckCost.ToString();
    }

    if (ApIcon != null && _character.isHero())
    {
      TowerEntityDefinition heroDef = (TowerEntityDefinition)_character.characterDef;
      // Starts true, so a hero without baseStatsLevel counts as fully upgraded and hides the icon.
      bool areAllStatsFullUpgraded = true;

      if (heroDef.baseStatsLevel != null)
      {
        foreach (string statKey in heroDef.baseStatsLevel.Keys)
        {
          string statTemplateId = heroDef.baseStatsLevel[statKey];
          // A stat is full only at UpgradeNum 3, and a stat with no record ends the scan as not
          // full; stats at 3 and 2 give false, so the AP icon shows.
          if (DataModel.current.HeroesStatsUpgrades.ContainsKey(statTemplateId))
          {
            areAllStatsFullUpgraded = areAllStatsFullUpgraded && (DataModel.current.HeroesStatsUpgrades[statTemplateId].UpgradeNum == 3);
          }
          else
          {
            areAllStatsFullUpgraded = false;
            break;
          }
        }
      }

      ApIcon.SetActive(_config.showApIcon && !areAllStatsFullUpgraded);
    }
    
    // showRarityIcon is in the condition, so enabled is only ever set true here; false leaves the
    // sprite as it was.
    if (_character.isHero() && Rarity != null && _config.showRarityIcon)
    {
      this.Rarity.enabled = _config.showRarityIcon;
      string rarityId = DataModel.current.Heroes[_character.templateId].RarityId;
      Rarity.spriteName = DataModel.current.Rarities[rarityId].SpriteName;
    }
    
    if ( trainingButton != null )
    {
      trainingButton.enabled = _config.trainingButton;
    }

    if ( previewButton != null )
    {
      previewButton.enabled = _config.previewButton;
    }
		
		
		if ( skillIcon != null )
		{
      skillIcon.enabled = _config.showSkillIcon;

      // Heroes read the skill from Heroes and every other character from Enemies, both keyed by
      // templateId.
      string skillId = null;
      if (_character.isHero())
      {
        skillId =  DataModel.current.Heroes[_character.templateId].SkillId;
      }
      else
      {
        skillId =  DataModel.current.Enemies[_character.templateId].SkillId;
      }

      skillIcon.spriteName = DataModel.current.Skills[skillId].Asset.Icon;
		}
  }

  /// <summary>
  /// GetComponentsInChildren includes the root and, with true, inactive children, so the whole
  /// hierarchy gets the layer.
  /// </summary>
  private void SetLayerRecursively(GameObject go, int layerNumber) {
    foreach (Transform child in go.GetComponentsInChildren<Transform>(true))
    {
      child.gameObject.layer = layerNumber;
    }
  }

  /// <summary>
  /// Plays idle, idle, special ability in a loop, switching on each completion: animationCount
  /// starts at 1, the first completion raises it to 2 and replays idle, the second sees 2, resets
  /// to 0 and starts the special ability, and the next two count back up.
  /// </summary>
  private IEnumerator showSpecialAbility(SkeletonAnimation skeletonAnimation)
  {
    int animationCount = 1;
    skeletonAnimation.animationName = "idle";// idle at first
    System.EventHandler<Spine.CompleteArgs> onComplete = (object sender, Spine.CompleteArgs e) =>
    {
      if (animationCount > 1)
      {
        animationCount = 0;
        skeletonAnimation.animationName = "special_ability";// after repeat 2 times special ability animation then
      }
      else
      {
        ++animationCount;
        skeletonAnimation.animationName = "idle";
      }
    };
    skeletonAnimation.state.Complete += onComplete;
    // The endless loop only keeps the coroutine alive; the Complete handler does the switching.
    while (true)
    {
      yield return 0;
    }
  }

  private SkeletonAnimation getSkeleton()
  {
    if (renderGameObject == null)
    {
      Log.Debug("renderGameObject not found!");
      return null;
    }
    SkeletonAnimation skeletonAnimation = renderGameObject.GetComponentInChildren<SkeletonAnimation>();
    if (skeletonAnimation == null)
    {
      Log.Debug("skeleton not found!");
      return null;
    }

    return skeletonAnimation;
  }

  public void playCharacterAnimation(string animationName)
  {
    SkeletonAnimation skeletonAnimation = getSkeleton();
    if (skeletonAnimation != null)
    {
      skeletonAnimation.animationName = animationName;
    }
  }

  /// <summary>
  /// Training opens only after the post-tutorial flow reaches _END, with the card id passed.
  /// </summary>
  public void goToTraining()
  {
    if (Singleton<UserProfileManager>.instance.userProfile.postTutorialState != PostTutorialState.Step._END)
      return;
    SceneTransitionManager.PushToScene(SceneRegistry.Scene.HeroTrainingPointsScene,
        new HeroTrainingPointsController.Model() { cardId = this.character.id });
  }

  public void goToPreview()
  {
    // LoadingLock blocks repeat calls and is set but not cleared here; the cast gives a null
    // definition for non-enemy characters.
    if (Singleton<CurrentGame>.instance.LoadingLock)
      return;
    Singleton<CurrentGame>.instance.LoadingLock = true;

    NewEnemyController.Model model = new NewEnemyController.Model();
    model.enemyEntityDef = this.character.characterDef as EnemyEntityDefinition;
    model.comeFromMarker = false;
    PopupManager.ShowPopup(model, SceneRegistry.Scene.NewEnemy);
  }
}

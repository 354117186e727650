/*
 * Shows details for the selected hero, or an empty-state message when none is selected. Setting
 * hero fills the name, stats, role, range and speed bands, skill and training progress, which is
 * the sum of upgrade counts out of 12. Training and selling both take CurrentGame's LoadingLock to
 * block repeated taps. Training saves the deck before switching scenes. Selling checks the
 * owned-hero minimum and the last-hero-on-deck rule, asks for confirmation and then raises
 * OnSellSelectedHero.
 */
using UnityEngine;
using System.Collections;

public class InfoPanel : MonoBehaviour
{
    public delegate void SellSelectedHero();
    public event SellSelectedHero OnSellSelectedHero;

    public UILabel heroNameLabel;

    public UILabel hpLabel;
    public UILabel damageLabel;
    public UILabel sellPriceLabel;
    public UILabel rangeLabel;
    public UILabel speedLabel;

    public UILabel skillLabel;
    public UILabel skillDescriptionLabel;
    public UISprite skillSprite;

    public UILabel talentProgressLabel;
    public UISprite barProgressSprite;

    public UILabel coinsLabel;

    public UILabel roleLabel;
    public UILabel roleDescriptionLabel;
    public UISprite roleSprite;

    public GameObject panel;
    public GameObject message;

    public GameObject sellButton;
    public GameObject buttons;

    public UIButton buttonSell;
    public UIButton buttonTrain;
    public TeamManagementController teamManagementController; 

    UserProfile userProfile
    {
        get
        {
            return Singleton<UserProfileManager>.instance.userProfile;
        }
    }

    TowerEntityDefinition _hero;

	private int MAX_LEVEL = 12;	

    public TowerEntityDefinition hero
    {
        get
        {
            return _hero;
        }
        set
        {
            _hero = value;

            // Null hides the details panel and shows the placeholder message instead.
            if (_hero == null)
            {
                panel.SetActive(false);
                message.SetActive(true);
                return;
            }

            panel.SetActive(true);
            message.SetActive(false);

            _SetLabels();
            _SetSkills();
            StartCoroutine(_SetTalents());
            
            buttons.SetActive(true);

            // Once the tutorial is done but the post-tutorial steps are not at _END, sell and
            // train are disabled; this setter never re-enables them.
            if ((userProfile.tutorialState == UserProfile.TutorialState.tutorialDone)
                && (userProfile.postTutorialState != PostTutorialState.Step._END))
            {
                buttonSell.enabled = false;
                buttonTrain.enabled = false;
            }
        }
    }

    IEnumerator Start()
    {
        // Waiting until the end of the first frame makes the panel start hidden with the message
        // showing.
        yield return new WaitForEndOfFrame();
        panel.SetActive(false);
        message.SetActive(true);
    }

    void _SetLabels()
    {
        heroNameLabel.text = Localization.instance.Get(_hero.templateId + "_name");

        hpLabel.text = _hero.hp.ToString();
        damageLabel.text = _hero.attackDamage.ToString();
        sellPriceLabel.text = "+" + _hero.salePrice.ToString();
        coinsLabel.text = _hero.price.ToString();

        // Role ids missing from the data model fall back to role "1", so the lookup below cannot
        // miss.
        string roleId = ""+_hero.roleId;
        if(!DataModel.current.Roles.ContainsKey(roleId))
        {
            roleId = "1";
        }
        Role role = DataModel.current.Roles[roleId];
        roleLabel.text = Localization.instance.Get("role_" + role.Id + "_name");
        roleDescriptionLabel.text = Localization.instance.Get("role_" + role.Id + "_desc");
        roleSprite.spriteName = role.SpriteName;

        // Picks the first band, in key enumeration order, whose Value is at least the range scaled
        // by its "Range" factor. If none qualifies, the label keeps its previous text.
        foreach (string rangeKey in DataModel.current.Ranges.Keys)
        {
            Range range = DataModel.current.Ranges[rangeKey];
            if (_hero.range * _hero.factorList["Range"] <= range.Value)
            {
                rangeLabel.text = range.Name;
                break;
            }
        }

        foreach (string speedKey in DataModel.current.Speeds.Keys)
        {
            Speed speed = DataModel.current.Speeds[speedKey];
            if (_hero.attackSpeed * _hero.factorList["AttackSpeed"] <= speed.Value)
            {
                speedLabel.text = speed.Name;
                break;
            }
        }
    }

    void _SetSkills()
    {
        skillLabel.text = Localization.instance.Get(_hero.templateId + "_special_name");
        skillDescriptionLabel.text = Localization.instance.Get(_hero.templateId + "_special");
        skillSprite.spriteName = _hero.skillDataModel.Asset.Icon;
    }

    IEnumerator _SetTalents()
    {
		float currentLevel = 0;
       
		// Each stat names its current upgrade entry. Null or empty names count as level 0, and the
		// others add their UpgradeNum to the total.
		foreach (string statName in _hero.baseStatsLevel.Keys)
		{
			string upStatName = _hero.baseStatsLevel[statName];
			if((null != upStatName) && (upStatName != string.Empty))
			{
	            currentLevel += DataModel.current.HeroesStatsUpgrades[upStatName].UpgradeNum;
			}
		}

        barProgressSprite.fillAmount = currentLevel/MAX_LEVEL;
        // Float division keeps fractions. For example, a total of 6 gives fillAmount 0.5 and the
        // text "50% " followed by the localised "Trained".
        talentProgressLabel.text  = Mathf.Round(currentLevel * 100/MAX_LEVEL) + "% " + Localization.instance.Get("Trained");
        yield return new WaitForEndOfFrame();
    }

    public void goToTraining()
    {
        // The shared lock makes a second tap ignored while a scene load or sell prompt is already
        // in progress.
        if (Singleton<CurrentGame>.instance.LoadingLock) return;
        Singleton<CurrentGame>.instance.LoadingLock = true;
        StartCoroutine(GoToTrainingCoroutine());
    }

    IEnumerator GoToTrainingCoroutine()
    {
        int popupId = LoadingPopupManager.ShowLoadingPopup(0, SceneRegistry.Scene.LoadingPopUPScene.ToString());
        // The scene transition waits until the loading curtain reports FINISHED.
        while (Singleton<CurtainController>.instance.status != CurtainController.CurtainStatus.FINISHED)
        {
            yield return 0;
        }

        // The deck is saved completely before the training scene opens for this hero's id.
        yield return StartCoroutine(teamManagementController.OnSaveDeckCoroutine());
        SceneTransitionManager.PushToScene(SceneRegistry.Scene.HeroTrainingPointsScene, new HeroTrainingPointsController.Model() { cardId = this.hero.id });
    }


    public void OnSellHero()
    {
        if (Singleton<CurrentGame>.instance.LoadingLock) return;
        // The lock is taken only after the sell checks pass, so a refused sale leaves it free.
        if (!CanSellHeroes()) return;

        Singleton<CurrentGame>.instance.LoadingLock = true;

        string title_ = Localization.instance.Get("YesNo_sellHero");
        string mesage = Localization.instance.Get("YesNo_sellHeroText");
        PopupManager.ShowPopup(StandardPopupDataModel.NoYes(title_, mesage, () => ConfirmSell(), null));
    }

    void ConfirmSell()
    {
        Reporting.HeroSale(hero.StatDescription(), hero.salePrice.ToString());
        if (OnSellSelectedHero != null) OnSellSelectedHero();
    }

    public bool CanSellHeroes()
    {
        // Selling is refused when the owned count is at or below the minimum. With a minimum of 3,
        // owning 3 heroes blocks a sale and owning 4 allows it. "###" in the message is replaced
        // with that number.
        int minHeroesForSelling = int.Parse(DataModel.current.GameParameters["minHereosForSelling"].Value);
        if (userProfile.ownedHeroCards.Count <= minHeroesForSelling)
        {
            string title_ = Localization.instance.Get("ok_minHeroesForSelling_title");
            string msg_ = Localization.instance.Get("ok_minHeroesForSelling_message").Replace("###", minHeroesForSelling.ToString());
            PopupManager.ShowPopup(StandardPopupDataModel.Ok(title_, msg_));
            return false;
        }
        Deck deck = userProfile.decks[userProfile.currentDeckId];
        // The deck is cleaned before the membership and count checks, so they see the cleaned
        // list.
        TeamManagementController.CleanDeck(deck);

        if (deck.heroCardIds.Contains(hero.id))
        {
            // A hero that is the only one on the current deck cannot be sold; heroes not on the
            // deck skip this check.
            if (deck.heroCardIds.Count <= 1)
            {
                string title_ = Localization.instance.Get("ok_lastHeroOnDeck_title");
                string msg_ = Localization.instance.Get("ok_lastHeroOnDeck_message");
                PopupManager.ShowPopup(StandardPopupDataModel.Ok(title_, msg_));
                return false;
            }
        }

        return true;
    }
}

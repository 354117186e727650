/*
 * Shows one hero card slot: Configure fills the rarity, affinity and cost from the hero
 * definition, consumes a stored "new" flag and loads the icon, falling back to the built-in atlas.
 * A click hides the new badge and raises OnSelectHeroItem with the definition and this item. The
 * UsedOnDeck setter swaps between the normal and the disabled sprite and plays or freezes the
 * selection animation. The cost colour is grey when on deck, red when unaffordable, white
 * otherwise.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class HeroListItem : MonoBehaviour
{
    public UISprite heroSprite;
    public UISprite heroDisabledSprite;
    public UISprite raritySprite;
    public UISprite affinitySprite;
    public UILabel coinsLabel;
    public Animator animator;
    public GameObject bracketsObject;
    public GameObject newObject;

    public delegate void SelectHeroListItem(TowerEntityDefinition heroDef, HeroListItem heroListItem);
    public event SelectHeroListItem OnSelectHeroItem;

    public TowerEntityDefinition heroDef;

    public bool suscribed = false;
    public bool clicked = false;

    bool _notEnoughCoins = false;
    public bool notEnoughCoins
    {
        get { return _notEnoughCoins; }
        set
        {
            _notEnoughCoins = value;
            // Only true paints the cost red; false leaves the colour as it is, so callers set
            // UsedOnDeck first, whose Selected call resets the colour to white or grey.
            if (_notEnoughCoins) coinsLabel.color = Color.red;
        }
    }

    bool _usedOnDeck = false;
    public bool UsedOnDeck
    {
        get { return _usedOnDeck; }
        set
        {
            _usedOnDeck = value;
            // Every assignment, even of an unchanged value, reapplies the sprite, animation and
            // cost-colour state.
            Selected();
        }
    }

    public void Configure(TowerEntityDefinition _heroDef)
    {
        this.heroDef = _heroDef;
        // A null definition hides the slot; HeroRow passes null for slots beyond the end of its
        // hero list.
        if (this.heroDef == null)
        {
            this.gameObject.SetActive(false);
            return;
        }
        this.gameObject.SetActive(true);
        this.brackets = false;

        raritySprite.spriteName = DataModel.current.Rarities[this.heroDef.rarityId].SpriteName;
        affinitySprite.spriteName = DataModel.current.Affinities[this.heroDef.affinityId].SpriteName;
        coinsLabel.text = this.heroDef.deckCost.ToString();

        // The flag is keyed by hero id with a default of false, and it is written back as false
        // right after the badge is shown, so the badge appears only on the first Configure after
        // the flag was stored.
        bool isNew = KeyValueStorage.Instance(KeyValueStorage.Storage.INTERNAL_FLAG).GetValue<bool>(_heroDef.id, false);

        if (isNew)
        {
            newObject.SetActive(true);
            KeyValueStorage.Instance(KeyValueStorage.Storage.INTERNAL_FLAG).SetValue<bool>(_heroDef.id, false);
        }

        StartCoroutine(ConfigureSprite(this.heroDef.spriteName));
    }

    private IEnumerator ConfigureSprite(string spriteName)
    {
        // Heroes listed in the "heroIcons" bundle group get their icon from a downloaded atlas;
        // the coroutine waits for the bundle fetch before reading CurrentGame's atlas for that
        // name.
        if (DataModel.current.AssetBundleHashGroups["heroIcons"].AssetBundleHashes.ContainsKey(spriteName))
        {
            yield return StartCoroutine(Singleton<AssetBundleManager>.instance.GetCharacterIconSpriteFromAssetBundle(spriteName));

            UIAtlas atlas = Singleton<CurrentGame>.instance.heroIconAtlas[spriteName].GetComponent<UIAtlas>();
            // Copying the shader from the current atlas keeps bundle icons rendering the same way
            // as built-in ones.
            atlas.spriteMaterial.shader = heroSprite.atlas.spriteMaterial.shader;

            heroSprite.atlas = atlas;
            heroDisabledSprite.atlas = atlas;

            heroSprite.spriteName = spriteName + "_icon";
            // The bundle atlas holds two frames per hero, "_icon" for normal and "_icon_bn" for
            // the disabled look.
            heroDisabledSprite.spriteName = spriteName + "_icon_bn";
        }
        else
        {
            heroSprite.spriteName = spriteName;
            heroDisabledSprite.spriteName = spriteName;
        }

    }

    void Selected()
    {
        this.brackets = false;
        heroSprite.enabled = !_usedOnDeck;
        heroDisabledSprite.enabled = _usedOnDeck;

        if (_usedOnDeck)
        {
            animator.Play("HeroListSelected");
            animator.speed = 1;

            coinsLabel.color = Color.grey;
            
        }
        else
        {
            // Speed 0 freezes the animator on its current frame instead of stopping it.
            animator.speed = 0;
            coinsLabel.color = Color.white;
        }
    }

    public void OnClickHero()
    {
        newObject.SetActive(false);
        if (OnSelectHeroItem != null) OnSelectHeroItem(heroDef, this);
    }

    bool _brackets = false;
    public bool brackets
    {
        get { return _brackets; }
        set
        {
            _brackets = value;
            bracketsObject.SetActive(_brackets);
        }
    }
}

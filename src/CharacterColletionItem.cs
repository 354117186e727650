/*
 * Binds one slot of the collection grid to a CharacterWrapper, or hides the slot when given null.
 * Configure stores the wrapper and a click callback, then fills the name, avatar, affinity icon
 * and, for heroes, the rarity sprite from DataModel lookups. OnClicked later hands the stored
 * wrapper back to that callback, so Configure must run first.
 */
using UnityEngine;

public class CharacterColletionItem : MonoBehaviour
{
    public enum primaryStatConversor
    {
        HeroTypeAGI, HeroTypeLUCK, HeroTypeSTR
    }

    public GameObject mainContainer;
    public GameObject newIcon;
    public UILabel nameLabel;
    public RenderCharacterController heroAvatar; // used to show the hero in the collection
    public UISprite affinityIcon;
    public UISprite rarity;
    public UISprite heroTypeSprite;
    public CharacterWrapper characterDef;
    
    private System.Action<CharacterWrapper> onClickCb;

    static System.Collections.Generic.Dictionary<string, int> wb;

    /// <summary>
    /// Maps a primary-stat name to the name of a primaryStatConversor member; "intelligence" maps
    /// to HeroTypeLUCK, and any other unrecognized value, including null, falls back to
    /// HeroTypeSTR.
    /// </summary>
    private string getPrimaryStat(string primaryValue)
    {
        string val = string.Empty;

        switch (primaryValue)
        {
            case "strength":
                val = primaryStatConversor.HeroTypeSTR.ToString();
                break;
            case "intelligence":
                val = primaryStatConversor.HeroTypeLUCK.ToString();
                break;
            case "agility":
                val = primaryStatConversor.HeroTypeAGI.ToString();
                break;
            default:
                val = primaryStatConversor.HeroTypeSTR.ToString();
                break;
        }

        return val;
    }

    public void Configure(CharacterWrapper _characterDef, System.Action<CharacterWrapper> _onClickCb, bool viewed)
    {
        characterDef = _characterDef;
        onClickCb = _onClickCb;

        // A null wrapper is an empty slot past the end of the list; the callback is still stored,
        // but OnClicked ignores it because characterDef is null.
        if (_characterDef == null)
        {
            mainContainer.SetActive(false);
        }
        else
        {
            mainContainer.SetActive(true);
            // The new marker shows only when the caller reports the character as not yet viewed.
            newIcon.SetActive(!viewed);
            heroAvatar.Configure(_characterDef, RenderCharacterController.GetDefaultConfig());
            nameLabel.text = Localization.instance.Get(characterDef.templateId + "_name");
            // The affinity id is the key into DataModel.current.Affinities, and the sprite is
            // named after that entry's Type.
            affinityIcon.spriteName = DataModel.current.Affinities[characterDef.affinityId.ToString()].Type.ToString();
            // Rarity is set only for heroes; other slots hide the rarity sprite.
            rarity.enabled = _characterDef.isHero();
            if (_characterDef.isHero())
            {
                // isHero is also true for wrappers built from a tower template, so their
                // templateId is the template id and must be a key in DataModel.current.Heroes.
                var rarityId = DataModel.current.Heroes[characterDef.templateId].RarityId;
                rarity.spriteName = DataModel.current.Rarities[rarityId].SpriteName;
            }
        }
    }

    public void OnClicked()
    {
        if (characterDef == null || onClickCb == null)
        {
            return; // empty slot
        }

        onClickCb(characterDef);
    }
}

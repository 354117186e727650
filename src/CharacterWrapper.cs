/*
 * Presents either a TowerEntityTemplate or a CharacterEntityDefinition behind one set of read-only
 * properties, so hero templates, owned hero cards and enemies can be listed alike. Each
 * constructor sets exactly one backing field. id, the localized texts, assetName and affinityId
 * read from the template when it is set and from the definition otherwise, while templateId and
 * isHero test whether the definition is null.
 */
using UnityEngine;

public class CharacterWrapper
{
    CharacterEntityDefinition _characterDef;
    public TowerEntityTemplate towerTemplate { get { return _towerTemplate; } }
    public CharacterEntityDefinition characterDef { get { return _characterDef; } }

    public string id
    {
        get
        {
            if(_towerTemplate != null)
            {
                return (_towerTemplate.id);
            }
            else
            {
                return (_characterDef.id);
            }
        }
    }

    public string localizedName
    {
        get
        {
            if (_towerTemplate != null)
            {
                return (_towerTemplate.localizedName);
            }
            else
            {
                return (_characterDef.localizedName);
            }
        }
    }

    public string localizedDescription
    {
        get
        {
            if (_towerTemplate != null)
            {
                return (_towerTemplate.localizedDescription);
            }
            else
            {
                return (_characterDef.localizedDescription);
            }
        }
    }

    public string assetName
    {
        get
        {
            if (_towerTemplate != null) {
                return (_towerTemplate.assetName);
            }
            else
            {
                return (_characterDef.assetName);
            }
        }
    }


    public string affinityId
    {
        get
        {
            if (_towerTemplate != null)
            {
                return (_towerTemplate.affinityId);
            }
            else
            {
                return (_characterDef.affinityId);
            }
        }
    }


    /// <summary>
    /// A template-built wrapper has no definition and is reported as a hero; otherwise the
    /// definition decides.
    /// </summary>
    public virtual bool isHero()
    {
        if (characterDef == null)
            return (true);
        else
            return (_characterDef.isHero());
    }

    TowerEntityTemplate _towerTemplate;

    /// <summary>
    /// For a template wrapper this returns the template's own id, so id and templateId are equal;
    /// for a definition they come from separate fields and may differ.
    /// </summary>
    public string templateId
    {
        get
        {
            if (characterDef == null)
            {
                return towerTemplate.id;
            }
            else
            {
                return characterDef.templateId;
            }
        }
    }

    public CharacterWrapper(TowerEntityTemplate __towerTemplate)
    {
        _towerTemplate = __towerTemplate;
    }

    public CharacterWrapper(CharacterEntityDefinition __characterDef)
    {
        _characterDef = __characterDef;
    }

}

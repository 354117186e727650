/*
 * Displays one hero slot on a selection page. A null card hides the slot. Otherwise the slot is
 * activated and a coroutine stores the card and callback, sets the level label and portrait, and
 * one frame later disables the button if the deck already holds that hero. OnTap passes the stored
 * card to the callback.
 */
using System;
using UnityEngine;
using System.Collections;

public class SingleHeroSelectionController : MonoBehaviour 
{
    public UILabel levelLabel;
    public GameObject heroPortrait;
    public GameObject renderPanelPrefab;
    
    private TowerEntityDefinition heroDefinition;
    private Action<TowerEntityDefinition> onCardSelectedCb;
    
    public void Configure(TowerEntityDefinition _heroDefinition, Deck _deck, Action<TowerEntityDefinition> _onCardSelectedCb)
    {
        if(_heroDefinition == null)
        {
            gameObject.SetActive(false);
            return;
        }
                
        gameObject.SetActive(true);
        
        // The object is activated first because Unity cannot start a coroutine on an inactive
        // GameObject.
        StartCoroutine(ConfigureCoroutine(_heroDefinition, _deck, _onCardSelectedCb));
    }
    
    public IEnumerator ConfigureCoroutine(TowerEntityDefinition _heroDefinition, Deck _deck, Action<TowerEntityDefinition> _onCardSelectedCb)
    {
        heroDefinition = _heroDefinition;
        onCardSelectedCb = _onCardSelectedCb;
        
        levelLabel.SetLocalizationParameters(heroDefinition.level);
        
        heroPortrait.GetComponent<RenderCharacterController>().Configure(_heroDefinition,RenderCharacterController.GetDefaultConfig());
        
        // Waits one frame before reading the button.
        yield return 0;
        UIButton buttonController = transform.GetComponent<UIButton>();

        if (_deck!=null){
            // Heroes already in the deck get a disabled button; with no deck, every hero's button
            // stays enabled.
            buttonController.enabled = _deck.heroCardIds.Contains(_heroDefinition.id)?false:true;
        }else{
            buttonController.enabled = true;
        }

    }
    
    public void OnTap()
    {
        // A slot that was never given a card reports nothing.
        if(heroDefinition == null)
            return;
        
        if(onCardSelectedCb != null)
        {
            onCardSelectedCb(heroDefinition);
        }
    }
    
    /// <summary>
    /// Sets the layer on root, then on each descendant, depth first.
    /// </summary>
    private void setLayerRecursively(Transform root, int layer)
    {
        root.gameObject.layer = layer;
        foreach(Transform child in root)
        {
            setLayerRecursively(child, layer);
        }
    }
}

/*
 * Drives one of a hero's three stat buttons (strength, agility, intelligence) through a two-click
 * flow. In the add state, a click resets all three sibling buttons and then arms this one as free,
 * cost or buy. The next click applies it: free spends a profile-wide free point, cost deducts the
 * AP shown in costLabel from the scene controller's currentAP, and buy opens the AP store. Each
 * transition switches which of the four renderer objects is active, so only the one matching
 * buttonStatus shows. After a point is applied, the hero item controller's AddPoint and
 * resetAllSubStats refresh the hero view.
 */
using UnityEngine;
using Maniac.Managers;
using Maniac.Gameplay;

public class AddAPButton : MonoBehaviour
{
    /// <summary>
    /// One visual per ButtonStatus value; HandleClick and reset keep active only the one matching
    /// buttonStatus.
    /// </summary>
    public GameObject addRenderer;
    public GameObject freeRenderer;
    public GameObject buyRenderer;
    public UILabel buyLabel;
    public GameObject costRenderer;
    public UILabel costLabel;
    public UILabel freeLabel;
    
    /// <summary>
    /// Current step of the two-click flow; every non-add state returns to add on the next click.
    /// </summary>
    public ButtonStatus buttonStatus;
    
    /// <summary>
    /// The stat this button raises; intelligence maps to the hero controller's LuckArray and
    /// updateLuckStats.
    /// </summary>
    public APType apType;
    
    public HeroProfileItemController controllerHero;
    public HeroProfileSceneController controller;

    public TowerEntityDefinition hero;

    public enum ButtonStatus : int
    {
        add = 0,
        free,
        buy,
        cost,
    }

    public enum APType : int
    {
        strength = 0,
        agility,
        intelligence,
    }
    
    private void playSound(string keySound){
        Maniac.Managers.Singleton<AudioManager>.instance.playSoundFromStringKey(keySound);
    }

    public void HandleClick()
    {
        // Only the add branch assigns this, when it arms the button as cost.
        int costApPoint = 0;

        playSound ("addStatPointButton");

        switch (buttonStatus)
        {
            case ButtonStatus.add:
            
                // All three siblings are reset, this one included, so at most one button is armed
                // at a time; this button's add visual is then hidden to make room for the armed
                // one.
                controllerHero.agilityButton.GetComponent<AddAPButton>().reset();
                controllerHero.strengthButton.GetComponent<AddAPButton>().reset();
                controllerHero.intelligenceButton.GetComponent<AddAPButton>().reset();
            
                this.addRenderer.SetActive(false);
            
                // Free points come first. A paid point needs at least its cost in AP; with less the
                // button offers the store.
                if (Maniac.Managers.Singleton<UserProfileManager>.instance.userProfile.freeAPpoints > 0)
                {
                    this.freeRenderer.SetActive(true);
                    this.buttonStatus = ButtonStatus.free;
                }
                else if (controller.currentAP >= controllerHero.GetNextAPPointCost(this.apType))
                {
                    this.costRenderer.SetActive(true);
                    this.buttonStatus = ButtonStatus.cost;
                    // Example: with currentAP 10 and a next cost of 4, the button arms as cost and
                    // shows 4; with currentAP 3 it arms as buy instead. The label is the only
                    // place this cost survives until the next click.
                    costApPoint = controllerHero.GetNextAPPointCost(this.apType);
                    this.costLabel.text = costApPoint.ToString();
                }
                else
                {
                    this.buyRenderer.SetActive(true);
                    this.buttonStatus = ButtonStatus.buy;
                }


                this.resetBars();

                // Previews the pending point with a light blue bar on the matching stat array,
                // then recomputes the sub-stats for that stat.
                if (apType.Equals(AddAPButton.APType.strength))
                {
                    controllerHero.strengthArray.addLightBlueBar();
                    controllerHero.resetAllSubStats();
                    controllerHero.updateStrStats();

                    
                }
                else if (apType.Equals(AddAPButton.APType.agility))
                {
                    controllerHero.agilityArray.addLightBlueBar();
                    controllerHero.resetAllSubStats();
                    controllerHero.updateAgiStats();

                    
                }
                else if (apType.Equals(AddAPButton.APType.intelligence))
                {
                    controllerHero.LuckArray.addLightBlueBar();
                    controllerHero.resetAllSubStats();
                    controllerHero.updateLuckStats();

                    
                }
                
                
                break;
            
            case ButtonStatus.free:
            
                // The free pool is shared by all three buttons, so the new count is written into
                // the free label of each of them.
                Maniac.Managers.Singleton<UserProfileManager>.instance.userProfile.freeAPpoints--;

                string freeStr = string.Empty + Maniac.Managers.Singleton<UserProfileManager>.instance.userProfile.freeAPpoints + " free";
                controllerHero.agilityButton.transform.FindChild("Render_free").transform.FindChild("Label").GetComponent<UILabel>().text = freeStr;
                controllerHero.strengthButton.transform.FindChild("Render_free").transform.FindChild("Label").GetComponent<UILabel>().text = freeStr;
                controllerHero.intelligenceButton.transform.FindChild("Render_free").transform.FindChild("Label").GetComponent<UILabel>().text = freeStr;
            
            
                // When white() on the matching stat array returns zero or less, the button is
                // greyed out and its UIButton is disabled, so it cannot be armed again.
                if (this.apType == AddAPButton.APType.strength)
                {
                    if (controllerHero.strengthArray.white() <= 0)
                    {
                        this.gameObject.GetComponent<UIButton>().UpdateColor(false, true);
                        this.gameObject.GetComponent<UIButton>().enabled = false;
                    }
                    
                }
                else if (this.apType == AddAPButton.APType.agility)
                {
                    if (controllerHero.agilityArray.white() <= 0)
                    {
                        this.gameObject.GetComponent<UIButton>().UpdateColor(false, true);
                        this.gameObject.GetComponent<UIButton>().enabled = false;
                    }


                }
                else if (this.apType == AddAPButton.APType.intelligence)
                {
                    if (controllerHero.LuckArray.white() <= 0)
                    {
                        this.gameObject.GetComponent<UIButton>().UpdateColor(false, true);
                        this.gameObject.GetComponent<UIButton>().enabled = false;
                    }
                    

                }

            
                this.freeRenderer.SetActive(false);
                this.addRenderer.SetActive(true);
            
                this.buttonStatus = ButtonStatus.add;
                    
                // true marks the point as free; the cost branch passes false.
                controllerHero.AddPoint(this.apType, true);
                controllerHero.resetAllSubStats();


                break;
            
            case ButtonStatus.buy:
            
                // The button goes back to add before the store popup opens, so it is idle whether
                // or not the player buys.
                this.buyRenderer.SetActive(false);
                this.addRenderer.SetActive(true);
            
                this.buttonStatus = ButtonStatus.add;

                PopupManager.ShowPopup(SceneRegistry.Scene.StoreApPointsPopup);

                this.resetBars();
                    
                controllerHero.resetAllSubStats();

                break;
            
            case ButtonStatus.cost:
            
                // The cost is read back from costLabel, which the add branch filled;
                // Convert.ToInt32 throws if the label text is not an integer.
                controller.currentAP -= System.Convert.ToInt32(this.costLabel.text);

                controller.apAmountLabel.text = controller.currentAP.ToString();
            
                this.costRenderer.SetActive(false);
                this.addRenderer.SetActive(true);
            
                this.buttonStatus = ButtonStatus.add;
            
                controllerHero.AddPoint(this.apType, false);

                controllerHero.resetAllSubStats();

                break;
            
            default:
                break;
        }
    }

    /// <summary>
    /// Returns this button to the idle add state and refreshes its free-point count from the
    /// profile; HandleClick calls this on all three siblings before arming one.
    /// </summary>
    public void reset()
    {
        this.freeLabel.text = string.Empty + Maniac.Managers.Singleton<UserProfileManager>.instance.userProfile.freeAPpoints + " free";

        this.addRenderer.SetActive(true);
        this.freeRenderer.SetActive(false);
        this.buyRenderer.SetActive(false);
        this.freeRenderer.SetActive(false);
        this.costRenderer.SetActive(false);

        this.buttonStatus = ButtonStatus.add;
    }

    public void resetBars()
    {
    }
}

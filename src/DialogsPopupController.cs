/*
 * Popup that plays character dialogs: one character's lines (Model) or several characters in turn
 * (Models). While it is open, MiniGameRealTime is paused by setting its factor to 0. Start picks
 * the mode from the popup model, shows the left or right panel, finds that panel's animators and
 * shows the first line. UpdateCoroutine then loops every frame, advancing one line per click or
 * Escape and moving to the next character when the lines run out. At the end it plays the exit
 * animation, destroys the popup and sets the factor back to 1. counterOfMessages,
 * totalMessagesByCharacter, counterOfDialogsBoxes and stateInOut are shared by these coroutines
 * and decide each step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DialogsPopupController : PopupController 
{
	/// <summary>
	/// One character's block: the name shown, the sprite and bubble sprite names, the side panel
	/// used, and the lines shown one per click in list order.
	/// </summary>
	public class Model : DialogsPopupDataModel
	{
		public string nameOfCharacter;
		public string nameOfSprite;
		public string bubbleSprite;
		public DialogSide side;
		public List<string> dialogsByCharacter;

		public enum DialogSide
		{
			right,
			left
		}
	}

	/// <summary>
	/// A sequence of Model blocks played one after another in list order.
	/// </summary>
	public class Models : DialogsPopupDataModel
	{
		public List<Model> dialogList = new List<Model>();
		
	}

	public GameObject leftDialog;
	public GameObject rightDialog;

	public UILabel leftCharacterNameLabel;
	public UILabel rightCharacterNameLabel;

	public UILabel leftDialogTextLabel;
	public UILabel rightDialogTextLabel;

	public UITexture rightCharacterSprite;
	public UISprite rightBubleSprite;

	public UITexture leftCharacterSprite;
	public UISprite leftBubleSprite;
	
	/// <summary>
	/// totalDialogs and counterOfDialogsBoxes walk the Models list; counterOfMessages and
	/// totalMessagesByCharacter walk the current block's lines and are reset for each new block.
	/// </summary>
	public int totalDialogs;
	public int counterOfDialogsBoxes = 0;

	public int counterOfMessages = 0;
	public int totalMessagesByCharacter;
	/// <summary>
	/// Holds the direction for the next InOutDialog call; every InOutDialog call stores the
	/// opposite of the value it received, and moving to a new block sets it back to false.
	/// </summary>
	public bool stateInOut;

	public GameObject CurrentDialog;
	public Animator CurrentCharacterAnimator;
	public Animator CurrentBubbleAnimator;
	public Animator CurrentDialogTextAnimator;
    public Animator CurrentGradientAnimator;

	private Model singleDialog;
	private Models severalDialogs;

	public Models getSeveralDialogs(){
		return severalDialogs;
	}

	// A dialog whose objects a scene load takes gives the clock back, as its own close paths do.
	protected override void OnDestroy()
	{
		base.OnDestroy();
		Singleton<MiniGameRealTime>.instance._factor = 1.0f;
	}

	IEnumerator Start()
	{
		Debug.Log("DialogsPopupController initialized...!");

		// Pauses the mini game clock; the close paths below, skipDialogsScript and OnDestroy set
		// the factor back to 1.
		Singleton<MiniGameRealTime>.instance._factor = 0.0f;

		// The two model types are separate classes, so at most one cast is non-null; if neither
		// matches, only the idle update loop runs.
		singleDialog   = popupModel as Model;
		severalDialogs = popupModel as Models;

        Singleton<AudioManager>.instance.playSoundFromStringKey("dialogSound");
		if (singleDialog != null)
		{
			// The single-character path sets the name label but loads no character art.
			yield return StartCoroutine(StarSingleDialog());
			totalMessagesByCharacter = singleDialog.dialogsByCharacter.Count;

			if (totalMessagesByCharacter > 0)
			{
				leftDialogTextLabel.text = string.Empty;
				rightDialogTextLabel.text = string.Empty;
				yield return new WaitForSeconds(1.0f);
				yield return StartCoroutine(DialogTransition(counterOfMessages));
				counterOfMessages ++;
			}
		}

		else if (severalDialogs != null)
		{
			totalDialogs = severalDialogs.dialogList.Count;
			if(totalDialogs == 0){
				// An empty list is removed at once without showing a panel.
				PopupManager.DestroyPopup(severalDialogs);
			}else{
				yield return StartCoroutine(ShowSeveralDialogs(severalDialogs.dialogList[counterOfDialogsBoxes]));	
			}
			
		}

        // Started only after the opening animation finishes, so clicks made during it are never
        // read.
        StartCoroutine(UpdateCoroutine());
    }
	

	IEnumerator StarSingleDialog()
	{
		if (singleDialog.side == Model.DialogSide.right)
		{
			rightCharacterNameLabel.text = singleDialog.nameOfSprite;
			rightDialog.SetActive(true);
			CurrentDialog = rightDialog;

		}
		else if (singleDialog.side == Model.DialogSide.left)
		{
			leftCharacterNameLabel.text = singleDialog.nameOfSprite;
			leftDialog.SetActive(true);
			CurrentDialog = leftDialog;
		}
	
		yield return StartCoroutine(GetAnimators(CurrentDialog));
	}

	/// <summary>
	/// Character art comes from an asset bundle when the characterDialogSprites hash group lists
	/// the sprite name. The bundle load is awaited, a fresh material is built from the widget's
	/// shader, and the texture is taken from CurrentGame.dialogMaterials. Otherwise a Material is
	/// loaded from Resources under UI/CharacterDialogSprites.
	/// </summary>
	IEnumerator ShowSeveralDialogs(Model currentDialog)
	{
		if (currentDialog.side == Model.DialogSide.right)
		{
            if (DataModel.current.AssetBundleHashGroups["characterDialogSprites"].AssetBundleHashes.ContainsKey(currentDialog.nameOfSprite))
            {
                yield return StartCoroutine(Singleton<AssetBundleManager>.instance.GetCharacterDialogSpriteFromAssetBundle(currentDialog.nameOfSprite));
                rightCharacterSprite.material = new Material(rightCharacterSprite.shader);
                rightCharacterSprite.mainTexture = Singleton<CurrentGame>.instance.dialogMaterials[currentDialog.nameOfSprite].mainTexture;
            }
            else
            {
                rightCharacterSprite.material = Resources.Load("UI/CharacterDialogSprites/" + currentDialog.nameOfSprite, typeof(Material)) as Material;
            }
			rightBubleSprite.spriteName = currentDialog.bubbleSprite;
			rightBubleSprite.color = new Color(0.8f,0.8f,0.8f,1.0f);
			rightCharacterNameLabel.text = currentDialog.nameOfCharacter;
            rightDialog.SetActive(true);
            // The other side is hidden because the previous block may have used it.
            leftDialog.SetActive(false);
            CurrentDialog = rightDialog;
			
		}
		else if (currentDialog.side == Model.DialogSide.left)
		{
            if (DataModel.current.AssetBundleHashGroups["characterDialogSprites"].AssetBundleHashes.ContainsKey(currentDialog.nameOfSprite))
            {
                yield return StartCoroutine(Singleton<AssetBundleManager>.instance.GetCharacterDialogSpriteFromAssetBundle(currentDialog.nameOfSprite));
                leftCharacterSprite.material = new Material(leftCharacterSprite.shader);
                leftCharacterSprite.mainTexture = Singleton<CurrentGame>.instance.dialogMaterials[currentDialog.nameOfSprite].mainTexture;
            }
            else
            {
                leftCharacterSprite.material = Resources.Load("UI/CharacterDialogSprites/" + currentDialog.nameOfSprite, typeof(Material)) as Material;
            }
            leftBubleSprite.spriteName = currentDialog.bubbleSprite;
			leftBubleSprite.color = new Color(0.8f,0.8f,0.8f,1.0f);
			leftCharacterNameLabel.text = currentDialog.nameOfCharacter;
            leftDialog.SetActive(true);
            rightDialog.SetActive(false);
            CurrentDialog = leftDialog;
        }
		yield return StartCoroutine(GetAnimators(CurrentDialog));

		totalMessagesByCharacter = currentDialog.dialogsByCharacter.Count;

		// A block with no lines shows only its character; otherwise the first line appears after a
		// one-second pause.
		if (totalMessagesByCharacter > 0) 
		{

			leftDialogTextLabel.text = string.Empty;
			rightDialogTextLabel.text = string.Empty;
			
			yield return new WaitForSeconds(1.0f);

			yield return StartCoroutine(DialogTransition(currentDialog, counterOfMessages));
			counterOfMessages ++;
		}
	}

    /// <summary>
    /// Writes line numOfDialog to the active side's label, then toggles the text animator. An index
    /// past the list end throws ArgumentOutOfRangeException, so callers compare counterOfMessages
    /// with totalMessagesByCharacter first.
    /// </summary>
    IEnumerator DialogTransition(Model currentDialog, int numOfDialog)
	{

		if (currentDialog.side == Model.DialogSide.right)
		{	
			rightDialogTextLabel.text = currentDialog.dialogsByCharacter[numOfDialog];
			
			yield return StartCoroutine(InOutDialog(stateInOut));
		}
		
		else if (currentDialog.side == Model.DialogSide.left)
		{	
			leftDialogTextLabel.text = currentDialog.dialogsByCharacter[numOfDialog];
			yield return StartCoroutine(InOutDialog(stateInOut));
		} 
	}

	/// <summary>
	/// Same steps as the overload above, but reads from singleDialog.
	/// </summary>
	IEnumerator DialogTransition(int numOfDialog)
	{
		if (singleDialog.side == Model.DialogSide.right)
		{	
			rightDialogTextLabel.text = singleDialog.dialogsByCharacter[numOfDialog];
			yield return StartCoroutine(InOutDialog(stateInOut));
		}
		
		else if (singleDialog.side == Model.DialogSide.left)
		{	
			leftDialogTextLabel.text = singleDialog.dialogsByCharacter[numOfDialog];
			yield return StartCoroutine(InOutDialog(stateInOut));
		} 
	}

	/// <summary>
	/// Sets InitDialog to !state and EndDialog to state, stores !state in stateInOut, then waits
	/// 0.25 seconds for the text animation.
	/// </summary>
	IEnumerator InOutDialog(bool state)
	{
		CurrentDialogTextAnimator.SetBool("InitDialog",!state);
		CurrentDialogTextAnimator.SetBool("EndDialog",state);

		stateInOut = !state;

		yield return new WaitForSeconds(0.25f);
	}

	/// <summary>
	/// Looks up the Character, DialogBubble, DialogText and Gradient children of the chosen panel;
	/// a missing child makes FindChild return null and this throws.
	/// </summary>
	IEnumerator GetAnimators(GameObject leftOrRightObject)
	{
        CurrentCharacterAnimator 	= leftOrRightObject.transform.FindChild("Character").gameObject.GetComponent<Animator>();
		CurrentBubbleAnimator 		= leftOrRightObject.transform.FindChild("DialogBubble").gameObject.GetComponent<Animator>();
		CurrentDialogTextAnimator 	= leftOrRightObject.transform.FindChild("DialogText").gameObject.GetComponent<Animator>();
		CurrentGradientAnimator		= leftOrRightObject.transform.FindChild("Gradient").gameObject.GetComponent<Animator>();
		yield break;
	}

    /// <summary>
    /// Called with false: turns InitDialog off and EndDialog on for all four animators, then waits
    /// one second for the exit before the caller destroys the popup.
    /// </summary>
    IEnumerator EndDialog(bool state)
    {
        CurrentDialogTextAnimator.SetBool("InitDialog", state);
        CurrentDialogTextAnimator.SetBool("EndDialog", !state);

        CurrentBubbleAnimator.SetBool("InitDialog", state);
        CurrentBubbleAnimator.SetBool("EndDialog", !state);

        CurrentCharacterAnimator.SetBool("InitDialog", state);
        CurrentCharacterAnimator.SetBool("EndDialog", !state);

        CurrentGradientAnimator.SetBool("InitDialog", state);
        CurrentGradientAnimator.SetBool("EndDialog", !state);

        yield return new WaitForSeconds(1.0f);
    }

	/// <summary>
	/// Has no exit condition of its own. While an awaited step runs, the loop is suspended and
	/// input is not read.
	/// </summary>
	IEnumerator UpdateCoroutine()
	{
		while (true)
		{
			if (singleDialog != null)
			{
				if (Input.GetKeyDown(KeyCode.Escape) || Input.GetMouseButtonDown(0))
				{
					if (counterOfMessages < totalMessagesByCharacter)
					{
						// Trace from stateInOut true: InOutDialog(true) plays the text out and
						// leaves false. The transition writes the new line and calls
						// InOutDialog(false), which plays it in and leaves true.
						// InOutDialog(false) runs again and leaves true, ready for the next click.
						yield return StartCoroutine(InOutDialog(stateInOut));
						yield return StartCoroutine(DialogTransition(counterOfMessages));
						yield return StartCoroutine(InOutDialog(!stateInOut));
						counterOfMessages += 1;
					}

					else 
					{
                        yield return StartCoroutine(EndDialog(false));
                        PopupManager.DestroyPopup(singleDialog);
						Singleton<MiniGameRealTime>.instance._factor = 1.0f;
					}

				}

			}

			if (severalDialogs != null)
			{
				if (Input.GetKeyDown(KeyCode.Escape) || Input.GetMouseButtonDown(0))
				{
					// With counterOfDialogsBoxes already at or past totalDialogs, as with an empty
					// list, a click only closes the popup.
					if (counterOfDialogsBoxes < totalDialogs)
					{
						if ( counterOfMessages < totalMessagesByCharacter)
						{
							yield return StartCoroutine(InOutDialog(stateInOut));
							yield return StartCoroutine(DialogTransition(severalDialogs.dialogList[counterOfDialogsBoxes],counterOfMessages));
							yield return StartCoroutine(InOutDialog(!stateInOut));
							counterOfMessages += 1;
						}

						else
						{
							// Resetting the toggle and the line counter makes the next block start
							// the same way the first did.
							stateInOut = false;
							counterOfDialogsBoxes ++;
                            
                            if(counterOfDialogsBoxes < totalDialogs){
                                counterOfMessages = 0;
                                yield return StartCoroutine(ShowSeveralDialogs(severalDialogs.dialogList[counterOfDialogsBoxes]));
                            }
                            else
                            { 
								yield return StartCoroutine(EndDialog(false));

                                // Tutorial hooks: at Quest1 the scene's wave marker is made to
                                // spawn its wave; at Quest17, Quest111, Quest115, Quest23 or
                                // Quest27 the tutorial advances. The checks run in sequence, so if
                                // Advance lands on a step tested further down, that step advances
                                // as well.
                                if( Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone && 
									TutorialState.CurrentStep == TutorialState.Step.Quest1) {
                                    // Found by the name Unity gives an instantiated WaveMarker
                                    // prefab; if it is absent, nothing is spawned.
                                    GameObject wm = GameObject.Find("WaveMarker(Clone)");
                                    if(wm != null){
                                        wm.GetComponent<WaveMarkerDisplay>().ForceSpawnWave();
                                    }
                                }

								if( Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone && TutorialState.CurrentStep == TutorialState.Step.Quest17) {
									TutorialState.Advance();
								}

								if( Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone && TutorialState.CurrentStep == TutorialState.Step.Quest111) {
									TutorialState.Advance();
								}

								if( Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone && TutorialState.CurrentStep == TutorialState.Step.Quest115) {
									TutorialState.Advance();
								}

								if( Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone && TutorialState.CurrentStep == TutorialState.Step.Quest23) {
									TutorialState.Advance();
								}

								if( Singleton<UserProfileManager>.instance.userProfile.tutorialState != UserProfile.TutorialState.tutorialDone && TutorialState.CurrentStep == TutorialState.Step.Quest27) {
									TutorialState.Advance();
								}

								PopupManager.DestroyPopup(severalDialogs);
								Singleton<MiniGameRealTime>.instance._factor = 1.0f;

                            }
						}
					}

					else
					{
						yield return StartCoroutine(EndDialog(false));
						PopupManager.DestroyPopup(severalDialogs);
						Singleton<MiniGameRealTime>.instance._factor = 1.0f;		
					}
				}
			}

			// Waiting one frame per pass means each GetKeyDown or GetMouseButtonDown press is seen
			// only once.
			yield return 0;
		}
	}
}

using UnityEngine;
using System.Collections.Generic;

public class DialogsAccessDataModel
{
	public enum EventDialog
	{
		startARegion,
		completedARegion,
		questCompleted,
		questToStart,
		questInProgress
	}
	// Use this for initialization
	void Start ()
	{
		Debug.Log ("DialogsAccessDataModel initialized..!");
	}

	/// <summary>
	/// Returns one popup model per sequence of the first dialog group whose Type equals the enum
	/// name, for the first description matching the id. An empty list comes back when nothing
	/// matches.
	/// </summary>
	public static List<DialogsPopupController.Model> GetQuestDialogByEvent (string questOrRegionId, EventDialog eventDialog)
	{
		List<CommonDialog> dialogsList = DataModel.current.CommonDialogs;
		List<DialogsPopupController.Model> listToReturn = new List<DialogsPopupController.Model> ();

		// Iterate the list of dialogs to find the right info..!
		for (int i = 0; i < dialogsList.Count; i++) {

			// If the event dialog type is matching...
			if (dialogsList [i].Type == eventDialog.ToString ()) {
				for (int desc = 0; desc < dialogsList [i].Descriptions.Count; desc++) {
					// Search for the right quest data..!
					if (dialogsList [i].Descriptions [desc].QuestOrRegionId == questOrRegionId) {
						//Create a variable to hold all the information of a Serializer
						for (int j = 0; j < dialogsList [i].Descriptions [desc].Sequences.Count; j++) {
							DialogsPopupController.Model dialogPopUp = new DialogsPopupController.Model ();
							dialogPopUp.nameOfCharacter = dialogsList [i].Descriptions [desc].Sequences [j].NameOfCharacter;
							dialogPopUp.nameOfSprite = dialogsList [i].Descriptions [desc].Sequences [j].AssetCharacter;

							dialogPopUp.bubbleSprite = dialogsList [i].Descriptions [desc].Sequences [j].AssetBubble;

							// Orientation other than "Left" or "Right" leaves side at the model's
							// default value.
							if (dialogsList [i].Descriptions [desc].Sequences [j].Orientation == "Left") {
								dialogPopUp.side = DialogsPopupController.Model.DialogSide.left;
							} else if (dialogsList [i].Descriptions [desc].Sequences [j].Orientation == "Right") {
								dialogPopUp.side = DialogsPopupController.Model.DialogSide.right;
							}
							
							// Texts are copied into a new list so the popup model does not share
							// the data model's list; each is a key of the language file.
							List<string> list = new List<string> ();
							for (int k = 0; k < dialogsList [i].Descriptions [desc].Sequences [j].Texts.Count; k++) {
								list.Add (Localization.instance.Get (dialogsList [i].Descriptions [desc].Sequences [j].Texts [k]));
							}
							dialogPopUp.dialogsByCharacter = list;
							listToReturn.Add (dialogPopUp);
						}
						break;
					}
				}
				// Only the first dialog group of this type is searched; later groups with the same
				// Type are never read.
				break;
			}

		}
		return listToReturn;
	}

	/// <summary>
	/// Returns [NumOfWave, DelayToAppear] for the quest, or an empty list when no questInProgress
	/// entry matches, so callers must check Count before indexing.
	/// </summary>
	public static List<float> GetNumOfWave (string questId)
	{
		List<CommonDialog> dialogsList = DataModel.current.CommonDialogs;
		List<float> listToReturn = new List<float> ();

		for (int i = 0; i < dialogsList.Count; i++) {
			if (dialogsList [i].Type == EventDialog.questInProgress.ToString ()) {
				for (int desc = 0; desc < dialogsList [i].Descriptions.Count; desc++) {
					//  Search for the right quest data..!
					if (dialogsList [i].Descriptions [desc].QuestOrRegionId == questId) {
						listToReturn.Add (dialogsList [i].Descriptions [desc].NumOfWave);
						listToReturn.Add (dialogsList [i].Descriptions [desc].DelayToAppear);
						break;
					}
				}
				// Stops after the first questInProgress group even if the id was not found in it.
				break;
			}
		}

		return listToReturn;
	}
}

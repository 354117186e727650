/*
 * Base popup model for dialogs, with three optional Action hooks and two factory helpers.
 * ShowNormalDialog fills a single-character Model, and ShowSeveralDialogs wraps a list of them in
 * Models. Neither shows anything; DialogsPopupController reads the result as its popupModel.
 */
using UnityEngine;
using System.Collections.Generic;

public class DialogsPopupDataModel : PopupDataModel
{
    public System.Action clickAction;
    public System.Action leftAction;
    public System.Action rightAction;

    public static DialogsPopupController.Model ShowNormalDialog(string characterName, List<string> dialogs, DialogsPopupController.Model.DialogSide side, string sprite, string bubbleSprite)
	{
		return new DialogsPopupController.Model() 
		{
			nameOfCharacter = characterName,
			nameOfSprite = sprite,
			bubbleSprite = bubbleSprite,
			dialogsByCharacter = dialogs,
			side = side
		};
	}


	public static DialogsPopupController.Models ShowSeveralDialogs(List<DialogsPopupController.Model> listDialogs)
	{
		return new DialogsPopupController.Models()
		{
			dialogList = listDialogs
		};
	}

}

/*
 * Builds popups of this subclass through a static factory, since the constructor is protected;
 * Full sets the popup scene, title, message and both labelled button actions.
 */
using System;
using UnityEngine;

public class StandardTDPopUpDataModel : StandardPopupDataModel {

    protected StandardTDPopUpDataModel()
        : base() {

    }

    public static StandardPopupDataModel Full(string title, string message, string leftLabel, Action leftAction, string rightLabel, Action rightAction) {
        StandardPopupDataModel popup = new StandardTDPopUpDataModel();
        popup.scene = SceneRegistry.Scene.PopupScene;
        popup.title = title;
        popup.message = message;
        popup.leftLabel = leftLabel;
        popup.leftAction = leftAction;
        popup.rightLabel = rightLabel;
        popup.rightAction = rightAction;
        return popup;
    }
}

using System;
using UnityEngine;

/// <summary>
/// The generic dialog of the standard popup scene: a title, a message and one or two buttons.
/// A single button is the right one; two-button dialogs put "no" on the left. Callers pass
/// titles and messages already localized; the factories localize button labels and their own
/// texts.
/// </summary>
public class StandardPopupDataModel : PopupDataModel
{
	/// <summary>
	/// What the server sends with BINARY_UPDATE_REQUIRED.
	/// </summary>
	public class BinaryUpdateRequiredConfig
	{
		public string message;
	}

	public string title;
	public string message;
	public string leftLabel;
	public Action leftAction;
	public string rightLabel;
	public Action rightAction;

	protected StandardPopupDataModel()
	{
		scene = SceneRegistry.Scene.StandardPopupScene;
	}

	public static StandardPopupDataModel One(string title, string message, string buttonLabel, Action onClick)
	{
		return new StandardPopupDataModel { title = title, message = message, rightLabel = buttonLabel, rightAction = onClick };
	}

	public static StandardPopupDataModel Ok(string title, string message, Action onOk = null)
	{
		return One(title, message, Text("common_button_ok"), onOk);
	}

	/// <summary>
	/// For use before localization is loaded.
	/// </summary>
	public static StandardPopupDataModel noLocalizedOk(string title, string message, Action onOk)
	{
		return One(title, message, "OK", onOk);
	}

	public static StandardPopupDataModel NoYes(string title, string message, Action onYes, Action onNo = null)
	{
		StandardPopupDataModel popup = One(title, message, Text("common_button_yes"), onYes);
		popup.leftLabel = Text("common_button_no");
		popup.leftAction = onNo;
		return popup;
	}

	public static StandardPopupDataModel SessionError(Action onOk)
	{
		return Ok(Text("error_session_title"), Text("error_session_message"), onOk);
	}

	public static StandardPopupDataModel NetworkError(Action retry)
	{
		return One(Text("error_network_title"), Text("error_network_message"), Text("common_button_retry"), retry);
	}

	public static StandardPopupDataModel NetworkErrorNonFatal(Action onOk)
	{
		return Ok(Text("error_network_title"), Text("error_network_message"), onOk);
	}

	public static StandardPopupDataModel OutOfSync(Action onOk)
	{
		return Ok(Text("error_outofsync_title"), Text("error_outofsync_message"), onOk);
	}

	/// <summary>
	/// Shown in the maintenance scene, whose button quits the game.
	/// </summary>
	public static StandardPopupDataModel Maintenance(string message)
	{
		StandardPopupDataModel popup = One(Text("maintenance_title"), message ?? Text("maintenance_message"), Text("common_button_quit"), Application.Quit);
		popup.scene = SceneRegistry.Scene.MaintenancePopup;
		return popup;
	}

	/// <summary>
	/// Shown in the upgrade scene, which sends the player to the store and cannot be closed.
	/// </summary>
	public static StandardPopupDataModel BinaryUpdateRequired(BinaryUpdateRequiredConfig config)
	{
		string message = config != null && config.message != null ? config.message : Text("update_required_message");
		StandardPopupDataModel popup = One(Text("update_required_title"), message, Text("common_button_update"), null);
		popup.scene = SceneRegistry.Scene.UpgradePopup;
		return popup;
	}

	static string Text(string key)
	{
		return Localization.instance.Get(key);
	}
}

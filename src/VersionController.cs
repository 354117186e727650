/*
 * Labels the build with the client version and the data-config version, in the form v<client>
 * D.<config>.
 */
using UnityEngine;

public class VersionController : MonoBehaviour {
	
	public UILabel versionLabel;
	
	void Start()
	{
		versionLabel.text = "v" + AppConfig.clientVersion + " D." + DataModel.current.ConfigDM.Version.ToString();
	}

}

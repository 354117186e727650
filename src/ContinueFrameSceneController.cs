/*
 * Shows a popup frame with a princess face texture, then closes itself once the frame animation
 * leaves its "ContinueFrame" state. Awake starts loading the face. Start waits one frame and then
 * starts the close watcher, which runs the optional callback from the popup model just before
 * Close.
 */
using UnityEngine;
using System.Collections;

public class ContinueFrameSceneController : PopupController
{
	public class ContinueFrameModel : PopupDataModel
	{
		/// <summary>
		/// Callback run just before the popup closes; when it is null, nothing runs.
		/// </summary>
		public System.Action _cb;
	}
	
	public GameObject framePrincess;
	public UITexture framePrincessTexture;
	
	public Material framePrincessMaterial;
	
	public Animator frameAnimator;

	private UITexture princessTexture;
	private Material princessMaterial;
	
	/// <summary>
	/// Null when the popup was opened with a model of another type, so closeScene checks it before
	/// use.
	/// </summary>
	private ContinueFrameModel continueModel
	{
		get
		{
			return popupModel as ContinueFrameModel;
		}
	}

	public override void Awake()
	{
		base.Awake();
		string princessTypeOnCurrentFrame = "1";
		rescuePrincessAssets();
	}
	
	private IEnumerator Start () 
	{
		yield return 0;
		setPrincessAssets();
		playSceneMusicFx();

		StartCoroutine(closeScene());
	}
	
	public void rescuePrincessAssets()
	{
		StartCoroutine(_setPrincessIcon());
	}

	private IEnumerator _setPrincessIcon()
	{
		// A null name from the level definition falls back to "FramePrincessAnchor".
		string spriteName = DisposableSingleton<Level>.instance.Definition.getPrincessRevengeAngryFaceName ();
		if(spriteName == null)
		{
			spriteName = "FramePrincessAnchor";
		}
		// Faces listed in the princessAngryFaces bundle hash group take their texture from
		// materials already held by CurrentGame; all other names load a material from Resources.
		if (DataModel.current.AssetBundleHashGroups ["princessAngryFaces"].AssetBundleHashes.ContainsKey (spriteName)) {
			// The widget is disabled while its material and texture are swapped, then re-enabled
			// and marked changed one frame later so the UI redraws it.
			framePrincessTexture.enabled = false;

			framePrincessTexture.material = new Material (framePrincessTexture.shader);
			framePrincessTexture.mainTexture = Singleton<CurrentGame>.instance.princessAngryFacesMaterials [spriteName].mainTexture; 
			
			framePrincessTexture.enabled = true;
			yield return 0;
			framePrincessTexture.MarkAsChanged ();
		}else
		{
			framePrincessTexture.material = Resources.Load ("UI/princessAngryFaces/" + spriteName , typeof(Material)) as Material;
		}
	}
	
	private void rescuePrincessAssetsSSS(string princessId)
	{
	}
	
	private void setPrincessAssets()
	{
	}
	
	private void playSceneMusicFx()
	{
	}
	
	public override void OnBackButton()
	{
	}
	
	private IEnumerator closeScene()
	{
		// Polls each frame while animator layer 0 is still in the ContinueFrame state; if layer 0
		// is already in another state on the first check, the callback and Close run at once.
		while (frameAnimator.GetCurrentAnimatorStateInfo(0).IsName("ContinueFrame"))
		{
			yield return 0;
		}
		if(continueModel != null && continueModel._cb != null)
		{
			continueModel._cb();
		}
		Close();
	}
	
}

// The host: does Unity's part and no more. It opens the first scene, SplashScene, as a GameObject
// holding SplashSceneController, and runs frames until the boot has routed to its first screen; it
// builds the scenes the boot opens on the way (the curtain prefab, the asset-bundle loading overlay).
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		int maxFrames = args.Length > 0 ? int.Parse(args[0]) : 3000;
		// The curtain prefab of the project's Resources, which the boot instantiates.
		GameObject curtain = new GameObject("Curtain");
		curtain.AddComponent<CurtainBehaviour>().cover = new GameObject("cover");
		StandIn.RegisterPrefab("Curtain/Curtain", curtain);
		new GameObject("SplashScene").AddComponent<SplashSceneController>();
		int overlays = 0;
		bool routed = StandIn.Run(() =>
		{
			System.Threading.Thread.Sleep(2);
			// The overlay scene holds its controller and the progress manager the boot waits for.
			if (StandIn.LoadedScenes.Count(scene => scene == "LoadingABPopUPScene") > overlays)
			{
				overlays++;
				GameObject overlay = new GameObject("LoadingABPopUPScene");
				overlay.AddComponent<LoadingPopupController>();
				GameObject bar = new GameObject("loadingBar");
				bar.transform.parent = overlay.transform;
				overlay.AddComponent<LoadingABPopUPManager>().loadingBar = bar.AddComponent<UISprite>();
			}
			return StandIn.LoadedScenes.Any(scene => scene != "SplashScene" && !scene.ToLower().Contains("popup"));
		}, maxFrames);
		Console.WriteLine("Scenes loaded: " + string.Join(", ", StandIn.LoadedScenes));
		Console.WriteLine(routed ? "First screen: " + StandIn.LoadedScenes.Last(scene => !scene.ToLower().Contains("popup")) : "No screen reached within " + maxFrames + " frames");
		return routed ? 0 : 1;
	}
}

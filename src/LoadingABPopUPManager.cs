/*
 * Drives a loading bar from two counters set elsewhere. The bar shows assetsLoaded/assetsToLoad,
 * so 3 of 12 gives 0.25, and it is hidden while nothing is to load, which also avoids dividing by
 * zero.
 */
using UnityEngine;

public class LoadingABPopUPManager : DisposableSingleton<LoadingABPopUPManager>
{
    [HideInInspector]
    public int assetsToLoad;
    [HideInInspector]
    public int assetsLoaded;

    public UILabel assetsLoadedText;
    public UISprite loadingBar;

    public void Update()
    {
        if (assetsToLoad > 0)
        {
            if(loadingBar.enabled == false)
                loadingBar.enabled = true;

            loadingBar.fillAmount = (float)assetsLoaded / (float)assetsToLoad;
        }
        else
        {
            loadingBar.enabled = false;
        }
    }
}

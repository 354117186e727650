using System.Collections;

public class LoadingProgressPopUPScene : LoadingPopupController
{
    public UISprite progressBar;

    public float progressCap;
    
    protected override void Awake()
    {
        //If there is already a Loading Popup bye
        if (!LoadingPopupManager.RegisterLoadingPopupController(this))
            Destroy(gameObject);

        // Starts even when registration failed, because Destroy only takes effect at the end of
        // the frame.
        StartCoroutine(ProgressCoroutine());
    }

    private IEnumerator ProgressCoroutine()
    {
        ready = false;
        // Loading Popup is a special scene that will be destroyed automatically and will commit suicide if it can
        while (gameObject != null)
        {
            //The first Initialization state
            if (InitializationManager.instance.CurrentState == InitializationManager.State.Idle)
            {
                progressCap = 0.3f;
            }

            //Wait until all the Essential , Eternal and Core Content From Server is loaded
            if (InitializationManager.instance.CurrentState == InitializationManager.State.BootReady)
            {
                progressCap = 0.6f;
            }

            //Wait until we are Online Ready which means that all the Configuration Content is already Loaded
            if (InitializationManager.instance.CurrentState == InitializationManager.State.OnlineReady)
            {
                progressCap = 1f;
            }

            float progress = progressBar.fillAmount;
            if (progress < 1.0f && progress < progressCap)
            {
                // Rises by 0.01 per frame, so reaching a full bar takes at least 100 frames.
                progress += 0.01f;
                progressBar.fillAmount = progress;
            }

            // Float steps of 0.01 may never land exactly on 1.0, in which case ready stays false.
            if (progress == 1.0f)
            {
                ready = true;
            }
            yield return 0;
        }
        yield break;
    }
}

/*
 * Runs the login screen's three login paths and keeps its buttons disabled while a login is in
 * progress. Each login method disables the buttons and calls the helper's login with a callback.
 * On success the callback reports the login step and pushes the splash scene; on failure it
 * re-enables the buttons. The Facebook path first opens a session, then runs the helper login of
 * type facebook. It also sets _isFBLoggedIn, which stops changeStatusButtons from re-enabling
 * anything.
 */
using System;
using System.Collections;
using UnityEngine;
using Vellarix.Helper;

public class LoginSceneController : SceneController
{

    #region Members

    public UIButton facebookLoginButton;
    public UIButton mobageLoginButton;
    public UIButton guestLoginButton;
    public UIButton termsOfUseButton;
    public UIButton privacyPolicyButton;

    private Boolean _isFBLoggedIn = false;

    private String urlTerms = "http://app.mobage.com/terms";

    private String urlPolicy = "http://app.mobage.com/privacy";

    #endregion

    private void OnApplicationPause(Boolean pauseStatus)
    {
        // Only the resume case, where pauseStatus is false, acts here; it re-enables the buttons
        // unless _isFBLoggedIn is set.
        if (pauseStatus == false)
        {
            changeStatusButtons(true);
        }
    }


    #region Public Methods

    public void facebookLogin()
    {

        Debug.Log("Facebook login !");
        changeStatusButtons(false);
        FacebookHelper.Instance.EstablishFacebookSession(isLoggedIn =>
        {
            Log.Debug("LoginPopUpController.facebookLogin.cb: isLoggedIn: {0}", isLoggedIn);
            // The session result goes to a coroutine, which issues its login call at once and ends
            // after one frame.
            StartCoroutine(facebookLoginCR(isLoggedIn));
        });

    }

    IEnumerator facebookLoginCR(Boolean isLoggedIn)
    {
        Log.Debug("LoginPopUpController.loginCR: isLoggedIn: {0}", isLoggedIn);
        if (isLoggedIn)
        {
            // The flag is set before the helper login so that, until that login fails or is
            // cancelled, neither a resume nor another flow can re-enable the buttons.
            _isFBLoggedIn = true;
            changeStatusButtons(false);
            MobageHelper.Instance.ExecuteLogin(MobageHelper.LoginType.facebook, status =>
            {
                Debug.Log("Facebook login : " + "status - status: " + status);
                if (status == Mobage.CancelableAPIStatus.CancelableAPIStatusCancel ||
                    status == Mobage.CancelableAPIStatus.CancelableAPIStatusError)
                {
                    // The flag must be cleared first; otherwise the following
                    // changeStatusButtons(true) would return without doing anything.
                    _isFBLoggedIn = false;
                    changeStatusButtons(true);
                    return;
                }
                Reporting.StepLogin(Reporting.TUT_STEP_0, Reporting.login_type.FACEBOOK);
                SceneTransitionManager.PushToScene(SceneRegistry.Scene.SplashScene);
            });
        }
        else
        {
            _isFBLoggedIn = false;
            changeStatusButtons(true);
        }
        yield return 0;

    }

    public void mobageLogin()
    {
        changeStatusButtons(false);
        Debug.Log("Mobage login !");

        MobageHelper.Instance.ExecuteLogin(MobageHelper.LoginType.mobage, status =>
        {
            // Cancel and error both leave the player on this screen with the buttons usable again.
            if (status == Mobage.CancelableAPIStatus.CancelableAPIStatusCancel ||
                status == Mobage.CancelableAPIStatus.CancelableAPIStatusError)
            {
                changeStatusButtons(true);
            }
            else {
            Debug.Log("Mobage login ! : MobageHelper.Instance.LoggedIn : " + MobageHelper.Instance.LoggedIn + " status, " + status);
            SceneTransitionManager.PushToScene(SceneRegistry.Scene.SplashScene);
            Reporting.StepLogin(Reporting.TUT_STEP_0, Reporting.login_type.MOBAGE);

            changeStatusButtons(true);
            return;
            }
        });

    }

    public void guestLogin()
    {
        changeStatusButtons(false);
        Log.Debug("=====>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>    LoginScene guestLogin ");
        Debug.Log("Guest login !");

        MobageHelper.Instance.ExecuteLogin(MobageHelper.LoginType.guest, status =>
        {
            Log.Debug("=====>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>    LoginScene guestLogin, logged as guest !  ");
            Debug.Log("Mobage login ! : MobageHelper.Instance.LoggedIn : " + MobageHelper.Instance.LoggedIn + " status, " + status);
            // Only an error stops the guest path; a cancel status goes on to the splash scene the
            // same way a success does.
            if (status == Mobage.CancelableAPIStatus.CancelableAPIStatusError)
            {
                changeStatusButtons(true);
                return;
            }
            SceneTransitionManager.PushToScene(SceneRegistry.Scene.SplashScene);
            Reporting.StepLogin(Reporting.TUT_STEP_0, Reporting.login_type.GUEST);

            changeStatusButtons(true);
        });
    }

    public void termsOfUseAction()
    {
        Application.OpenURL(urlTerms);
    }

    public void privacyPolicyAction()
    {
        Application.OpenURL(urlPolicy);
    }

    private void changeStatusButtons(Boolean active)
    {
        // While the Facebook flow holds the flag, disabling still goes through but enabling is
        // ignored.
        if (_isFBLoggedIn && active)
        {
            return ;
        }
        facebookLoginButton.enabled = active;
        mobageLoginButton.enabled = active;
        guestLoginButton.enabled = active;
    }
    #endregion

    /// <summary>
    /// The empty override keeps the back button from doing anything on this screen.
    /// </summary>
    public override void OnBackButton()
    {
        //Do nothing . Nothing is under LoginPopUp
    }
}

/*
 * Quits the app one second after the quit button, waiting in a UtilsRealTime coroutine so the
 * click handler returns at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MaintenanceController : MonoBehaviour {
    public void QuitGame() {
        StartCoroutine(QuitCoroutine());
    }

    IEnumerator QuitCoroutine()
    {
        yield return Singleton<UtilsRealTime>.instance.wait(1f);
        Application.Quit();
        yield break;
    }
}

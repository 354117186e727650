/*
 * Checks whether an exception, or any exception in its InnerException chain, is an IOException,
 * and if so hands WorkQueue.Do a producer that returns null and a callback that sets
 * displayingIOError. ShowPopup hands over the same pair without checking any exception. The bool
 * result tells the caller whether the exception was recognised as IO.
 */
using System;
using System.IO;
using UnityEngine;
using Research;

public class IOErrorUtility : Singleton< IOErrorUtility > {
    private bool displayingIOError = false;

    private static bool IsIOError(Exception e) {
        // Do the exception or any of its inner exceptions
        // get thrown from within an IO method?
        for (Exception current = e; current != null; current = current.InnerException) {
            if (current as IOException != null) {
                return true;
            }
        }
        return false;
    }

    public bool ShowPopupIfIOError(Exception e) {
        if (IsIOError(e)) {
            WorkQueue.Do(
                () => null,
                rsp => {
                    if (!displayingIOError) {
                        displayingIOError = true;
                    }
                }
            );
            return true;
        }
        return false;
    }

    public void ShowPopup() {
        WorkQueue.Do(
            () => null,
            rsp => {
                if (!displayingIOError) {
                    displayingIOError = true;
                }
            }
        );
    }
}

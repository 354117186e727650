/*
 * Keeps its own game clock scaled by _factor. Each Update adds Time.deltaTime times _factor to
 * time, and the wait coroutine counts down with that same scaled delta, yielding once per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MiniGameRealTime : Singleton<MiniGameRealTime>
{
    private float _accumulatedRealTime; 

    #region Properties
    public float _factor = 1f;
    
    public float time { get { return _accumulatedRealTime; } }
    public float deltaTime { get { return Time.deltaTime * _factor; } }
    #endregion
    
    #region Functions
    public IEnumerator wait(float seconds)
    {
        while (seconds > 0f) {
            seconds -= deltaTime;
            yield return 0;
        }
        yield return 1;
    }

    void Update()
    {
        _accumulatedRealTime += deltaTime;
    }
    #endregion
}

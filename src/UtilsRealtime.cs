using System.Collections;
using UnityEngine;

// utility to keep its own time, scaled by a factor,
// and also to work like a Singleton, accesible from all the code
public class UtilsRealTime : Singleton<UtilsRealTime>
{

    private float _accumulatedRealTime = 0;

	public float _factor = 1f;

    public float time
    {
        get
        {
            return _accumulatedRealTime;
        }
    }

    public float deltaTime
    {
        get
        {
            // to give the accessor and interface of Unity's deltaTime
            // if required, we could take into account the unscaledtime or not
            return UnityEngine.Time.deltaTime * _factor;
        }
    }

    // wait in seconds, using this utility's delta time
    public IEnumerator wait(float seconds)
    {
        // Counts down with the scaled delta, so wait(1) with _factor 0.5 takes about two real
        // seconds; a zero or negative factor never ends.
        while(seconds > 0)
        {
            seconds -= deltaTime;
            yield return 0;
        }
        yield return 1;
    }

    // Update is called once per frame
    void Update()
    {
        _accumulatedRealTime += deltaTime;
    }
}

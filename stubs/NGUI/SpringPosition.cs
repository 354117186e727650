// Stand-in for NGUI (Tasharen) SpringPosition: springs the local position to a target over time.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public bool ignoreTimeScale = false;

	float mLastTime = -1f;

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		float delta = ignoreTimeScale ? (mLastTime < 0f ? 0f : now - mLastTime) : Time.deltaTime;
		mLastTime = now;
		Vector3 pos = Vector3.Lerp(transform.localPosition, target, 1f - Mathf.Exp(-strength * delta));
		// This uses a fixed 1e-8 snap distance and has no finish callback, unlike NGUI's threshold
		// scaled by the starting distance and its onFinished.
		if ((pos - target).sqrMagnitude < 1e-8f)
		{
			pos = target;
			enabled = false;
		}
		transform.localPosition = pos;
	}

	public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPosition sp = go.GetComponent<SpringPosition>();
		if (sp == null) sp = go.AddComponent<SpringPosition>();
		sp.target = pos;
		sp.strength = strength;
		sp.mLastTime = Time.realtimeSinceStartup;
		sp.enabled = true;
		return sp;
	}
}

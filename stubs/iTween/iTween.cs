// Stand-in for iTween (Pixelplacement), in the game's variant whose "oncomplete" may be a
// System.Action: a component on the target that moves it to a "position" or along a "path", or turns
// it to a "rotation", over "time" seconds with an "easetype", then calls "oncomplete" (an Action, or
// a method name sent to the target).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeOutExpo,
		linear,
		easeInOutSine,
		easeOutBack,
	}

	string type;
	Hashtable args;
	float elapsed;
	Vector3[] points;
	Vector3 fromRotation;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, "move", args);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, "rotate", args);
	}

	// Draws in the editor only; there is nothing to draw here.
	public static void DrawPath(Vector3[] path, Color color) { }

	static void Launch(GameObject target, string type, Hashtable args)
	{
		// A new tween replaces a running one of the same kind on the target.
		foreach (iTween running in target.GetComponents<iTween>())
			if (running.type == type) Destroy(running);
		iTween tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
	}

	bool isLocal
	{
		get { return args.ContainsKey("islocal") && (bool)args["islocal"]; }
	}

	void Update()
	{
		if (args == null) return;
		if (points == null && type == "move")
			points = args.ContainsKey("path") ? (Vector3[])args["path"]
				: new[] { isLocal ? transform.localPosition : transform.position, (Vector3)args["position"] };
		else if (points == null)
		{
			points = new Vector3[0];
			fromRotation = isLocal ? transform.localEulerAngles : transform.eulerAngles;
		}

		float time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		elapsed += Time.deltaTime;
		float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		float eased = Ease(args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo, t);
		if (type == "move")
		{
			Vector3 pos = PathPoint(eased);
			if (isLocal) transform.localPosition = pos;
			else transform.position = pos;
		}
		else
		{
			Vector3 to = (Vector3)args["rotation"];
			Vector3 euler = new Vector3(Mathf.LerpAngle(fromRotation.x, to.x, eased),
				Mathf.LerpAngle(fromRotation.y, to.y, eased), Mathf.LerpAngle(fromRotation.z, to.z, eased));
			if (isLocal) transform.localEulerAngles = euler;
			else transform.eulerAngles = euler;
		}
		if (t < 1f) return;

		object complete = args["oncomplete"];
		args = null;
		Destroy(this);
		if (complete is Action) ((Action)complete)();
		else if (complete is string) gameObject.SendMessage((string)complete, null, SendMessageOptions.DontRequireReceiver);
	}

	// A straight line between two points, a Catmull-Rom curve through more.
	Vector3 PathPoint(float u)
	{
		int n = points.Length - 1;
		if (n < 1) return points[0];
		int i = Mathf.Clamp((int)Mathf.Floor(u * n), 0, n - 1);
		float s = u * n - i;
		Vector3 p1 = points[i], p2 = points[i + 1];
		if (n == 1) return p1 + (p2 - p1) * s;
		Vector3 p0 = points[Mathf.Max(i - 1, 0)], p3 = points[Mathf.Min(i + 2, n)];
		return 0.5f * (2f * p1 + (p2 - p0) * s + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (s * s)
			+ (3f * p1 - p0 - 3f * p2 + p3) * (s * s * s));
	}

	static float Ease(EaseType ease, float t)
	{
		switch (ease)
		{
			case EaseType.linear: return t;
			case EaseType.easeInOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
			case EaseType.easeOutBack: t -= 1f; return t * t * (2.70158f * t + 1.70158f) + 1f;
			default: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
		}
	}
}

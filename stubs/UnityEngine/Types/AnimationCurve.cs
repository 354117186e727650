// Stand-in for the Unity engine (UnityEngine): a curve of two keys, straight between them and clamped outside.
namespace UnityEngine
{
	public class AnimationCurve
	{
		float timeStart, valueStart, timeEnd, valueEnd;

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve { timeStart = timeStart, valueStart = valueStart, timeEnd = timeEnd, valueEnd = valueEnd };
		}

		public float Evaluate(float time)
		{
			return timeEnd == timeStart ? valueStart : Mathf.Lerp(valueStart, valueEnd, (time - timeStart) / (timeEnd - timeStart));
		}
	}
}

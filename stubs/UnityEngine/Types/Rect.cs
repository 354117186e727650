// Stand-in for the Unity engine (UnityEngine): headless, no rendering.
using System;

namespace UnityEngine
{
	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x; this.y = y; this.width = width; this.height = height;
		}

		public float xMin { get { return x; } }
		public float yMin { get { return y; } }
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }

		public static bool operator ==(Rect a, Rect b)
		{
			return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height;
		}

		public static bool operator !=(Rect a, Rect b) { return !(a == b); }

		/// <summary>
		/// Via ==, NaN fields never match here; Unity's Equals counts NaN equal to NaN.
		/// </summary>
		public override bool Equals(object other) { return other is Rect r && this == r; }

		public override int GetHashCode() { return HashCode.Combine(x, y, width, height); }
	}
}

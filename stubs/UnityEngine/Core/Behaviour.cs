// Stand-in for the Unity engine (UnityEngine): headless; a component that can be enabled and disabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool disabled;

		public bool enabled
		{
			get { return !disabled; }
			set
			{
				if (disabled == value)
				{
					disabled = !value;
					if (this is MonoBehaviour)
					{
						StandIn.EnabledChanged((MonoBehaviour)this);
					}
				}
			}
		}
	}
}

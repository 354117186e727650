// Stand-in for the Unity engine (UnityEngine.SceneManagement): the game only imports this namespace
// (SessionManager) and loads its scenes through Application (see StandIn), so it holds no more than
// the load mode.
namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1
	}
}

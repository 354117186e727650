/// <summary>
/// The state of one scene in the navigation history; the transition manager sets _scene.
/// </summary>
public class SceneModel
{
	public SceneRegistry.Scene _scene;
}

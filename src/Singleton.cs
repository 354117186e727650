/// <summary>
/// The global name of the persistent singleton; it shares the instance of
/// Maniac.Managers.Singleton&lt;T&gt;.
/// </summary>
public class Singleton<T> : Maniac.Managers.Singleton<T> where T : UnityEngine.MonoBehaviour
{
}

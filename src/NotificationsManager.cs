/// <summary>
/// A singleton whose only member is an empty constructor.
/// </summary>
public class NotificationsManager : Singleton<NotificationsManager>
{
	public NotificationsManager ()
	{
	}
}

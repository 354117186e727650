/// <summary>
/// User settings holder; push notifications start enabled and are exposed through a plain property.
/// </summary>
public class Settings

{
    private bool pushNotifications;
    public Settings()
    {
        pushNotifications = true;
    }

    public bool PushNotifications
	{
		get
		{
			return pushNotifications;
		}
		set
		{
			pushNotifications = value;
		}
	}
}

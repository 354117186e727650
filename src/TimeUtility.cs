using System;

/// <summary>
/// The server's clock in milliseconds counted from year 1 (DateTime ticks / 10000). Setting
/// ServerTs to a time the server sent keeps the clock in step; it then runs on the local clock.
/// </summary>
public static class TimeUtility
{
    public const long DayInMilliseconds = 24L * 60 * 60 * 1000;

    static long offset;

    public static long ServerTs
    {
        get { return LocalMs() + offset; }
        set { offset = value - LocalMs(); }
    }

    static long LocalMs()
    {
        return DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;
    }
}

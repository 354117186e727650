using System;
using System.Collections;

public static class AotSafe
{
    /// <summary>
    /// Calls action on each element of an enumerable known only as object, without indexers.
    /// </summary>
    public static void ForEach<T>(object enumerable, Action<T> action)
    {
        foreach (object item in (IEnumerable)enumerable)
        {
            action((T)item);
        }
    }
}

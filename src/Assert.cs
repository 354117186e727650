using System;

/// <summary>
/// Checks of the test build (ASSERT): a failed check throws.
/// </summary>
public static class Assert
{
    public static void True(bool condition)
    {
        if (!condition)
        {
            throw new Exception("Assert.True failed");
        }
    }

    public static void NotNull(object value)
    {
        if (value == null)
        {
            throw new Exception("Assert.NotNull failed");
        }
    }
}

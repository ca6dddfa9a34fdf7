using UnityEngine;

/// <summary>
/// Debug log of several values on one line.
/// </summary>
public static class D
{
    public static void Log(params object[] values)
    {
        Debug.Log(string.Join(" ", values));
    }
}

using UnityEngine;

/// <summary>
/// Vector3 helper the Td game calls as an extension.
/// </summary>
public static class Vector3Ext
{
    /// <summary>
    /// The same vector with its height replaced by y.
    /// </summary>
    public static Vector3 WithY(this Vector3 v, float y)
    {
        v.y = y;
        return v;
    }
}

using UnityEngine;

/// <summary>
/// Scene-view drawing helpers.
/// </summary>
public static class ExtDebug
{
    /// <summary>
    /// Draws the twelve edges of a box given by its centre, half extents and rotation.
    /// </summary>
    public static void DrawBox(Vector3 center, Vector3 halfExtents, Quaternion rotation, Color color)
    {
        Vector3[] c = new Vector3[8];
        for (int i = 0; i < 8; i++)
        {
            // Bit 0, 1 and 2 of i pick the sign on x, y and z.
            Vector3 corner = new Vector3((i & 1) == 0 ? -halfExtents.x : halfExtents.x,
                (i & 2) == 0 ? -halfExtents.y : halfExtents.y, (i & 4) == 0 ? -halfExtents.z : halfExtents.z);
            c[i] = center + rotation * corner;
        }
        for (int i = 0; i < 8; i++)
        {
            // Each corner joins the corners one bit away, counted once from the lower one.
            for (int bit = 1; bit < 8; bit <<= 1)
            {
                if ((i & bit) == 0)
                    Debug.DrawLine(c[i], c[i | bit], color);
            }
        }
    }
}

using UnityEngine;

public static class Vector3Extension
{
    /// <summary>
    /// The vector on the ground plane: (x, 0, z).
    /// </summary>
    public static Vector3 Flat(this Vector3 _Vector)
    {
        return new Vector3(_Vector.x, 0f, _Vector.z);
    }
}

/*
 * Vector3Set wraps a copy of a vector, reached through vec.Set(). Each Set method returns a new
 * vector with the named components replaced, and each Add method returns the vector plus the
 * offsets; the wrapped vector never changes. For example, (1,2,3).Set().SetY(5) gives (1,5,3), and
 * (1,2,3).Set().AddX(2) gives (3,2,3).
 */
using UnityEngine;


public struct Vector3Set
{
    public Vector3 vec3;

    public Vector3 SetX(float x) { return new Vector3( x, vec3.y, vec3.z); }
    public Vector3 SetY(float y) { return new Vector3( vec3.x, y, vec3.z); }
    public Vector3 SetZ(float z) { return new Vector3( vec3.x, vec3.y, z); }

    public Vector3 SetXY(float x, float y) { return new Vector3( x, y, vec3.z); }
    public Vector3 SetYZ(float y, float z) { return new Vector3( vec3.x, y, z); }
    public Vector3 SetXZ(float x, float z) { return new Vector3( x, vec3.y, z); }

    /// <summary>
    /// Ignores the wrapped vector entirely.
    /// </summary>
    public Vector3 SetXYZ(float x, float y, float z) { return new Vector3(x, y, z); }


    public Vector3 AddX(float x) { return vec3 + new Vector3(x, 0f, 0f); }
    public Vector3 AddY(float y) { return vec3 + new Vector3(0f, y, 0f); }
    public Vector3 AddZ(float z) { return vec3 + new Vector3(0f, 0f, z); }

    public Vector3 AddXY(float x, float y) { return vec3 + new Vector3(x, y, 0f); }
    public Vector3 AddYZ(float y, float z) { return vec3 + new Vector3(0f, y, z); }
    public Vector3 AddXZ(float x, float z) { return vec3 + new Vector3(x, 0f, z); }

    public Vector3 AddXYZ(float x, float y, float z) { return vec3 + new Vector3(x, y, z); }

}

public static class Vector3ExMothod
{
    public static Vector3Set Set(this Vector3 vec)
    {
        return new Vector3Set() { vec3 = vec };
    }
}

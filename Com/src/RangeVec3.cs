/*
 * Stores a minimum and maximum Vector3 pair.
 */
using UnityEngine;

public struct RangeVec3
{
    public Vector3 min;
    public Vector3 max;
    /// <summary>
    /// Vector2 arguments convert implicitly, with z set to 0.
    /// </summary>
    public RangeVec3(Vector2 min, Vector2 max) { this.min = min; this.max = max; }
}

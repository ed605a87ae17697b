using UnityEngine;

/// <summary>
/// Fluent setter returned by transform.Set(): unlike Vector3Set it writes to the transform
/// itself.
/// </summary>
public struct TfmSet
{
    public Transform tfm;

    /// <summary>
    /// Copies target's local position, scale and rotation.
    /// </summary>
    public void SetLocalPSR(Transform target)
    {
        tfm.localPosition = target.localPosition;
        tfm.localScale = target.localScale;
        tfm.localRotation = target.localRotation;
    }

    /// <summary>
    /// The SetLocalP* methods change one axis of the local position and keep the others.
    /// </summary>
    public void SetLocalPX(float x)
    {
        Vector3 pos = tfm.localPosition;
        pos.x = x;
        tfm.localPosition = pos;
    }

    public void SetLocalPY(float y)
    {
        Vector3 pos = tfm.localPosition;
        pos.y = y;
        tfm.localPosition = pos;
    }

    public void SetLocalPZ(float z)
    {
        Vector3 pos = tfm.localPosition;
        pos.z = z;
        tfm.localPosition = pos;
    }

    /// <summary>
    /// Uniform local scale; without an argument the scale goes back to one.
    /// </summary>
    public void SetLocalS(float scale = 1f)
    {
        tfm.localScale = new Vector3(scale, scale, scale);
    }

    /// <summary>
    /// World position at the origin, no rotation, scale one.
    /// </summary>
    public void ResetPSR()
    {
        tfm.position = Vector3.zero;
        tfm.rotation = Quaternion.identity;
        tfm.localScale = Vector3.one;
    }

    /// <summary>
    /// Local position at the parent's origin, no local rotation, scale one.
    /// </summary>
    public void ResetLocalPSR()
    {
        tfm.localPosition = Vector3.zero;
        tfm.localRotation = Quaternion.identity;
        tfm.localScale = Vector3.one;
    }
}

using UnityEngine;

/// <summary>
/// Attaching this script to an object will make it pan within its parent panel based on phone's orientation.
/// </summary>

[AddComponentMenu("NGUI/Examples/Pan With Device")]
public class PanWithDevice : MonoBehaviour
{
    /// <summary>
    /// How many degrees left or right, up or down can the panel pan.
    /// </summary>

    public Vector2 degrees = new Vector2(45f, 30f);

    Transform mTrans;
    Quaternion mStart;
    Vector2 mRot = Vector2.zero;

    void Start()
    {
        mTrans = transform;
        mStart = mTrans.localRotation;
    }

    void Update()
    {
        float delta = RealTime.deltaTime;
        // The 0.35 offset on y shifts the resting point so the device held tilted toward the user
        // counts as neutral.
        Vector2 acc = new Vector2(Input.acceleration.x, Input.acceleration.y + 0.35f);
        // Eases toward the tilt at about five times per second, based on real time, which smooths
        // out sensor jitter.
        mRot = Vector2.Lerp(mRot, acc, delta * 5f);
        mTrans.localRotation = mStart * Quaternion.Euler(mRot.y * degrees.y, mRot.x * degrees.x, 0f);
    }
}

using System;
using UnityEngine;
using MoeOfLegends;

/// <summary>
/// Transform helpers that find bones, stop effects and move a transform over time.
/// </summary>
public static partial class TransformExMothod
{
    /// <summary>
    /// Util.getChildBone as an extension: the shallowest node named name in the subtree, tfm
    /// itself included (mode 1 matches a prefix, 2 a suffix); null when none.
    /// </summary>
    public static Transform getChildBone( this Transform tfm, string name, int mode = 0 )
    {
        return Util.getChildBone( tfm, name, mode );
    }

    /// <summary>
    /// Stops and clears every particle system under tfm, inactive ones included.
    /// </summary>
    public static void StopAllChildParticle( this Transform tfm )
    {
        foreach( ParticleSystem ps in tfm.GetComponentsInChildren<ParticleSystem>( true ) )
        {
            ps.Stop();
            ps.Clear();
        }
    }

    /// <summary>
    /// Tweens the local position to pos over duration seconds.
    /// </summary>
    public static GoTween localPositionTo( this Transform tfm, float duration, Vector3 pos )
    {
        return Go.to( tfm, duration, new GoTweenConfig().localPosition( pos, false ) );
    }
}

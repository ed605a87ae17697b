using System.Collections.Generic;

/// <summary>
/// Starts GoKit tweens on behalf of an owner (a widget, or any object such as a BubbleEffect) and
/// remembers them, so the owner can kill all of its tweens at once when it closes (dispose),
/// instead of keeping each GoTween itself.
/// </summary>
public static class GoHelper
{
    static readonly Dictionary<object, List<GoTween>> tweensByOwner = new Dictionary<object, List<GoTween>>();

    /// <summary>
    /// Go.to(target, duration, config), recorded under owner.
    /// </summary>
    public static GoTween to(object owner, object target, float duration, GoTweenConfig config)
    {
        GoTween tween = Go.to(target, duration, config);

        List<GoTween> tweens;
        if (!tweensByOwner.TryGetValue(owner, out tweens))
        {
            dropDestroyedOwners();
            tweens = new List<GoTween>();
            tweensByOwner.Add(owner, tweens);
        }
        // Finished tweens are forgotten as new ones come.
        tweens.RemoveAll(isOver);
        tweens.Add(tween);
        return tween;
    }

    /// <summary>
    /// Destroys every tween of owner that is still running or paused, and forgets them.
    /// </summary>
    public static void dispose(object owner)
    {
        List<GoTween> tweens;
        if (!tweensByOwner.TryGetValue(owner, out tweens))
        {
            return;
        }
        tweensByOwner.Remove(owner);
        foreach (GoTween tween in tweens)
        {
            if (!isOver(tween))
            {
                tween.destroy();
            }
        }
    }

    static bool isOver(GoTween tween)
    {
        return tween.state == GoTweenState.Complete || tween.state == GoTweenState.Destroyed;
    }

    /// <summary>
    /// Owners that are Unity objects destroyed without calling dispose: their tweens are left to
    /// finish on their own.
    /// </summary>
    static void dropDestroyedOwners()
    {
        List<object> dead = null;
        foreach (object owner in tweensByOwner.Keys)
        {
            UnityEngine.Object unityOwner = owner as UnityEngine.Object;
            if (unityOwner is UnityEngine.Object && unityOwner == null)
            {
                if (dead == null)
                {
                    dead = new List<object>();
                }
                dead.Add(owner);
            }
        }
        if (dead != null)
        {
            foreach (object owner in dead)
            {
                tweensByOwner.Remove(owner);
            }
        }
    }
}

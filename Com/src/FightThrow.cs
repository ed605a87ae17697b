using UnityEngine;
using PathologicalGames;

/// <summary>
/// Projectile of a ranged (THROW) skill. FightUnitResourceLoader clones it from
/// "Scenes/Fight2/throw" at the caster's hand, FightUnitSkillMan hangs the pooled throw fx under it
/// and calls setup. It then flies to the target's hit bone in flyTime seconds, follows the target
/// if it moves, and on arrival hands the hit back to the caster's skill manager, which applies the
/// next queued effect. The fx goes back to the "fight_fx" pool and the projectile is destroyed.
/// </summary>
public class FightThrow : MonoBehaviour
{
    /// <summary>
    /// Flight time in seconds. The caster's skill manager forces the remaining effects 0.3 s after
    /// the attack ends, so a throw should land within that time to show its hit fx.
    /// </summary>
    public float flyTime = 0.25f;

    private Transform cachedTr;
    public Transform CachedTr
    {
        get
        {
            if (cachedTr == null) { cachedTr = transform; }
            return cachedTr;
        }
    }

    private GameObject cachedGo;
    public GameObject CachedGo
    {
        get
        {
            if (cachedGo == null) { cachedGo = gameObject; }
            return cachedGo;
        }
    }

    private FightUnitSkillMan skillMan;
    private FightUnit2 target;
    private Transform fxTr;
    private Vector3 startPosition;
    private Vector3 lastTargetPosition;
    private float elapsedTime;
    private bool isFlying;

    public void setup (FightUnitSkillMan skillMan, FightUnit2 target, Transform fxTr)
    {
        this.skillMan = skillMan;
        this.target = target;
        this.fxTr = fxTr;
        name = "throw";

        startPosition = CachedTr.position;
        lastTargetPosition = getTargetPosition();
        elapsedTime = 0f;
        isFlying = true;

        Vector3 dir = lastTargetPosition - startPosition;
        if (dir.sqrMagnitude > float.Epsilon)
        {
            CachedTr.rotation = Quaternion.LookRotation(dir);
        }
    }

    internal void Update ()
    {
        if (!isFlying) { return; }

        elapsedTime += Time.deltaTime;
        // The end point is read every frame, so the projectile follows a target that is still
        // being knocked back; a target destroyed on the way keeps its last position.
        Vector3 targetPosition = getTargetPosition();
        float t = flyTime > float.Epsilon ? Mathf.Clamp01(elapsedTime / flyTime) : 1f;
        Vector3 newPosition = Vector3.Lerp(startPosition, targetPosition, t);
        Vector3 dir = newPosition - CachedTr.position;
        if (dir.sqrMagnitude > float.Epsilon)
        {
            CachedTr.rotation = Quaternion.LookRotation(dir);
        }
        CachedTr.position = newPosition;

        if (t >= 1f)
        {
            hit();
        }
    }

    private Vector3 getTargetPosition ()
    {
        if (target != null && target)
        {
            lastTargetPosition = target.HitTr != null ? target.HitTr.position : target.CachedTr.position;
        }
        return lastTargetPosition;
    }

    private void hit ()
    {
        isFlying = false;

        // The caster may have been destroyed while the projectile was flying (the scene left).
        if (skillMan != null && skillMan)
        {
            skillMan.onThrowAttackHitEvent();
        }

        // The fx is a pooled instance parented to this object, so it goes back to the pool before
        // the projectile is destroyed with its children.
        if (fxTr != null && fxTr && PoolManager.Pools.ContainsKey("fight_fx"))
        {
            PoolManager.Pools["fight_fx"].Despawn(fxTr);
        }
        fxTr = null;
        skillMan = null;
        target = null;

        Destroy(CachedGo);
    }
}

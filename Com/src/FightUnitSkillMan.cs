/*
 * Runs one unit's skill casts in a fight, from choosing targets through animation to applying
 * damage, healing, MP, buffs and summons. castSkill counts the cast and builds the effect list,
 * letting buff parameters replace the action or insert extra effects. generateSkillEffects picks
 * targets for each effect and queues the effects per target in TargetEffects, with hit counts in
 * targetThrowCount. playSkillShow stores the skill in currSkillActInfo/currSkillResInfo, applies
 * caster-side changes and drives the PlayMaker FSM; the begin, attack, throw-hit and end animation
 * events then consume the queues through processTargetEffects. The current skill is cleared when
 * the action ends, which makes CanDoAction true again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PathologicalGames;
using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

/// <summary>
/// The component reads its FightUnit2 with GetComponent in Awake, so the attribute makes sure one
/// is on the same GameObject.
/// </summary>
[RequireComponent(typeof(FightUnit2))]
public class FightUnitSkillMan : MonoBehaviour
{
    /// <summary>
    /// The caster: every buff lookup, stat read, resource load and FSM call in this component goes
    /// through it.
    /// </summary>
    protected FightUnit2 unit;

    /// <summary>
    /// Set by playSkillShow and set back to null when the action ends; the animation handlers
    /// return early while it is null.
    /// </summary>
    protected SkillActionConf.Info currSkillActInfo;

    /// <summary>
    /// Set and cleared together with currSkillActInfo; it supplies the attack type, the fx names,
    /// the scene hiding flag and the camera shake.
    /// </summary>
    protected SkillResourceConf.Info currSkillResInfo;

    /// <summary>
    /// <列表>
    /// <earth->metal */>*
    /// <metal->wood */>*
    /// <wood->water */>*
    /// <water->earth */>*
    /// </列表>
    /// </summary>
    internal readonly Dictionary<int, HashSet<int>> restrainMap = new Dictionary<int, HashSet<int>>();

    /// <summary>
    /// <列表>
    /// <earth<-water */>*
    /// <metal<-earth */>*
    /// <wood<-metal */>*
    /// <water<-wood */>*
    /// </列表>
    /// </summary>
    protected readonly Dictionary<int, HashSet<int>> restrainedMap = new Dictionary<int, HashSet<int>>();

    /// <summary>
    /// Keyed by skill action id. castSkill increments it before any effect is generated, so a cast
    /// that finds no target is still counted.
    /// </summary>
    protected readonly Dictionary<int, int> castedSkillCount = new Dictionary<int, int>();

    /// <summary>
    /// The pending effects for each target. A CHANGE_HP effect with HPChangeCount n is queued n
    /// times, so each animation hit or projectile can consume one copy.
    /// </summary>
    public readonly Dictionary<FightUnit2, List<FightEffect>> TargetEffects = new Dictionary<FightUnit2, List<FightEffect>>();

    /// <summary>
    /// Holds the same keys as TargetEffects. maxCount is the number of HP or MP changing entries
    /// queued for that target, and currCount is the number of projectiles launched at it.
    /// playThrowFx stops throwing at a target once the two are equal.
    /// </summary>
    protected readonly Dictionary<FightUnit2, ThrowCounter> targetThrowCount = new Dictionary<FightUnit2, ThrowCounter>();

    /// <summary>
    /// A reused buffer that holds the targets chosen for a single effect; selectTargets clears and
    /// refills it.
    /// </summary>
    private readonly BetterList<FightUnit2> cachedTargets = new BetterList<FightUnit2>();

    /// <summary>
    /// All targets of the current cast in effect order, one entry per effect that reached them, so
    /// duplicates are possible; playSkillShow and the AREA branch read it.
    /// </summary>
    private readonly BetterList<FightUnit2> cachedTotalTargets = new BetterList<FightUnit2>();

    /// <summary>
    /// Collects emptied targets while TargetEffects is being enumerated, because removing keys from
    /// a Dictionary during foreach throws.
    /// </summary>
    private readonly BetterList<FightUnit2> cachedNeedRemoveEffectTargets = new BetterList<FightUnit2>();

    public bool CanDoAction
    {
        // True only while no skill is in progress, which is from the end of an action until the
        // next playSkillShow.
        get { return currSkillActInfo == null && currSkillResInfo == null; }
    }

    /// <summary>
    /// Returns 0 for a skill that has never been cast rather than throwing on a missing key.
    /// </summary>
    public int getSkillCastedCount(int skillCode)
    {
        if (!castedSkillCount.ContainsKey(skillCode))
        {
            return 0;
        }

        return castedSkillCount[skillCode];
    }

    /// <summary>
    /// Builds the class counter tables. restrainedMap is the exact inverse of restrainMap: class 1
    /// restrains class 0, so restrainedMap[0] holds 1. doDamage reads both tables with the
    /// attacker's clazz as the key.
    /// </summary>
    internal void Awake()
    {
        unit = GetComponent<FightUnit2>();
        restrainMap[0] = new HashSet<int>();
        restrainMap[0].Add(2);
        restrainMap[1] = new HashSet<int>();
        restrainMap[1].Add(0);
        restrainMap[2] = new HashSet<int>();
        restrainMap[2].Add(3);
        restrainMap[3] = new HashSet<int>();
        restrainMap[3].Add(1);
        restrainedMap[0] = new HashSet<int>();
        restrainedMap[0].Add(1);
        restrainedMap[1] = new HashSet<int>();
        restrainedMap[1].Add(3);
        restrainedMap[2] = new HashSet<int>();
        restrainedMap[2].Add(0);
        restrainedMap[3] = new HashSet<int>();
        restrainedMap[3].Add(2);
    }

    /// <summary>
    /// Drops the pending queues so no references to target units are kept past the component's
    /// lifetime.
    /// </summary>
    internal void OnDestroy()
    {
        TargetEffects.Clear();
        targetThrowCount.Clear();
    }

    /// <summary>
    /// The entry point for a cast: it counts the cast, flushes any leftover queue, builds this
    /// cast's effects, and starts the show only if at least one target was found.
    /// </summary>
    internal void castSkill(SkillActionConf.Info skillActInfo, SkillResourceConf.Info skillResInfo)
    {
        if (castedSkillCount.ContainsKey(skillActInfo.id))
        {
            castedSkillCount[skillActInfo.id]++;
        }
        else
        {
            castedSkillCount[skillActInfo.id] = 1;
        }

        // Effects from an earlier cast are still queued. They are applied at once without hit fx
        // so they are not lost, then both maps are reset for the new cast.
        if (TargetEffects.Count > 0)
        {
            Debug.LogError(string.Format("{0} try to cast skill duplication.", unit));
            processTargetEffects(true, false);
            TargetEffects.Clear();
            targetThrowCount.Clear();
        }

        var effectParams = new List<int[]>();
        // Buff parameter entries with param[3] == 0 replace the whole action with another action.
        // Entries with param[3] > 0 are insert requests handled inside generateSkillEffects.
        if (unit.BuffMan.getSkillEffectParamValues(skillActInfo, effectParams))
        {
            var flag = false;
            for (int i = 0, jmax = effectParams.Count; i < jmax; ++i)
            {
                var param = effectParams[i];
                if (param[3] == 0)
                {
                    // A positive param[1] is an absolute action id; zero or negative is an offset
                    // subtracted from the current id. For example, id 1000 with param[1] = -5
                    // gives 1005. param[2] == 0 keeps the current level.
                    var actID = param[1] > 0 ? param[1] : skillActInfo.id - param[1];
                    var actLv = param[2] == 0 ? skillActInfo.level : param[2];
                    var actInfo = Util.confMan.skillActionConf.getInfoByJoin(new SkillActionConf.JoinKey(actID, actLv));
                    generateSkillEffects(actInfo, skillResInfo);
                    flag = true;
                }

                // The first replacement ends the loop.
                if (flag)
                {
                    break;
                }
            }
            // The original skill's effects are generated once, only when no replacing entry was
            // found.
            if (!flag)
            {
                generateSkillEffects(skillActInfo, skillResInfo);
            }
        }
        else
        {
            generateSkillEffects(skillActInfo, skillResInfo);
        }
   
        // Raises maxCount to at least 1, so a target that only has buff or other non-HP/MP effects
        // still gets one projectile in playThrowFx.
        if (TargetEffects.Count > 0)
        {
            foreach (KeyValuePair<FightUnit2, ThrowCounter> pair in targetThrowCount)
            {
                var counter = pair.Value;
                if (counter.maxCount < 1)
                {
                    counter.maxCount = 1;
                }
            }
            // TargetEffects is non-empty here, so cachedTotalTargets holds at least one unit,
            // which playSkillShow relies on when it reads element 0.
            playSkillShow(skillActInfo, skillResInfo);
        }
        else
        {
            // Without targets no show is started and no animation event follows for this cast.
            Debug.LogError(string.Format("{0} cast skill failed.", unit));
        }
    }

    /// <summary>
    /// 施放技能时动画层抛出的事件实现函数
    /// </summary>
    internal void onBeginAttackEvent()
    {
        // Called from an animation event once the caster has begun attacking. With isHideScene ==
        // 1, every living unit in the current waves is hidden except the caster and the units in
        // TargetEffects; onEndAttackEventImpl shows them again.
        if (currSkillResInfo != null)
        {
            if (currSkillResInfo.isHideScene == 1)
            {
                // The teams are [wave, slot] arrays. GetLength(1) is the slot count, and only the
                // row of the current wave index is scanned.
                for (var i = 0; i < unit.SelfTeam.GetLength(1); ++i)
                {
                    var u = unit.SelfTeam[unit.SelfTeamWaveIndex, i];
                    if (u != null && u.HP > 0 && u != unit && !TargetEffects.ContainsKey(u))
                    {
                        u.show(false);
                    }
                }

                for (var i = 0; i < unit.EnemyTeam.GetLength(1); ++i)
                {
                    var u = unit.EnemyTeam[unit.EnemyTeamWaveIndex, i];
                    if (u != null && u.HP > 0 && !TargetEffects.ContainsKey(u))
                    {
                        u.show(false);
                    }
                }
            }

            if (currSkillResInfo.castFX != string.Empty)
            {
                var cfx = unit.ResLoader.getSkillFx(currSkillResInfo.castFX);
                if (cfx != null)
                {
                    // The cast fx is taken from the "fight_fx" pool at the caster's position and
                    // rotation, without a parent.
                    var cfxTr = PoolManager.Pools["fight_fx"].Spawn(cfx.transform, unit.CachedTr.position, unit.CachedTr.rotation);
                    if (cfxTr == null)
                    {
                        Debug.LogError(string.Format("{0} spawn cast fx {1} failed.", unit, currSkillResInfo.castFX));
                    }

                    var animTarget = Util.getChildBone(cfxTr, "anim_target", 0);
                    if (animTarget != null)
                    {
                        var playMakerFsm = animTarget.GetComponent<PlayMakerFSM>();
                        if (playMakerFsm != null)
                        {
                            // Passes the caster FSM's targetGo, which playSkillShow set, to the
                            // fx's own FSM so both aim at the same unit.
                            playMakerFsm.Fsm.GetFsmGameObject("targetGo").Value = unit.PlayMakerObj.PlayMakerFSM.Fsm.GetFsmGameObject("targetGo").Value;
                        }
                    }

                    var animCam = Util.getChildBone(cfxTr, "anim_cam", 0);
                    if (animCam != null)
                    {
                        // The fx camera is active only for a RED caster; for a BLUE caster the
                        // scene camera is reset instead.
                        animCam.gameObject.SetActive(unit.Team == FightUnit2.TeamFlag.RED);
                        if (unit.Team == FightUnit2.TeamFlag.BLUE)
                        {
                            unit.FightScene.resetCamera();
                        }
                    }
                }
                else
                {
                    Debug.LogError(string.Format("{0} can't get cast fx {1}.", unit, currSkillResInfo.castFX));
                }
            }

            if (currSkillResInfo.handFX != string.Empty)
            {
                var hfx = unit.ResLoader.getSkillFx(currSkillResInfo.handFX);
                if (hfx != null)
                {
                    // One hand fx is spawned on each hand, parented to that hand so it follows the
                    // animation.
                    Transform[] parents = {unit.LeftHandTr, unit.RightHandTr};
                    for (var i = 0; i < parents.Length; ++i)
                    {
                        // The second test uses Unity's object bool conversion, which is false for
                        // a destroyed Transform even when the reference is not null.
                        if (parents[i] != null && parents[i])
                        {
                            var hfxTr = PoolManager.Pools["fight_fx"].Spawn(hfx.transform, parents[i].position, parents[i].rotation, parents[i]);
                            if (hfxTr == null)
                            {
                                Debug.LogError(string.Format("{0} spawn hand fx {1} failed.", unit, currSkillResInfo.handFX));
                            }
                        }
                    }
                }
                else
                {
                    Debug.LogError(string.Format("{0} can't get hand fx {1}.", unit, currSkillResInfo.handFX));
                }
            }
        }
    }

    internal void onAnimationAttackEvent()
    {
        // Without a current skill, for example after playSkillShow flushed everything for a
        // non-idle caster, the event does nothing.
        if (currSkillActInfo == null || currSkillResInfo == null)
        {
            return;
        }

        // MELEE, DIRECT and CENTER apply one hit per target right away. THROW only launches
        // projectiles, and their hits arrive through onThrowAttackHitEvent. AREA applies one hit
        // per target without per-target hit fx and spawns a single hit fx instead.
        switch ((AttackType) currSkillResInfo.type)
        {
            case AttackType.MELEE:
            case AttackType.DIRECT:
            case AttackType.CENTER:
                processTargetEffects(false);
                break;
            case AttackType.THROW:
                playThrowFx();
                break;
            case AttackType.AREA:
                processTargetEffects(false, false);
                if (currSkillResInfo != null && currSkillResInfo.hitFX != string.Empty)
                {
                    // Reads the first target left by generateSkillEffects. If that target is on
                    // the caster's team, the fx goes to SelfCenterTr; otherwise it goes to
                    // EnemyCenterTr.
                    var isEnemyArea = cachedTotalTargets[0].Team == unit.Team;
                    var hfx = unit.ResLoader.getSkillFx(currSkillResInfo.hitFX);
                    if (hfx != null)
                    {
                        var hfxTr = PoolManager.Pools["fight_fx"].Spawn(
                            hfx.transform, isEnemyArea ? unit.SelfCenterTr.position : unit.EnemyCenterTr.position, Quaternion.identity
                            );
                        if (hfxTr == null)
                        {
                            Debug.LogError(string.Format("{0} spawn hit fx {1} failed.", unit, currSkillResInfo.hitFX));
                        }
                    }
                    else
                    {
                        Debug.LogError(string.Format("{0} can't get hit fx {1}.", unit, currSkillResInfo.hitFX));
                    }
                }
                break;
            default:
                Debug.LogError(string.Format("Invalid attack type {0}.", currSkillResInfo.type));
                break;
        }
    }

    internal void onThrowAttackHitEvent()
    {
        // Each call advances the queue of every target by one hit, not only the queue of the unit
        // whose projectile landed.
        processTargetEffects(false);
    }

    /// <summary>
    /// Ends the action, optionally after a world-time stop taken from the action config.
    /// </summary>
    internal void onEndAttackEvent()
    {
        if (currSkillActInfo == null || currSkillResInfo == null)
        {
            return;
        }

        // The config holds milliseconds. For example, 500 gives a 0.5 second coroutine delay,
        // while zero or a negative value ends the action immediately.
        var stopWorldTime = currSkillActInfo.stopWorldTimeMillis / 1000.0f;
        if (stopWorldTime > float.Epsilon)
        {
            StartCoroutine(delayOnEndAttackEvent(stopWorldTime));
        }
        else
        {
            onEndAttackEventImpl();
        }
    }

    /// <summary>
    /// Builds this cast's FightEffect list, selects targets for each triggered effect, and fills
    /// TargetEffects, targetThrowCount and cachedTotalTargets. Entries already in TargetEffects are
    /// extended, not replaced.
    /// </summary>
    protected void generateSkillEffects(SkillActionConf.Info skillActInfo, SkillResourceConf.Info skillResInfo)
    {
        var effects = new List<FightEffect>();
        // Slot 1 is always added. Slots 2 to 5 are added only when their trigger condition is 0 or
        // more, so a negative condition turns a slot off.
        effects.Add(new FightEffect(new FightEffect.Condition((FightEffect.ConditionType) skillActInfo.trigger1Cond,
                                                              skillActInfo.trigger1CondParam1, skillActInfo.trigger1CondParam2),
                                    skillActInfo.effect1Target,
                                    (FightEffect.EffectType) skillActInfo.effect1Type,
                                    skillActInfo.effect1Param1,
                                    skillActInfo.effect1Param2,
                                    skillActInfo.effect1Param3,
                                    skillActInfo.effect1Param4,
                                    skillActInfo.effect1Param5));
        if (skillActInfo.trigger2Cond >= 0)
        {
            effects.Add(new FightEffect(new FightEffect.Condition((FightEffect.ConditionType) skillActInfo.trigger2Cond,
                                                                  skillActInfo.trigger2CondParam1, skillActInfo.trigger2CondParam2),
                                        skillActInfo.effect2Target,
                                        (FightEffect.EffectType) skillActInfo.effect2Type,
                                        skillActInfo.effect2Param1,
                                        skillActInfo.effect2Param2,
                                        skillActInfo.effect2Param3,
                                        skillActInfo.effect2Param4,
                                        skillActInfo.effect2Param5));
        }
        if (skillActInfo.trigger3Cond >= 0)
        {
            effects.Add(new FightEffect(new FightEffect.Condition((FightEffect.ConditionType) skillActInfo.trigger3Cond,
                                                                  skillActInfo.trigger3CondParam1, skillActInfo.trigger3CondParam2),
                                        skillActInfo.effect3Target,
                                        (FightEffect.EffectType) skillActInfo.effect3Type,
                                        skillActInfo.effect3Param1,
                                        skillActInfo.effect3Param2,
                                        skillActInfo.effect3Param3,
                                        skillActInfo.effect3Param4,
                                        skillActInfo.effect3Param5));
        }
        if (skillActInfo.trigger4Cond >= 0)
        {
            effects.Add(new FightEffect(new FightEffect.Condition((FightEffect.ConditionType) skillActInfo.trigger4Cond,
                                                                  skillActInfo.trigger4CondParam1, skillActInfo.trigger4CondParam2),
                                        skillActInfo.effect4Target,
                                        (FightEffect.EffectType) skillActInfo.effect4Type,
                                        skillActInfo.effect4Param1,
                                        skillActInfo.effect4Param2,
                                        skillActInfo.effect4Param3,
                                        skillActInfo.effect4Param4,
                                        skillActInfo.effect4Param5));
        }
        if (skillActInfo.trigger5Cond >= 0)
        {
            effects.Add(new FightEffect(new FightEffect.Condition((FightEffect.ConditionType) skillActInfo.trigger5Cond,
                                                                  skillActInfo.trigger5CondParam1, skillActInfo.trigger5CondParam2),
                                        skillActInfo.effect5Target,
                                        (FightEffect.EffectType) skillActInfo.effect5Type,
                                        skillActInfo.effect5Param1,
                                        skillActInfo.effect5Param2,
                                        skillActInfo.effect5Param3,
                                        skillActInfo.effect5Param4,
                                        skillActInfo.effect5Param5));
        }

        var effectParams = new List<int[]>();
        // Each buff entry with param[3] > 0 inserts slot 1 of another action into the list. The
        // action is resolved with the same id and level rules as in castSkill.
        if (unit.BuffMan.getSkillEffectParamValues(skillActInfo, effectParams))
        {
            for (int i = 0, jmax = effectParams.Count; i < jmax; ++i)
            {
                var param = effectParams[i];
                if (param[3] > 0)
                {
                    var actID = param[1] > 0 ? param[1] : skillActInfo.id - param[1];
                    var actLv = param[2] == 0 ? skillActInfo.level : param[2];
                    var actInfo = Util.confMan.skillActionConf.getInfoByJoin(new SkillActionConf.JoinKey(actID, actLv));
                    // Inserts at position param[3] - 1, clamped to the list bounds. With 3
                    // effects, param[3] = 2 inserts at index 1 and param[3] = 9 appends at index
                    // 3. Later inserts see the list as changed by earlier ones.
                    var index = Mathf.Clamp(param[3] - 1, 0, effects.Count);
                    effects.Insert(index, new FightEffect(new FightEffect.Condition((FightEffect.ConditionType) actInfo.trigger1Cond,
                                                                                    actInfo.trigger1CondParam1, actInfo.trigger1CondParam2),
                                                          actInfo.effect1Target,
                                                          (FightEffect.EffectType)actInfo.effect1Type,
                                                          actInfo.effect1Param1,
                                                          actInfo.effect1Param2,
                                                          actInfo.effect1Param3,
                                                          actInfo.effect1Param4,
                                                          actInfo.effect1Param5));
                }
            }
        }

        // Both buffers are reset once per call, so cachedTotalTargets reflects only the last
        // generateSkillEffects call, which may be a replacing action's.
        cachedTotalTargets.Clear();
        cachedTargets.Clear();
        for (int i = 0, jmax = effects.Count; i < jmax; ++i)
        {
            var effect = effects[i];
            // Conditions are checked against the caster's HP in ten-thousandths using integer
            // math. For example, HP 300 of MaxHP 1200 gives 2500.
            if (effect.Cond.isTrigged((int)(unit.HP * 10000 / unit.MaxHP)))
            {
                // For TargetMode 900, selectTargets leaves the buffer unchanged, so the effect
                // reuses the targets of the last effect that selected any. On the first effect the
                // buffer is empty and the error below is logged.
                selectTargets(effect, cachedTargets);
                if (cachedTargets.size == 0)
                {
                    Debug.LogError(string.Format("{0} cast skill {1} effect {2} has no target.", unit, skillActInfo.id, i));
                }
                else
                {
                    for (int j = 0, lmax = cachedTargets.size; j < lmax; ++j)
                    {
                        var targetUnit = cachedTargets[j];
                        if (!TargetEffects.ContainsKey(targetUnit))
                        {
                            TargetEffects[targetUnit] = new List<FightEffect>();
                            targetThrowCount[targetUnit] = new ThrowCounter();
                        }
                        TargetEffects[targetUnit].Add(effect);
                        if (effect.Type == FightEffect.EffectType.CHANGE_HP || effect.Type == FightEffect.EffectType.CHANGE_MP)
                        {
                            var counter = targetThrowCount[targetUnit];
                            if (effect.Type == FightEffect.EffectType.CHANGE_HP)
                            {
                                // An effect with HPChangeCount n ends up queued n times in total
                                // and adds n to maxCount. For example, n = 3 gives three entries
                                // and maxCount 3. With n of 0 or 1 it is queued once.
                                for (var k = 1; k < effect.HPChangeCount; ++k)
                                {
                                    TargetEffects[targetUnit].Add(effect);
                                }
                                counter.maxCount += effect.HPChangeCount;
                            }
                            else
                            {
                                counter.maxCount++;
                            }
                        }
                        // A target is added once for each effect that reaches it, so a target hit
                        // by two effects appears twice.
                        cachedTotalTargets.Add(targetUnit);
                    }
                }
            }
        }
        if (cachedTotalTargets.size == 0)
        {
            // With no targets at all, the scene is asked to check whether the wave has ended; the
            // result is not used here.
            unit.FightScene.checkWaveEnd();
        }
    }

    /// <summary>
    /// Fills lastTargets from the caster's own team or the enemy team, using only the current wave
    /// row. isTargetSelf picks the team, and the mode modulo 100 picks the TargetType; for example,
    /// mode 203 yields type 3. The slot tables below index slots 0 to 8, so a team row needs at
    /// least nine slots.
    /// </summary>
    protected void selectTargets(FightEffect effect, BetterList<FightUnit2> lastTargets)
    {
        if (effect.TargetMode == 900)
        {
            return;
        }

        lastTargets.Clear();
        var team = (FightEffect.isTargetSelf(effect.TargetMode)) ? unit.SelfTeam : unit.EnemyTeam;
        var teamWaveIdx = (FightEffect.isTargetSelf(effect.TargetMode)) ? unit.SelfTeamWaveIndex : unit.EnemyTeamWaveIndex;
        var targetMode = (FightEffect.TargetType) ((int) effect.TargetMode % 100);
        switch (targetMode)
        {
            case FightEffect.TargetType.ALL:
                // Every living unit in the row, in slot order.
                for (int i = 0, jmax = team.GetLength(1); i < jmax; ++i)
                {
                    var u = team[teamWaveIdx, i];
                    if (u != null && u.HP > 0)
                    {
                        lastTargets.Add(u);
                    }
                }
                break;
            case FightEffect.TargetType.SELF:
                lastTargets.Add(unit);
                break;
            // The table row is chosen by the caster's slot modulo 3, and the first living unit in
            // that row's order is the target. For example, a caster in slot 4 uses row 1 and tries
            // 1, 4, 7, 0, 3, 2, 5, 6, 8.
            case FightEffect.TargetType.NEW_FRONT_SINGLE:
                var frontSingleIndexes = new[,]{
                    {0, 3, 7, 1, 4, 2, 5, 6, 8}, 
                    {1, 4, 7, 0, 3, 2, 5, 6, 8},
                    {2, 5, 7, 1, 4, 0, 3, 6, 8},
                };
                var frontSingleSlot = unit.Slot % 3;
                for (int i = 0, jmax = frontSingleIndexes.GetLength(1); i < jmax; ++i)
                {
                    var u = team[teamWaveIdx, frontSingleIndexes[frontSingleSlot, i]];
                    if (u != null && u.HP > 0)
                    {
                        lastTargets.Add(u);
                        break;
                    }
                }
                break;
            // Same search with a different order. For example, a caster in slot 5 uses row 2 and
            // tries 5, 2, 7, 4, 1, 3, 0, 6, 8.
            case FightEffect.TargetType.NEW_BACK_SINGLE:
                var backSingleIndexes = new[,]{
                    {3, 0, 7, 4, 1, 5, 2, 6, 8}, 
                    {4, 1, 7, 3, 0, 5, 2, 6, 8},
                    {5, 2, 7, 4, 1, 3, 0, 6, 8}
                };
                var backSingleSlot = unit.Slot % 3;
                for (int i = 0, jmax = backSingleIndexes.GetLength(1); i < jmax; ++i)
                {
                    var u = team[teamWaveIdx, backSingleIndexes[backSingleSlot, i]];
                    if (u != null && u.HP > 0)
                    {
                        lastTargets.Add(u);
                        break;
                    }
                }
                break;
            // Groups are tried in order. The first group with at least one living unit supplies
            // all of its living units, and the search stops there. For example, a caster in slot 0
            // tries {0, 3}, then {6, 7, 8}, then {1, 4}, then {2, 5}.
            case FightEffect.TargetType.NEW_LINE:
                var newLines = new int[][][]{
                    new int[][]{new[]{0, 3}, new[]{6, 7, 8}, new[]{1, 4}, new[]{2, 5}}, 
                    new int[][]{new[]{1, 4}, new[]{6, 7, 8}, new[]{0, 3}, new[]{2, 5}}, 
                    new int[][]{new[]{2, 5}, new[]{6, 7, 8}, new[]{1, 4}, new[]{0, 3}}, 
                };
                var newLineSlot = unit.Slot % 3;

                for (var i = 0; i < newLines[newLineSlot].Length; ++i)
                {
                    for (int j = 0; j < newLines[newLineSlot][i].Length; j++)
                    {
                        var u = team[teamWaveIdx, newLines[newLineSlot][i][j]];
                        if (u != null && u.HP > 0)
                        {
                            lastTargets.Add(u);
                        }
                    }
                    if (lastTargets.size > 0)
                    {
                        break;
                    }
                }
                break;
            // All living units in slots 0 to 5. Slots 6 to 8 are used only when none of the first
            // six is alive.
            case FightEffect.TargetType.NEW_ALL:
                var newAlls = new int[][]{
                    new[]{0, 1, 2, 3, 4, 5}, new[]{6, 7, 8}, 
                };
                for (var i = 0; i < newAlls.Length; ++i)
                {
                    for (int j = 0; j < newAlls[i].Length; j++)
                    {
                        var u = team[teamWaveIdx, newAlls[i][j]];
                        if (u != null && u.HP > 0)
                        {
                            lastTargets.Add(u);
                        }
                    }

                    if (lastTargets.size > 0)
                    {
                        break;
                    }
                }
                break;
            // Picks the living unit with the lowest HP/MaxHP ratio. The start value 101 is above
            // any ratio, and the <= test makes later entries in the order win ties. Heals
            // (HPChangeType 2) consider only slots 0 to 5.
            case FightEffect.TargetType.NEW_MIN_HP:
                var newMinHPTargetIdexes = new []{
                    0, 1, 2, 3, 4, 5, 7, 6, 8,
                };
                if (effect.Type == FightEffect.EffectType.CHANGE_HP && effect.HPChangeType == 2)
                {
                    newMinHPTargetIdexes = new[]{
                        0, 1, 2, 3, 4, 5, 
                    };
                }

                FightUnit2 newMinHPU = null;
                var newMinHP = 101f;
                for (var i = 0; i < newMinHPTargetIdexes.Length; ++i)
                {
                    var u = team[teamWaveIdx, newMinHPTargetIdexes[i]];
                    if (u != null && u.HP > 0)
                    {
                        var hp = (float)u.HP / u.MaxHP;
                        if (hp <= newMinHP)
                        {
                            newMinHPU = u;
                            newMinHP = hp;
                        }
                    }
                }
                if (newMinHPU != null)
                {
                    lastTargets.Add(newMinHPU);
                }
                break;
            case FightEffect.TargetType.NEW_MAX_MP:
                var newMaxMPTargetIdexes = new []{
                    0, 1, 2, 3, 4, 5, 7, 6, 8,
                };
                FightUnit2 newMaxMPU = null;
                // The >= test keeps the highest MP, with later slots winning ties.
                var newMaxMP = int.MinValue;
                for (var i = 0; i < newMaxMPTargetIdexes.Length; ++i)
                {
                    var u = team[teamWaveIdx, newMaxMPTargetIdexes[i]];
                    if (u != null && u.HP > 0 && u.MP >= newMaxMP)
                    {
                        newMaxMPU = u;
                        newMaxMP = u.MP;
                    }
                }
                if (newMaxMPU != null)
                {
                    lastTargets.Add(newMaxMPU);
                }
                break;
            default:
                // An unknown type leaves lastTargets empty, which generateSkillEffects logs as an
                // effect without a target.
                Debug.LogError(string.Format("Unit[{0}, {1}] has invalid target mode {2}.", unit.Team, unit.Slot, effect.TargetMode));
                break;
        }
    }

    /// <summary>
    /// Stores the current skill, applies caster-side MP and HP changes, then either starts the
    /// animation or, for a busy caster, finishes the whole action at once.
    /// </summary>
    protected void playSkillShow(SkillActionConf.Info skillActInfo, SkillResourceConf.Info skillResInfo)
    {
        currSkillActInfo = skillActInfo;
        currSkillResInfo = skillResInfo;

        processSelfEffect();

        // The skill name is shown only when the id's last digit is not 0 and its hundred-thousands
        // digit is not 1. For example, 1230011 has last digit 1 and 1230011 / 100000 % 10 = 2, so
        // it is shown.
        if ((skillActInfo.id % 10 != 0) && ((skillActInfo.id / 100000) % 10 != 1)) { //基础攻击技能也不显示
            unit.playTextFx(skillActInfo.name);
        }

        // A caster that is not idle cannot begin the animation, so every pending effect is applied
        // at once, the animation events never run and the action ends here.
        if (unit.PlayMakerObj.PlayMakerFSM.Fsm.ActiveStateName != "idle")
        {
            processTargetEffects(true, false);
            currSkillActInfo = null;
            currSkillResInfo = null;
            unit.doEndAction(skillActInfo.id, unit.FightScene.checkWaveEnd());
            Debug.LogError(string.Format("Try to play skill show on a not idle unit{0}.", unit));
            return;
        }

        // Prefers the first target on the other team; if every target is an ally, the first target
        // is used. castSkill only gets here with a non-empty list.
        var targetUnit = cachedTotalTargets[0];
        for (int i = 0, jmax = cachedTotalTargets.size; i < jmax; ++i)
        {
            if (cachedTotalTargets[i].Team != unit.Team)
            {
                targetUnit = cachedTotalTargets[i];
                break;
            }
        }
        switch ((AttackType)skillResInfo.type)
        {
            // CENTER runs to the scene centre with no target object. MELEE runs to the target's
            // dummy point pulled back toward the caster by both controller radii plus 1; for
            // example, radii of 0.5 and 0.5 stop the caster 2 units short along that line.
            case AttackType.MELEE:
            case AttackType.CENTER:
                var tPos = unit.FightScene.CenterTr.position;
                GameObject targetGo = null;

                if (skillResInfo.type == (int)AttackType.MELEE)
                {
                    tPos = targetUnit.DummyTr.position;
                    var dir = (unit.CachedTr.position - tPos).normalized;
                    var dis = targetUnit.Mob.controller.radius + unit.Mob.controller.radius + 1;
                    tPos += dir * dis;
                    targetGo = targetUnit.CachedGo;
                }
                unit.PlayMakerObj.PlayMakerFSM.Fsm.GetFsmVector3("targetPosition").Value = tPos;
                unit.PlayMakerObj.PlayMakerFSM.Fsm.GetFsmGameObject("targetGo").Value = targetGo;
                unit.PlayMakerObj.PlayMakerFSM.Fsm.GetFsmString("attackAnimName").Value = skillResInfo.attackAnim;
                unit.PlayMakerObj.PlayMakerFSM.SendEvent("run to target");
                break;
            case AttackType.THROW:
            case AttackType.AREA:
            case AttackType.DIRECT:
                // Ranged types attack in place: the position is zeroed and only the target object
                // is passed to the FSM.
                var selectedTargetGo = targetUnit.CachedGo;
                unit.PlayMakerObj.PlayMakerFSM.Fsm.GetFsmVector3("targetPosition").Value = Vector3.zero;
                unit.PlayMakerObj.PlayMakerFSM.Fsm.GetFsmGameObject("targetGo").Value = selectedTargetGo;
                unit.PlayMakerObj.PlayMakerFSM.Fsm.GetFsmString("attackAnimName").Value = skillResInfo.attackAnim;
                unit.PlayMakerObj.PlayMakerFSM.SendEvent("attack target");
                break;
            default:
                Debug.LogError(string.Format("Invalid attack type {0}.", skillResInfo.type));
                break;
        }
    }

    /// <summary>
    /// Launches at most one projectile per target for each attack event, until currCount reaches
    /// maxCount. The caster itself and targets that are missing, destroyed or in the "dead and fly"
    /// state are skipped.
    /// </summary>
    protected void playThrowFx()
    {
        if (currSkillResInfo.throwFX != string.Empty)
        {
            var throwFx = unit.ResLoader.getSkillFx(currSkillResInfo.throwFX);
            if (throwFx != null)
            {
                // Works on a copy of the keys because the fallback below calls
                // processTargetEffects, which can remove targets from TargetEffects during the
                // loop.
                var targets = new List<FightUnit2>(TargetEffects.Keys);
                foreach (var target in targets)
                {
                    if(!targetThrowCount.ContainsKey(target) || targetThrowCount[target].currCount >= targetThrowCount[target].maxCount)
                    {
                        continue;
                    }

                    if (target == unit)
                    {
                        continue;
                    }

                    if (target == null || !target || !target.Mob || target.PlayMakerObj.PlayMakerFSM.Fsm.ActiveStateName == "dead and fly")
                    {
                        continue;
                    }
                    
                    // Throws start from the right hand, or from the left hand when there is no
                    // right hand.
                    var throwObj = unit.ResLoader.createThrow(
                        unit.RightHandTr != null ? unit.RightHandTr.position : unit.LeftHandTr.position,
                        Quaternion.identity
                        );
                    if (throwObj != null)
                    {
                        var throwFxTr = PoolManager.Pools["fight_fx"].Spawn(
                            throwFx.transform,
                            unit.RightHandTr != null ? unit.RightHandTr.position : unit.LeftHandTr.position,
                            Quaternion.identity,
                            throwObj.CachedTr
                            );
                        if (throwFxTr != null)
                        {
                            throwObj.setup(this, target, throwFxTr);
                        }
                        else
                        {
                            Debug.LogError(string.Format("{0} spawn throw fx {1} failed.", unit, currSkillResInfo.throwFX));
                        }
                    }
                    else
                    {
                        Debug.LogError(string.Format("{0} create throw object failed. So process effect immediately.", unit));
                        // When no throw object can be created, every target advances by one hit at
                        // once, not only this one.
                        processTargetEffects(false);
                    }
                    // The count rises even when spawning failed, so a failed attempt still uses up
                    // one of the target's throws.
                    if (targetThrowCount.ContainsKey(target))
                    {
                        targetThrowCount[target].currCount++;
                    }
                }
            }
            else
            {
                Debug.LogError(string.Format("{0} can't get throw fx {1}.", unit, currSkillResInfo.throwFX));
            }
        }
    }

    /// <summary>
    /// Applies the caster's own per-cast MP and HP changes once, when the show starts;
    /// onEndAttackEventImpl handles the end-of-cast counterparts.
    /// </summary>
    protected void processSelfEffect()
    {
        if (currSkillActInfo == null && currSkillResInfo == null)
        {
            return;
        }

        var tmpParams = new int[4];
        // The MP changes are summed first and applied with a single setMP.
        var newMP1 = currSkillActInfo.changeMP;
        //施法者每次技能变化魔法固定值及基于自身当前魔法值比例的变化魔法 buff - begin
        if (unit.BuffMan.getBuffTotalParamValuesByType(FightEffect.BuffType.SELF_ACTION_CHANGE_MP, ref tmpParams) && tmpParams[3] == 0 && Util.randValue(10000) < tmpParams[0])
        {
            // tmpParams[3] == 0 selects the cast-start variant of this buff, and tmpParams[0] is
            // the chance out of 10000. For example, MP 400 with {10000, 50, 2500, 0} adds 50 + 400
            // * 2500 / 10000 = 150.
            newMP1 += tmpParams[1] + unit.MP * tmpParams[2] / 10000;
        }
        //施法者每次技能变化魔法固定值及基于自身当前魔法值比例的变化魔法 buff - end

        //施法者每次使用普通技能后变化魔法固定值或基于自身当前魔法值比例的变化魔法 buff - begin
        if (currSkillActInfo.id % 10 == 0 && unit.BuffMan.getBuffTotalParamValuesByType(FightEffect.BuffType.SELF_NORMAL_SKILL_CHANGE_MP, ref tmpParams) && Util.randValue(10000) < tmpParams[0])
        {
            // Applies only to actions whose id ends in 0.
            newMP1 += tmpParams[1] + unit.MP * tmpParams[2] / 10000;
        }
        //施法者每次使用普通技能后变化魔法固定值或基于自身当前魔法值比例的变化魔法 buff - end


        //施法者使用指定技能变化魔法的 buff - begin
        if (unit.BuffMan.getBuffTotalParamValuesByType(FightEffect.BuffType.SELF_SKILL_ID_CHANGE_MP, ref tmpParams))
        {
            // Adds the fixed amount in tmpParams[0] when the action id equals any of the three
            // listed ids.
            if (currSkillActInfo.id == tmpParams[1] || currSkillActInfo.id == tmpParams[2] || currSkillActInfo.id == tmpParams[3])
            {
                newMP1 += tmpParams[0];
            }
        }
        //施法者使用指定技能变化魔法的 buff - end
        unit.setMP(unit.MP + newMP1);

        //施法者每次技能变化生命固定值及基于自身最大生命值比例的变化生命 buff - begin
        long newHP = 0;
        if (unit.BuffMan.getBuffTotalParamValuesByType(FightEffect.BuffType.SELF_ACTION_CHANGE_HP, ref tmpParams) && tmpParams[3] == 0 && Util.randValue(10000) < tmpParams[0])
        {
            newHP += tmpParams[1] + unit.MaxHP * tmpParams[2] / 10000;
        }

        // Only a gain goes through the heal buff; losses are applied unchanged.
        if (newHP > 0)
        {
            //被治疗者的无论何种回血增强
            if (unit.BuffMan.getBuffTotalParamValuesByType(FightEffect.BuffType.TARGET_CHANGE_HEAL, ref tmpParams) && Util.randValue(10000) < tmpParams[0])
            {
                // The heal buff replaces the gain instead of adding to it. For example, a gain of
                // 200 with {chance, 30, 15000} becomes 30 + 300 = 330. doHeal adds to its amount
                // instead.
                newHP = tmpParams[1] + newHP * tmpParams[2] / 10000;
            }
        }
        //施法者每次技能变化生命固定值及基于自身最大生命值比例的变化生命 buff - end

        if (newHP != 0)
        {
            unit.setHP(unit.HP + newHP);
            unit.playHPNumFx(newHP, false, false);
        }
    }

    /// <summary>
    /// With isProcessAll, applies every queued entry without hit fx and empties both maps.
    /// Otherwise it advances each target by one hit: entries are taken from the front until one
    /// changes HP or MP, so a queue of [ADD_BUFF, CHANGE_HP, CHANGE_HP] applies the buff and the
    /// first HP change and keeps the last entry.
    /// </summary>
    protected void processTargetEffects(bool isProcessAll, bool isPlayHitFx = true)
    {
        if (isProcessAll)
        {
            foreach (var targetEffectPair in TargetEffects)
            {
                for (int i = 0, jmax = targetEffectPair.Value.Count; i < jmax; ++i)
                {
                    processTargetEffect(targetEffectPair.Key, targetEffectPair.Value[i], false);
                }
            }
            TargetEffects.Clear();
            targetThrowCount.Clear();
        }
        else
        {
            // Targets whose queue ends up empty are removed from both maps after the loop, so a
            // later throw or hit skips them.
            cachedNeedRemoveEffectTargets.Clear();
            foreach (var pair in TargetEffects)
            {
                while (pair.Value.Count > 0)
                {
                    if (processTargetEffect(pair.Key, pair.Value.FirstOrDefault(), isPlayHitFx))
                    {
                        pair.Value.RemoveAt(0);
                        break;
                    }
                    pair.Value.RemoveAt(0);
                }
                if (pair.Value.Count == 0)
                {
                    cachedNeedRemoveEffectTargets.Add(pair.Key);
                }
            }

            for (int i = 0, jmax = cachedNeedRemoveEffectTargets.size; i < jmax; ++i)
            {
                TargetEffects.Remove(cachedNeedRemoveEffectTargets[i]);
                targetThrowCount.Remove(cachedNeedRemoveEffectTargets[i]);
            }
        }
    }

    /// <summary>
    /// For THROW skills, gives projectiles 0.3 seconds after the end event to land, then applies
    /// whatever is still queued. CanDoAction stays false until this runs.
    /// </summary>
    private IEnumerator delayProcessRemainingThrowEffects()
    {
        yield return new WaitForSeconds(0.3f);

        processTargetEffects(true, false);
        currSkillActInfo = null;
        currSkillResInfo = null;
    }

    private IEnumerator delayOnEndAttackEvent(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        onEndAttackEventImpl();
    }

    /// <summary>
    /// Applies end-of-cast buffs, shows the hidden units again, settles the queues and reports the
    /// end of the action to the unit.
    /// </summary>
    private void onEndAttackEventImpl()
    {
        var tmpParams = new int[4];
        var newMP2 = 0;
        //施法者施放技能结束时变化魔法固定值及基于自身当前魔法值比例的变化魔法 buff - begin
        if (unit.BuffMan.getBuffTotalParamValuesByType(FightEffect.BuffType.SELF_ACTION_CHANGE_MP, ref tmpParams) && tmpParams[3] == 1 && Util.randValue(10000) < tmpParams[0])
        {
            // tmpParams[3] == 1 selects the end-of-cast variant of the buff that processSelfEffect
            // applies at cast start.
            newMP2 += tmpParams[1] + unit.MP * tmpParams[2] / 10000;
        }
        //施法者施放技能结束时变化魔法固定值及基于自身当前魔法值比例的变化魔法 buff - end

        if (newMP2 != 0)
        {
            unit.setMP(unit.MP + newMP2);
        }

        //施法者每次技能施放结束变化生命固定值及基于自身最大生命值比例的变化生命 buff - begin
        long newHP = 0;
        // Same rule for HP: fixed amount plus a share of MaxHP, only for the end-of-cast variant.
        if (unit.BuffMan.getBuffTotalParamValuesByType(FightEffect.BuffType.SELF_ACTION_CHANGE_HP, ref tmpParams) && tmpParams[3] == 1 && Util.randValue(10000) < tmpParams[0])
        {
            newHP += tmpParams[1] + unit.MaxHP * tmpParams[2] / 10000;
        }
        //施法者每次技能施放结束变化生命固定值及基于自身最大生命值比例的变化生命 buff - end

        if (newHP != 0)
        {
            unit.setHP(unit.HP + newHP);
            unit.playHPNumFx(newHP, false, false);
        }

        // Reverses the hiding done in onBeginAttackEvent, but only for units that are still alive.
        if (currSkillResInfo.isHideScene == 1)
        {
            for (var i = 0; i < unit.SelfTeam.GetLength(1); ++i)
            {
                var u = unit.SelfTeam[unit.SelfTeamWaveIndex, i];
                if (u != null && u.HP > 0)
                {
                    u.show(true);
                }
            }
            for (var i = 0; i < unit.EnemyTeam.GetLength(1); ++i)
            {
                var u = unit.EnemyTeam[unit.EnemyTeamWaveIndex, i];
                if (u != null && u.HP > 0)
                {
                    u.show(true);
                }
            }
        }

        // The id is read before the skill may be cleared, because doEndAction needs it afterwards.
        var actID = currSkillActInfo.id;
        if (currSkillResInfo.type != (int)AttackType.THROW)
        {
            processTargetEffects(true, false);
            currSkillActInfo = null;
            currSkillResInfo = null;
        }
        else
        {
            // THROW skills keep their current skill and queues until the delayed flush, while
            // doEndAction below is still called right away.
            StartCoroutine(delayProcessRemainingThrowEffects());
        }
        var waveEnd = unit.FightScene.checkWaveEnd();
        unit.doEndAction(actID, waveEnd);
    }

    /// <summary>
    /// Applies one queued effect to one target and returns true only for HP or MP changes;
    /// processTargetEffects counts that as one hit. Towers ignore heals, MP changes and buff
    /// changes but still take damage.
    /// </summary>
    private bool processTargetEffect(FightUnit2 targetUnit, FightEffect effect, bool isPlayHitFx)
    {
        // Hit fx is spawned only for HP effects, only when requested, and only if the target's
        // HitTr still exists.
        if (effect.Type == FightEffect.EffectType.CHANGE_HP && isPlayHitFx && currSkillResInfo.hitFX != string.Empty && targetUnit.HitTr)
        {
            var hfx = unit.ResLoader.getSkillFx(currSkillResInfo.hitFX);
            if (hfx != null)
            {
                var hfxTr = PoolManager.Pools["fight_fx"].Spawn(hfx.transform, targetUnit.HitTr.position, targetUnit.CachedTr.rotation);
                if (hfxTr == null)
                {
                    Debug.LogError(string.Format("{0} spawn hit fx {1} failed.", unit, currSkillResInfo.hitFX));
                }
            }
            else
            {
                Debug.LogError(string.Format("{0} can't get hit fx {1}.", unit, currSkillResInfo.hitFX));
            }
        }

        switch (effect.Type)
        {
            case FightEffect.EffectType.CHANGE_HP:
                if (effect.HPChangeType == 2)
                {
                    if (!targetUnit.IsTower)
                    {
                        doHeal(targetUnit, effect);
                    }
                }
                else
                {
                    doDamage(targetUnit, effect);
                }
                break;
            case FightEffect.EffectType.CHANGE_MP:
                if (!targetUnit.IsTower)
                {
                    targetUnit.setMP(targetUnit.MP + effect.MPChangeAbs);
                }
                break;
            case FightEffect.EffectType.ADD_BUFF:
                // The buff is added with a chance of AddBuffChance out of 10000, and the caster is
                // passed as its source.
                if (!targetUnit.IsTower && Util.randValue(10000) < effect.AddBuffChance)
                {
                    targetUnit.BuffMan.addBuff(unit, effect.AddBuffCode, effect.AddBuffTimeMode, effect.AddBuffTimeValue);
                }
                break;
            case FightEffect.EffectType.REMOVE_BUFF:
                if (!targetUnit.IsTower)
                {
                    targetUnit.BuffMan.removeBuffByTypeAndCount(true, effect.RemoveBuffCount);
                }
                break;
            case FightEffect.EffectType.REMOVE_DEBUFF:
                if (!targetUnit.IsTower)
                {
                    targetUnit.BuffMan.removeBuffByTypeAndCount(false, effect.RemoveDebuffCount);
                }
                break;
            case FightEffect.EffectType.SUMMON:
                // Summons go to the caster's own team, and this runs once for each target that
                // holds the effect. Each summon scans slots from the start index in steps of at
                // least 1, which prevents an endless loop on a zero step, and takes the first
                // empty or dead slot. For example, start 6 with step 1 tries 6, 7 and 8.
                for (int i = 0; i < effect.SummonMobCount; ++i)
                {
                    var pos = -1;
                    for (var posIndex = effect.SummonMobStartSlotIndex; posIndex < unit.SelfTeam.GetLength(1); posIndex += Mathf.Max(1, effect.SummonMobSlotStep))
                    {
                        var u = unit.SelfTeam[unit.SelfTeamWaveIndex, posIndex];
                        if (u == null || u.HP <= 0)
                        {
                            if (u != null)
                            {
                                // A dead occupant is destroyed and its slot cleared before the new
                                // unit is placed there. If no slot is free, that summon is
                                // skipped.
                                Object.Destroy(u.CachedGo);
                                unit.SelfTeam[unit.SelfTeamWaveIndex, u.Slot] = null;
                            }
                            pos = posIndex;
                            break;
                        }
                    }

                    if (pos >= 0)
                    {
                        var newUnit = unit.FightScene.summoneUnit(unit.Team, pos, effect.SummonMobHeroCode);
                        newUnit.loadResource();
                    }
                }
                break;
        }

        return effect.Type == FightEffect.EffectType.CHANGE_HP || effect.Type == FightEffect.EffectType.CHANGE_MP;
    }

    /// <summary>
    /// Computes one damage hit and applies it with its side effects: parry rewards for the target,
    /// life steal, reflect and MP gain for the caster, and camera shake. Negative HP changes are
    /// damage throughout.
    /// </summary>
    private void doDamage(FightUnit2 targetUnit, FightEffect effect)
    {
        var tmpParams = new int[4];

        long HPChangeAbs = -1;
        var isCrit = false;
        var isParry = false;
        long selfExtraDamage = 0;

        var newMP = 0;
        long selfExtraHPChange = 0;
        var newMP2 = 0;

        long newHP2 = 0;
        var oneDamage = true;
        // If the target's buff succeeds and the caster lacks the ignore buff, the whole
        // calculation is skipped and HPChangeAbs stays at -1, so the hit deals exactly 1 damage.
        if ((!unit.BuffMan.hasBuffByType(FightEffect.BuffType.SELF_IGNORE_10_AND_21))
            && targetUnit.BuffMan.getBuffTotalParamValuesByType(FightEffect.BuffType.TARGET_ONE_DAMAGE, ref tmpParams) && Util.randValue(10000) < tmpParams[0])
        {
            oneDamage = false;
        }

        if (oneDamage)
        {
            #region 护甲降低攻击造成的伤害
            // Raw damage is attack minus 80% of defense, with a floor of 10% of attack. For
            // example, attack 1000 against defense 1000 gives 200; against defense 2000 the result
            // of -600 is raised to 100. Negative defense counts as 0.
            long rawDamage = 0;
            if (effect.HPChangeType == 0)
            {
                long pd = unit.getPhysicalDamage(targetUnit); // 物理攻击
                long pdef = targetUnit.getPhysicalDefense(unit); // 物理护甲
                if (pdef < 0)
                {
                    pdef = 0;
                }
                rawDamage = pd - pdef * 8000 / 10000;
                if (rawDamage < pd / 10)
                {
                    rawDamage = pd / 10;
                }
                
            }
            else
            {
                long md = unit.getMagicalDamage(targetUnit); // 技能攻击
                long mdef = targetUnit.getMagicalDefense(unit); // 技能护甲
                if (mdef < 0)
                {
                    mdef = 0;
                }
                rawDamage = md - mdef * 8000 / 10000; // 技能攻击伤害
                if (rawDamage < md / 10)
                {
                    rawDamage = md / 10;
                }
            }

            // Raw damage is scaled by HPChangePercent in ten-thousandths and negated, then
            // HPChangeAbs is added. For example, raw 200 with percent 15000 and abs -50 gives
            // -350.
            HPChangeAbs = -rawDamage * effect.HPChangePercent / 10000 + effect.HPChangeAbs;

            // Class counters do not apply in arena fights. A caster whose class restrains the
            // target's class deals 105%; a caster whose class is restrained by the target's class
            // deals 95%. For example, -350 becomes -367 with long division.
            if (unit.FightScene.FightBeginNotify.Info.FightReason != FightReason2.ARENA)
            {
                if (restrainMap.ContainsKey(unit.MobHeroInfo.clazz))
                {
                    var rm = restrainMap[unit.MobHeroInfo.clazz];
                    if (rm.Contains(targetUnit.MobHeroInfo.clazz))
                    {
                        HPChangeAbs = HPChangeAbs * 10500 / 10000;
                    }
                }
                if (restrainedMap.ContainsKey(unit.MobHeroInfo.clazz))
                {
                    var rm = restrainedMap[unit.MobHeroInfo.clazz];
                    if (rm.Contains(targetUnit.MobHeroInfo.clazz))
                    {
                        HPChangeAbs = HPChangeAbs * 9500 / 10000;
                    }
                }
            }

            #endregion
            
            var isSelfAffected = true;
            if (targetUnit.BuffMan.getBuffTotalParamValuesByType(FightEffect.BuffType.SELF_NO_CRIT_AND_ADD_DAMAGE, ref tmpParams) && Util.randValue(10000) < tmpParams[0])
            {
                // The target's buff rescales damage and rules out a crit for this hit.
                HPChangeAbs = HPChangeAbs * tmpParams[2] / 10000 + tmpParams[1];
                // With this set to false the crit roll below is skipped for this hit.
                isSelfAffected = false;
            }

            if (isSelfAffected)
            {
                #region 暴击规则

                // The crit chance is the caster's CRIT_RATING out of 10000. A crit multiplies
                // damage by 15000/10000, and the target's buff adds to that multiplier; for
                // example, +5000 turns a crit into double damage.
                var criticalHit = unit.getAttributeByType(MOLHero.AttributeType.CRIT_RATING, targetUnit);
                if (Util.randValue(10000) < criticalHit)
                {
                    long CRITICAL_HIT_DAMAGE = 15000;
                    if (targetUnit.BuffMan.getBuffTotalParamValuesByType(FightEffect.BuffType.SELF_CHANGE_CRIT_DAMAGE_BY_PRECENT, ref tmpParams) && Util.randValue(10000) < tmpParams[0])
                    {
                        CRITICAL_HIT_DAMAGE += tmpParams[1];
                    }
                    HPChangeAbs = HPChangeAbs * CRITICAL_HIT_DAMAGE / 10000;
                    isCrit = true;
                }

                #endregion
            }
                
            #region 格挡规则

            // The parry chance is the target's PARRY_RATING out of 10000, and a parry cuts damage
            // to 6666/10000. The parry buffs give the target HP and MP from MaxHP or MaxMP plus a
            // fixed amount, applied after the damage.
            var parryRating = targetUnit.getAttributeByType(MOLHero.AttributeType.PARRY_RATING, unit);
            if (Util.randValue(10000) < parryRating)
            {
                HPChangeAbs = HPChangeAbs * 6666 / 10000;
                isParry = true;
                
                if (targetUnit.BuffMan.getBuffTotalParamValuesByType(FightEffect.BuffType.TARGET_PARRY_CHANGE_HP, ref tmpParams) && Util.randValue(10000) < tmpParams[0])
                {
                    newHP2 = targetUnit.MaxHP * tmpParams[2] / 10000 + tmpParams[1];
                }
                if (targetUnit.BuffMan.getBuffTotalParamValuesByType(FightEffect.BuffType.TARGET_PARRY_CHANGE_MP, ref tmpParams) && Util.randValue(10000) < tmpParams[0])
                {
                    newMP2 = targetUnit.MaxMP * tmpParams[2] / 10000 + tmpParams[1];
                }
            }
        
            #endregion

            //被伤害者的无论何种伤害增强
            List<int[]> tmpParamsList = new List<int[]>();
            // Each of the target's damage modifiers is rolled on its own and applied in list
            // order: scale by [2] in ten-thousandths, then add [1].
            if (targetUnit.BuffMan.getBuffParamValuesByType(FightEffect.BuffType.TARGET_CAUSE_DAMAGE_CHANGE_DAMAGE, tmpParamsList))
            {
                for (int i = 0, jmax = tmpParamsList.Count; i < jmax; ++i)
                {
                    var tmpParams2 = tmpParamsList[i];
                    if (Util.randValue(10000) < tmpParams2[0])
                    {
                        HPChangeAbs = HPChangeAbs * tmpParams2[2] / 10000 + tmpParams2[1];
                    }
                }
            }
            
            // Applies only when the target carries the buff type named in [1]; the damage is then
            // scaled by [3] and shifted by [2].
            if (unit.BuffMan.getBuffParamValuesByType(FightEffect.BuffType.SELF_TARGET_BUFF_TYPE_CHANGE_DAMAGE, tmpParamsList))
            {
                for (int i = 0, jmax = tmpParamsList.Count; i < jmax; ++i)
                {
                    var tmpParams2 = tmpParamsList[i];
                    if (Util.randValue(10000) < tmpParams2[0] && targetUnit.BuffMan.hasBuffByType((FightEffect.BuffType)(tmpParams2[1])))
                    {
                        HPChangeAbs = HPChangeAbs * tmpParams2[3] / 10000 + tmpParams2[2];
                    }
                }
            }

            if (unit.BuffMan.getBuffParamValuesByType(FightEffect.BuffType.SELF_SKILL_ID_CHANGE_DAMAGE_BY_PRECENT, tmpParamsList))
            {
                for (int i = 0, jmax = tmpParamsList.Count; i < jmax; ++i)
                {
                    var tmpParams2 = tmpParamsList[i];
                    if (currSkillActInfo.id == tmpParams2[1] || currSkillActInfo.id == tmpParams2[2] || currSkillActInfo.id == tmpParams2[3])
                    {
                        HPChangeAbs *= tmpParams2[0];
                    }
                }
            }

            // The spread factor is (10000 - m + randValue(2m)) / 10000 with m = 1000, so the base
            // roll is (9000 + randValue(2000)) / 10000. The buff widens it by raising m.
            var randDamageModify = 1000;
            if (unit.BuffMan.getBuffTotalParamValuesByType(FightEffect.BuffType.SELF_CHANGE_DAMAGE_RANDOM_RANGE, ref tmpParams) && Util.randValue(10000) < tmpParams[0])
            {
                randDamageModify += tmpParams[1];
            }
            HPChangeAbs = HPChangeAbs * (10000 - randDamageModify + Util.randValue(randDamageModify * 2)) / 10000;
            // HPChangeNeedDiv splits the damage evenly across the targets still present in
            // TargetEffects when this hit lands.
            HPChangeAbs /= (effect.HPChangeNeedDiv ? TargetEffects.Count : 1);
            // At least 1 damage is kept before the target's on-hit buffs run. What onBeingAttacked
            // returns is added to the damage, and a positive result is clamped to 0 so absorption
            // cannot turn the hit into a heal.
            if (HPChangeAbs > -1)
            {
                HPChangeAbs = -1;
            }
            var selfExtraHP = targetUnit.BuffMan.onBeingAttacked(HPChangeAbs);
            HPChangeAbs += selfExtraHP;
            if (HPChangeAbs > 0)
            {
                HPChangeAbs = 0;
            }

            if ((!unit.BuffMan.hasBuffByType(FightEffect.BuffType.SELF_IGNORE_10_AND_21))
                && targetUnit.BuffMan.getBuffTotalParamValuesByType(FightEffect.BuffType.TARGET_REFLECT_DAMAGE, ref tmpParams) && Util.randValue(10000) < tmpParams[0])
            {
                // Reflect damage for the caster is the negated fixed amount plus a share of the
                // damage dealt; both parts are negative.
                selfExtraDamage = -tmpParams[1] + HPChangeAbs * tmpParams[2] / 10000;
            }

            //施法者每次伤害固定伤害值及基于所受伤害比例的伤害 buff - begin
            if (unit.BuffMan.getBuffTotalParamValuesByType(FightEffect.BuffType.SELF_CAUSE_DAMAGE_CHANGE_HP, ref tmpParams) && Util.randValue(10000) < tmpParams[0])
            {
                // Life steal for the caster is a fixed amount plus a share of the damage dealt,
                // taken as a positive number.
                selfExtraHPChange += tmpParams[1] + (-HPChangeAbs) * tmpParams[2] / 10000;
            }
            //施法者每次伤害固定伤害值及基于所受伤害比例的伤害 buff - end

            //施法者每次伤害固定魔法值及基于自身最大魔法比例的伤害魔法 buff - begin
            if (unit.BuffMan.getBuffTotalParamValuesByType(FightEffect.BuffType.SELF_CAUSE_DAMAGE_CHANGE_MP, ref tmpParams) && Util.randValue(10000) < tmpParams[0])
            {
                // MP gain for the caster on each hit is a fixed amount plus a share of its own
                // MaxMP.
                newMP += tmpParams[1] + unit.MaxMP * tmpParams[2] / 10000;
            }
            //施法者每次伤害固定魔法值及基于自身最大魔法比例的伤害魔法 buff - end
        }

        // The target's wound reaction is skipped for ids whose hundred-thousands digit is 1, the
        // same test that hides the skill name in playSkillShow.
        if(currSkillActInfo.id / 100000 % 10 != 1) {
            targetUnit.wound(isCrit);
        }

        if (newHP2 != 0)
        {
            targetUnit.setHP(targetUnit.HP + newHP2);
            targetUnit.playHPNumFx(newHP2, false, false);
        }

        if (targetUnit.Team == FightUnit2.TeamFlag.BLUE)
        {
            // Subtracting the negative change adds the damage taken by BLUE units to the scene
            // total.
            targetUnit.FightScene.TotalSelfDamage -= HPChangeAbs;
        }
        targetUnit.setHP(targetUnit.HP + HPChangeAbs, currSkillActInfo.id % 10 != 0 && currSkillActInfo.id/100000 % 10 != 1 && currSkillActInfo.id!=23033011);
        targetUnit.playHPNumFx(HPChangeAbs, isCrit, isParry);

        // Parry MP is applied on every hit and stays 0 when there was no parry.
        targetUnit.setMP(targetUnit.MP + newMP2);

        //回血增强 buff - begin
        if (selfExtraHPChange > 0 && unit.BuffMan.getBuffTotalParamValuesByType(FightEffect.BuffType.TARGET_CHANGE_HEAL, ref tmpParams) && Util.randValue(10000) < tmpParams[0])
        {
            // As in processSelfEffect, the caster's heal buff replaces the life steal amount
            // instead of adding to it.
            selfExtraHPChange = tmpParams[1] + selfExtraHPChange * tmpParams[2] / 10000;
        }
        //回血增强 buff - end

        if (selfExtraHPChange != 0)
        {
            unit.setHP(unit.HP + selfExtraHPChange);
            unit.playHPNumFx(selfExtraHPChange, false, false);
        }

        if (selfExtraDamage != 0)
        {
            // Reflect never takes the caster below 1 HP. For example, HP 50 with reflect -80 loses
            // 49, yet the number shown is the unclamped -80.
            unit.setHP(unit.HP + System.Math.Max(selfExtraDamage, -unit.HP + 1));
            unit.playHPNumFx(selfExtraDamage, false, false);
        }

        if (newMP != 0)
        {
            unit.setMP(unit.MP + newMP);
        }

        if (currSkillResInfo != null && currSkillResInfo.shockTime > 0)
        {
            // Shakes the main camera by the configured offsets for the configured time, once per
            // damage hit.
            iTween.PunchPosition(
                Camera.main.gameObject,
                new Vector3(currSkillResInfo.shockX, currSkillResInfo.shockY, currSkillResInfo.shockZ),
                currSkillResInfo.shockTime
                );
        }
    }
    
    /// <summary>
    /// Heals for the larger of physical and magical attack, scaled by HPChangePercent and shifted
    /// by HPChangeAbs. A crit gives 150%, and both heal buffs then add to the amount. For example,
    /// attack 1000 with percent 5000 and abs 100 gives 600, and a caster buff of {chance, 50, 2000}
    /// raises it to 770.
    /// </summary>
    private void doHeal(FightUnit2 targetUnit, FightEffect effect)
    {
        var tmpParams = new int[4];

        long HPChangeAbs = 0;
        HPChangeAbs = System.Math.Max(unit.getPhysicalDamage(targetUnit), unit.getMagicalDamage(targetUnit));
        HPChangeAbs = HPChangeAbs * effect.HPChangePercent / 10000 + effect.HPChangeAbs;

        var isCrit = false;
        var criticalHit = unit.getAttributeByType(MOLHero.AttributeType.CRIT_RATING, targetUnit);
        if (Util.randValue(10000) < criticalHit)
        {
            long CRITICAL_HIT_DAMAGE = 15000;
            HPChangeAbs = HPChangeAbs * CRITICAL_HIT_DAMAGE / 10000;
            isCrit = true;
        }

        //施法者每次治疗生命加成 buff - begin
        if (unit.BuffMan.getBuffTotalParamValuesByType(FightEffect.BuffType.SELF_CHANGE_HEAL, ref tmpParams) && Util.randValue(10000) < tmpParams[0])
        {
            HPChangeAbs += tmpParams[1] + HPChangeAbs * tmpParams[2] / 10000;
        }
        //施法者每次治疗生命加成 buff - end

        //被治疗者的无论何种回血增强
        if (targetUnit.BuffMan.getBuffTotalParamValuesByType(FightEffect.BuffType.TARGET_CHANGE_HEAL, ref tmpParams) && Util.randValue(10000) < tmpParams[0])
        {
            HPChangeAbs += tmpParams[1] + HPChangeAbs * tmpParams[2] / 10000;
        }

        // The spread base is half that of damage: (9500 + randValue(1000)) / 10000, and the heal
        // never falls below 1.
        var randDamageModify = 500;
        HPChangeAbs = HPChangeAbs * (10000 - randDamageModify + Util.randValue(randDamageModify * 2)) / 10000;
        if (HPChangeAbs < 1)
        {
            HPChangeAbs = 1;
        }
        targetUnit.setHP(targetUnit.HP + HPChangeAbs);
        targetUnit.playHPNumFx(HPChangeAbs, isCrit, false);
    }

    /// <summary>
    /// Per-target projectile bookkeeping used by generateSkillEffects, castSkill and playThrowFx.
    /// </summary>
    public class ThrowCounter
    {
        public int currCount;
        public int maxCount;
    }

    /// <summary>
    /// Values are matched against the integer SkillResourceConf type through casts, so the declared
    /// order and the explicit 0 start must match the config.
    /// </summary>
    public enum AttackType
    {
        MELEE = 0,
        THROW,
        AREA,
        DIRECT,
        CENTER,
    }

    public enum EffectType
    {
        CHANGE_HP = 0,
        CHANGE_MP,
        ADD_BUFF,
        REMOVE_DEBUFF,
        REMOVE_BUFF,
        SUMMON,
    }
}

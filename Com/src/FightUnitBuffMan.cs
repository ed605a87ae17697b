/*
 * Tracks the timed status effects on one fight unit, keyed by buff code in Buffs. addBuff applies
 * the stacking and group-replacement rules, spawns a pooled effect object and takes a damage
 * snapshot from the source unit. The query methods all skip expired entries and entries whose
 * scene mask excludes the current fight reason, so other fight code sees only buffs that are in
 * effect. onBeingAttacked and onPostAttack count down DAMAGE_COUNT and TURN buffs, and expired
 * buffs leave only through removeBuff, which returns the effect object to the pool and updates the
 * name panel and bar icons.
 */
using MoeOfLegends;
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(FightUnit2))]
public class FightUnitBuffMan : MonoBehaviour
{
    public enum BuffTimeMode
    {
        TURN = 1,
        DAMAGE_COUNT,
        DAMAGE
    }

    /// <summary>
    /// One applied buff instance, with its config row, stack count, countdown mode and the
    /// remaining count for that mode.
    /// </summary>
    public class Buff
    {
        public FightBuffConf.Info fightBuffInfo;
        /// <summary>
        /// Stack multiplier applied to every param in the query methods; addBuff raises it only up
        /// to maxStack.
        /// </summary>
        public int count;
        public BuffTimeMode timeMode;
        /// <summary>
        /// Zero means expired, and every query skips such entries. The countdown in onBeingAttacked
        /// and onPostAttack only decrements positive values, so a negative value never reaches zero
        /// and the buff is never removed by countdown.
        /// </summary>
        public int remainingValue;
        public GameObject fxGo;

        public long damage; // For outer use.
        public long defence; // For outer use.
        public long critRating; // For outer use.
        /// <summary>
        /// Running total of damage already absorbed by a Blood Shield, compared against its
        /// capacity in onBeingAttacked.
        /// </summary>
        public long effect; // For Blood Shield. // For inner use.

        public Buff(int buffCode, int count, BuffTimeMode timeMode, int remainingValue, long damage = 0L)
        {
            this.fightBuffInfo = Util.confMan.fightBuffConf.getInfoById(buffCode);
            this.count = count;
            this.timeMode = timeMode;
            this.remainingValue = remainingValue;

            this.damage = damage;
        }
    }

    protected FightUnit2 unit;

    /// <summary>
    /// Keyed by buff code. removeBuff looks entries up by fightBuffInfo.id, so removal finds an
    /// entry only when the config row's id equals the code it was stored under.
    /// </summary>
    public readonly Dictionary<int, Buff> Buffs = new Dictionary<int, Buff>();

    /// <summary>
    /// Returns on the first live match. Same filter as the other queries: a zero remainingValue is
    /// skipped, and a nonzero effectSceneMask must have bit (FightReason - 1) set. For example,
    /// FightReason 3 tests bit 4, so a mask of 5 passes and a mask of 2 is skipped.
    /// </summary>
    public bool hasBuffByType(FightEffect.BuffType type)
    {
        foreach (KeyValuePair<int, Buff> kvPair in this.Buffs)
        {
            if(kvPair.Value.remainingValue == 0)
            {
                continue;
            }

            if (kvPair.Value.fightBuffInfo.effectSceneMask != 0 && ((1 << ((int)unit.FightScene.FightBeginNotify.Info.FightReason - 1)) & kvPair.Value.fightBuffInfo.effectSceneMask) == 0)
            {
                continue;
            }

            if (kvPair.Value.fightBuffInfo.type == (int)type)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Builds a new list on each call from the live buffs of the given type, using the same expiry
    /// and scene-mask filter as hasBuffByType.
    /// </summary>
    public List<Buff> getBuffsByType(FightEffect.BuffType type)
    {
        List<Buff> list = new List<Buff>();

        foreach (KeyValuePair<int, Buff> kvPair in this.Buffs)
        {
            if (kvPair.Value.remainingValue == 0)
            {
                continue;
            }

            if (kvPair.Value.fightBuffInfo.effectSceneMask != 0 && ((1 << ((int)unit.FightScene.FightBeginNotify.Info.FightReason - 1)) & kvPair.Value.fightBuffInfo.effectSceneMask) == 0)
            {
                continue;
            }

            if (kvPair.Value.fightBuffInfo.type == (int)type)
            {
                list.Add(kvPair.Value);
            }
        }

        return list;
    }

    /// <summary>
    /// totalParams needs at least four elements and is zeroed first. Each matching buff adds its
    /// params times its count. For example, a buff with param1 10 at count 3 plus one with param1 5
    /// at count 1 gives totalParams[0] = 35.
    /// </summary>
    public bool getBuffTotalParamValuesByType(FightEffect.BuffType type, ref int[] totalParams)
    {
        bool find = false;

        totalParams[0] = totalParams[1] = totalParams[2] = totalParams[3] = 0;

        foreach (KeyValuePair<int, Buff> kvPair in this.Buffs)
        {
            if (kvPair.Value.remainingValue == 0)
            {
                continue;
            }

            if (kvPair.Value.fightBuffInfo.effectSceneMask != 0 && ((1 << ((int)unit.FightScene.FightBeginNotify.Info.FightReason - 1)) & kvPair.Value.fightBuffInfo.effectSceneMask) == 0)
            {
                continue;
            }

            if (kvPair.Value.fightBuffInfo.type == (int)type)
            {
                totalParams[0] += kvPair.Value.fightBuffInfo.param1 * kvPair.Value.count;
                totalParams[1] += kvPair.Value.fightBuffInfo.param2 * kvPair.Value.count;
                totalParams[2] += kvPair.Value.fightBuffInfo.param3 * kvPair.Value.count;
                totalParams[3] += kvPair.Value.fightBuffInfo.param4 * kvPair.Value.count;

                find = true;
            }
        }

        return find;
    }

    /// <summary>
    /// Like the total version, but appends one count-scaled four-param array per matching buff, so
    /// the caller can tell each buff apart. Appends to the caller's list without clearing it.
    /// </summary>
    public bool getBuffParamValuesByType(FightEffect.BuffType type, List<int[]> buffParams)
    {
        bool find = false;

        foreach (KeyValuePair<int, Buff> kvPair in this.Buffs)
        {
            if (kvPair.Value.remainingValue == 0)
            {
                continue;
            }

            if (kvPair.Value.fightBuffInfo.effectSceneMask != 0 && ((1 << ((int)unit.FightScene.FightBeginNotify.Info.FightReason - 1)) & kvPair.Value.fightBuffInfo.effectSceneMask) == 0)
            {
                continue;
            }

            if (kvPair.Value.fightBuffInfo.type == (int)type)
            {
                buffParams.Add(new int[] {
                    kvPair.Value.fightBuffInfo.param1 * kvPair.Value.count,
                    kvPair.Value.fightBuffInfo.param2 * kvPair.Value.count,
                    kvPair.Value.fightBuffInfo.param3 * kvPair.Value.count,
                    kvPair.Value.fightBuffInfo.param4 * kvPair.Value.count
                });

                find = true;
            }
        }

        return find;
    }

    public bool getSkillEffectParamValues(SkillActionConf.Info skillActInfo, List<int[]> buffParams)
    {
        bool find = false;

        foreach (KeyValuePair<int, Buff> kvPair in this.Buffs)
        {
            if (kvPair.Value.remainingValue == 0)
            {
                continue;
            }

            if (kvPair.Value.fightBuffInfo.effectSceneMask != 0 && ((1 << ((int)unit.FightScene.FightBeginNotify.Info.FightReason - 1)) & kvPair.Value.fightBuffInfo.effectSceneMask) == 0)
            {
                continue;
            }

            // Only SELF_SKILL_ID_MODIFY_EFFECT buffs apply. A positive param1 names a single skill
            // id; zero or negative packs skill modes instead.
            if (kvPair.Value.fightBuffInfo.type == (int)FightEffect.BuffType.SELF_SKILL_ID_MODIFY_EFFECT)
            {
                bool match = false;
                if (kvPair.Value.fightBuffInfo.param1 <= 0)
                {
                    HashSet<int> modeSet = new HashSet<int>();
                    // -param1 is read as four two-digit modes. For example, param1 = -30201 yields
                    // 1, 2, 3 and 0, so unused high slots add mode 0 to the set.
                    modeSet.Add((-kvPair.Value.fightBuffInfo.param1) % 100);
                    modeSet.Add(((-kvPair.Value.fightBuffInfo.param1) / 100) % 100);
                    modeSet.Add(((-kvPair.Value.fightBuffInfo.param1) / 10000) % 100);
                    modeSet.Add(((-kvPair.Value.fightBuffInfo.param1) / 1000000) % 100);
                    match = modeSet.Contains(skillActInfo.mode);
                }
                else
                {
                    match = kvPair.Value.fightBuffInfo.param1 == skillActInfo.id;
                }

                if (match)
                {
                    buffParams.Add(new int[] {
                        kvPair.Value.fightBuffInfo.param1 * kvPair.Value.count,
                        kvPair.Value.fightBuffInfo.param2 * kvPair.Value.count,
                        kvPair.Value.fightBuffInfo.param3 * kvPair.Value.count,
                        kvPair.Value.fightBuffInfo.param4 * kvPair.Value.count
                    });

                    find = true;
                }
            }
        }

        return find;
    }

    /// <summary>
    /// Sum of param1 times count over live matching buffs; 0 when none match.
    /// </summary>
    public int getBuffTotalParam1ValueByType(FightEffect.BuffType type)
    {
        int totalParam1 = 0;

        foreach (KeyValuePair<int, Buff> kvPair in this.Buffs)
        {
            if (kvPair.Value.remainingValue == 0)
            {
                continue;
            }

            if (kvPair.Value.fightBuffInfo.effectSceneMask != 0 && ((1 << ((int)unit.FightScene.FightBeginNotify.Info.FightReason - 1)) & kvPair.Value.fightBuffInfo.effectSceneMask) == 0)
            {
                continue;
            }

            if (kvPair.Value.fightBuffInfo.type == (int)type)
            {
                totalParam1 += kvPair.Value.fightBuffInfo.param1 * kvPair.Value.count;
            }
        }

        return totalParam1;
    }

    /// <summary>
    /// Returns the average, not the sum, of the damage snapshots taken in addBuff. For example,
    /// snapshots 100 and 300 give 200. Returns 0 when nothing matches, so there is no division by
    /// zero.
    /// </summary>
    public long getBuffTotalDamageValueType(FightEffect.BuffType type)
    {
        long totalParam1 = 0;
        int totalCnt = 0;

        foreach (KeyValuePair<int, Buff> kvPair in this.Buffs)
        {
            if (kvPair.Value.remainingValue == 0)
            {
                continue;
            }

            if (kvPair.Value.fightBuffInfo.effectSceneMask != 0 && ((1 << ((int)unit.FightScene.FightBeginNotify.Info.FightReason - 1)) & kvPair.Value.fightBuffInfo.effectSceneMask) == 0)
            {
                continue;
            }

            if (kvPair.Value.fightBuffInfo.type == (int)type)
            {
                totalParam1 += kvPair.Value.damage;
                ++totalCnt;
            }
        }

        return totalCnt > 0 ? totalParam1 / totalCnt : 0L;
    }

    /// <summary>
    /// Order matters: dead units and immune units are rejected first, then a stackable buff with
    /// the same id is refreshed. Otherwise any buff in the same group is replaced only if its id is
    /// not higher; a higher id blocks the new buff.
    /// </summary>
    public void addBuff(FightUnit2 sourceUnit, int buffCode, BuffTimeMode timeMode, int value)
    {
        if (unit.HP <= 0L)
        {
            return;
        }

        FightBuffConf.Info fightBuffInfo = Util.confMan.fightBuffConf.getInfoById(buffCode);

        /*-- Check immunization. --*/
        if ((unit.MobHeroInfo.canStun & fightBuffInfo.immunizeClazz) != 0)
        {
            unit.playTextFx(Util._("Immunity"));
            return;
        }

        if (unit.MobHeroInfo.type == 2) /* Defenser */
        {
            if (fightBuffInfo.type == (int)FightEffect.BuffType.SELF_STUN
                || fightBuffInfo.type == (int)FightEffect.BuffType.SELF_SILENCE)
            {
                unit.playTextFx(Util._("Immunity"));
                return;
            }
        }

        Buff oldBuff = null;

        foreach (KeyValuePair<int, Buff> kvPair in this.Buffs)
        {
            if (kvPair.Value.fightBuffInfo.id == fightBuffInfo.id)
            {
                oldBuff = kvPair.Value;
                break;
            }
        }

        /*-- The buff with canStack-- */
        if (oldBuff != null && oldBuff.fightBuffInfo.maxStack > 1) //combo number
        {
            oldBuff.count = Mathf.Min(oldBuff.count + 1, oldBuff.fightBuffInfo.maxStack);
            oldBuff.remainingValue = value;
            return;
        }

        /*-- Check unit's effect and 'removed' old buff at the same time.*/
        Buff removedBuff = null;

        // Only the first buff found in the same group is considered. A non-stackable buff with the
        // same id also lands here and, with equal ids, is removed and re-added, which resets its
        // count to 1.
        foreach (KeyValuePair<int, Buff> kvPair in this.Buffs)
        {
            if (kvPair.Value.fightBuffInfo.group == fightBuffInfo.group)
            {
                removedBuff = kvPair.Value;
                break;
            }
        }

        if (removedBuff != null)
        {
            if (removedBuff.fightBuffInfo.id <= fightBuffInfo.id)
            {
                /*-- remove removedBuff. --*/
                this.removeBuff(removedBuff);
            }
            else
            {
                return;
            }
        }

        GameObject buffFx = null;
        if (fightBuffInfo.fxObjectName != string.Empty)
        {
            GameObject prefab = unit.ResLoader.getBuffFx(fightBuffInfo.fxObjectName);
            if (prefab != null)
            {
                // The effect spawns at the unit's position, parented to the Mob transform so it
                // follows the model. getBuffFx has already created a pool for this prefab.
                Transform tr = PathologicalGames.PoolManager.Pools["fight_fx"].Spawn(
                    prefab.transform,
                    unit.CachedTr.position, unit.CachedTr.rotation,
                    unit.Mob.CachedTr
                );

                if (tr == null)
                {
                    Debug.LogError(string.Format("{0} spawn buff fx {1} failed.", unit, fightBuffInfo.fxObjectName));
                }
                else
                {
                    buffFx = tr.gameObject;
                }
            }
            else
            {
                Debug.LogError(string.Format("{0} can't get buff fx {1}.", unit, fightBuffInfo.fxObjectName));
            }
        }

        // The snapshot is the larger of the source's physical and magical damage, read now so
        // later changes to the source do not affect it.
        long damage = sourceUnit.getPhysicalDamage(null);
        long magic = sourceUnit.getMagicalDamage(null);

        Buff addedBuff = new Buff(buffCode, 1, timeMode, value, (damage > magic) ? damage : magic);
        addedBuff.fxGo = buffFx;

        this.Buffs[buffCode] = addedBuff;

        if (unit.NamePanel != null)
        {
            unit.NamePanel.addBuff(addedBuff.fightBuffInfo);
        }

        if (unit.Team == FightUnit2.TeamFlag.RED)
        {
            Util.gameMan.fightBarPanel.refreshSelfUnitMPBars(unit);
            Util.gameMan.fightBarPanel.refreshSelfUnitBuffIcons(unit);
        }
    }

    public void removeBuff(Buff buff)
    {
        // Returns early with an error log when the id is not a key, so no effect object is
        // despawned and no panel is updated.
        if (!this.Buffs.ContainsKey(buff.fightBuffInfo.id))
        {
            Debug.LogError(string.Format("Unit {0} try to remove not existing buff {1}.", unit, buff.fightBuffInfo.id));
            return;
        }

        // The second test uses Unity's object bool conversion, which is false for a destroyed
        // object that is not yet null.
        if (buff.fxGo != null && buff.fxGo)
        {
            // Particles are cleared before despawning so a reused pooled instance does not show
            // old particles on its next spawn.
            ParticleSystem particle = buff.fxGo.GetComponent<ParticleSystem>();
            ParticleSystem[] particles = buff.fxGo.GetComponentsInChildren<ParticleSystem>();
            if (particle != null)
                particle.Clear();

            for (int i = 0, cnt = particles.Length; i < cnt; ++i)
            {
                particles[i].Clear();
            }

            PathologicalGames.PoolManager.Pools["fight_fx"].Despawn(buff.fxGo.transform, PathologicalGames.PoolManager.Pools["fight_fx"].transform);
            buff.fxGo = null;
        }

        this.Buffs.Remove(buff.fightBuffInfo.id);

        if (unit.NamePanel != null)
        {
            unit.NamePanel.removeBuff(buff.fightBuffInfo);
        }

        if (unit.Team == FightUnit2.TeamFlag.RED)
        {
            Util.gameMan.fightBarPanel.refreshSelfUnitBuffIcons(unit);
        }
    }

    /// <summary>
    /// Removes up to count buffs whose isBuff flag matches, taken in dictionary enumeration order;
    /// count below 1 does nothing.
    /// </summary>
    public void removeBuffByTypeAndCount(bool isBuff, int count)
    {
        if (count < 1)
        {
            return;
        }

        // Matches are gathered first and removed afterwards, because removeBuff changes the
        // dictionary and would break the running enumeration.
        List<Buff> list = new List<Buff> ();

        foreach (KeyValuePair<int, Buff> p in this.Buffs)
        {
            if (p.Value.fightBuffInfo.isBuff == (isBuff ? 1 : 0))
            {
                list.Add(p.Value);

                if (list.Count >= count)
                {
                    break;
                }
            }
        }

        for (int i = 0, cnt = list.Count; i < cnt; ++i)
        {
            this.removeBuff(list[i]);
        }
    }

    /// <summary>
    /// Destroys effect objects outright instead of despawning them to the pool, and does not
    /// refresh the name panel or bar icons.
    /// </summary>
    public void clear()
    {
        foreach (KeyValuePair<int, Buff> kvPair in this.Buffs)
        {
            if (kvPair.Value.fxGo != null && kvPair.Value.fxGo)
            {
                UnityEngine.Object.Destroy(kvPair.Value.fxGo);
                kvPair.Value.fxGo = null;
            }
        }

        this.Buffs.Clear();
    }

    internal void Awake()
    {
        unit = GetComponent<FightUnit2>();
    }

    /// <summary>
    /// Destroys any live effect object so it does not outlive the unit in the scene.
    /// </summary>
    internal void OnDestroy()
    {
        foreach (KeyValuePair<int, Buff> kvPair in this.Buffs)
        {
            if (kvPair.Value.fxGo != null && kvPair.Value.fxGo) //sometimes user may destroy unit when fight is not end yet.
            {
                UnityEngine.Object.Destroy(kvPair.Value.fxGo);
            }
        }

        this.Buffs.Clear();
    }

    /// <summary>
    /// Rebuilds buffs from the server fighter record. These entries are always TURN mode with a
    /// zero damage snapshot and no effect object, and they replace same-code entries without the
    /// addBuff rules.
    /// </summary>
    internal void setup(Com.BradeRio.MoeOfLegends.GameServer.Protocol.Fighter2 fighter)
    {
        if (fighter.Buffs != null && fighter.Buffs.Count > 0)
        {
            for (int i = 0, cnt = fighter.Buffs.Count; i < cnt; ++i)
            {
                Buff buff = new Buff(fighter.Buffs[i].BuffCode, fighter.Buffs[i].Count, BuffTimeMode.TURN, fighter.Buffs[i].RemainTurns);
                this.Buffs[fighter.Buffs[i].BuffCode] = buff;
            }
        }
    }

    internal void onPreAttack()
    {
    }

    /// <summary>
    /// damage arrives negative, so -damage is the incoming amount. Returns the total absorbed.
    /// Blood Shield capacity is param2 + MaxHP * param3 / 10000. For example, MaxHP 5000 and param3
    /// 2000 give 1000, plus param2 100, so 1100. A hit of -300 with 0 already absorbed absorbs 300
    /// and leaves damage at 0.
    /// </summary>
    internal long onBeingAttacked(long damage)
    {
        List<Buff> list = new List<Buff> ();

        long absorbed = 0L;

        foreach (KeyValuePair<int, Buff> kvPair in this.Buffs)
        {
            /*-- Blood Shield. --*/
            if (kvPair.Value.fightBuffInfo.type == (int)FightEffect.BuffType.TARGET_ABSORB_DAMAGE_BY_HP)
            {
                long total = kvPair.Value.fightBuffInfo.param2 + unit.MaxHP * kvPair.Value.fightBuffInfo.param3 / (1000 * 10);
                long effect = total - kvPair.Value.effect;

                long absorb = (long)System.Math.Min(-damage, effect);

                kvPair.Value.effect += (int)absorb;

                if (kvPair.Value.effect >= total)
                {
                    list.Add(kvPair.Value);
                }

                absorbed += absorb;
                // Adding the absorbed amount moves damage toward zero, so a later shield in the
                // same loop sees only what is left.
                damage += absorb;
            }

            // Every hit counts down DAMAGE_COUNT buffs, whether or not the buff absorbed anything.
            // Removal is deferred to after the loop.
            if (kvPair.Value.timeMode == BuffTimeMode.DAMAGE_COUNT)
            {
                if (kvPair.Value.remainingValue > 0)
                {
                    --kvPair.Value.remainingValue;
                }

                if (kvPair.Value.remainingValue == 0)
                {
                    list.Add(kvPair.Value);
                }
            }
        }

        for (int i = 0, cnt = list.Count; i < cnt; ++i)
        {
            this.removeBuff(list[i]);
        }

        return absorbed;
    }

    /// <summary>
    /// Runs per attack turn. A TURN buff already at zero is removed without decrementing. Otherwise
    /// a positive count drops by one and is removed on reaching zero, so a count of 2 survives one
    /// call and goes on the second.
    /// </summary>
    internal void onPostAttack()
    {
        List<Buff> list = new List<Buff> ();

        foreach (KeyValuePair<int, Buff> kvPair in this.Buffs)
        {
            if (kvPair.Value.timeMode == BuffTimeMode.TURN)
            {
                if (kvPair.Value.remainingValue == 0)
                {
                    list.Add(kvPair.Value);
                    continue;
                }

                if (kvPair.Value.remainingValue > 0)
                {
                    --kvPair.Value.remainingValue;
                }

                if (kvPair.Value.remainingValue == 0) //over
                {
                    list.Add(kvPair.Value);
                }
            }
        }

        for (int i = 0, cnt = list.Count; i < cnt; ++i)
        {
            this.removeBuff(list[i]);
        }
    }
}

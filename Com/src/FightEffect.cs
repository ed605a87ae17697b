/// <summary>
/// One skill effect: a trigger condition, a target mode, an effect type, and five raw params whose
/// meaning depends on the type.
/// </summary>
public class FightEffect
{
    public enum ConditionType
    {
        NONE = -1,
        ALWAYS = 0,
        CHANCE = 1,
        HP_LESS_THAN = 2,
    }

    // Effect type defined in server side
    public enum EffectType
    {
        NONE = -1,
        CHANGE_HP = 0,
        CHANGE_MP = 1,
        ADD_BUFF = 2,
        REMOVE_DEBUFF = 3,
        REMOVE_BUFF = 4,
        SUMMON = 5,
    }

    // Buff type defined in server side
    public enum BuffType
    {
        NONE = 0,

        // 当前战斗单位对自己的攻防有影响
        // params: (ATTR_TYPE_*, PRECENT, ABSOLUTE, ATTACK_SKILL_TYPE(for ATTR_TYPE_ATTACK))
        SELF_MODIFY_SELF_ATTRIBUTE = 1,

        // 初始化自己的MP
        // params: (PRECENT, ABSOLUTE)
        SELF_INIT_MP = 2,

        UNUSED3 = 3,

        // 行动时回复蓝量
        // params: (SELF_MP_PRECENT, SELF_MP_ABS, DEC_SKILL_ONLY(0或1))
        SELF_ACTION_CHANGE_MP = 4,

        // 对目标产生影响
        // params: (ATTR_TYPE_*, PRECENT, ABSOLUTE, ATTACK_SKILL_TYPE(for ATTR_TYPE_ATTACK))
        SELF_MODIFY_TARGET_ATTRIBUTE = 5,

        // 按自身攻击类型免伤
        // params: (IGNORE_TYPE_*)
        SELF_IGNORE_10_AND_21 = 6,

        UNUSED7 = 7,
        UNUSED8 = 8,

        // 目标回复改变
        // params: (PRECENT, ABSOLUTE)
        TARGET_CHANGE_HEAL = 9,

        // 目标反射伤害
        // params: (PRECENT, ABSOLUTE)
        TARGET_REFLECT_DAMAGE = 10,

        // 目标吸收伤害
        // params: (PRECENT, ABSOLUTE)
        TARGET_ABSORB_DAMAGE_BY_HP = 11,

        // 自身造成伤害回复MP
        // params: (PRECENT, ABSOLUTE, TAIL_DAMAGE_WHEN_REFRESH_MIN, TAIL_DAMAGE_WHEN_REFRESH_MAX, PRECENT_BASED_DAMAGE(0 or 1))
        SELF_CAUSE_DAMAGE_CHANGE_MP = 12,

        // 自身加/减少回复
        // params: (PRECENT, ABSOLUTE)
        SELF_CHANGE_HEAL = 13,

        // 自身普攻会回复蓝
        // params: (PRECNET, ABSOLUTE)
        SELF_NORMAL_SKILL_CHANGE_MP = 14,

        // 行动时回复血量
        // params: (SELF_HP_PRECENT, SELF_HP_ABS, DEC_SKILL_ONLY(0或1))
        SELF_ACTION_CHANGE_HP = 15,

        // 影响目标造成的伤害
        // params: (PRECENT, ABSOLUTE)
        TARGET_CAUSE_DAMAGE_CHANGE_DAMAGE = 16,

        // 晕眩
        // params: (Unused)
        SELF_STUN = 17,

        // 自身造成伤害回复HP
        // params: (PRECENT, ABSOLUTE)
        SELF_CAUSE_DAMAGE_CHANGE_HP = 18,

        // 无暴击且伤害加成
        // params: (PRECENT, ABSOLUTE)
        SELF_NO_CRIT_AND_ADD_DAMAGE = 19,

        // 自身造成伤害范围随机
        // params: (PERCENT_FROM, PERCENT_TO)
        SELF_CHANGE_DAMAGE_RANDOM_RANGE = 20,

        // 保持1hp
        // params: (Unused)
        TARGET_ONE_DAMAGE = 21,

        UNUSED22 = 22,
        UNUSED23 = 23,

        // 战斗结束时自身可获得的经验变更
        // params: (PERCENT, ABSOLUTE)
        SELF_CHANGE_EXP_BY_PRECENT = 24,

        // 自身造成暴击伤害增加
        // params: (PRECENT, ABSOLUTE)
        SELF_CHANGE_CRIT_DAMAGE_BY_PRECENT = 25,

        // 被格挡时自己回复HP/MP
        // params: (HP/MP, PERCENT_BASED, PERCENT, ABSOLUTE, TAIL_DAMAGE_WHEN_REFRESH_MIN, TAIL_DAMAGE_WHEN_REFRESH_MAX)
        TARGET_PARRY_CHANGE_HP = 26,

        UNUSED27 = 27,

        // 修改自身所有属性
        // params: (PRECENT, ABSOLUTE)
        SELF_ALL_ATTRIBUTES_BY_PRECENT = 28,

        // 被格挡时自己回复HP/MP
        // params: (HP/MP, PERCENT_BASED(0 or 10), PERCENT, ABSOLUTE, TAIL_DAMAGE_WHEN_REFRESH_MIN, TAIL_DAMAGE_WHEN_REFRESH_MAX)
        TARGET_PARRY_CHANGE_MP = 29,

        // 根据技能ID修改自身造成伤害
        // params: (SKILL_ID, PRECENT, ABS)
        SELF_SKILL_ID_CHANGE_DAMAGE_BY_PRECENT = 30,

        // 根据技能ID吸取自身造成伤害作为蓝量
        // params: (SKILL_ID, PRECENT, ABS)
        SELF_SKILL_ID_CHANGE_MP = 31,

        // 沉默
        // params: (Unused)
        SELF_SILENCE = 32,

        // 根据战斗状态，修改目标受到的伤害
        // params: (TARGET_BUFF_TYPE, PRECENT, ABS)
        SELF_TARGET_BUFF_TYPE_CHANGE_DAMAGE = 33,

        // 根据技能ID修改技能效果
        // params: (SKILL_ID, TYPE, param1, param2, param3, param4)
        // TYPE == 1, 基础值替换
        // TYPE == 2, param1: 攻击加强百分比
        // TYPE == 4, 新增技能ID
        SELF_SKILL_ID_MODIFY_EFFECT = 34,
    }

    private Condition cond;
    private int targetMode;
    private EffectType type;
    private int param1;
    private int param2;
    private int param3;
    private int param4;
    private int param5;

    public class Condition
    {
        private ConditionType type;
        private int param1;

        public Condition (ConditionType type, int param1, int param2)
        {
            this.type = type;
            this.param1 = param1;
        }

        /// <summary>
        /// NONE and any unlisted type never trigger.
        /// </summary>
        public bool isTrigged (int hpFactor)
        {
            switch (this.type)
            {
                case ConditionType.ALWAYS:
                    return true;
                case ConditionType.CHANCE:
                    // CHANCE passes when randValue(10000) falls below param1, so param1 is on a
                    // 10000 scale. For example, 2500 triggers when the roll is under 2500.
                    return MoeOfLegends.Util.randValue (10000) < this.param1;
                case ConditionType.HP_LESS_THAN:
                    // The comparison is strict, so an hpFactor equal to param1 does not trigger.
                    return hpFactor < this.param1;
                default:
                    return false;
            }
        }
    }
    
    public enum TargetType
    {
        NONE = 0,
        ALL = 5,
        SELF = 6,
        NEW_FRONT_SINGLE = 14,     // 前排新目标
        NEW_BACK_SINGLE = 15,      // 后排新目标
        NEW_LINE = 16,             // 新目标一横排
        NEW_ALL = 17,              // 新目标全体
        NEW_MIN_HP = 18,           // 新目标血量最低
        NEW_MAX_MP = 19,           // 新目标蓝量最高
        AS_PREVIOUS = 900,         // 保持前一状态的目标
    }

    /// <summary>
    /// True when the hundreds digit is 1. For example, 106 gives true, while 6 (TargetType.SELF)
    /// gives false. Integer division truncates toward zero, so -150 also gives true.
    /// </summary>
    public static bool isTargetSelf (int targetMode)
    {
        return targetMode / 100 == 1;
    }

    public FightEffect (Condition cond, int targetMode, EffectType type, int param1, int param2, int param3, int param4, int param5)
    {
        this.cond = cond;
        this.targetMode = targetMode;
        this.type = type;
        this.param1 = param1;
        this.param2 = param2;
        this.param3 = param3;
        this.param4 = param4;
        this.param5 = param5;
    }

    public Condition Cond
    {
        get { return cond; }
    }

    public EffectType Type
    {
        get { return type; }
    }

    public int TargetMode
    {
        get { return targetMode; }
    }

    #region Change HP
    public int HPChangePercent
    {
        get { return param1; }
    }

    public int HPChangeAbs
    {
        get { return param2; }
    }

    public int HPChangeCount
    {
        // A param3 of 0 or below still gives one change.
        get { return param3 < 1 ? 1 : param3; }
    }

    public int HPChangeType
    {
        // param4 packs two values. The ones digit is the change type, and the tens and above set
        // HPChangeNeedDiv. For example, 13 gives type 3 with division, and 3 gives type 3 without.
        // A negative param4 yields a negative type and no division.
        get { return param4 % 10; }
    }

    public bool HPChangeNeedDiv
    {
        get { return param4 / 10 > 0; }
    }
    #endregion

    #region Change MP
    public int MPChangeAbs
    {
        get { return param1; }
    }
    #endregion

    #region Add Buff
    public int AddBuffCode
    {
        get { return param1; }
    }
    public FightUnitBuffMan.BuffTimeMode AddBuffTimeMode
    {
        // The cast is unchecked, so any int becomes a BuffTimeMode value.
        get { return (FightUnitBuffMan.BuffTimeMode)param2; }
    }
    public int AddBuffTimeValue
    {
        get { return param3; }
    }
    public int AddBuffChance
    {
        // A param4 of 0 or below means 10000, the same scale as the CHANCE condition.
        get { return param4 <= 0 ? 10000 : param4; }
    }
    #endregion

    #region Remove Debuff
    public int RemoveDebuffCount
    {
        get { return param1; }
    }
    #endregion

    #region Remove Buff
    public int RemoveBuffCount
    {
        get { return param1; }
    }
    #endregion

    #region Summon
    public int SummonMobHeroCode
    {
        get { return param1; }
    }
    public int SummonMobCount
    {
        get { return param2; }
    }
    public int SummonMobStartSlotIndex
    {
        get { return param3; }
    }
    public int SummonMobSlotStep
    {
        get { return param4; }
    }
    #endregion

    #region Add Buff
    public int Param5
    {
        get { return param5;}
    }
    #endregion
}

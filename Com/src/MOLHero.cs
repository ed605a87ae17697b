/*
 * Keeps the client-side state of the player's hero: name, level, sex, class, attribute growth
 * terms and active buffs. registerNetworkMessage hooks four server messages to handlers that fill
 * this state, and unregisterNetworkMessage removes the same four. The two hero notify handlers
 * compare each new level against oldLevel to decide on level-up popups, achievement panels and
 * mine abandon requests. onHeroBuffNotify adds, replaces and deletes entries in buffs, and
 * FixedUpdate counts their remaining time down each physics tick and drops expired ones. Static
 * helpers turn enum values, class masks and skill codes into localized strings and resource ids,
 * and the attribute helpers add equipped-item stats to level-scaled base stats to produce a combat
 * score.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Org.ValvoLix.Roc;
using MoeOfLegends;

public sealed class MOLHero : MonoBehaviour {

    /// <summary>
    /// Also used as the divisor that groups buff codes into families. Integer division by it keeps
    /// the leading digits, so 30000123 / 10000000 = 3.
    /// </summary>
    public const int WORLD_BOSS_BUFF_CODE = 10000000;

    public const long WORLD_BOSS_BUFF_PRICE = 20;

    /// <summary>
    /// ActionBar的最大槽位数
    /// </summary>
    public const int MAX_ACTION_SLOTS = 6;

    public const int MAX_LEVEL = 70;

    public string roleName;
    public int level;
    public Sex sex;
    /// <summary>
    /// Each Clazz value is also a bit position in the masks read by getClassStringByMask.
    /// </summary>
    public Clazz clazz;

    /// <summary>
    /// fetchAttributes combines baseAttr, perLevelAttr and per10LevelAttr into per-level base
    /// stats. onHeroNotify sets all three, but onHeroInfoNotify does not change them.
    /// </summary>
    public HeroAttribute baseAttr;
    public HeroAttribute perLevelAttr;
    public HeroAttribute per10LevelAttr;

    /// <summary>
    /// The last level applied by a notify handler. It starts at 0, and onHeroNotify treats 0 as "no
    /// level seen yet", so the first message after start does not open a level-up panel.
    /// </summary>
    public int oldLevel;

    public enum Clazz {
        WARRIOR,
        MAGE,
        RANGER,
        /// <summary>
        /// MAX is not a real class. It marks the count of the three classes.
        /// </summary>
        MAX
    }

    public enum BuffTimeMode {
        TIME,
        TURN,
        DAMAGE,
        FOREVER,
        ADD_TIME,
    }

    /// <summary>
    /// The explicit numbers fix each buff type's value, so reordering the members does not change
    /// what is stored or sent.
    /// </summary>
    public enum BuffType {
        CHANGE_ATTRIBUTE = 1,
        INIT_FURY_PTS = 2,
        CHANGE_CAST_TIME_BY_PERCENT = 3,
        CHANGE_FURY_PTS = 4,
        CHANGE_DEFENDER_PHYSICAL_DEFENSE = 5,
        CHANGE_DEFENDER_MAGICAL_DEFENSE = 6,
        CHANCE_TO_CHANGE_FURY_PTS_BY_PERCENT = 7,
        CHANGE_ATTACKER_CRIT_RATING = 8,
        CHANGE_BE_HEAL_BY_PERCENT = 9,
        REFLECT_DAMAGE = 10,
        ABSORB_DAMAGE_BY_HP_PERCENT = 11,
        CAUSE_DAMAGE_CHANGE_FURY_PTS = 12,
        CHANGE_HEAL_BY_PERCENT = 13,
        CHANCE_TO_CHANGE_FURY_PTS = 14,
        ACTION_CHANGE_HP_BY_PERCENT = 15,
        CHANGE_BE_DAMAGE_BY_PERCENT = 16,
        STUN = 17,
        CHANCE_TO_CHANGE_HP_BY_PRECENT = 18,
        NO_CRIT_AND_ADD_DAMAGE_BY_PERCENT = 19,
        CHANGE_DAMAGE_RANDOM_RANGE = 20,
        CHANCE_TO_ONE_DAMAGE = 21,
        CHANCE_TO_REFLECT_DAMAGE_BY_PRECENT = 22,
        CAUSE_DAMAGE_CHANCE_TO_CHANGE_HP_BY_PRECENT = 23,
        CHANGE_EXP_BY_PRECENT = 24,   // 经验百分比
        CHANGE_CRIT_DAMAGE_BY_PERCENT = 25,
        PARRY_CHANGE_HP_BY_PRECENT = 26,
        ACTION_CHANGE_HP = 27,
        CHANGE_ALL_ATTRIBUTES_BY_PERCENT = 28,
    }

    public enum Sex {
        MALE,
        FEMALE
    }

    /// <summary>
    /// Values from PHYSICAL_DAMAGE (0) upward are used directly as indices into the attribute
    /// arrays. INVALID (-1) is not a valid index. MAX = 30 sets the array length in getCombatScore,
    /// so indices 22 to 29 exist in the array but have no names.
    /// </summary>
    public enum AttributeType {
        INVALID = -1,
        PHYSICAL_DAMAGE,
        PHYSICAL_DEFENSE,
        MAGICAL_DAMAGE,
        MAGICAL_DEFENSE,
        CRIT_RATING,
        PARRY_RATING,
        HP,
        UNUSED1,
        UNUSED2,
        UNUSED3,
        RELATIVE_PHYSICAL_DAMAGE,
        RELATIVE_PHYSICAL_DEFENSE,
        RELATIVE_MAGICAL_DAMAGE,
        RELATIVE_MAGICAL_DEFENSE,
        RELATIVE_UNUSED1,
        RELATIVE_UNUSED2,
        RELATIVE_HP,
        RELATIVE_ALL_DAMAGE,
        RELATIVE_ALL_DEFENSE,
        RELATIVE_UNUSED3,
        ABSOLUTE_ALL_DAMAGE,
        ABSOLUTE_ALL_DEFENSE,
        MAX = 30,
    }

    /// <summary>
    /// Keyed by the buff's PID rather than its code, so several entries may share a BuffCode. The
    /// custom comparer decides when two PID keys, such as freshly deserialized ones from separate
    /// messages, hit the same entry.
    /// </summary>
    public readonly Dictionary<PID, HeroBuffInfo> buffs = new Dictionary<PID, HeroBuffInfo>(new PIDEqualityComparer());

    private TimerInMillis timer;

    // 这个按照Clazz、Quality的顺序
    public static readonly string[] roleIconFilenames = 
    {
        "pet_icon.unity3d", "pet_icon.unity3d", "pet_icon.unity3d",
    };
    
    public static readonly string[] roleIconSpriteNames = {
        "shaonian",
        "dashu",
        "luoli"
    };

    public static readonly string[] roleAnimFilenames =
    {
        "pet_icon.unity3d",  "pet_icon.unity3d",  "pet_icon.unity3d",
    };
    
    public static readonly string[] classIconSpriteNames =
    {
        "ui_spr_wufang" , "ui_spr_mofashuxing", "ui_spr_wulishuxing",
        "ui_spr_mofang" , "ui_spr_wulifuzhu"  , "ui_spr_mofafuzhu"  
    };

    /// <summary>
    /// Indexed as [quality][clazz] by getBodyResId when slot 15 holds no equipment. Each row has
    /// one entry per Clazz value.
    /// </summary>
    public static readonly int[][] roleBodyResIds =
    {
        new int[] { 10000000, 11000000, 12000000 }, new int[] { 10000000, 11000000, 12000000 },
        new int[] { 10000000, 11000000, 12000000 }, new int[] { 10000000, 11000000, 12000000 },
        new int[] { 10000000, 11000000, 12000000 }, new int[] { 10000000, 11000000, 12000000 },
    };

    /// <summary>
    /// Every entry is zero, so getWingsResId returns 0 when slot 14 holds no equipment.
    /// </summary>
    public static readonly int[][] roleWingsResIds =
    {
        new int[3], new int[3], new int[3],
        new int[3], new int[3], new int[3],
    };

    // 这里这个分数的概念可能要跟Server保持顺序一致
    public static readonly float[] COMBAT_SCORE_KERNELS = {
        1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 0.2f,
    };

    public static readonly float[] ATTRIBUTE_SCORE = {
        1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 0.2f,
    };

    /// <summary>
    /// 给MOLHero用，检查一个buffCode是否宠物Buff
    /// </summary>
    public static bool isPetGroupBuff(int buffCode) {
        // True for codes 30000000 through 39999999, since integer division by 10000000 must give
        // exactly 3. Negative codes never match.
        return (buffCode / WORLD_BOSS_BUFF_CODE == 3);
    }

    /// <summary>
    /// 给MOLHero用，检查一个buffCode是否是装备散件Buff
    /// </summary>
    public static bool isEquipSetBuff(int buffCode) {
        // Same grouping as isPetGroupBuff, but for the 80000000 to 89999999 range.
        return (buffCode / WORLD_BOSS_BUFF_CODE == 8);
    }

    public MOLStorage.Quality getRoleQuality() {        
        if (level < 10)
            return MOLStorage.Quality.EPIC;
        if (level < 30)
            return MOLStorage.Quality.EPIC;
        if (level < 50)
            return MOLStorage.Quality.EPIC;
        if (level < MOLHero.MAX_LEVEL)
            return MOLStorage.Quality.EPIC;
        return MOLStorage.Quality.EPIC;
    }

    public static string getClassStringByMask(int mask) {
        // Only the exact value 0xFF is shown as "Any". A mask of 7 has all three class bits set,
        // yet it lists the three names one by one.
        if (mask == 0xFF) {
            return Util._("Any");
        }
        // Each matching class adds its name followed by a space, so mask 5 (bits 0 and 2) gives
        // "Warrior Ranger " with a trailing space. Mask 0 gives an empty string.
        StringBuilder str = new StringBuilder();
        if ((mask & (1 << (int) MOLHero.Clazz.WARRIOR)) != 0) {
            str.Append(Util._("Warrior"));
            str.Append(' ');
        }

        if ((mask & (1 << (int) MOLHero.Clazz.MAGE)) != 0) {
            str.Append(Util._("Mage"));
            str.Append(' ');
        }

        if ((mask & (1 << (int) MOLHero.Clazz.RANGER)) != 0) {
            str.Append(Util._("Ranger"));
            str.Append(' ');
        }
        return str.ToString();
    }

    /// <summary>
    /// 获取属性的解释
    /// </summary>
    /// <param name="attrType">属性的类型</param>
    public static string getAttributeName(AttributeType attrType){
        // UNUSED*, RELATIVE_UNUSED*, INVALID, MAX and any unnamed index fall through to the
        // "UnknownAttr" text.
        switch (attrType)
        {
        case AttributeType.PHYSICAL_DAMAGE:
            return Util._("PhyAtk");
        case AttributeType.PHYSICAL_DEFENSE:
            return Util._("PhyDef");
        case AttributeType.MAGICAL_DAMAGE:
            return Util._("MagAtk");
        case AttributeType.MAGICAL_DEFENSE:
            return Util._("MagDef");
        case AttributeType.CRIT_RATING:
            return Util._("Crit");
        case AttributeType.PARRY_RATING:
            return Util._("Parry");
        case AttributeType.HP:
            return Util._("HP");
        case AttributeType.RELATIVE_PHYSICAL_DAMAGE:
            return Util._("Rel. Physical Damage");
        case AttributeType.RELATIVE_PHYSICAL_DEFENSE:
            return Util._("Rel. Physical Defense");
        case AttributeType.RELATIVE_MAGICAL_DAMAGE:
            return Util._("Rel. Magical Damage");
        case AttributeType.RELATIVE_MAGICAL_DEFENSE:
            return Util._("Rel. Magical Defense");
        case AttributeType.RELATIVE_HP:
            return Util._("Rel. HP");
        case AttributeType.RELATIVE_ALL_DAMAGE:
            return Util._("Rel. All Damage");
        case AttributeType.RELATIVE_ALL_DEFENSE:
            return Util._("Rel. All Defense");
        case AttributeType.ABSOLUTE_ALL_DAMAGE:
            return Util._("Abs. All Damage");
        case AttributeType.ABSOLUTE_ALL_DEFENSE:
            return Util._("Abs. All Defense");
        default:
            return Util._("UnknownAttr");
		}
	}

    public static string getClazzName(Clazz clazz) {
        switch (clazz) {
        case Clazz.WARRIOR:
            return Util._("Warrior");
        case Clazz.MAGE:
            return Util._("Mage");
        case Clazz.RANGER:
            return Util._("Ranger");  
        default:
            return Util._("Unknown Class");
        }
    }

    /// <summary>
    /// Takes a plain int, not Clazz, and knows six values (0 to 5). Anything else gets the
    /// unknown-class text.
    /// </summary>
    public static string getPetClazzName(int clazz) {
        switch (clazz)
        {
        case 0:
            return Util._("Physical TANK");
        case 1:
            return Util._("Magical DPS");
        case 2:
            return Util._("Physical DPS");
        case 3:
            return Util._("Magical TANK");
        case 4:
            return Util._("Physical HELPER");
        case 5:
            return Util._("Magical HELPER");
        default:
            return Util._("Unknown Class");
        }
    }

    /// <summary>
    /// Uses the hero's current level. The overload below lets callers preview stats at another
    /// level.
    /// </summary>
    public void fetchAttributes(ref int[] attributes) {
        fetchAttributes(level, ref attributes);
    }

    /// <summary>
    /// Adds to attributes with +=, so the caller must pass a zeroed array (or one holding values it
    /// wants to keep) of at least HP + 1 entries. Slots 0 to 16 are scanned, and every equipped
    /// item in each slot adds its totals through MOLStorage.getEquipTotalAttributes.
    /// </summary>
    public void fetchAttributes(int level, ref int[] attributes) {
        for (int i = 0; i < 17; ++i) {
            List<InventoryInfo> results = Util.gameMan.storage.getEquippedInventoriesFromHero(i);
            for (int j = 0, jCnt = results.Count; j < jCnt; ++j) {
                InventoryInfo invInfo = results[j];
                InvBaseConf.Info invBaseInfo = Util.confMan.invBaseConf.getInfoById(invInfo.InvCode);
                InvEquipConf.Info equipInfo = Util.confMan.invEquipConf.getInfoById(invInfo.InvCode);
                    
                MOLStorage.getEquipTotalAttributes(invInfo, 
                                                   invBaseInfo,
                                                   equipInfo,
                                                   0, ref attributes);
            }
        }

        // Each base stat is base + perLevel * level + per10Level * level * level, floored. For
        // example, base 100, perLevel 10, per10Level 1 at level 5 gives 100 + 50 + 25 = 175.
        attributes[(int)AttributeType.HP] += Mathf.FloorToInt((float)(
            baseAttr.HP + perLevelAttr.HP * level + per10LevelAttr.HP * level * level));
        attributes[(int)AttributeType.PHYSICAL_DAMAGE] += Mathf.FloorToInt((float)(
            baseAttr.PhysicalDamage + perLevelAttr.PhysicalDamage * level
            + per10LevelAttr.PhysicalDamage * level * level));
        attributes[(int)AttributeType.PHYSICAL_DEFENSE] += Mathf.FloorToInt((float)(
            baseAttr.PhysicalDefense 
            + perLevelAttr.PhysicalDefense * level 
            + per10LevelAttr.PhysicalDefense * level * level));
        attributes[(int)AttributeType.MAGICAL_DAMAGE] += Mathf.FloorToInt((float)(
            baseAttr.MagicalDamage + perLevelAttr.MagicalDamage * level
            + per10LevelAttr.MagicalDamage * level * level));
        attributes[(int)AttributeType.MAGICAL_DEFENSE] += Mathf.FloorToInt((float)(
            baseAttr.MagicalDefense + perLevelAttr.MagicalDefense * level
            + per10LevelAttr.MagicalDefense * level * level));
        attributes[(int)AttributeType.CRIT_RATING] += Mathf.FloorToInt((float)(
            baseAttr.CritRating + perLevelAttr.CritRating * level
            + per10LevelAttr.CritRating * level * level));
        attributes[(int)AttributeType.PARRY_RATING] += Mathf.FloorToInt((float)(
            baseAttr.ParryRating + perLevelAttr.ParryRating * level 
            + per10LevelAttr.ParryRating * level * level));
    }

    /// <summary>
    /// Reads only the first COMBAT_SCORE_KERNELS.Length entries, so attributes needs at least
    /// seven. With six stats at 100 and HP at 1000, the score is 600 + 200 = 800, rounded to the
    /// nearest int.
    /// </summary>
    public static int calcAttributeCombatScore(int[] attributes) {
        float totalScore = 0;
        for (int i = 0; i < COMBAT_SCORE_KERNELS.Length; ++i) {
            totalScore += attributes[i] * COMBAT_SCORE_KERNELS[i];
        }
        return Mathf.RoundToInt(totalScore);
    }

    public int getCombatScore() {
        // A fresh array is all zeros, which fetchAttributes needs because it accumulates into it.
        int[] attributes = new int[(int) AttributeType.MAX];
        this.fetchAttributes(ref attributes);
        return MOLHero.calcAttributeCombatScore(attributes);
    }

    /// <summary>
    /// The thresholds match getActionBarSlotUnlockLevel. At level 3 there are three slots (indices
    /// 0 to 2), and index 2 unlocks at 3. From level 20 on, all MAX_ACTION_SLOTS are open.
    /// </summary>
    public int getNumOfAvailableActionBarSlots() {
        if (this.level < 1) {
            return 1;
        } else if (this.level < 3) {
            return 2;
        } else if (this.level < 15) {
            return 3;
        } else if (this.level < 18) {
            return 4;
        } else if (this.level < 20) {
            return 5;
        } else {
            return 6;
        }
    }

    /// <summary>
    /// Index 5 and any out-of-range index, negative ones included, fall to the default of 20.
    /// </summary>
    public int getActionBarSlotUnlockLevel(int index) {
        switch (index) {
        case 0:
            return 0;
        case 1:
            return 1;
        case 2:
            return 3;
        case 3:
            return 15;
        case 4:
            return 18;
        default:
            return 20;
        }
    }

    public int getBodyResId() {
        // Slot 15 is read as the body slot. The first equipped item's InvCode is used as the
        // resource id, and further items in that slot are ignored.
        List<InventoryInfo> results = Util.gameMan.storage.getEquippedInventoriesFromHero(15);
        if (results.Count == 0) {
            // Reads quality and class from Util.gameMan.hero, not from this instance.
            return roleBodyResIds[(int)Util.gameMan.hero.getRoleQuality()][(int)Util.gameMan.hero.clazz];
        } else {
            return results[0].InvCode;
        }
    }

    public static string getSkillTipString(int skillCode, int skillLevel) {
        // Both confs are looked up by the same (skillCode, skillLevel) pair. The tip reads fields
        // from both results, so each conf needs an entry for the pair.
        SkillLearnConf.Info skillLearnInfo = 
            Util.confMan.skillLearnConf.getInfoByJoin(new SkillLearnConf.JoinKey(skillCode, skillLevel));
        SkillActionConf.Info skillActionInfo = 
            Util.confMan.skillActionConf.getInfoByJoin(new SkillActionConf.JoinKey(skillCode, skillLevel));

        StringBuilder str = new StringBuilder();
        str.AppendFormat("{0} Lv.{1}", skillActionInfo.name, skillLevel);
        str.AppendLine();
        // The required level is shown, wrapped in a red color tag, only when it is above the
        // hero's current level.
        if (skillLearnInfo.requireLevel > Util.gameMan.hero.level) {
            str.AppendLine(string.Format(Util._("[{0}]Req Lv: {1}[-]"), "FF0000", skillLearnInfo.requireLevel));
        }
        // A negative changeMP is shown as a positive cost. Zero or positive is shown as a gain, so
        // changeMP 0 reads "Gain MP: 0".
        if (skillActionInfo.changeMP < 0) {
            str.AppendFormat(Util._("Cost MP: [FFFF00]{0}[-]"), -skillActionInfo.changeMP);
        } else {
            str.AppendFormat(Util._("Gain MP: [FFFF00]{0}[-]"), skillActionInfo.changeMP);
        }
        str.AppendLine();
        if (skillActionInfo.cdTime > 0) {
            str.AppendFormat(Util._("Cooldown: [FFFF00]{0}s[-]"), skillActionInfo.cdTime);
            str.AppendLine();
        }
        str.AppendFormat(Util._("Upgrade Price: [FFFF00]{0} skill pts[-]"), skillLearnInfo.price);
        str.AppendLine();
        // Only the text before the first '|' is shown. A description with no '|' is shown whole.
        string[] descInfos = skillLearnInfo.desc.Split(new char[]{'|'});
        str.Append(descInfos[0]);
        return str.ToString();
    }

    /// <summary>
    /// 获取英雄的最终资源ID。有装备返回装备资源，没有装备返回默认资源（通过Quality和Clazz索引）
    /// </summary>
    public int getWingsResId() {
        // Same scheme as getBodyResId, but for slot 14 and the all-zero roleWingsResIds table.
        List<InventoryInfo> results = Util.gameMan.storage.getEquippedInventoriesFromHero(14);
        if (results.Count == 0) {
            return roleWingsResIds[(int)Util.gameMan.hero.getRoleQuality()][(int)Util.gameMan.hero.clazz];
        } else {
            return results[0].InvCode;
        }
    }

    /// <summary>
    /// Any value outside the three classes, MAX included, falls back to the warrior id.
    /// </summary>
    public static int getDefaultBodyResourceId(Clazz clazz) {
        switch (clazz) {
        case Clazz.WARRIOR:
            return 11100000;
        case Clazz.MAGE:
            return 12100000;
        case Clazz.RANGER:
            return 13100000;
        default:
            return 11100000;
        }
    }

    /// <summary>
    /// 更据buffCode获得Buff实例
    /// </summary>
    /// <returns>找得到返回对应的HeroBuffInfo，找不到返回空</returns>
    public HeroBuffInfo getBuffByCode(int buffCode) {
        // A linear scan over all buffs. When several buffs share a code, which one is returned
        // depends on the dictionary's enumeration order.
        foreach (var buffInfo in this.buffs.Values) {
            if (buffInfo.BuffCode == buffCode) {
                return buffInfo;
            }
        }
        return null;
    }

    // 检测是否开启世界Boss
    public static bool checkWorldBoss() {
        bool ret = false;
        // Every configured world boss entry is checked, and the first one whose window holds the
        // current server time ends the loop. An empty map gives false.
        Dictionary<int, SceneWorldBossConf.Info> achievementMap = Util.confMan.sceneWorldBossConf.getUniqueIdMap();
        foreach(KeyValuePair<int, SceneWorldBossConf.Info> pair in achievementMap) {
            // The window opens 5 minutes before beginMins and closes at endMins, both counted from
            // today's start in milliseconds. beginMins 720 and endMins 750 give a window from
            // 42,900,000 to 45,000,000 ms after today's start, both ends inclusive.
            long beginTime = Util.getTodayBeginForUnixTime() + (pair.Value.beginMins - 5) * 60L * 1000L;
            long endTime = Util.getTodayBeginForUnixTime() + pair.Value.endMins * 60L * 1000L;
            if(beginTime <= Util.gameMan.player.ServerTimeWithOffset && Util.gameMan.player.ServerTimeWithOffset <= endTime) {
                ret = true;
                break;
            }
        }
        return ret;
    }

    void Start() {
        // FixedUpdate reads this timer, and Unity runs Start before an enabled object's first
        // FixedUpdate.
        this.timer = new TimerInMillis();
    }

    // 刷新Buff冷却时间
    void FixedUpdate() {
        // The same elapsed value is taken from every buff, and the timer's update is called only
        // on ticks where that value was positive.
        long timePassed = this.timer.getElapsedTime();
        if (timePassed > 0) {
            // Expired IDs are gathered first and removed after the loop, because removing from a
            // Dictionary while enumerating it throws InvalidOperationException.
            List<PID> toBeRemoved = new List<PID>();
            foreach (KeyValuePair<PID, HeroBuffInfo> pair in this.buffs) {
                // Changes the HeroBuffInfo object held in the dictionary, so getBuffByCode and
                // other readers see the reduced time.
                pair.Value.RemainingTime -= timePassed;
                if (pair.Value.RemainingTime <= 0) {
                    toBeRemoved.Add(pair.Value.Id);
                }
            }
            for (int i = 0, iCnt = toBeRemoved.Count; i < iCnt; ++i) {
                this.buffs.Remove(toBeRemoved[i]);
            }
            this.timer.update();
        }
    }

    private void showLevelUpPanel() {
        // 升级通知扣除该级所需经验
        MobLevelupConf.Info levelUpInfo =
            Util.confMan.mobLevelupConf.getInfoByLevel(this.oldLevel);
        // Uses the level before the change (oldLevel), so both notify handlers call this before
        // overwriting oldLevel. With requireEXP 1000 and a token value of 1200, levelUpExpNeed is
        // -200, and the token value becomes 200.
        long levelUpExpNeed = levelUpInfo.requireEXP - Util.gameMan.tokens.values[6];
        Util.gameMan.tokens.values[6] = -levelUpExpNeed;

        // The panel is queued under its name, and the lambda that actually shows it runs when the
        // queue reaches it.
        Util.nguiExtraMan.queueWidget("panel_summoner_upgrade", () => {
            Util.nguiExtraMan.showWidget("UI/panel_summoner_upgrade", "panel_summoner_upgrade", null, 0);
        });

        // 检测FAQ升级新功能提示
        PlayerFaq.checkLevel(this.level);
    }

    public void checkCheckIn() {
        // Nothing happens at level 21 or below.
        if (Util.gameMan.hero.level <= 21) {
            return;
        }
        if (!Util.gameMan.guide.IsPlayerGuideShown) {
            // The daily panel is created and then hidden at once. The callback either destroys it,
            // if today is already checked in, or shows it again, so it only appears when a
            // check-in is still open.
            DailyPanel dailyPanel = Util.nguiExtraMan.showWidget("UI/panel_daily", "panel_daily", "FunctionWidget", 0) as DailyPanel;
            dailyPanel.onPlayerGetCheckInInfoResponseCallback += delegate(PlayerGetCheckInInfoResponse msgRsp) {
                if (msgRsp.IsTodayChecked) {
                    Util.nguiExtraMan.destroyWidget(dailyPanel);
                } else {
                    dailyPanel.CachedGo.SetActive(true);
                }
            };
            dailyPanel.CachedGo.SetActive(false);
            // The recharge panel is shown in the same call, independent of the check-in response.
            Util.nguiExtraMan.showWidget("UI/panel_recharge", "panel_recharge", null, 0);
        }
    }

    internal void registerNetworkMessage() {
        // Each registration pairs a (major, minor) message id with its handler and the Thrift
        // deserializer for that message type. unregisterNetworkMessage must pass the same handler
        // and deserializer to remove it.
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.HERO_NTF, this.onHeroNotify, ThriftSerializerPool.getInstance().getSerializer<HeroNotify>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.HERO_INFO_NTF, this.onHeroInfoNotify, ThriftSerializerPool.getInstance().getSerializer<HeroInfoNotify>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.HERO_BUFF_NTF, this.onHeroBuffNotify, ThriftSerializerPool.getInstance().getSerializer<HeroBuffNotify>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.WORLD_BOSS_ADD_BUFF_RES, this.onWorldBossAddBuffResponse, ThriftSerializerPool.getInstance().getSerializer<WorldBossAddBuffResponse>().deserialize);
    }

    internal void unregisterNetworkMessage() {
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.HERO_NTF, this.onHeroNotify, ThriftSerializerPool.getInstance().getSerializer<HeroNotify>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.HERO_INFO_NTF, this.onHeroInfoNotify, ThriftSerializerPool.getInstance().getSerializer<HeroInfoNotify>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.HERO_BUFF_NTF, this.onHeroBuffNotify, ThriftSerializerPool.getInstance().getSerializer<HeroBuffNotify>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.WORLD_BOSS_ADD_BUFF_RES, this.onWorldBossAddBuffResponse, ThriftSerializerPool.getInstance().getSerializer<WorldBossAddBuffResponse>().deserialize, true);
    }

    internal bool onHeroNotify(Byte majorId, int minorId, object msg) {
        HeroNotify msgRec = msg as HeroNotify;
        // A null here means the object was not a HeroNotify. The handler logs it and still returns
        // true, as on success.
        if (msgRec != null) {
            this.roleName = msgRec.Name;
            this.level = msgRec.Level;
            this.sex = (Sex) msgRec.Sex;
            this.clazz = (Clazz) msgRec.Clazz;
            this.baseAttr = msgRec.BaseAttr;
            this.perLevelAttr = msgRec.PerLevelAttr;
            this.per10LevelAttr = msgRec.Per10LevelAttr;
			Umeng.GA.SetUserLevel( this.level.ToString() );
            // 判断升级
            if (this.level > this.oldLevel && this.oldLevel != 0) {
                showLevelUpPanel();
            }
            // Updated after the level-up check, because showLevelUpPanel reads oldLevel.
            this.oldLevel = this.level;
        } else {
            Debug.LogError("Receive an interrupted HeroNotify message.");
        }
        return true;
    }

    internal bool onHeroInfoNotify(Byte majorId, int minorId, object msg) {
        HeroInfoNotify msgRec = msg as HeroInfoNotify;
        if (msgRec != null) {
            this.roleName = msgRec.Name;
            // 保证奖励弹窗在升级弹窗之前
            this.level = msgRec.Level;
            Umeng.GA.SetUserLevel( this.level.ToString() );
            // There is no oldLevel != 0 guard here, so the first HeroInfoNotify after start, at
            // any level above 0, opens the level-up panel.
            if(this.level > this.oldLevel) {
                // level / 10 != 0 limits this to level 10 and above, and the modulo check below
                // narrows it to 10, 20, 30 and so on.
                if(this.level / 10 != 0 && Util.gameMan.quest.isPushComplete == true) {
                    Dictionary<int, QuestAchievementConf.Info> achievementMap = Util.confMan.questAchievementConf.getUniqueIdMap();
                    if(this.level % 10 == 0) {
                        // The achievement key is 10611000 plus the tens digit, for example level
                        // 30 gives 10611003. The Dictionary indexer throws KeyNotFoundException if
                        // the conf has no such entry.
                        QuestAchievementConf.Info questAchievementInfo = achievementMap[10611000 + this.level / 10];
                        AchievementCompletePanel panel = Util.nguiExtraMan.showWidget("UI/panel_achievement_complete", "panel_achievement_complete", null, 0) as AchievementCompletePanel;
                        panel.setup(questAchievementInfo.desc);
                        Util.gameMan.quest.isAchievementCompleted = true;
                    }
                }
                showLevelUpPanel();
            }
            this.oldLevel = this.level;
            
            bool isMineBeRemoved = false;
            // Runs on every HeroInfoNotify, not only on level-up. Each mine whose AreaId differs
            // from level / 10 (level 37 gives area 3) gets its own abandon request.
            foreach (AreaMineInfo info in Util.gameMan.player.mines.Values) {
                if (info.Detail.AreaId != this.level / 10) {
                    isMineBeRemoved = true;
                    AreaMineAbandonRequest msgReq = new AreaMineAbandonRequest();
                    msgReq.MineId = info.MineId;
                    msgReq.IsActive = false;
                    // The request is only sent from here. The mines collection is not changed
                    // during the loop, so enumerating it stays valid.
                    Util.gameMan.msgMan.send((byte) msgReq.MajorId, (int) msgReq.MinorId,
                        msgReq,
                        ThriftSerializerPool.getInstance().getSerializer<AreaMineAbandonRequest>()
                    );
                }
            }
            if (isMineBeRemoved) {
                // Runs once after all requests, only if at least one mine was abandoned.
                Util.gameMan.setDoing(GameMan.DoingThing.MINE_OPERATION, 5);
                Util.gameMan.player.isAutoAbandonMines = true;
                Util.gameMan.mainPanel.noticePanel.addMailNotice();
            }
        } else {
            Debug.LogError("Receive an interrupted HeroInfoNotify message.");
        }
        return true;
    }

    internal bool onHeroBuffNotify(Byte majorId, int minorId, object msg) {
        HeroBuffNotify msgRec = msg as HeroBuffNotify;
        if (msgRec != null) {
            for (int i = 0, iCnt = msgRec.Buffs.Count; i < iCnt; ++i) {
                HeroBuffInfo buffInfo = msgRec.Buffs[i];
                // INIT, ADD and MODIFY all write through the indexer, which inserts a new entry or
                // replaces an existing one with the same Id. DEL removes the entry and does
                // nothing if the Id is absent. Other operations are ignored.
                switch (buffInfo.Op) {
                case HeroBuffOperation.INIT:
                case HeroBuffOperation.ADD:
                    this.buffs[buffInfo.Id] = buffInfo;
                    break;
                case HeroBuffOperation.DEL:
                    this.buffs.Remove(buffInfo.Id);
                    break;
                case HeroBuffOperation.MODIFY:
                    this.buffs[buffInfo.Id] = buffInfo;
                    break;
                }
            }
        } else {
            Debug.LogError("Receive an interrupted HeroBuffNotify message.");
        }
        return true;
    }

    bool onWorldBossAddBuffResponse(Byte majorId, int minorId, object msg) {
        WorldBossAddBuffResponse msgRsp = msg as WorldBossAddBuffResponse;
        if (msgRsp != null) {
            // Cleared before the error code is checked, so the pending world boss operation ends
            // whatever the result.
            Util.gameMan.clearDoing(GameMan.DoingThing.WORLD_BOSS_OPERATION);
            switch (msgRsp.ErrorCode) {
            case WorldBossAddBuffErrorCode.OK:
                break;
            case WorldBossAddBuffErrorCode.NO_MORE_GOLD_COINS:
                // The callback receives the widget opened for the missing-coins case, casts it to
                // RechargePanel and hides its VIP button.
                Util.gameMan.tokens.onNoMoreGoldCoins(delegate(NGUIExtraWidget w) {
                    (w as RechargePanel).setVipBtn(false);
                });
                break;
            case WorldBossAddBuffErrorCode.REACH_MAX_LEVEL:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("The world boss buff reached max layers"), Color.clear, Color.clear);
                break;
            default:
                Debug.LogError("WorldBossAddBuffResponse ErrorCode: " + msgRsp.ErrorCode);
                break;
            }
        } else {
            Debug.LogError("Receive corrupted WorldBossAddBuffResponse.");
        }
        return true;
    }
}

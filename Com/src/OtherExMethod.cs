using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

/// <summary>
/// The game's catch-all extension methods: PID comparison, delayed and rate-limited calls on a
/// MonoBehaviour, number formats (F), inventory shortcuts, names in their quality colour, dates,
/// and a few Unity helpers. Every method can also be called in its static form.
/// </summary>
public static class OtherExMethod
{
    #region PID
    /// <summary>
    /// Two ids are the same when both parts match; two nulls are the same, a null and an id are
    /// not.
    /// </summary>
    public static bool Compare(this PID self, PID other)
    {
        if (self == null || other == null)
        {
            return self == null && other == null;
        }
        return self.Time == other.Time && self.ClockSeqAndNode == other.ClockSeqAndNode;
    }
    #endregion

    #region MonoBehaviour
    /// <summary>
    /// Runs act after delay seconds of game time, or on the next frame when delay is 0. It runs as
    /// a coroutine of mb, so it is dropped when mb is destroyed or its object deactivated first.
    /// </summary>
    public static Coroutine DelayInvoke(this MonoBehaviour mb, Action act, float delay = 0f)
    {
        return mb.StartCoroutine(delayInvokeRoutine(act, delay));
    }

    static IEnumerator delayInvokeRoutine(Action act, float delay)
    {
        if (delay > 0f)
        {
            yield return new WaitForSeconds(delay);
        }
        else
        {
            yield return null;
        }
        if (act != null)
        {
            act();
        }
    }

    sealed class TimeLockState
    {
        public Action pending;
        public float lockedUntil;
    }

    static readonly Dictionary<MonoBehaviour, TimeLockState> timeLocks = new Dictionary<MonoBehaviour, TimeLockState>();

    /// <summary>
    /// Runs act now and then locks mb for lockTime seconds of game time: calls made while locked
    /// do not run at once; the last of them runs when the lock ends (and locks again). So a burst
    /// of calls runs the first and the last one, never each of them. An inactive mb, which cannot
    /// run the timer, runs act at once.
    /// </summary>
    public static void TimeLock(this MonoBehaviour mb, Action act, float lockTime)
    {
        TimeLockState state;
        if (timeLocks.TryGetValue(mb, out state) && Time.time < state.lockedUntil)
        {
            state.pending = act;
            return;
        }
        timeLocks.Remove(mb);
        if (!mb.gameObject.activeInHierarchy)
        {
            act();
            return;
        }
        state = new TimeLockState();
        state.lockedUntil = Time.time + lockTime;
        timeLocks.Add(mb, state);
        act();
        mb.StartCoroutine(timeLockRoutine(mb, state, lockTime));
    }

    static IEnumerator timeLockRoutine(MonoBehaviour mb, TimeLockState state, float lockTime)
    {
        while (true)
        {
            yield return new WaitForSeconds(lockTime);
            TimeLockState current;
            if (!timeLocks.TryGetValue(mb, out current) || current != state)
            {
                yield break;
            }
            Action next = state.pending;
            if (next == null)
            {
                timeLocks.Remove(mb);
                yield break;
            }
            state.pending = null;
            state.lockedUntil = Time.time + lockTime;
            next();
        }
    }
    #endregion

    #region F formats
    public static string ToString(this int value, F format)
    {
        return ToString((long)value, format);
    }

    /// <summary>
    /// W/WNoCol: above 100000, whole ten-thousands with a "W" (wan) unit, e.g. 1234567 gives
    /// "123W"; W colours the unit. Time: milliseconds as hh:mm:ss, hours counting whole days.
    /// HideZero / HideOne: that value gives an empty string. Char26: 0 is "a", 25 "z", 26 "aa".
    /// Zero3: at least three digits, e.g. "007". Roman: Roman numerals for 1 to 3999.
    /// </summary>
    public static string ToString(this long value, F format)
    {
        switch (format)
        {
            case F.W:
            case F.WNoCol:
                if (Math.Abs(value) <= 100000)
                {
                    return value.ToString();
                }
                return (value / 10000).ToString() + (format == F.W ? "[ffe400]W[-]" : "W");

            case F.Time:
                {
                    long totalSeconds = Math.Max(0L, value) / 1000;
                    return string.Format("{0:00}:{1:00}:{2:00}", totalSeconds / 3600, totalSeconds % 3600 / 60, totalSeconds % 60);
                }

            case F.HideZero:
                return value == 0 ? string.Empty : value.ToString();

            case F.HideOne:
                return value == 1 ? string.Empty : value.ToString();

            case F.Char26:
                {
                    StringBuilder letters = new StringBuilder();
                    long n = Math.Max(0L, value);
                    do
                    {
                        letters.Insert(0, (char)('a' + n % 26));
                        n = n / 26 - 1;
                    } while (n >= 0);
                    return letters.ToString();
                }

            case F.Zero3:
                return value.ToString("000");

            case F.Roman:
                return toRoman(value);
        }
        return value.ToString();
    }

    static readonly int[] romanValues = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
    static readonly string[] romanDigits = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };

    static string toRoman(long value)
    {
        if (value <= 0 || value >= 4000)
        {
            return value.ToString();
        }
        StringBuilder roman = new StringBuilder();
        for (int i = 0; i < romanValues.Length; i++)
        {
            while (value >= romanValues[i])
            {
                roman.Append(romanDigits[i]);
                value -= romanValues[i];
            }
        }
        return roman.ToString();
    }
    #endregion

    #region inventories
    public static InvBaseConf.Info toInvBaseInfo(this InventoryInfo inv)
    {
        return Util.confMan.invBaseConf.getInfoById(inv.InvCode);
    }

    public static InvEquipConf.Info toInvEquipInfo(this InventoryInfo inv)
    {
        return Util.confMan.invEquipConf.getInfoById(inv.InvCode);
    }

    /// <summary>
    /// Worn by the hero or a pet (an equipment slot).
    /// </summary>
    public static bool isBodySlot(this InventoryInfo inv)
    {
        return inv.SlotType >= 0 && inv.SlotType < (int)MOLStorage.SlotType.MAX;
    }

    public static bool isBodyOrBagSlot(this InventoryInfo inv)
    {
        return isBodySlot(inv) || inv.SlotType == (int)MOLStorage.SlotType.BAG;
    }

    public static InventoryInfo findPetFromPID(this MOLStorage storage, PID petId)
    {
        return storage.findPetFromPID(petId);
    }

    /// <summary>
    /// The first owned pet with that inventory code, or null.
    /// </summary>
    public static InventoryInfo findPetFromInvCode(this MOLStorage storage, int invCode)
    {
        return storage.findInventory(MOLStorage.SlotType.PET, inv => inv.InvCode == invCode);
    }

    /// <summary>
    /// Every matching inventory of every slot type, equipment slots first.
    /// </summary>
    public static List<InventoryInfo> findInventorysFromAllSlots(this MOLStorage storage, Predicate<InventoryInfo> match)
    {
        List<InventoryInfo> result = new List<InventoryInfo>();
        for (int i = 0; i < MOLStorage.NUM_OF_SLOT_TYPES; i++)
        {
            result.AddRange(storage.getInventoriesByFilter((MOLStorage.SlotType)i, match));
        }
        return result;
    }
    #endregion

    #region names
    /// <summary>
    /// The item's name followed by suffix, in its quality colour as an NGUI colour tag (for
    /// example "[d55cff]Name+2[-]"); withColor false leaves the tag out.
    /// </summary>
    public static string getNameWithQualityColor(this InvBaseConf.Info info, bool withColor = true, string suffix = "")
    {
        string name = info.name + suffix;
        if (!withColor)
        {
            return name;
        }
        return string.Format("[{0}]{1}[-]", MOLStorage.getQualityColorCode((MOLStorage.Quality)info.quality), name);
    }

    /// <summary>
    /// The role's name in the colour of its quality.
    /// </summary>
    public static string getNameWithQualityColor(this MOLHero hero)
    {
        return string.Format("[{0}]{1}[-]", MOLStorage.getQualityColorCode(hero.getRoleQuality()), hero.roleName);
    }

    /// <summary>
    /// A pet's description, its parts split by '|'. A row without its own text falls back to the
    /// level 1 row of the same pet and quality.
    /// </summary>
    public static string getPetDesc(this InvBaseConf.Info info)
    {
        if (!string.IsNullOrEmpty(info.desc) || info.type != (int)MOLStorage.InventoryType.PET)
        {
            return info.desc ?? string.Empty;
        }
        int baseCode = MOLStorage.getPetInvCode(MOLStorage.getPetType(info.id), MOLStorage.getPetQuality(info.id), 1);
        InvBaseConf.Info baseInfo = Util.confMan.invBaseConf.getInfoById(baseCode);
        return baseInfo != null && baseInfo.desc != null ? baseInfo.desc : string.Empty;
    }
    #endregion

    #region strings
    /// <summary>
    /// The string without its last character; an empty or null string comes back as it is.
    /// </summary>
    public static string LastRemove(this string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return str;
        }
        return str.Substring(0, str.Length - 1);
    }

    /// <summary>
    /// The last length characters (the whole string when it is shorter).
    /// </summary>
    public static string LastSubString(this string str, int length = 1)
    {
        if (str == null || str.Length <= length)
        {
            return str;
        }
        return str.Substring(str.Length - length);
    }
    #endregion

    #region dates
    /// <summary>
    /// Midnight at the start of the next day.
    /// </summary>
    public static DateTime getTomorrow(DateTime time)
    {
        return time.Date.AddDays(1);
    }

    /// <summary>
    /// Midnight of a day of next week, weeks starting on Monday: 0 is Monday, 6 Sunday. For a
    /// Wednesday, 0 gives the coming Monday.
    /// </summary>
    public static DateTime getDayOfNextWeek(this DateTime time, int dayOfWeek)
    {
        int daysSinceMonday = ((int)time.DayOfWeek + 6) % 7;
        return time.Date.AddDays(7 - daysSinceMonday + dayOfWeek);
    }
    #endregion

    #region unity
    /// <summary>
    /// A copy of the colour with one channel changed.
    /// </summary>
    public static Color Set(this Color color, ColSet channel, float value)
    {
        switch (channel)
        {
            case ColSet.R: color.r = value; break;
            case ColSet.G: color.g = value; break;
            case ColSet.B: color.b = value; break;
            case ColSet.A: color.a = value; break;
        }
        return color;
    }

    /// <summary>
    /// Gives the collider the centre and size of other.
    /// </summary>
    public static void Set(this BoxCollider collider, BoxCollider other)
    {
        collider.center = other.center;
        collider.size = other.size;
    }

    /// <summary>
    /// Deactivates and reactivates the object, so its OnDisable/OnEnable run again (replays an
    /// effect).
    /// </summary>
    public static void ResetActive(this GameObject go)
    {
        go.SetActive(false);
        go.SetActive(true);
    }
    #endregion
}

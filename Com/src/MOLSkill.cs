/// <summary>
/// Skills of a pet (mob hero).
/// </summary>
public static class MOLSkill
{
    /// <summary>
    /// Slots of InventoryInfo.SkillLvList, in MobHeroConf order: 0 normal, 1 special, 2 passive,
    /// 3 leader skill.
    /// </summary>
    public enum MobSkillIndex
    {
        Leader = 3,
    }
}

/// <summary>
/// DailyPanel's tabs, in the order they stand in the panel (the same strip as
/// Util.DailyFunctionTabs).
/// </summary>
public enum DailyFunction
{
    ACTIVITY_SUB_PANEL = 0,
    MONTH_CARD_SUB_PANEL = 1,
    CHECK_IN_SUB_PANEL = 2,
    FREE_POWER_SUB_PANEL = 3,
    CONVERT_SUB_PANEL = 4,
}

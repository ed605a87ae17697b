/*
 * Result codes for adding a world boss buff, numbered 0 to 3 in declared order.
 */
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
	public enum WorldBossAddBuffErrorCode
	{
		OK,
		INTERNAL_FAIL,
		NO_MORE_GOLD_COINS,
		REACH_MAX_LEVEL
	}
}

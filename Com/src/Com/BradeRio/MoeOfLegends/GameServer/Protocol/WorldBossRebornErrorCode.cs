/*
 * Result codes for a world boss reborn request, numbered 0 to 2 in declared order.
 */
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
	public enum WorldBossRebornErrorCode
	{
		OK,
		INTERNAL_FAIL,
		NO_MORE_GOLD_COINS
	}
}

/*
 * Result codes for claiming a world boss reward, numbered 0 to 2 in declared order.
 */
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
	public enum WorldBossGetRewardErrorCode
	{
		OK,
		INTERNAL_FAIL,
		IS_GOT_ALREADY
	}
}

/*
 * Result codes for world boss info; OK is 0 and IS_ENDED is 2.
 */
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
	public enum WorldBossInfoErrorCode
	{
		OK,
		INTERNAL_FAIL,
		IS_ENDED
	}
}

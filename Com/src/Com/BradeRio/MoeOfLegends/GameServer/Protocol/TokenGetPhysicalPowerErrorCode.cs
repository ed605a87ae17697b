/*
 * Result codes for claiming physical power; OK is 0 and NOT_IN_TIME is 4.
 */
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
	public enum TokenGetPhysicalPowerErrorCode
	{
		OK,
		INTERNAL_FAIL,
		ALREADY_GET,
		PHYSICAL_POWER_IS_FULL,
		NOT_IN_TIME
	}
}

/*
 * Result codes for a world boss fight; OK is 0 and YOU_ARE_DEAD is 3.
 */
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
	public enum WorldBossFightErrorCode
	{
		OK,
		INTERNAL_FAIL,
		INVALID_WORLD_BOSS,
		YOU_ARE_DEAD
	}
}

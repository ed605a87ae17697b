/*
 * Result of a token order: only OK (0) or INTERNAL_FAIL (1).
 */
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
	public enum TokenOrderErrorCode
	{
		OK,
		INTERNAL_FAIL
	}
}

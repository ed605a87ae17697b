/*
 * Result of a month card info request: only OK (0) or INTERNAL_FAIL (1).
 */
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
	public enum TokenMonthCardInfoErrorCode
	{
		OK,
		INTERNAL_FAIL
	}
}

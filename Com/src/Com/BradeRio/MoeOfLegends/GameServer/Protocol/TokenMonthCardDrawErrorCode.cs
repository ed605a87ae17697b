/*
 * Result codes for drawing from a month card, numbered 0 to 3 in declared order.
 */
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
	public enum TokenMonthCardDrawErrorCode
	{
		OK,
		INTERNAL_FAIL,
		ALREADY_DRAW_TODAY,
		CARD_EXPIRED
	}
}

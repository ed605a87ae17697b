/*
 * Result codes for buying a month card, numbered 0 to 3 in declared order.
 */
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
	public enum TokenMonthCardBuyErrorCode
	{
		OK,
		INTERNAL_FAIL,
		NO_MORE_GOLD_COINS,
		NOT_EXPIRED
	}
}

/*
 * Status codes for listing time-limited goods; the members take the values 0 to 2.
 */
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
	public enum ShopListTimeLimitedGoodsErrorCode
	{
		OK,
		INTERNAL_FAIL,
		NO_MORE_GOLD_COINS
	}
}

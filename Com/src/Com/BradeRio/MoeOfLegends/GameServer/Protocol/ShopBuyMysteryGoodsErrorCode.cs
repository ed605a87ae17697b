/*
 * Outcome codes for a mystery goods purchase, with OK as the zero value.
 */
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
	public enum ShopBuyMysteryGoodsErrorCode
	{
		OK,
		INTERNAL_FAIL,
		NO_MORE_GOLD_COINS,
		NO_MORE_PURCHASE_COUNT
	}
}

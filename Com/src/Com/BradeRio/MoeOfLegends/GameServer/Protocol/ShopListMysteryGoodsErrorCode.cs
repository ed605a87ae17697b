/*
 * Status codes for listing mystery goods; OK is 0 and the failure codes follow.
 */
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
	public enum ShopListMysteryGoodsErrorCode
	{
		OK,
		INTERNAL_FAIL,
		NO_MORE_GOLD_COINS
	}
}

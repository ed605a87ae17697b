/*
 * Status codes for buying shop goods; OK is 0, and the failure codes number upward from 1.
 */
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
	public enum ShopBuyGoodsErrorCode
	{
		OK,
		INTERNAL_FAIL,
		OUT_OF_STOCK,
		NO_MORE_TOKENS,
		BAG_IS_FULL,
		NOT_REACH_CONDITION,
		NOT_REACH_TIME_LIMIT
	}
}

/*
 * Result of listing goods stock: only OK (0) or INTERNAL_FAIL (1).
 */
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
	public enum ShopListGoodsStockErrorCode
	{
		OK,
		INTERNAL_FAIL
	}
}

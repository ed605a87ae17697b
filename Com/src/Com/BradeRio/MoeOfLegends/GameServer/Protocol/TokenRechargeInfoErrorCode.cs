/*
 * Result of a recharge info request: only OK (0) or INTERNAL_FAIL (1).
 */
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
	public enum TokenRechargeInfoErrorCode
	{
		OK,
		INTERNAL_FAIL
	}
}

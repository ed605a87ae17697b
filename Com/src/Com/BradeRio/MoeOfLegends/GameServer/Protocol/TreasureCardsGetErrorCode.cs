/*
 * Result codes for getting treasure cards, numbered 0 to 2 in declared order.
 */
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
	public enum TreasureCardsGetErrorCode
	{
		OK,
		INTERNAL_FAIL,
		REWARD_HAS_EXPIRED
	}
}

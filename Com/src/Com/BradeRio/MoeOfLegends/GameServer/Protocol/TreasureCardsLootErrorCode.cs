/*
 * Result codes for looting treasure cards; OK is 0 and NO_MORE_CARDS is 4.
 */
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
	public enum TreasureCardsLootErrorCode
	{
		OK,
		INTERNAL_FAIL,
		REWARD_HAS_EXPIRED,
		NO_MORE_GOLD_COINS,
		NO_MORE_CARDS
	}
}

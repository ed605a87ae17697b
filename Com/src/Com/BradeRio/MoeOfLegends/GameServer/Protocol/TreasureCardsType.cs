/*
 * Two kinds of treasure cards: CHALLENGE_NORMAL is 0 and CHALLENGE_BOSS is 1.
 */
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
	public enum TreasureCardsType
	{
		CHALLENGE_NORMAL,
		CHALLENGE_BOSS
	}
}

/*
 * Result codes for token alchemy; OK is 0 and INVALID_TOKEN_TYPE is 5.
 */
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
	public enum TokenAlchemyErrorCode
	{
		OK,
		INTERNAL_FAIL,
		NEED_HIGHER_PLAYER_LEVEL,
		NO_MORE_COUNT,
		NO_MORE_GOLD_COINS,
		INVALID_TOKEN_TYPE
	}
}

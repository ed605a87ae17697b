/*
 * Result codes for a token payment; OK is 0 and INVALID_STORE is 3.
 */
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol
{
	public enum TokenPayErrorCode
	{
		OK,
		INTERNAL_FAIL,
		INVALID_SIGNATURE,
		INVALID_STORE
	}
}

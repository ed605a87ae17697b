/*
 * Keeps the client's copy of the player's numbered counters (currencies, stamina, daily counts and
 * how many of each were bought today) in one array indexed by TokenType, and drives the prompts
 * shown when one runs short. Server token notifications overwrite that array, derive per-type
 * changes into lastChangedTokens, feed analytics, and turn positive changes into notice lines
 * through showTokenChangedPanel and buildTokenNotice. Several onNoMore handlers read the array and
 * the VIP and alchemy tables to price a purchase, and on confirmation send a TokenAlchemyRequest
 * whose response is also handled here. registerNetworkMessage must run before any handler below
 * can receive messages, and unregisterNetworkMessage removes the same seven.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using MoeOfLegends;
using Org.ValvoLix.Roc;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

/// <summary>
/// A MonoBehaviour, but most methods reach other managers through Util, and several read this
/// component back through Util.gameMan.tokens rather than through this.
/// </summary>
public class MOLTokens : MonoBehaviour {

	/// <summary>
	/// Each value is an index into values, MAX_VALUE and MIN_VALUES, so the numbers must stay in
	/// step with those 80-slot arrays. A USED_ entry sits 40 above the counter it tracks, for
	/// example USED_GATHER_PHYSICAL_POWER_COUNT 43 for PHYSICAL_POWER 3, and the purchase prompts
	/// hardcode these pairs. MAX is the array length, not a counter.
	/// </summary>
	public enum TokenType :int {
		GOLD_COIN = 0,
		SILVER_COIN = 1,
		TICKET = 2,
		PHYSICAL_POWER = 3,
		HONOR = 4,
		SKILL_POINT = 5,
		EXP = 6,
		CHALLENGE_BOSS_COUNT = 7,
		AREA_ROB_COUNT = 8,
		RUIN_COINS = 9,
		SINGLE_ARENA_COUNT = 10,
		ACTIVE_POINTS = 11,
		SEND_PHYSICAL_POWER = 12,
		DRAW_PHYSICAL_POWER = 13,
		FLOWER = 14,
		GOLD_DRAW_PET_COUNT = 15,
		DRAW_HONOR_FROM_FLOWER = 16,
		CHALLENGE_MOP_UP_COUNT = 17,
		SUM_RECHARGE = 39,
		USED_COUNT1 = 40,
		USED_GATHER_SILVER_COIN_COUNT = 41,
		USED_COUNT2 = 42,
		USED_GATHER_PHYSICAL_POWER_COUNT = 43,
		USED_GATHER_HONOR_COUNT = 44,
		USED_COUNT5 = 45,
		USED_COUNT6 = 46,
		USED_GATHER_CHALLENGE_BOSS_COUNT_COUNT = 47,
		USED_GATHER_AREA_ROB_COUNT_COUNT = 48,
		USED_COUNT9 = 49,
		USED_GATHER_SINGLE_ARENA_COUNT_COUNT = 50,
		USED_COUNT11 = 51,
		USED_COUNT12 = 52,
		USED_COUNT13 = 53,
		USED_COUNT14 = 54,
		USED_COUNT15 = 55,
		USED_COUNT16 = 56,
		USED_GATHER_CHALLENGE_MOP_UP_COUNT_COUNT = 57,
		USED_COUNT39 = 79,
		MAX = 80,
	}
	
	/// <summary>
	/// Indexed directly by the server's token type number. Every slot starts at 0, so the first
	/// notification's change for a type equals its full value.
	/// </summary>
	public readonly long[] values = new long[80];
	/// <summary>
	/// Server timestamp of the last free physical power claim. A successful claim response sets it,
	/// and canReceiveFreePhysical measures elapsed time from it.
	/// </summary>
	public long LastGetPhysicalPowerTime {
		get;set;
	}
	/// <summary>
	/// Holds the change, not the new total, of every token in the latest valid notification. The
	/// same list instance is cleared and refilled each time.
	/// </summary>
	public readonly List<Com.BradeRio.MoeOfLegends.GameServer.Protocol.TokenInfo> lastChangedTokens = new List<Com.BradeRio.MoeOfLegends.GameServer.Protocol.TokenInfo>();
	/// <summary>
	/// Only types in this set produce a notice line; buildTokenNotice returns null for the rest,
	/// for example TICKET.
	/// </summary>
	private HashSet<TokenType> needShowNoticeTokenTypes = new HashSet<TokenType>() { TokenType.GOLD_COIN, TokenType.SILVER_COIN, TokenType.PHYSICAL_POWER, TokenType.HONOR, TokenType.SKILL_POINT, TokenType.EXP, TokenType.CHALLENGE_BOSS_COUNT, TokenType.AREA_ROB_COUNT, TokenType.RUIN_COINS, TokenType.SINGLE_ARENA_COUNT, TokenType.ACTIVE_POINTS, TokenType.FLOWER, TokenType.SUM_RECHARGE };
	public int[] rechargeCounts = new int[10];
	/// <summary>
	/// Rules checked after a SHOP_BUY notification. The first entry whose token type matches and
	/// whose price range contains the amount spent has its text shown.
	/// </summary>
	private readonly List<ShoppingNotice> shoppingNotices = new List<ShoppingNotice>();
	
	/// <summary>
	/// Per-type upper bounds in TokenType order. For the USED_ counters, the purchase prompts below
	/// treat this value as today's purchase limit. For example, onNoMoreChallengeBossCount refuses
	/// once values[47] reaches 5.
	/// </summary>
	public static readonly long[] MAX_VALUE = new long[80] {
		999999999999L,//GOLD_COIN = 0,
		999999999999L,//SILVER_COIN = 1,
		999999999999L,//TICKET = 2,
		2000L,//PHYSICAL_POWER = 3,
		999999999999L,//HONOR = 4,
		999999999999L,//SKILL_POINT = 5,
		999999999999L,//EXP = 6,
		10L,//CHALLENGE_BOSS_COUNT = 7,
		5L,//AREA_ROB_COUNT = 8,
		999999999999L,//RUIN_COINS = 9,
		5L,//SINGLE_ARENA_COUNT = 10,
		0L,//ACTIVE_POINTS = 11,
		20L,//SEND_PHYSICAL_POWER = 12,
		20L,//DRAW_PHYSICAL_POWER = 13,
		999999999999L,//FLOWER = 14,
		999999999999L,//GOLD_DRAW_PET_COUNT = 15,
		100L,//DRAW_HONOR_FROM_FLOWER = 16,
		999999999999L,//CHALLENGE_MOP_UP_COUNT = 17,
		0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L,//18 - 27
		0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L,//28 - 38
		999999999999L,//SUM_RECHARGE = 39,
		0L,//USED_COUNT1 = 40,
		100L,//USED_GATHER_SILVER_COIN_COUNT = 41,
		0L,//USED_COUNT2 = 42,
		100L,//USED_GATHER_PHYSICAL_POWER_COUNT = 43,
		2L,//USED_GATHER_HONOR_COUNT = 44,
		0L,//USED_COUNT5 = 45,
		0L,//USED_COUNT6 = 46,
		5L,//USED_GATHER_CHALLENGE_BOSS_COUNT_COUNT = 47,
		100L,//USED_GATHER_AREA_ROB_COUNT_COUNT = 48,
		0L,//USED_COUNT9 = 49,
		100L,//USED_GATHER_SINGLE_ARENA_COUNT_COUNT = 50,
		0L,//USED_COUNT11 = 51,
		0L,//USED_COUNT12 = 52,
		0L,//USED_COUNT13 = 53,
		0L,//USED_COUNT14 = 54,
		0L,//USED_COUNT15 = 55,
		0L,//USED_COUNT16 = 56,
		10L,//USED_GATHER_CHALLENGE_MOP_UP_COUNT_COUNT = 57,
		0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L,//58 - 67
		0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L,//68 - 78
		0L  //USED_COUNT39 = 79,
	};

	/// <summary>
	/// Lower bounds in the same layout: currencies may go as far negative as their caps go
	/// positive, while counts floor at 0.
	/// </summary>
	public static readonly long[] MIN_VALUES = new long[80] {
		-999999999999L,//GOLD_COIN = 0,
		-999999999999L,//SILVER_COIN = 1,
		-999999999999L,//TICKET = 2,
		0L,//PHYSICAL_POWER = 3,
		-999999999999L,//HONOR = 4,
		-999999999999L,//SKILL_POINT = 5,
		-999999999999L,//EXP = 6,
		0L,//CHALLENGE_BOSS_COUNT = 7,
		0L,//AREA_ROB_COUNT = 8,
		-999999999999L,//RUIN_COINS = 9,
		0L,//SINGLE_ARENA_COUNT = 10,
		0L,//ACTIVE_POINTS = 11,
		0L,//SEND_PHYSICAL_POWER = 12,
		0L,//DRAW_PHYSICAL_POWER = 13,
		0L,//FLOWER = 14,
		0L,//GOLD_DRAW_PET_COUNT = 15,
		0L,//DRAW_HONOR_FROM_FLOWER = 16,
		0L,//CHALLENGE_MOP_UP_COUNT = 17,
		0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L,//18 - 27
		0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L,//28 - 38
		0L,//SUM_RECHARGE = 39,
		0L,//USED_COUNT1 = 40,
		0L,//USED_GATHER_SILVER_COIN_COUNT = 41,
		0L,//USED_COUNT2 = 42,
		0L,//USED_GATHER_PHYSICAL_POWER_COUNT = 43,
		0L,//USED_GATHER_HONOR_COUNT = 44,
		0L,//USED_COUNT5 = 45,
		0L,//USED_COUNT6 = 46,
		0L,//USED_GATHER_CHALLENGE_BOSS_COUNT_COUNT = 47,
		0L,//USED_GATHER_AREA_ROB_COUNT_COUNT = 48,
		0L,//USED_COUNT9 = 49,
		0L,//USED_GATHER_SINGLE_ARENA_COUNT_COUNT = 50,
		0L,//USED_COUNT11 = 51,
		0L,//USED_COUNT12 = 52,
		0L,//USED_COUNT13 = 53,
		0L,//USED_COUNT14 = 54,
		0L,//USED_COUNT15 = 55,
		0L,//USED_COUNT16 = 56,
		0L,//USED_GATHER_CHALLENGE_MOP_UP_COUNT_COUNT = 57,
		0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L,//58 - 67
		0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L,//68 - 78
		0L  //USED_COUNT39 = 79,
	};

	/// <summary>
	/// Returns a localized display name through Util._. Types without a case, such as
	/// CHALLENGE_MOP_UP_COUNT or USED_COUNT1, get the generic unknown label, and buildTokenNotice
	/// would embed that label in its text.
	/// </summary>
	public static string getTokenName(TokenType type) {
		switch (type) {
		case TokenType.GOLD_COIN:
			return Util._("Gold Coin");
		case TokenType.SILVER_COIN:
			return Util._("Silver Coin");
		case TokenType.TICKET:
			return Util._("Ticket");
		case TokenType.PHYSICAL_POWER:
			return Util._("Physical Power");
		case TokenType.HONOR:
			return Util._("Honor");
		case TokenType.SKILL_POINT:
			return Util._("Skill Point");
		case TokenType.EXP:
			return Util._("EXP");
		case TokenType.CHALLENGE_BOSS_COUNT:
			return Util._("Challenge Boss Count");
		case TokenType.AREA_ROB_COUNT:
			return Util._("Area Rob Count");
		case TokenType.RUIN_COINS:
			return Util._("Ruin Coin");
		case TokenType.SINGLE_ARENA_COUNT:
			return Util._("Single Arena Count");
		case TokenType.ACTIVE_POINTS:
			return Util._("Active Points");
		case TokenType.SEND_PHYSICAL_POWER:
			return Util._("Send Physical Power Count");
		case TokenType.DRAW_PHYSICAL_POWER:
			return Util._("Draw Physical Power Count");
		case TokenType.FLOWER:
			return Util._("Flower");
		case TokenType.GOLD_DRAW_PET_COUNT:
			return Util._("Gold Draw Pet Count");
		case TokenType.DRAW_HONOR_FROM_FLOWER:
			return Util._("Draw Honor From Flower");
		case TokenType.SUM_RECHARGE:
			return Util._("Sum Recharge");
		case TokenType.USED_GATHER_SILVER_COIN_COUNT:
			return Util._("Used Gather Silver Coin Count");
		case TokenType.USED_GATHER_HONOR_COUNT:
			return Util._("Used Gather Honor Count");
		case TokenType.USED_GATHER_PHYSICAL_POWER_COUNT:
			return Util._("Used Gather Physical Power Count");
		case TokenType.USED_GATHER_CHALLENGE_BOSS_COUNT_COUNT:
			return Util._("Used Gather Challenge Boss Count Count");
		case TokenType.USED_GATHER_AREA_ROB_COUNT_COUNT:
			return Util._("Used Gather Area Rob Count Count");
		case TokenType.USED_GATHER_SINGLE_ARENA_COUNT_COUNT:
			return Util._("Used Gather Single Arena Count Count");
		default:
			return Util._("UNKNOWN TOKEN");
		}
	}
	
	/// <summary>
	/// Returns true only inside one of two daily windows, and only if more than two hours have
	/// passed since LastGetPhysicalPowerTime. The time of day comes from ServerTimeWithOffset,
	/// while elapsed time uses player.serverTime. Example: at 12:00 (43,200,000 ms) the first
	/// window matches. A claim 90 minutes earlier gives 5,400,000 &lt;= 7,200,000, so the result is
	/// false; a claim from the previous evening gives true.
	/// </summary>
	public bool canReceiveFreePhysical() {
		bool res = false;
		System.DateTime serverTime = Util.unixTimeInMillisToDateTime(Util.gameMan.player.ServerTimeWithOffset);
		// Milliseconds since server midnight, matching the timeCheckPoint
		// constants. Example: 12:15:30 gives 12*3600000 + 15*60000 + 30*1000 = 44130000.
		long millisSinceMidnight = serverTime.Hour * 60 * 60 * 1000
							 + serverTime.Minute * 60 * 1000
							 + serverTime.Second * 1000;
		
		// The start is inclusive and the end exclusive: from 41,400,000 up to but not including
		// 48,600,000.
		if (millisSinceMidnight >= timeCheckPoint1 && millisSinceMidnight < timeCheckPoint2) {//11:30 to 13:30
			// Because of <=, a gap of exactly two hours still counts as too soon. Since each
			// window also lasts two hours, one claim blocks the rest of its own window.
			if (Util.gameMan.player.serverTime - (Util.gameMan.tokens.LastGetPhysicalPowerTime) <= timeCheckPoint5) {
				res = false;
			} else {
				res = true;
			}
		} else if (millisSinceMidnight >= timeCheckPoint3 && millisSinceMidnight < timeCheckPoint4) {//19:00 to 21:00
			if (Util.gameMan.player.serverTime - (Util.gameMan.tokens.LastGetPhysicalPowerTime) <= timeCheckPoint5) {
				res = false;
			} else {
				res = true;
			}
		} else {
			res = false;
		}
		return res;
	}
	
	public const int MAX_VIP_LEVEL = 15;
	public const long FIRST_RECHARGE_CHECK_POINT = 300L;
	public static int[] MONTH_CARD_DRAW_DAYS = new int[2] { 30, 30 };
	public static readonly string[] MONTH_CARD_PRICE = new string[2] { Util._("$5.99 Buy"), Util._("$9.38 Buy") };
	/// <summary>
	/// These are window bounds in milliseconds after midnight, compared against
	/// millisSinceMidnight: 41,400,000, 48,600,000, 68,400,000 and 75,600,000. timeCheckPoint5 is
	/// the required gap of 7,200,000 between claims.
	/// </summary>
	public const long timeCheckPoint1 = (11 * 60 + 30) * 60 * 1000L;
	public const long timeCheckPoint2 = (13 * 60 + 30) * 60 * 1000L;
	public const long timeCheckPoint3 = 19 * 60 * 60 * 1000L;
	public const long timeCheckPoint4 = 21 * 60 * 60 * 1000L;
	public const long timeCheckPoint5 = 2 * 60 * 60 * 1000L;
	
	
	/// <summary>
	/// Holds the text shown by both onNoMoreGoldCoins and gotoRecharge; it is public and is not
	/// assigned anywhere in this class.
	/// </summary>
	public string nomoregodsStr;
	
	/// <summary>
	/// Filled by buildTokenNotice when an AREA_ROB_ATTACK change arrives, in place of a notice, so
	/// the amount can be read afterwards. Each new rob overwrites the previous value.
	/// </summary>
	public long lastRobSilverCoins;
	public long lastRobHonor;
	
	/// <summary>
	/// Card list from the last successful month card info response. It is null until that response
	/// arrives, and draw responses update its entries in place.
	/// </summary>
	private List<TokenMonthCardInfo> monthCardInfo;
	
	/// <summary>
	/// Shows the nomoregodsStr text as a notice.
	/// </summary>
	public void onNoMoreGoldCoins(System.Action<NGUIExtraWidget> onGotoRecharge = null) {
		Util.nguiExtraMan.uiNotice.showNotice(nomoregodsStr, Color.clear, Color.clear);
	}
	
	
	/// <summary>
	/// Does the same as onNoMoreGoldCoins: shows a notice with nomoregodsStr.
	/// </summary>
	public void gotoRecharge(System.Action<NGUIExtraWidget> onResult = null, string groupName = null, bool isCheckFirstRecharge = true) {
		Util.nguiExtraMan.uiNotice.showNotice(nomoregodsStr, Color.clear, Color.clear);
	}
	
	/// <summary>
	/// When alchemy is unlocked, shows a prompt whose confirm button opens the alchemy panel and
	/// passes that panel to onGotoRecharge; otherwise shows a plain notice. Unlock is checked again
	/// inside the callback because the callback runs only when the button is pressed.
	/// </summary>
	public void onNoMoreSilverCoins(System.Action<NGUIExtraWidget> onGotoRecharge = null) {
		if (Util.gameMan.isAlchemyGoldCoinUnlocked()) {
			NGUIExtraNoticePrompt p = Util.nguiExtraMan.uiNotice.showPrompt(
				Util._("Alchemy can get great amount of silver coins"),
				false, true, Color.clear, Color.clear,
				delegate {
					if (Util.gameMan.isAlchemyGoldCoinUnlocked()) {
						NGUIExtraWidget widget = Util.nguiExtraMan.showWidget("UI/panel_alchemy", "panel_alchemy", "FunctionWidget", 0);
						if (onGotoRecharge != null) {
							onGotoRecharge(widget);
						}
					} else {
						Util.nguiExtraMan.uiNotice.showNotice(Util._("The function is unlocked"), Color.clear, Color.clear);
					}
				});
			// showPrompt returns the prompt so its button label and title can be replaced after
			// creation.
			p.okBtn.GetComponent<NGUIExtraButton>().textLab.text = Util._("Alchemy now");
			p.titleLab.text = Util._("I want silver coins");
		} else {
			Util.nguiExtraMan.uiNotice.showNotice(Util._("It is regret, silver coins is not enough, you can not do it."), Color.clear, Color.clear);
		}
	}
	
	/// <summary>
	/// If power is not already at the full mark, first enforces today's purchase limit for the
	/// current VIP level, then prices a refill and asks the server for it on confirmation.
	/// </summary>
	public void onNoMorePhysicalPower() {
		long dwPhysicalPowerValue = Util.gameMan.tokens.values[3];
		// 200 is the full mark used here and in the minute estimate below; at 200 or more, only a
		// notice appears.
		if(dwPhysicalPowerValue >= 200)
		{
			Util.nguiExtraMan.uiNotice.showNotice(Util._("Your physical power is full"),Color.clear,Color.clear);
		}
		else  
		{  
			long maxvalue = 0;
			int vipLv = 0;
			PlayerVipConf.Info info = null;
			// Only the last out value decides the branch below: it is non-null when some VIP level
			// allows more daily purchases than the current one. vipLv and that level's
			// buyPhysicalPhower go into the upsell text.
			Util.gameMan.tokens.getNextVipLevel(delegate(PlayerVipConf.Info v) {
				return v.buyPhysicalPhower;
			}, out maxvalue, out vipLv, out info);
			// Today's purchase limit at the player's current VIP level.
			PlayerVipConf.Info vipInfo = Util.confMan.playerVipConf.getInfoByVip(Util.gameMan.tokens.getVipLevel());
			long dayLimitdate = vipInfo.buyPhysicalPhower;
			
			// values[43] is USED_GATHER_PHYSICAL_POWER_COUNT, the purchases already made today; it
			// also selects the price row below.
			int dayNumber = (int)Util.gameMan.tokens.values[43];

			// Once the limit is spent, a higher available tier gets an upsell prompt that opens
			// the VIP panel; otherwise a plain notice appears. Both paths return before any price
			// is looked up.
			if (info != null){
				if (dayNumber >= dayLimitdate) {
					Util.nguiExtraMan.uiNotice.showPrompt(
						string.Format(
						Util._("I'm sorry, today you power count has run out, immediately recharge VIP{0} immediately increase the upper limit {1}!"), vipLv, info.buyPhysicalPhower),
						false, true, Color.clear, Color.clear,
						delegate {
							Util.nguiExtraMan.showWidget("UI/panel_vip", "panel_vip", null, 0);							
						});
					return;
				}
			} else {
				if (dayNumber >= dayLimitdate) {
					Util.nguiExtraMan.uiNotice.showNotice(Util._("You can't buy more physical power today"), Color.clear, Color.clear);
					return;
				}
			}
			
			// The price row is keyed by hero level, purchases so far and token type 3, so each
			// further purchase can cost a different amount.
			TokenAlchemyConf.Info tokenAlchemyInfo = Util.confMan.tokenAlchemyConf.getInfoByJoin(new TokenAlchemyConf.JoinKey(Util.gameMan.hero.level, (int)Util.gameMan.tokens.values[43],3));
			int needPrice = tokenAlchemyInfo.price;
			long leftPower = Util.gameMan.tokens.values[3];
			// Minutes to refill at one point per five minutes: with 150 left, (200 - 150) * 5 =
			// 250.
			int needMinites = Mathf.CeilToInt((200 - leftPower)*5.0f);
			Util.nguiExtraMan.uiNotice.showPrompt(
				string.Format(
					Util._("Need [fcdb42]{0}[-] minutes to restore the full power, restore [fcdb42]1[-] point per 5 minute. \n cost {1} gold coins to fill the physical power."), needMinites, needPrice),
				false, true, Color.clear, Color.clear,
				delegate {
					TokenAlchemyRequest msg = new TokenAlchemyRequest();
					msg.TokenType = 3;
					Util.gameMan.msgMan.send<TokenAlchemyRequest>((byte)msg.MajorId, (int)msg.MinorId,
					                                            msg, ThriftSerializerPool.getInstance().getSerializer<TokenAlchemyRequest>());
				});
		}

	}
	
	public void onNoMoreSkillPoints() {
		Util.nguiExtraMan.uiNotice.showNotice(Util._("You don't have enough skill points"), Color.clear, Color.clear);
	}
	
	/// <summary>
	/// Follows the physical power purchase flow without the VIP check. It compares
	/// USED_GATHER_CHALLENGE_BOSS_COUNT_COUNT (index 47) with its MAX_VALUE of 5, then prices and
	/// requests token type 7. After 5 purchases, a refusal notice replaces the prompt.
	/// </summary>
	internal void onNoMoreChallengeBossCount() {
		if (Util.gameMan.tokens.values[47] >= MOLTokens.MAX_VALUE[47]) {
			Util.nguiExtraMan.uiNotice.showNotice(
				Util._("You can't buy more challenge boss count today"), Color.clear, Color.clear);
		} else {
			TokenAlchemyConf.Info tokenAlchemyInfo = Util.confMan.tokenAlchemyConf.getInfoByJoin(new TokenAlchemyConf.JoinKey(Util.gameMan.hero.level, (int)Util.gameMan.tokens.values[47],7));
			int needPrice = tokenAlchemyInfo.price;
			Util.nguiExtraMan.uiNotice.showPrompt(
				string.Format(
					Util._("No more challenge boss count. Do you want pay {0} gold coins to buy more?"), needPrice),
				false, true, Color.clear, Color.clear,
				delegate {
					TokenAlchemyRequest msg = new TokenAlchemyRequest();
					msg.TokenType = 7;
					Util.gameMan.msgMan.send<TokenAlchemyRequest>((byte)msg.MajorId, (int)msg.MinorId,
					                                            msg, ThriftSerializerPool.getInstance().getSerializer<TokenAlchemyRequest>());
				});
		}
	}
	
	/// <summary>
	/// Mop-up variant of the same flow: the used count at index 57 is checked against a cap of 10,
	/// and token type 17 is requested.
	/// </summary>
	internal void onNoMoreChallengeMopUpCount() {
		if (Util.gameMan.tokens.values[57] >= MOLTokens.MAX_VALUE[57]) {
			Util.nguiExtraMan.uiNotice.showNotice(
				Util._("You can't buy more challenge mop up count today"), Color.clear, Color.clear);
		} else {
			Debug.Log((int)Util.gameMan.tokens.values[57]);
			TokenAlchemyConf.Info tokenAlchemyInfo = Util.confMan.tokenAlchemyConf.getInfoByJoin(new TokenAlchemyConf.JoinKey(Util.gameMan.hero.level, (int)Util.gameMan.tokens.values[57],17));
			int needPrice = tokenAlchemyInfo.price;
			Util.nguiExtraMan.uiNotice.showPrompt(
				string.Format(
					Util._("Pay {0} gold coins to get more mop up count."), needPrice),
				false, true, Color.clear, Color.clear,
				delegate {
					TokenAlchemyRequest msg = new TokenAlchemyRequest();
					msg.TokenType = 17;
					Util.gameMan.msgMan.send<TokenAlchemyRequest>((byte)msg.MajorId, (int)msg.MinorId,
					                                            msg, ThriftSerializerPool.getInstance().getSerializer<TokenAlchemyRequest>());
				});
		}
	}
	
	/// <summary>
	/// Area rob variant: the used count at index 48 is checked against a cap of 100, and token type
	/// 8 is requested.
	/// </summary>
	public void onNoMoreAreaRobCount() {
		if (Util.gameMan.tokens.values[48] >= MOLTokens.MAX_VALUE[48]) {
			Util.nguiExtraMan.uiNotice.showNotice(
				Util._("You can't buy more area rob count today"), Color.clear, Color.clear);
		} else {
			TokenAlchemyConf.Info tokenAlchemyInfo = Util.confMan.tokenAlchemyConf.getInfoByJoin(new TokenAlchemyConf.JoinKey(Util.gameMan.hero.level, (int)Util.gameMan.tokens.values[48],8));
			int needPrice = tokenAlchemyInfo.price;
			Util.nguiExtraMan.uiNotice.showPrompt(
				string.Format(
					Util._("No more area rob count. Do you want pay {0} gold coins to buy more?"), needPrice),
				false, true, Color.clear, Color.clear,
				delegate {
					TokenAlchemyRequest msg = new TokenAlchemyRequest();
					msg.TokenType = 8;
					Util.gameMan.msgMan.send<TokenAlchemyRequest>((byte)msg.MajorId, (int)msg.MinorId,
					                                            msg, ThriftSerializerPool.getInstance().getSerializer<TokenAlchemyRequest>());
				});
		}
	}
	
	/// <summary>
	/// Single arena variant: the used count at index 50 is checked against a cap of 100, and token
	/// type 10 is requested.
	/// </summary>
	public void onNoMoreSingleArenaCount() {
		if (Util.gameMan.tokens.values[50] >= MOLTokens.MAX_VALUE[50]) {
			Util.nguiExtraMan.uiNotice.showNotice(
				Util._("You can't buy more single arena count today"), Color.clear, Color.clear);
		} else {
			TokenAlchemyConf.Info tokenAlchemyInfo = Util.confMan.tokenAlchemyConf.getInfoByJoin(new TokenAlchemyConf.JoinKey(Util.gameMan.hero.level, (int)Util.gameMan.tokens.values[50],10));
			int needPrice = tokenAlchemyInfo.price;
			Util.nguiExtraMan.uiNotice.showPrompt(
				string.Format(
					Util._("No more single arena count. Do you want pay {0} gold coins to buy more?"), needPrice),
				false, true, Color.clear, Color.clear,
				delegate {
					TokenAlchemyRequest msg = new TokenAlchemyRequest();
					msg.TokenType = 10;
					Util.gameMan.msgMan.send<TokenAlchemyRequest>((byte)msg.MajorId, (int)msg.MinorId,
					                                            msg, ThriftSerializerPool.getInstance().getSerializer<TokenAlchemyRequest>());
				});
		}
	}
	
	/// <summary>
	/// Shows a prompt whose confirm button opens the daily check panel; the button and title are
	/// relabeled after creation.
	/// </summary>
	public void onNoMoreScore() {
		NGUIExtraNoticePrompt p = Util.nguiExtraMan.uiNotice.showPrompt(
			Util._("Dear Your score is not enough go to complete some daily task to get score"),
			false, true, Color.clear, Color.clear,
			delegate {
				Util.nguiExtraMan.showWidget("UI/panel_daily_check", "panel_daily_check", "FunctionWidget", 0);
			});
		p.okBtn.GetComponent<NGUIExtraButton>().textLab.text = Util._("Go to daily task");
		p.titleLab.text = Util._("I need score");
	}
	
	/// <summary>
	/// Shows a prompt with the required honor and the current HONOR total (values[4]). The confirm
	/// action opens the single arena. The button relabeled Send Flower leads to the leaderboard
	/// instead.
	/// </summary>
	public void onNoMoreHonor(long requireHonor, NGUIExtraWidget widget) {
		// Starts true and is cleared by one of the prompt's callbacks. The last callback opens the
		// leaderboard only if that clearing callback did not run first.
		bool isCancel = true;
		NGUIExtraNoticePrompt p = Util.nguiExtraMan.uiNotice.showPrompt(
			string.Format(Util._("The item need {0} honor (currently has {1} points),attack and arena can earn great amount of honor"),requireHonor, Util.gameMan.tokens.values[4]),
			true, true, Color.clear, Color.clear,
			 delegate {
				if (Util.gameMan.isSingleArenaUnlocked()) {
					// Only in the main city is the caller's widget closed and the hero sent to the
					// NPC before the arena panel opens; elsewhere the panel opens directly.
					if (Util.sceneMan.CurrentSceneTypes[0] == SceneMan.SceneType.MainCity) {
						Util.nguiExtraMan.destroyWidget(widget);
						MainScene scene = Util.sceneMan.CurrentScenes[0].scene as MainScene;
						scene.gotoNPC(4, delegate {
							Util.nguiExtraMan.showWidget("UI/panel_single_arena", "panel_single_arena", "FunctionWidget", 0);
						});
					} else {
						Util.nguiExtraMan.showWidget("UI/panel_single_arena", "panel_single_arena", "FunctionWidget", 0);
					}
				} else {
					Util.nguiExtraMan.uiNotice.showNotice(Util._("The function is unlocked"), Color.clear, Color.clear);
				}
			},
			null,
			delegate {
				isCancel = false;
			},
			null,
			delegate {
				if (isCancel) {
					// Both branches open the same leaderboard setup; the main city branch also
					// destroys the caller's widget first.
					if (GameMan.isFuncUnlock(26)) {
						if (Util.sceneMan.CurrentSceneTypes[0] == SceneMan.SceneType.MainCity) {
							Util.nguiExtraMan.destroyWidget(widget);
							Util.nguiExtraMan.showWidgetWithLoading("UI/panel_leaderboard2", "panel_leaderboard2",
							delegate(NGUIExtraWidget w) {
								(w as LeaderboardPanel2).setup(4, widget, true);
							}, "FunctionWidget");
						} else {
							Util.nguiExtraMan.showWidgetWithLoading("UI/panel_leaderboard2", "panel_leaderboard2",
								delegate(NGUIExtraWidget w) {
									(w as LeaderboardPanel2).setup(4, widget, true);
								}, "FunctionWidget");
						}
					} else {
						Util.nguiExtraMan.uiNotice.showNotice(Util._("The function is unlocked"), Color.clear, Color.clear);
					}

				}
			});
		p.okBtn.GetComponent<NGUIExtraButton>().textLab.text = Util._("Go to arena");
		p.cancelBtn.GetComponent<NGUIExtraButton>().textLab.text = Util._("Send Flower");
		p.titleLab.text = Util._("Lack of honor");
	} 
	
	/// <summary>
	/// Returns the highest vip level whose recharge threshold the SUM_RECHARGE total meets,
	/// scanning every entry. Example: thresholds of 10 for VIP1 and 100 for VIP2 with a total of 50
	/// give 1; a total below every threshold gives 0.
	/// </summary>
	public int getVipLevel() {
		int res = 0;
		foreach (KeyValuePair<int, PlayerVipConf.Info> pair in Util.confMan.playerVipConf.getUniqueVipMap()) {
			if (this.values[(int)TokenType.SUM_RECHARGE] >= pair.Value.recharge && pair.Value.vip > res) {
				res = pair.Value.vip;
			}
		}
		return res;
	}
	
	/// <summary>
	/// getCountFn picks one per-level quantity. maxVipCount ends as the largest value at any level,
	/// or 0 if none is positive. nextVipLevel and nextVipInfo become the lowest level whose value
	/// beats the current level's value, or int.MaxValue and null when no level does. Example:
	/// counts 2, 4, 4, 6 at VIP 0 to 3 with current VIP 1 give next level 3 and max 6.
	/// </summary>
	public void getNextVipLevel(System.Func<PlayerVipConf.Info, long> getCountFn, out long maxVipCount, out int nextVipLevel, out PlayerVipConf.Info nextVipInfo) {
		int curVipLevel = getVipLevel();
		
		Dictionary<int, PlayerVipConf.Info> uniqueMap = Util.confMan.playerVipConf.getUniqueVipMap();
		PlayerVipConf.Info curVipInfo = Util.confMan.playerVipConf.getInfoByVip(curVipLevel);
		long curVipCount = getCountFn(curVipInfo);
		
		maxVipCount = 0;
		nextVipLevel = int.MaxValue;
		nextVipInfo = null;
		foreach (PlayerVipConf.Info info in uniqueMap.Values) {
			long count = getCountFn(info);
			if (count > maxVipCount) {
				maxVipCount = count;
			}
			if (count > curVipCount && info.vip < nextVipLevel) {
				nextVipLevel = info.vip;
				nextVipInfo = info;
			}
		}
	}
	
	/// <summary>
	/// Receives the changes built by onTokenNotify. In order, it returns early at hero level 0,
	/// logs one analytics event per positive change, and feeds the inventory reward panel for item
	/// use and gift codes. It then joins the notice lines for positive changes into one notice.
	/// </summary>
	void showTokenChangedPanel(TokenCauseType causeType, List<Com.BradeRio.MoeOfLegends.GameServer.Protocol.TokenInfo> changedTokenList) {
		if (Util.gameMan.hero.level == 0) {
			//新手期间 不上报token变化数据
			return;
		}
		for(int i=0;i<changedTokenList.Count;i++){
			if(changedTokenList[i].Value>0){
				Dictionary<string,string> dic=new Dictionary<string, string>();
				dic.Add("cause_type",causeType.ToString());
				dic.Add("token_type",changedTokenList[i].Type.ToString());
				// The change amount is cast to int for the event value.
				Umeng.Analytics.Event("GET_TOKEN",dic,(int)changedTokenList[i].Value);
			}
		}
		switch (causeType){
		case TokenCauseType.INV_USE:
		case TokenCauseType.GET_EXCHANGE_GIFTBAG:
			if (Util.gameMan.invRewardPanel == null || !Util.gameMan.invRewardPanel) {
					Util.nguiExtraMan.showWidget("UI/panel_inventory_reward", "panel_inventory_reward");
			}
			// The panel receives every change in the list, including zero and negative ones, since
			// no filtering happens before this call.
			Util.gameMan.invRewardPanel.addTokens(changedTokenList);
			break;
		}
		
		StringBuilder sb = new StringBuilder();
		for (int i = 0, count = changedTokenList.Count; i < count; i++) {
			Com.BradeRio.MoeOfLegends.GameServer.Protocol.TokenInfo tokenInfo = changedTokenList[i];
			if (tokenInfo.Value > 0) {
				string notice = buildTokenNotice(causeType, tokenInfo);
				if (!string.IsNullOrEmpty(notice)) {
					sb.AppendLine(notice);
				}
			}
		}
		// AppendLine ends each line with a newline, so the trailing one is trimmed. If no line was
		// produced, no notice is shown.
		string msg = sb.ToString();
		if (!string.IsNullOrEmpty(msg)) {
			msg = msg.TrimEnd('\r', '\n');
			Util.nguiExtraMan.uiNotice.showNotice(msg, Color.clear, Color.clear);
		}
	}
	
	/// <summary>
	/// Returns null for types outside needShowNoticeTokenTypes, an empty string to show nothing, or
	/// a line that may carry [rrggbb]...[-] color markup. Some branches act as well as or instead
	/// of returning text: rob gains are stored, and gifts of 99 or 999 flowers trigger a main panel
	/// effect.
	/// </summary>
	string buildTokenNotice(TokenCauseType causeType, Com.BradeRio.MoeOfLegends.GameServer.Protocol.TokenInfo tokenInfo) {
		string sb = string.Empty;
		if (needShowNoticeTokenTypes.Contains((TokenType)tokenInfo.Type)) {
			switch ((TokenType)tokenInfo.Type) {
			case TokenType.GOLD_COIN:
				// Gold from a single arena fight produces no line; gold from any other cause gets
				// a yellow line.
				if (causeType != TokenCauseType.ARENA_SINGLE_FIGHT) {
					sb = string.Format(Util._("Get {0}x{1}"),
		                                    getTokenName((TokenType)tokenInfo.Type),
						                    tokenInfo.Value);
					return string.Format("[fcfa35]{0}[-]", sb);
				}else{
					return string.Empty;
				}
			case TokenType.SILVER_COIN:
				if (causeType == TokenCauseType.AREA_ROB_ATTACK) {
					lastRobSilverCoins = tokenInfo.Value;
					return string.Empty;
				} else {
					return string.Format(Util._("Get {0}x{1}"),
		                                     getTokenName((TokenType)tokenInfo.Type),
						                     tokenInfo.Value);
				}
			case TokenType.PHYSICAL_POWER:
				// Natural regeneration produces no line, while alchemy and drawing use fixed
				// phrases without the amount.
				switch (causeType) {
				case TokenCauseType.RESTORE_PHYSICAL_POWER:
					return string.Empty;
				case TokenCauseType.TOKEN_ALCHEMY:
					return string.Format(Util._("Recover Physical Power"));
				case TokenCauseType.DRAW_PHYSICAL_POWER:
					return string.Format(Util._("Send Physical Power {0}. Package postal!"), tokenInfo.Value);
				default:
					return string.Format(Util._("Get {0}x{1}"),
		                                     getTokenName((TokenType)tokenInfo.Type),
						                     tokenInfo.Value);
				}
			
			case TokenType.HONOR:
				if (causeType == TokenCauseType.AREA_ROB_ATTACK) {
					lastRobHonor = tokenInfo.Value;
					return string.Empty;
				} else {
					sb = string.Format(Util._("Get Honor x{0}"), tokenInfo.Value);
					return string.Format("[ff8245]{0}[-]", sb);
				}
			case TokenType.SKILL_POINT:
				return string.Empty;
			case TokenType.EXP:
				sb = string.Format(Util._("Get {0}x{1}"),
		                                     getTokenName((TokenType)tokenInfo.Type),
						                     tokenInfo.Value);
				return string.Format("[3ffc35]{0}[-]", sb);
			case TokenType.CHALLENGE_BOSS_COUNT:
				switch (causeType) {
				case TokenCauseType.TOKEN_ALCHEMY:
					return string.Format(
					Util._("Challenge Boss Count Add"));
				default:
					return string.Format(Util._("Get {0}x{1}"),
		                                     getTokenName((TokenType)tokenInfo.Type),
						                     tokenInfo.Value);
				}
			case TokenType.AREA_ROB_COUNT:
				switch (causeType) {
				case TokenCauseType.TOKEN_ALCHEMY:
					return string.Format(
					Util._("Area rob Count Add"));
				default:
					return string.Format(Util._("Get {0}x{1}"),
		                                     getTokenName((TokenType)tokenInfo.Type),
						                     tokenInfo.Value);
				}
			case TokenType.RUIN_COINS:
				sb = string.Format(Util._("Get {0}x{1}"),
		                                     getTokenName((TokenType)tokenInfo.Type),
						                     tokenInfo.Value);
				return string.Format("[d27aff]{0}[-]", sb);
			case TokenType.SINGLE_ARENA_COUNT:
				switch (causeType) {
				case TokenCauseType.TOKEN_ALCHEMY:
					return string.Format(
					Util._("Single Area Count Add"));
				default:
					return string.Format(Util._("Get {0}x{1}"),
		                                     getTokenName((TokenType)tokenInfo.Type),
						                     tokenInfo.Value);
				}
			case TokenType.ACTIVE_POINTS:
				switch (causeType) {
				case TokenCauseType.QUEST_REWARD:
					sb = string.Format(
					Util._("Get Active Points x{0}"), tokenInfo.Value);
					return string.Format("[19cdfa]{0}[-]", sb);
				default:
					sb = string.Format(Util._("Get {0}x{1}"),
		                                     getTokenName((TokenType)tokenInfo.Type),
						                     tokenInfo.Value);
					return string.Format("[19cdfa]{0}[-]", sb);
				}
			case TokenType.FLOWER:
				switch(causeType){
				case TokenCauseType.SEND_FLOWER:
					// Only exact gifts of 9, 99 and 999 get special text. 999 passes true to the
					// effect and 99 passes false.
					if(tokenInfo.Value==9){
						return string.Format(Util._("Get 9 flower"));
					}else if(tokenInfo.Value==99) {
						Util.gameMan.mainPanel.showSendFlowerEffect(false);
						return string.Format(Util._("Get 99 flower"));
					} else if(tokenInfo.Value==999) {
						Util.gameMan.mainPanel.showSendFlowerEffect(true);
						return string.Format(Util._("Get 999 flower"));
					}else{
						return string.Format(Util._("Get {0}x{1}"),
		                                     getTokenName((TokenType)tokenInfo.Type),
						                     tokenInfo.Value);
					}
					
				}
				// Reached for any cause other than SEND_FLOWER.
				return string.Format(Util._("Get {0}x{1}"),
		                                     getTokenName((TokenType)tokenInfo.Type),
						                     tokenInfo.Value);
			case TokenType.SUM_RECHARGE:
				sb = string.Format(Util._("Get {0}x{1}"),
		                                     getTokenName((TokenType)tokenInfo.Type),
						                     tokenInfo.Value);
				return string.Format("[ff8245]{0}[-]", sb);
			default:
				return string.Format(Util._("Get {0}x{1}"),
		                                     getTokenName((TokenType)tokenInfo.Type),
						                     tokenInfo.Value);
			}
		}
		// null marks types without notices; the caller treats null and empty alike through
		// IsNullOrEmpty.
		return null;
	}

	/// <summary>
	/// Binds seven message ids to handlers with matching deserializers. Any handler added here
	/// needs the same arguments in unregisterNetworkMessage so that it can be removed.
	/// </summary>
	internal void registerNetworkMessage() {
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_NTF, this.onTokenNotify, ThriftSerializerPool.getInstance().getSerializer<Com.BradeRio.MoeOfLegends.GameServer.Protocol.TokenNotify>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_ALCHEMY_RES, this.onTokenAlchemyResponse, ThriftSerializerPool.getInstance().getSerializer<TokenAlchemyResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_MONTH_CARD_INFO_RES, this.onTokenMonthCardInfoResponse, ThriftSerializerPool.getInstance().getSerializer<TokenMonthCardInfoResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_MONTH_CARD_BUY_RES, this.onTokenMonthCardBuyResponse, ThriftSerializerPool.getInstance().getSerializer<TokenMonthCardBuyResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_MONTH_CARD_DRAW_RES, this.onTokenMonthCardDrawResponse, ThriftSerializerPool.getInstance().getSerializer<TokenMonthCardDrawResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_GET_PHYSICAL_POWER_RES, this.onTokenGetPhysicalPowerResponse, ThriftSerializerPool.getInstance().getSerializer<TokenGetPhysicalPowerResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_RECHARGE_RESULT_NTF, this.onTokenRechargeResultNotify, ThriftSerializerPool.getInstance().getSerializer<TokenRechargeResultNotify>().deserialize);
	}

	/// <summary>
	/// Mirrors registerNetworkMessage entry for entry, with an extra true argument on each removal.
	/// </summary>
	internal void unregisterNetworkMessage() {
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_NTF, this.onTokenNotify, ThriftSerializerPool.getInstance().getSerializer<Com.BradeRio.MoeOfLegends.GameServer.Protocol.TokenNotify>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_ALCHEMY_RES, this.onTokenAlchemyResponse, ThriftSerializerPool.getInstance().getSerializer<TokenAlchemyResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_MONTH_CARD_INFO_RES, this.onTokenMonthCardInfoResponse, ThriftSerializerPool.getInstance().getSerializer<TokenMonthCardInfoResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_MONTH_CARD_BUY_RES, this.onTokenMonthCardBuyResponse, ThriftSerializerPool.getInstance().getSerializer<TokenMonthCardBuyResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_MONTH_CARD_DRAW_RES, this.onTokenMonthCardDrawResponse, ThriftSerializerPool.getInstance().getSerializer<TokenMonthCardDrawResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_GET_PHYSICAL_POWER_RES, this.onTokenGetPhysicalPowerResponse, ThriftSerializerPool.getInstance().getSerializer<TokenGetPhysicalPowerResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_RECHARGE_RESULT_NTF, this.onTokenRechargeResultNotify, ThriftSerializerPool.getInstance().getSerializer<TokenRechargeResultNotify>().deserialize, true);
	}

	/// <summary>
	/// Each TokenInfo carries a new total. The change is computed before the overwrite: with gold
	/// stored at 100 and a new total of 250, the change is 150 and values[0] becomes 250. If a type
	/// appears twice in one message, the second change is measured against the first total. A null
	/// or empty message leaves everything untouched and only logs. Always returns true.
	/// </summary>
	internal bool onTokenNotify(byte majorId, int minorId, object msg) {
		Com.BradeRio.MoeOfLegends.GameServer.Protocol.TokenNotify msgObj = msg as Com.BradeRio.MoeOfLegends.GameServer.Protocol.TokenNotify;
		if (msgObj != null && msgObj.Tokens != null && msgObj.Tokens.Count > 0) {
			// Cleared only when a usable message arrives, so the previous changes survive a
			// malformed one.
			lastChangedTokens.Clear();
			for (int i = 0, count = msgObj.Tokens.Count; i < count; i++) {
				Com.BradeRio.MoeOfLegends.GameServer.Protocol.TokenInfo tokenInfo = msgObj.Tokens[i];
				Com.BradeRio.MoeOfLegends.GameServer.Protocol.TokenInfo lastChangedTokenInfo = new Com.BradeRio.MoeOfLegends.GameServer.Protocol.TokenInfo();
				lastChangedTokenInfo.Type = tokenInfo.Type;
				// Type indexes values directly, so it must lie in 0..79.
				lastChangedTokenInfo.Value = tokenInfo.Value - values[tokenInfo.Type];
				lastChangedTokens.Add(lastChangedTokenInfo);
				values[tokenInfo.Type] = tokenInfo.Value;
				switch (tokenInfo.Type) {
				case (int)TokenType.GOLD_COIN:
					if (lastChangedTokenInfo.Value > 0) {
						// Gains go to the bonus event, with the message's cause cast to the
						// analytics source enum. Losses, and a change of zero, take the else
						// branch, which reports the amount spent as a positive number.
						Umeng.GA.Bonus(lastChangedTokenInfo.Value, (Umeng.GA.BonusSource)msgObj.CauseType);
					} else {
						Umeng.GA.Use("90009000", 1, -lastChangedTokenInfo.Value);
					}
					break;
				case (int)TokenType.SILVER_COIN:
					if (lastChangedTokenInfo.Value < 0) {
						Umeng.GA.Use("90009001", 1, -lastChangedTokenInfo.Value);
					}
					break;
				case (int)TokenType.SUM_RECHARGE:
					// Only positive changes caused by RECHARGE are reported as payments.
					if (lastChangedTokenInfo.Value > 0 && msgObj.CauseType == Com.BradeRio.MoeOfLegends.GameServer.Protocol.TokenCauseType.RECHARGE) {
						Umeng.GA.Pay(lastChangedTokenInfo.Value, Umeng.GA.PaySource.AppStore, lastChangedTokenInfo.Value);
					}
					break;
				}
				// For spending during a shop purchase, price is the amount removed. For example, a
				// gold change of -300 gives a price of 300, which is checked against each rule's
				// inclusive range; the first match stops the scan.
				if (msgObj.CauseType == Com.BradeRio.MoeOfLegends.GameServer.Protocol.TokenCauseType.SHOP_BUY && lastChangedTokenInfo.Value < 0) {
					long price = -lastChangedTokenInfo.Value;
					for (var arrIdx = 0; arrIdx < shoppingNotices.Count; ++arrIdx) {
						if (lastChangedTokenInfo.Type == shoppingNotices[arrIdx].tokenType
						                        && price >= shoppingNotices[arrIdx].loPrice
						                         && price <= shoppingNotices[arrIdx].hiPrice) {
							Util.nguiExtraMan.uiNotice.showNotice(shoppingNotices[arrIdx].notice, Color.clear, Color.clear);
							break;
						}
					}
				}
			}
			// Runs once per message with all changes, after values already holds the new totals.
			showTokenChangedPanel(msgObj.CauseType, lastChangedTokens);
		} else {
			Debug.LogError("Receive an interrupted TokenNotify message.");
		}
		return true;
	}
	
	/// <summary>
	/// One price rule. tokenType is compared with the token type number, and loPrice and hiPrice
	/// are both inclusive.
	/// </summary>
	sealed class ShoppingNotice {
		public int tokenType;		
		public long loPrice;
		public long hiPrice;		
		public string notice;
		
		public ShoppingNotice(int tokenType, long loPrice, long hiPrice, string notice) {
			this.tokenType = tokenType;
			this.loPrice = loPrice;
			this.hiPrice = hiPrice;
			this.notice = notice;
		}
	}

	/// <summary>
	/// Clears the ALCHEMY_OPERATION busy mark before looking at the code. OK and NO_MORE_COUNT show
	/// nothing here, because new totals arrive through onTokenNotify. The gold coin case passes a
	/// callback that casts its widget to RechargePanel.
	/// </summary>
	bool onTokenAlchemyResponse(byte majorId, int minorId, object msg) {
		TokenAlchemyResponse msgObj = msg as TokenAlchemyResponse;
		Util.gameMan.clearDoing(GameMan.DoingThing.ALCHEMY_OPERATION);
		switch (msgObj.ErrorCode) {
		case TokenAlchemyErrorCode.NEED_HIGHER_PLAYER_LEVEL:
			Util.nguiExtraMan.uiNotice.showNotice(Util._("Need higher role level"), Color.clear, Color.clear);
			break;
		case TokenAlchemyErrorCode.NO_MORE_COUNT:
			break;
		case TokenAlchemyErrorCode.NO_MORE_GOLD_COINS:
			Util.gameMan.tokens.onNoMoreGoldCoins(delegate(NGUIExtraWidget w) {
				(w as RechargePanel).setVipBtn(false);
			});
			break;
		case TokenAlchemyErrorCode.INVALID_TOKEN_TYPE:
			Debug.LogError("invalid token type");
			break;
		case TokenAlchemyErrorCode.INTERNAL_FAIL:
			Util.nguiExtraMan.uiNotice.showNotice(Util._("You buy count is full"), Color.clear, Color.clear);
			break;
		case TokenAlchemyErrorCode.OK:
			break;
		default:
			Debug.LogError("TokenAlchemy Error: " + msgObj.ErrorCode);
			break;
		}
		
		return true;
	}
	
	/// <summary>
	/// Replaces the cached card list only on OK; an error keeps the previous list.
	/// </summary>
	bool onTokenMonthCardInfoResponse(byte majorId, int minorId, object msg) {
		TokenMonthCardInfoResponse msgObj = msg as TokenMonthCardInfoResponse;
		if (msgObj != null) {
			switch (msgObj.ErrorCode) {
			case TokenMonthCardInfoErrorCode.OK:
				monthCardInfo = msgObj.Cards;
				break;
			default:
				Debug.LogError("TokenMonthCardInfo Error: " + msgObj.ErrorCode);
				break;
			}
		} else {
			Debug.LogError("Receive an interrupted TokenMonthCardBuyResponse message.");
		}
		
		return true;
	}
	
	/// <summary>
	/// Returns true if any cached card still has remaining time and was not drawn today; returns
	/// false before any info response arrives.
	/// </summary>
	public bool canDrawAnyMonthCard() {
		if (monthCardInfo == null) {
			return false;
		} else {
			for (int i = 0, count = monthCardInfo.Count; i < count; i++) {
				if (monthCardInfo[i].RemainTime > 0 && !monthCardInfo[i].IsGotToday) {
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// The MONTH_CARD_OPERATION busy mark is cleared only when the message parsed; otherwise it
	/// stays set.
	/// </summary>
	bool onTokenMonthCardBuyResponse(byte majorId, int minorId, object msg) {
		TokenMonthCardBuyResponse msgObj = msg as TokenMonthCardBuyResponse;
		if (msgObj != null) {
			Util.gameMan.clearDoing(GameMan.DoingThing.MONTH_CARD_OPERATION);
			switch (msgObj.ErrorCode) {
			case TokenMonthCardBuyErrorCode.OK:
				break;
			case TokenMonthCardBuyErrorCode.NO_MORE_GOLD_COINS:
				onNoMoreGoldCoins(delegate(NGUIExtraWidget w) {
					(w as RechargePanel).setVipBtn(false);
				});
				break;
			case TokenMonthCardBuyErrorCode.NOT_EXPIRED:
				Util.nguiExtraMan.uiNotice.showNotice(Util._("The month card is not expired"), Color.clear, Color.clear);
				break;
			default:
				Debug.LogError("Uncharted Error: " + msgObj.ErrorCode);
				break;
			}
		} else {
			Debug.LogError("Receive an interrupted TokenMonthCardBuyResponse message.");
		}
		
		return true;
	}
	
	/// <summary>
	/// On OK, marks the first cached card of the drawn type as taken today and copies the server's
	/// remaining time. canDrawAnyMonthCard then reflects the draw without another info request.
	/// </summary>
	bool onTokenMonthCardDrawResponse(byte majorId, int minorId, object msg) {
		TokenMonthCardDrawResponse msgObj = msg as TokenMonthCardDrawResponse;
		if (msgObj != null) {
			Util.gameMan.clearDoing(GameMan.DoingThing.MONTH_CARD_OPERATION);
			switch (msgObj.ErrorCode) {
			case TokenMonthCardDrawErrorCode.OK:
				foreach (TokenMonthCardInfo info in monthCardInfo) {
					if (info.CardType == msgObj.Type) {
						info.IsGotToday = true;
						info.RemainTime = msgObj.RemainTime;
						break;
					}
				}
				break;
			case TokenMonthCardDrawErrorCode.CARD_EXPIRED:
				Util.nguiExtraMan.uiNotice.showNotice(Util._("The month card is expired"), Color.clear, Color.clear);
				break;
			case TokenMonthCardDrawErrorCode.ALREADY_DRAW_TODAY:
				Util.nguiExtraMan.uiNotice.showNotice(Util._("You have already draw today"), Color.clear, Color.clear);
				break;
			default:
				Debug.LogError("Uncharted Error: " + msgObj.ErrorCode);
				break;
			}
		} else {
			Debug.LogError("Receive an interrupted TokenMonthCardDrawResponse message.");
		}
		
		return true;
	}
	
	/// <summary>
	/// On OK, stores the claim time that canReceiveFreePhysical measures its two-hour gap from.
	/// Other listed codes only show a notice, and codes without a case do nothing.
	/// </summary>
	bool onTokenGetPhysicalPowerResponse(byte majorId, int minorId, object msg) {
		TokenGetPhysicalPowerResponse msgObj = msg as TokenGetPhysicalPowerResponse;
		if (msgObj != null) {
			switch (msgObj.ErrorCode) {
			case TokenGetPhysicalPowerErrorCode.OK:
				Util.gameMan.tokens.LastGetPhysicalPowerTime = msgObj.LastGetPhysicalPowerTime;
				break;
			case TokenGetPhysicalPowerErrorCode.ALREADY_GET:
				Util.nguiExtraMan.uiNotice.showNotice(Util._("Already get free physical power"), Color.clear, Color.clear);
				break;
			case TokenGetPhysicalPowerErrorCode.NOT_IN_TIME:
				Util.nguiExtraMan.uiNotice.showNotice(Util._("Get free physical power not in time"), Color.clear, Color.clear);
				break;
			case TokenGetPhysicalPowerErrorCode.PHYSICAL_POWER_IS_FULL:
				Util.nguiExtraMan.uiNotice.showNotice(Util._("Your physical power is full"), Color.clear, Color.clear);
				break;
			}
		} else {
			Debug.LogError("Receive an interrupted TokenGetPhysicalPowerResponse message.");
		}
		
		return true;
	}
	
	/// <summary>
	/// Result 0 means success. It is reported as a payment with price, item and amount before the
	/// success notice; any other result shows only the failure notice.
	/// </summary>
	internal bool onTokenRechargeResultNotify(byte majorId, int minorId, object msg) {
		TokenRechargeResultNotify msgObj = msg as TokenRechargeResultNotify;
		if (msgObj.Result == 0) {
			Umeng.GA.Pay(msgObj.Price, (Umeng.GA.PaySource)21, msgObj.Item, 1, msgObj.Amount);
			Util.nguiExtraMan.uiNotice.showNotice(Util._("recharge success"), Color.clear, Color.clear);

		} else {
			Util.nguiExtraMan.uiNotice.showNotice(Util._("recharge fail"), Color.clear, Color.clear);
		}
		return true;
	}
	
	
}

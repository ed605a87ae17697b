/*
 * Numeric codes used in game server messages: a result code for each request, plus operation
 * kinds, categories and ids. Every enum is backed by int. The hero messages in this namespace
 * write such values with WriteI32 and read them back with a plain cast, so a number not listed
 * here arrives as an unnamed value instead of failing. Error-code enums share one layout: 0 is OK,
 * 1 is INTERNAL_FAIL, and higher numbers name a specific refusal. The numbers are the wire format,
 * so changing or reusing one breaks any peer built against the old value.
 */
namespace Com.BradeRio.MoeOfLegends.GameServer.Protocol {
  /// <summary>
  /// Only OK means the claim went through; 2 to 4 each name one reason it was refused. The same
  /// number means different things in different enums (4 here is BAG_IS_FULL, in
  /// ArenaSingleFightErrorCode it is IS_FIGHTING), so a code must be read with the enum of the
  /// request it answers.
  /// </summary>
  public enum ActivityGetRewardErrorCode : int {
    OK = 0,
    INTERNAL_FAIL = 1,
    INVALID_ACTIVITY = 2,
    NOT_FINISHED = 3,
    BAG_IS_FULL = 4,
  }
  public enum ActivityInfoErrorCode : int {
    OK = 0,
    INTERNAL_FAIL = 1,
  }
  public enum AreaMineAbandonErrorCode : int {
    OK = 0,
    INTERNAL_FAIL = 1,
    INVALID_MINE = 2,
  }
  public enum AreaMineAttackErrorCode : int {
    OK = 0,
    INTERNAL_FAIL = 1,
    INVALID_MINE = 2,
    CANNOT_HAVE_MORE = 3,
    TARGET_IS_FRIENDLY = 4,
    TARGET_IS_IN_FIGHTING = 5,
  }
  public enum AreaMineGoldDoubleErrorCode : int {
    OK = 0,
    INTERNAL_FAIL = 1,
    INVALID_MINE = 2,
    NOT_OWEN = 3,
    ALREADY_GOLD_DOUBLE = 4,
    NO_MORE_GOLD_COINS = 5,
  }
  public enum AreaMineHideErrorCode : int {
    OK = 0,
    INTERNAL_FAIL = 1,
    INVALID_MINE = 2,
    NOT_OWEN = 3,
    ALREADY_HIDDEN = 4,
    NO_MORE_GOLD_COINS = 5,
  }
  public enum AreaMineListErrorCode : int {
    OK = 0,
    INTERNAL_FAIL = 1,
  }
  /// <summary>
  /// Describes a change, not a result. ADD is 0, which is also the C# default of an enum field, so
  /// an entry whose operation was never assigned reads as ADD.
  /// </summary>
  public enum AreaMineOperation : int {
    ADD = 0,
    DEL = 1,
    MODIFY = 2,
  }
  public enum AreaMineSettleErrorCode : int {
    OK = 0,
    INTERNAL_FAIL = 1,
    INVALID_MINE = 2,
    NOT_OWEN = 3,
  }
  public enum AreaRobAttackErrorCode : int {
    OK = 0,
    INTERNAL_FAIL = 1,
    IS_PROTECTED = 2,
    IS_FIGHTING = 3,
    NO_MORE_AREA_ROB_COUNT = 4,
  }
  public enum AreaRobListErrorCode : int {
    OK = 0,
    INTERNAL_FAIL = 1,
    NO_MORE_GOLD_COINS = 2,
  }
  public enum ArenaSingleFightErrorCode : int {
    OK = 0,
    INTERNAL_FAIL = 1,
    INVALID_TARGET = 2,
    IN_COOLDOWN = 3,
    IS_FIGHTING = 4,
    NO_MORE_ARENA_SINGLE_COUNT = 5,
    ARENA_SUSPEND = 6,
  }
  public enum ArenaSingleGetRewardErrorCode : int {
    OK = 0,
    INTERNAL_FAIL = 1,
    NO_REWARD = 2,
    EXPIRED = 3,
  }
  public enum ArenaSingleInfoErrorCode : int {
    OK = 0,
    INTERNAL_FAIL = 1,
  }
  /// <summary>
  /// BATTLE reports are grouped by 0 to 3; AREA_MINE is 0 and so is also the default value of this
  /// type.
  /// </summary>
  public enum BattleReportCategory : int {
    AREA_MINE = 0,
    AREA_ROB = 1,
    SINGLE_ARENA = 2,
    SEND_FOLLOWER = 3,
  }
  public enum BattleReportGetErrorCode : int {
    OK = 0,
    INTERNAL_FAIL = 1,
  }
  public enum ChallengeMopUpErrorCode : int {
    OK = 0,
    INTERNAL_FAIL = 1,
    INVALID_CHAPTER = 2,
    INVALID_MOB_PARTY = 3,
    IS_LOCKED = 4,
    NOT_DEFEATED = 5,
    NO_MORE_PHYSICAL_POWER = 6,
    NO_MORE_CHALLENGE_BOSS_COUNT = 7,
    NO_MORE_CHALLENGE_MOP_UP_COUNT = 8,
    NO_MORE_CHALLENGE_THIS_BOSS_COUNT = 9,
  }
  public enum ChallengeStarRewardGetErrorCode : int {
    OK = 0,
    INTERNAL_FAIL = 1,
  }
  public enum ChallengeStarRewardInfoErrorCode : int {
    OK = 0,
    INTERNAL_FAIL = 1,
    INVALID_CHAPTER = 2,
  }
  public enum ChallengeTeamErrorCode : int {
    OK = 0,
    INTERNAL_FAIL = 1,
    INVALID_CHAPTER = 2,
    INVALID_MOB_PARTY = 3,
    IS_LOCKED = 4,
    IS_FIGHTING = 5,
    NO_MORE_PHYSICAL_POWER = 6,
    NO_MORE_CHALLENGE_BOSS_COUNT = 7,
    NO_MORE_TYPE_COUNT = 8,
  }
  public enum ChatChannelType : int {
    WORLD = 0,
    PRIVATE = 1,
    SYSTEM = 2,
  }
  public enum ChatSendErrorCode : int {
    OK = 0,
    INTERNAL_FAIL = 1,
    PLAYER_NOT_FOUND = 2,
    BLOCKED_BY_TARGET = 3,
    FORBIDED = 4,
  }
  /// <summary>
  /// Starts at 1, so the default value 0 of this type has no name; FightReason2 and FunctionCode
  /// start at 1 in the same way.
  /// </summary>
  public enum CooldownType : int {
    PET_TRAIN = 1,
  }
  public enum FightChangeFormationErrorCode : int {
    OK = 0,
    INTERNAL_FAIL = 1,
    INVALID_SLOT_INDEX = 2,
    INVALID_UNIT = 3,
    LEADER_CAN_NOT_LEAVE = 4,
    CAN_NOT_HAVE_MORE_PET = 5,
    PET_TYPE_REPEATED = 6,
  }
  /// <summary>
  /// Codes 0 to 6 match FightChangeFormationErrorCode number for number, and 7 is added. A value of
  /// the first enum therefore casts to this one unchanged, while casting 7 back gives an unnamed
  /// value.
  /// </summary>
  public enum FightChangeFormationErrorCode2 : int {
    OK = 0,
    INTERNAL_FAIL = 1,
    INVALID_SLOT_INDEX = 2,
    INVALID_UNIT = 3,
    LEADER_CAN_NOT_LEAVE = 4,
    CAN_NOT_HAVE_MORE_PET = 5,
    PET_TYPE_REPEATED = 6,
    INVALID_FORMATION_TYPE = 7,
  }
  public enum FightFormationSetLeaderErrorCode : int {
    OK = 0,
    INTERNAL_FAIL = 1,
  }
  public enum FightGetFriendHelpErrorCode : int {
    OK = 0,
    INTERNAL_FAIL = 1,
  }
  public enum FightReason2 : int {
    CHALLENGE = 1,
    ARENA = 2,
    WORLD_BOSS = 3,
  }
  public enum FriendDrawPhysicalPowerErrorCode : int {
    OK = 0,
    INTERNAL_FAIL = 1,
    ALREADY_DRAW = 2,
    DRAW_MAX_COUNT = 3,
    FRIEND_NOT_SENT = 4,
    NEED_BIDIRECTINAL_FRIEND = 5,
    PHYSICAL_POWER_IS_FULL = 6,
  }
  public enum FriendInfoErrorCode : int {
    OK = 0,
    INTERNAL_FAIL = 1,
  }
  public enum FriendInfoOperation : int {
    ADD = 0,
    REMOVE = 1,
    MODIFY = 2,
  }
  public enum FriendOperation : int {
    ADD = 0,
    REMOVE = 1,
    BLOCK = 2,
    UNBLOCK = 3,
  }
  public enum FriendOperationErrorCode : int {
    OK = 0,
    INTERNAL_FAIL = 1,
    PLAYER_NOT_FOUND = 2,
    NO_MORE_SOAP = 3,
    YOUR_SOAP_IS_USED = 4,
  }
  public enum FriendSendPhysicalPowerErrorCode : int {
    OK = 0,
    INTERNAL_FAIL = 1,
    ALREADY_SENT = 2,
    SEND_MAX_COUNT = 3,
    NEED_BIDIRECTINAL_FRIEND = 4,
    PLAYER_NEED_HIGHER_LEVEL = 5,
    FRIEND_NEED_HIGHER_LEVEL = 6,
  }
  public enum FunctionCode : int {
    PVP_ARENA = 1,
    RUIN = 2,
  }
  /// <summary>
  /// MOL is the only member. The hero notify constructors preset MajorId to it, and any other
  /// number read from a message stays an unnamed value.
  /// </summary>
  public enum GameServerMajorId : int {
    MOL = 2,
  }
  public enum LeaderboardCategory : int {
    LEADERBOARD_LEVEL = 0,
    LEADERBOARD_RICH = 1,
    LEADERBOARD_CHAMPION = 2,
    LEADERBOARD_RUINS = 3,
    LEADERBOARD_FLOWER = 4,
  }
  /// <summary>
  /// A single sub-category with value 0, so it is also the default.
  /// </summary>
  public enum LeaderboardSubCategory : int {
    LEADERBOARD_OFFLINEARENA_RANK = 0,
  }
  public enum PetDrawType : int {
    SCORE = 0,
    GOLD_COIN = 1,
  }
}

// Callback types of the leaderboard, challenge map, mine, flower and boss screens; each is
// named after the callback it carries.

/// <summary>LeaderboardItem: a ranking row was clicked.</summary>
public delegate void onClickedItem(string name, string level, int quality, int clazz, int rank, int type);

/// <summary>ChallengeNormalMapPoint: a stage point was clicked.</summary>
public delegate void onPointClickedCallback(int index, bool isLock, ChallengeTeamConf.Info teamInfo, MobPartyConf.Info mobInfo);

/// <summary>ChallengeNormalMapPointList: a stage was selected, by the player or automatically.</summary>
public delegate void onPointSelected(bool isInitAutoSelected, bool isLock, ChallengeTeamConf.Info challengeInfo, MobPartyConf.Info mobInfo);

/// <summary>ChallengeNormalMapPointList: the airship reached the selected stage.</summary>
public delegate void onAirShipMoveCallback(bool isFind);

/// <summary>ChallengeNormalMapPointList: the fight button was clicked.</summary>
public delegate void onChallengeBtnCallback(NGUIExtraControl sender);

/// <summary>OnBossAttack: the boss model reached its attack moment.</summary>
public delegate void onBossAttack();

/// <summary>SendFlowerPanel: puts the friend toggle back after sending.</summary>
public delegate void recoveToggle();

/// <summary>MineInfoPanel callbacks into the mine map.</summary>
public delegate void selectedMineNotShowInFight();
public delegate void restSelectedMineOutputLab();
public delegate void setFocusLost();
public delegate void setFocusOn();

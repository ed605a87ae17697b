/*
 * Renders one leaderboard row from a LeaderboardInfo and forwards clicks on the row to a callback.
 * setup takes a zero-based ranking and picks the medal sprite, the number text and an optional
 * honour title. It then fills the value column according to the board type. The info, ranking,
 * type and callback stay stored so that the click handler and getLeaderboardInfo can use them
 * later.
 */
using UnityEngine;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using MoeOfLegends;

public sealed class LeaderboardItem : NGUIExtraSubWidget {
	public UILabel rankingLab;
	public UILabel nameLab;
	public UISprite nameBackgroundSpr;
	public UILabel valueLab;
	public UILabel rankingNameLab;
	public UISprite rankingSpr;

	public NGUIExtraIconButton leaderboardItem;

	/// <summary>
	/// Stored by setup and read back by getLeaderboardInfo and the click handler.
	/// </summary>
	LeaderboardInfo leaderboardInfo = null;

	/// <summary>
	/// Zero-based, so 0 is first place.
	/// </summary>
	int ranking = 0;

	int type;

	/// <summary>
	/// Supplied by setup and called from onItemClicked when it is not null.
	/// </summary>
	onClickedItem itemClickedCallback;

	/// <summary>
	/// Each honour array holds three titles, indexed by ranking 0 to 2 for the top three rows.
	/// </summary>
	string[] honourFight = { Util._ ( "War God" ), Util._ ( "Fight Master" ), Util._ ( "Team Warrior" ) };
	string[] honourLevel = { Util._ ( "Myth" ), Util._ ( "League" ), Util._ ( "Master" ) };
	string[] honourStadium = { Util._ ( "Stadium Unique" ), Util._ ( "Beat The Pack" ), Util._ ( "More Skillful" ) };
	string[] honourRemains = { Util._ ( "Raiders Of The Lost Ark" ), Util._ ( "Big Explorer" ), Util._ ( "Explorer" ) };
	string[] honourFlower = { Util._ ( "A Myriad Of Stars Surround The Moon" ), Util._ ( "People Look Up" ), Util._ ( "Hard To Resist" ) };

	public LeaderboardItem ( ) { }

	public void setup ( LeaderboardInfo LeaderboardInfo, int ranking, int type, int startRank, int endRank, onClickedItem onClickedCallback ) {
		this.leaderboardInfo = LeaderboardInfo;
		this.ranking = ranking;
		this.type = type;
		this.itemClickedCallback = onClickedCallback;

		// Rankings 0, 1 and 2 show a medal sprite. Any other ranking clears the sprite and prints
		// ranking + 1, so ranking 7 shows 8.
		switch ( this.ranking ) {
			case 0:
				rankingSpr.spriteName = "ui_spr_1st";
				nameLab.text = leaderboardInfo.Name;

				// Honour titles appear only when startRank is 0, and the name moves up 14 units to
				// make room for the title line. If the type matches none of the listed boards, the
				// title label is still shown with whatever text it already had.
				if ( startRank == 0 ) {
					if ( type == ( int )MOLLeaderboard.BoardType.DAILY_CS ) {
						rankingNameLab.text = honourFight [ ranking ];
					}
					if ( type == ( int )MOLLeaderboard.BoardType.DAILY_LEVEL ) {
						rankingNameLab.text = honourLevel [ ranking ];
					}
					if ( type == ( int )MOLLeaderboard.BoardType.SINGLE_ARENA ) {
						rankingNameLab.text = honourStadium [ ranking ];
					}
					if ( type == ( int )MOLLeaderboard.BoardType.RUIN_FLOOR ) {
						rankingNameLab.text = honourRemains [ ranking ];
					}
					if ( type == ( int )MOLLeaderboard.BoardType.DAILY_FLOWER_MALE ) {
						rankingNameLab.text = honourFlower [ ranking ];
					}
					// Male and female flower boards share the same titles.
					if ( type == ( int )MOLLeaderboard.BoardType.DAILY_FLOWER_FEMALE ) {
						rankingNameLab.text = honourFlower [ ranking ];
					}
					nameLab.transform.localPosition = new Vector3 ( 0, 14, 0 );
					rankingNameLab.gameObject.SetActive ( true );
				} else {
					// Without a title line, the name goes back to the row's centre.
					nameLab.transform.localPosition = new Vector3 ( 0, 0, 0 );
					rankingNameLab.gameObject.SetActive ( false );
				}

				break;
			case 1:
				rankingSpr.spriteName = "ui_spr_2nd";
				nameLab.text = leaderboardInfo.Name;

				if ( startRank == 0 ) {
					if ( type == ( int )MOLLeaderboard.BoardType.DAILY_CS ) {
						rankingNameLab.text = honourFight [ ranking ];
					}
					if ( type == ( int )MOLLeaderboard.BoardType.DAILY_LEVEL ) {
						rankingNameLab.text = honourLevel [ ranking ];
					}
					if ( type == ( int )MOLLeaderboard.BoardType.SINGLE_ARENA ) {
						rankingNameLab.text = honourStadium [ ranking ];
					}
					if ( type == ( int )MOLLeaderboard.BoardType.RUIN_FLOOR ) {
						rankingNameLab.text = honourRemains [ ranking ];
					}
					if ( type == ( int )MOLLeaderboard.BoardType.DAILY_FLOWER_MALE ) {
						rankingNameLab.text = honourFlower [ ranking ];
					}
					if ( type == ( int )MOLLeaderboard.BoardType.DAILY_FLOWER_FEMALE ) {
						rankingNameLab.text = honourFlower [ ranking ];
					}

					nameLab.transform.localPosition = new Vector3 ( 0, 14, 0 );
					rankingNameLab.gameObject.SetActive ( true );
				} else {
					nameLab.transform.localPosition = new Vector3 ( 0, 0, 0 );
					rankingNameLab.gameObject.SetActive ( false );
				}

				break;
			case 2:
				rankingSpr.spriteName = "ui_spr_3rd";
				nameLab.text = leaderboardInfo.Name;

				if ( startRank == 0 ) {
					if ( type == ( int )MOLLeaderboard.BoardType.DAILY_CS ) {
						rankingNameLab.text = honourFight [ ranking ];
					}
					if ( type == ( int )MOLLeaderboard.BoardType.DAILY_LEVEL ) {
						rankingNameLab.text = honourLevel [ ranking ];
					}
					if ( type == ( int )MOLLeaderboard.BoardType.SINGLE_ARENA ) {
						rankingNameLab.text = honourStadium [ ranking ];
					}
					if ( type == ( int )MOLLeaderboard.BoardType.RUIN_FLOOR ) {
						rankingNameLab.text = honourRemains [ ranking ];
					}
					if ( type == ( int )MOLLeaderboard.BoardType.DAILY_FLOWER_MALE ) {
						rankingNameLab.text = honourFlower [ ranking ];
					}
					if ( type == ( int )MOLLeaderboard.BoardType.DAILY_FLOWER_FEMALE ) {
						rankingNameLab.text = honourFlower [ ranking ];
					}
					nameLab.transform.localPosition = new Vector3 ( 0, 14, 0 );
					rankingNameLab.gameObject.SetActive ( true );
				} else {
					nameLab.transform.localPosition = new Vector3 ( 0, 0, 0 );
					rankingNameLab.gameObject.SetActive ( false );
				}
				break;
			default:
				// Clearing both the atlas and the sprite name leaves no medal on rows below third
				// place.
				rankingSpr.atlas = null;
				rankingSpr.spriteName = null;
				rankingLab.text = ( this.ranking + 1 ).ToString ( );
				rankingNameLab.gameObject.SetActive ( false );
				nameLab.text = leaderboardInfo.Name;
				nameLab.transform.localPosition = new Vector3 ( 0, 0, 0 );
				break;
		}

		// For the combat, ruin, and both flower boards, the stored Value is negated for display,
		// so a stored -1500 shows 1500. The level board shows Level, the arena board shows Cs, and
		// any other board shows Value unchanged.
		switch ( this.type ) {
			case ( int )MOLLeaderboard.BoardType.DAILY_CS://战力排行榜
				valueLab.text = ( -leaderboardInfo.Value ).ToString ( );

				break;
			case ( int )MOLLeaderboard.BoardType.DAILY_LEVEL://等级排行榜
				valueLab.text = leaderboardInfo.Level.ToString ( );
				break;
			case ( int )MOLLeaderboard.BoardType.RUIN_FLOOR://梦境寻宝排行榜  
				valueLab.text = ( -leaderboardInfo.Value ).ToString ( );
				break;
			case ( int )MOLLeaderboard.BoardType.SINGLE_ARENA://竞技场排行榜   
				valueLab.text = leaderboardInfo.Cs.ToString ( );
				break;
			case ( int )MOLLeaderboard.BoardType.DAILY_FLOWER_MALE://鲜花排行榜   
				valueLab.text = ( -leaderboardInfo.Value ).ToString ( );
				break;
			case ( int )MOLLeaderboard.BoardType.DAILY_FLOWER_FEMALE://鲜花排行榜   
				valueLab.text = ( -leaderboardInfo.Value ).ToString ( );
				break;
			default:
				valueLab.text = leaderboardInfo.Value.ToString ( );
				break;
		}

	}

	/// <summary>
	/// Returns the info stored by setup, or null before setup has run.
	/// </summary>
	public LeaderboardInfo getLeaderboardInfo ( ) {
		if ( null != leaderboardInfo ) {
			return leaderboardInfo;
		}
		return null;
	}

	protected override void initialize ( ) {
		base.initialize ( );
		// The click hook is added only when leaderboardItem is assigned, so without it the row
		// ignores clicks.
		if ( leaderboardItem != null ) {
			this.leaderboardItem.clickCallbacks.Add ( new NGUIExtraControl.ClickCallback ( this.onItemClicked ) );
		}
	}

	protected override void starting ( ) {
		base.starting ( );
	}

	protected override void terminate ( ) {
		base.terminate ( );
	}

	private void onItemClicked ( NGUIExtraControl sender ) {
		if ( null != itemClickedCallback ) {
			// Passes the name, the level as text, a fixed 0, the class, the zero-based ranking and
			// the board type to the callback given to setup.
			itemClickedCallback ( leaderboardInfo.Name, leaderboardInfo.Level.ToString ( ), 0, leaderboardInfo.Clazz, this.ranking, this.type );
		}
	}
}

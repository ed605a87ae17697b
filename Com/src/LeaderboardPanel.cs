/*
 * Runs a multi-tab ranking screen. Each tab asks the leaderboard service for a list, sorts it,
 * fills a pooled set of row widgets and the player's own line, and lets the player pick a row to
 * see an avatar and reach the friend, chat and profile actions. Nothing loads until the arena
 * self-info request sent by starting is answered. onArenaSingleInfoResponse stores mySingleArena
 * and the reward status, then selects the first tab, which triggers onTabFunctionChanged. The
 * arena tab splits ranks into five 200-place tiers, shows a 30-place window of one tier, and
 * switches between a tier view and an avatar view. leaderboardItems, selectedIndex,
 * myScoreInLeaderboardIndex and changeShowModeState are shared by the row, own-line and mode
 * handlers, so a change to one handler usually needs matching changes in the others.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Org.ValvoLix.Roc;
using MoeOfLegends;
using static MoeOfLegends.Util;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

/// <summary>
/// 排行榜
/// </summary>
public sealed class LeaderboardPanel : NGUIExtraWidget
{
    /// <summary>
    /// Help text group. onReadMeBtnPress shows and hides it, and every non-arena tab hides it when
    /// that tab opens.
    /// </summary>
    public GameObject readMeGroupGO;
    public NGUIExtraButton readMeBtn;
    /// <summary>
    /// Prototype cloned by initAvater. The clone goes under avaterTr, which is looked up by the
    /// child name "avater" when it is not assigned.
    /// </summary>
    public AvaterSubPanel avaterPanelTemplate;
    public Transform avaterTr;
    /// <summary>
    /// Row prototype for non-arena lists. Its parent receives the normal rows, and its local
    /// position is the origin used to place rows of both kinds.
    /// </summary>
    public LeaderboardItem leaderboardItemTemplate;
    /// <summary>
    /// Row prototype for arena lists. Only its parent is used for placement. Positions still come
    /// from leaderboardItemTemplate.
    /// </summary>
    public LeaderboardItem leaderboardForStadiumItemTemplate;
    /// <summary>
    /// Caption under the tier buttons, written as "teamName:teamInfo" for the tier that is framed.
    /// </summary>
    public UILabel stadiumTeamExplan;

    public NGUIExtraButton closeBtn;
    /// <summary>
    /// Avatar display. showAvater and hideAvater check it with Unity's object truth test, so an
    /// unset or destroyed panel is skipped without error.
    /// </summary>
    public AvaterSubPanel avaterPanel;
    /// <summary>
    /// Tab row. Its tabs array is indexed by LeaderboardCategory values, and getTabIndex maps a tab
    /// back to that value in onTabFunctionChanged.
    /// </summary>
    public NGUIExtraTab funcTab;
    /// <summary>
    /// Scroll view for non-arena rows. refreshLeaderboards resets it after every fill.
    /// </summary>
    public UIScrollView leaderboardScrollView;
    /// <summary>
    /// Scroll view for arena rows. refreshLeaderboardsForStadium resets it after every rebuild.
    /// </summary>
    public UIScrollView leaderboardScrollStadiumView;
    public UILabel valueNameLab;
    public UILabel valueNameForStadiumLab;
    /// <summary>
    /// normalShow and stadiumShow are switched as a pair, so only one list layout is visible. Type
    /// 0 picks stadiumShow.
    /// </summary>
    public GameObject normalShow;
    public GameObject stadiumShow;
    /// <summary>
    /// Holds the five tier buttons. It is visible in the arena tier view and hidden in the avatar
    /// view and on the other tabs.
    /// </summary>
    public GameObject leaderTeam;
    /// <summary>
    /// Action buttons that target the selected row. They are hidden when nothing is selected or
    /// when the selection is the player.
    /// </summary>
    public GameObject functionButtons;
    /// <summary>
    /// Arena-only button that swaps between the tier view and the avatar view. changeShowModeLab
    /// shows where the next click leads.
    /// </summary>
    public NGUIExtraButton changeShowMode;
    /// <summary>
    /// Reward box button. It is shown on the arena tab only while the player holds a place, and its
    /// child "spr_mark_box" mirrors canGetRewardFlag.
    /// </summary>
    public NGUIExtraButton   openBox;
    /// <summary>
    /// Medal effects. The handlers keep at most one of them active: golden for place 0, sliver for
    /// place 1 and copper for place 2.
    /// </summary>
    public TweenScale copperEffect;
    public TweenScale sliverEffect;
    public TweenScale goldenEffect;
    /// <summary>
    /// Labels and sprite of the player's own line. freshMyScore writes all of them.
    /// </summary>
    public UILabel myName;
    public UILabel myRank;
    public UILabel myValue;
    public UILabel myHonour;
    public UISprite myRankSpr;
    /// <summary>
    /// Own-line button. While it is framed, selectedIndex is -2.
    /// </summary>
    public NGUIExtraIconButton myScoreBtn;
    /// <summary>
    /// Per-tier arrays, each sized 5 and indexed by rank / 200, so tier 0 covers ranks 0 to 199.
    /// </summary>
    public NGUIExtraIconButton[] stadiumTeamBtn = new NGUIExtraIconButton[5];
    public UILabel[] stadiumTeamName = new UILabel[5];
    public UILabel[] stadiumTeamInfo = new UILabel[5];
    public UILabel[] stadiumMsgLab = new UILabel[5];
    public UISprite[] stadiumMsgSpr = new UISprite[5];
    public NGUIExtraButton addFriendBtn;
    public NGUIExtraButton talkingBtn;
    public NGUIExtraButton viewBtn;
    /// <summary>
    /// Reward status text. The arena response writes it, and onGetStadiumRewardCallBack writes it
    /// again.
    /// </summary>
    public UILabel canTakeLab;
    /// <summary>
    /// Refresh-time note under the list. Each tab callback sets its own text.
    /// </summary>
    public UILabel everyDayFreshPoint;
    /// <summary>
    /// Claimable-reward marker. It is turned on only when the arena response finds an unclaimed
    /// reward ranking from the last day.
    /// </summary>
    public UISprite     markSprite;
    public UILabel      changeShowModeLab;
    
    /// <summary>
    /// Pool of live row widgets. After any refresh, entry i displays records[i], so selectedIndex
    /// and the rank passed to onItemClicked index straight into it.
    /// </summary>
    private readonly List<LeaderboardItem> leaderboardItems = new List<LeaderboardItem>();
    /// <summary>
    /// The latest list fetched for each tier, written both by refreshLeaderboards and by the
    /// tier-button callbacks.
    /// </summary>
    private List<LeaderboardInfo> leaderboardTeam1 = new List<LeaderboardInfo>();
    private List<LeaderboardInfo> leaderboardTeam2 = new List<LeaderboardInfo>();
    private List<LeaderboardInfo> leaderboardTeam3 = new List<LeaderboardInfo>();
    private List<LeaderboardInfo> leaderboardTeam4 = new List<LeaderboardInfo>();
    private List<LeaderboardInfo> leaderboardTeam5 = new List<LeaderboardInfo>();
    /// <summary>
    /// Tab opened first. setup may override it, and it is applied only once the arena response has
    /// arrived.
    /// </summary>
    private int initCategory = (int)LeaderboardCategory.LEADERBOARD_CHAMPION;
    /// <summary>
    /// When true, initTable hides every tab except the starting one.
    /// </summary>
    private bool isHideOtherTabs = true;
    /// <summary>
    /// Screen hidden while this panel is open and shown again on closing. It may be null.
    /// </summary>
    private NGUIExtraWidget parentWidget;
    private NGUIExtraWidget parent;
    /// <summary>
    /// Index of the highlighted row in leaderboardItems. Negative values are sentinels checked by
    /// the action handlers and by onBtnChangeShowMode.
    /// </summary>
    private int selectedIndex = -1;
    /// <summary>
    /// Tier chosen by the last tier-button click. onBtnOpenBox passes it and its team name to the
    /// reward panel.
    /// </summary>
    private int selectedArenaIndex;
    /// <summary>
    /// The player's zero-based place, or -1 when absent. For arena lists it is mySingleArena.Rank,
    /// which can be far above the 30 fetched rows.
    /// </summary>
    private int myScoreInLeaderboardIndex = -1;
    /// <summary>
    /// True while the arena tab is in avatar mode. onBtnChangeShowMode flips it, and the row and
    /// own-line handlers set it to true.
    /// </summary>
    private bool changeShowModeState;
    /// <summary>
    /// Records whether the pooled rows were cloned from the arena template, so a later non-arena
    /// fill can throw them away instead of reusing the wrong layout.
    /// </summary>
    private bool itemsFromStadiumTemplate;
    
    /// <summary>
    /// Tier names in tier order 0 to 4. The entry at index rank / 200 names the player's tier.
    /// </summary>
    private string[] teamName = {_("Team King"),_("Team Diamond"),_("Team Golden"),_("Team Sliver"),_("Team Copper")};
    /// <summary>
    /// Human-readable tier ranges, one-based, in the same order as teamName. Tier 2 reads as places
    /// 401 to 600.
    /// </summary>
    private string[] teamInfo = {_("1-200 Index"),_("201-400 Index"),_("401-600 Index"),_("601-800 Index"),_("801-1000 Index")};

    /// <summary>
    /// The player's own arena record. It is null until a successful response arrives, and the arena
    /// tab reads its Rank only after that point.
    /// </summary>
    private ArenaSingleInfo mySingleArena;

    /*
     * 65
     */
    private string[] honourFight    = { _("War God"),_("Fight Master"),_("Team Warrior")};//战神   斗士   战队先锋
    /*
     * 64
     */ 
    private string[] honourLevel    = { _("Myth"),_("League"),_("Master")};//传奇   联盟   宗师
    /*
     * 0
     */
    private string[] honourStadium  = { _("Stadium Unique"),_("Beat The Pack"),_("More Skillful")};
    /*  
     * 1
     */ 
    private string[] honourRemains  = { _("Raiders Of The Lost Ark"),_("Big Explorer"),_("Explorer") };//夺宝奇兵    大探险家   探险家  
    /*
     *  66
     */
    private string[] honourFlower   = { _("A Myriad Of Stars Surround The Moon"), _("People Look Up"), _("Hard To Resist") };//能言好辩，群星拱月   容颜绝世，人人仰慕   此花只应天上有，人间难及到底是有
    

	public LeaderboardPanel()
	{
        
	}

    /// <summary>
    /// 初始化排行榜显示器
    /// </summary>
    /// <param name="category">初始化排行榜分类</param>
    /// <param name="parentWidget">打开这个排行榜之前的大厅界面</param>
    public void setup(int category, NGUIExtraWidget parentWidget, bool isHideOtherTabs = true)
    {
        // These fields are read only when the arena response arrives, so setup has to run before
        // that reply comes back.
        this.initCategory = category;
        this.isHideOtherTabs = isHideOtherTabs;
        this.parentWidget = parentWidget;
    }

    /// <summary>
    /// Start-up hook. It hides the hall, clears the tier badges and sends the arena self-info
    /// request. Tab selection is left to the response handler.
    /// </summary>
    protected override void starting()
    {
        // The base widget start runs first, before the hall is hidden.
        base.starting();
        if (parentWidget != null)
        {
            // The hall screen under this panel is hidden while the ranking is open, and closing
            // shows it again.
            parentWidget.CachedGo.SetActive(false);
        }
        
        // Every tier position badge starts hidden. freshMyScore turns on at most one of them, for
        // the tier holding the player's arena rank.
        for (int i = 0; i < stadiumMsgSpr.Length; i++)
        {
            stadiumMsgSpr[i].gameObject.SetActive(false); 
        }

        // Only the reply to this request opens a tab. onArenaSingleInfoResponse stores
        // mySingleArena, builds the tabs and sets funcTab.SelectedIndex, so no leaderboard is
        // fetched before the player's own arena record is known.
        ArenaSingleInfoRequest request = new ArenaSingleInfoRequest();
        // The reply comes back through the ARENA_SINGLE_INFO_RES callback registered in
        // initialize. If that callback is missing, the panel stays without a tab.
        Util.gameMan.msgMan.send(request.MajorId, request.MinorId, request,
                                    ThriftSerializerPool.getInstance().getSerializer<ArenaSingleInfoRequest>());
    }

    /// <summary>
    /// Teardown hook that restores the hall before the base teardown runs.
    /// </summary>
    override internal void closing()
    {
        if (parentWidget != null)
        {
            // The hall is shown again before base.closing runs, so it is already active while this
            // widget tears down.
            parentWidget.CachedGo.SetActive(true);
        }
        base.closing();
    }

    /// <summary>
    /// Forwards to the base without extra behaviour. It is kept as the place for panel-specific
    /// push handling.
    /// </summary>
    override internal void pushing(bool isIn, float delay)
    {
        base.pushing(isIn, delay);
    }

    /// <summary>
    /// Forwards to the base without extra behaviour.
    /// </summary>
    override internal void popping(bool isIn, float delay)
    {
        base.popping(isIn, delay);
    }

    /// <summary>
    /// Selects the starting tab. With isHideOtherTabs set, the other tabs are hidden, and
    /// basedOnHideResetDisplay redraws the tab row. The tab positions 0 to 4 are Level, Rich,
    /// Champion, Ruins and Flower.
    /// </summary>
    private void initTable()
    {
        // The tab row is made visible before a tab is selected, so the selected tab can show at
        // once.
        funcTab.CachedGo.SetActive(true);
        // Categories other than champion, ruins and flower are not handled here: no tab is hidden.
        // onArenaSingleInfoResponse still assigns SelectedIndex from initCategory afterwards.
        switch (initCategory)
        {
            case (int)LeaderboardCategory.LEADERBOARD_CHAMPION:
                // The avatar starts hidden. Each tab callback decides later whether to show the
                // first row's avatar.
                hideAvater();
                // When isHideOtherTabs is false, this selection is the only effect, and all five
                // tabs stay visible.
                funcTab.SelectedIndex = (int)LeaderboardCategory.LEADERBOARD_CHAMPION;
                if (isHideOtherTabs)
                {
                    // LEADERBOARD_LEVEL
                    funcTab.tabs[0].CachedGo.SetActive(false);
                    // LEADERBOARD_RICH
                    funcTab.tabs[1].CachedGo.SetActive(false);
                    // LEADERBOARD_RUINS
                    funcTab.tabs[3].CachedGo.SetActive(false);
                    // LEADERBOARD_FLOWER
                    funcTab.tabs[4].CachedGo.SetActive(false);
                }
                break;
            // Same pattern for ruins: position 3 stays visible and the other four are hidden.
            case (int)LeaderboardCategory.LEADERBOARD_RUINS:
                hideAvater();
                funcTab.SelectedIndex = (int)LeaderboardCategory.LEADERBOARD_RUINS;
                if (isHideOtherTabs)
                {
                    // LEADERBOARD_LEVEL
                    funcTab.tabs[0].CachedGo.SetActive(false);
                    // LEADERBOARD_RICH
                    funcTab.tabs[1].CachedGo.SetActive(false);
                    // LEADERBOARD_CHAMPION
                    funcTab.tabs[2].CachedGo.SetActive(false);
                    // LEADERBOARD_FLOWER
                    funcTab.tabs[4].CachedGo.SetActive(false);
                }
                break;
            // Same pattern for flower: position 4 stays visible and the other four are hidden.
            case (int)LeaderboardCategory.LEADERBOARD_FLOWER:
                hideAvater();
                funcTab.SelectedIndex = (int)LeaderboardCategory.LEADERBOARD_FLOWER;
                if (isHideOtherTabs) 
                {
                    // LEADERBOARD_LEVEL
                    funcTab.tabs[0].CachedGo.SetActive(false);
                    // LEADERBOARD_RICH
                    funcTab.tabs[1].CachedGo.SetActive(false);
                    // LEADERBOARD_CHAMPION
                    funcTab.tabs[2].CachedGo.SetActive(false);
                    // LEADERBOARD_RUINS
                    funcTab.tabs[3].CachedGo.SetActive(false);
                }
                break;
        }
        // Runs after the switch whichever case matched, so the tab row is laid out again even when
        // nothing was hidden.
        funcTab.basedOnHideResetDisplay();
    }

    /*
     *初始化左侧形象展示
     *<SubPanel name="panel_equipment">
     */
    private void initAvater()
    {
        // When the template or the anchor is missing, an error is logged and avaterPanel keeps
        // whatever it held before.
        if (avaterPanelTemplate != null)
        {
            if (avaterTr == null)
            {
                avaterTr = Util.getChildBone(CachedTr, "avater");
            }
            if (avaterTr != null)
            {
                // The clone takes the template's name so that it does not carry Unity's "(Clone)"
                // suffix. It is parented first and then zeroed, so it sits exactly at the anchor.
                avaterPanel = Instantiate(avaterPanelTemplate) as AvaterSubPanel;
                avaterPanel.name = avaterPanelTemplate.name;
                avaterPanel.CachedTr.parent = avaterTr;
                avaterPanel.CachedTr.localPosition = Vector3.zero;
            }
            else
            {
                Debug.LogError("Can't find equipment transform.");
            }
        }
        else
        {
            Debug.LogError("You must set equipment panel template.");
        }
    }

    /// <summary>
    /// 显示装备面板
    /// <param name="nQuality">品质，0~6</param>
    /// <param name="nClazz">职业，CLASS_XIAOMO~CLASS_GUIKE</param>
    /// </summary>
    private void showAvater(string name, string level, int nQuality, int nClazz)
    {
        // A missing panel makes showAvater do nothing, so row clicks still work without an avatar
        // display.
        if (avaterPanel)
        {
            avaterPanel.gameObject.SetActive(true);
            // The panel is activated before setup, so setup runs on an active object.
            avaterPanel.setup(name,level,nQuality,nClazz);
        }
    }


    /// <summary>
    /// 隐藏装备面板
    /// </summary>
    private void hideAvater()
    {
        if (avaterPanel)
        {
            avaterPanel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fills the player's own line. For type 0 (arena), the place comes from mySingleArena.Rank
    /// instead of searching records. For other types, records are matched by role name, and i is
    /// left at records.Count when no name matches. The block at the end relies on that value to
    /// show "not entered".
    /// </summary>
    private void freshMyScore(List<LeaderboardInfo> records, int type)
    {
        // i is declared outside the loop on purpose. Its final value tells the "not entered" block
        // at the end whether a match was found.
        int i = 0;
        if (records != null)
        {
            // Every non-zero type is matched by name in the list. Type 0 uses the server's arena
            // record instead.
            if (type != 0)
            {

                // The loop walks the sorted list. With an empty list it never runs and i stays 0,
                // which equals records.Count.
                for (i = 0; i < records.Count; i++)
                {
                    // Matching is by role name, so the first record with the hero's name is taken
                    // as the player.
                    if (Util.gameMan.hero.roleName == records[i].Name)
                    {
                        // Places 0 to 2 use the medal sprites and leave the number label empty.
                        // Lower places show index + 1, so index 5 is shown as 6.
                        switch (i)
                        {
                            case 0:
                                myRankSpr.gameObject.SetActive(true);
                                myRankSpr.spriteName = "ui_spr_1st";
                                myRank.text = string.Empty;
                                break;
                            case 1:
                                myRankSpr.gameObject.SetActive(true);
                                myRankSpr.spriteName = "ui_spr_2nd";
                                myRank.text = string.Empty;
                                break;
                            case 2:
                                myRankSpr.gameObject.SetActive(true);
                                myRankSpr.spriteName = "ui_spr_3rd";
                                myRank.text = string.Empty;
                                break;
                            default:
                                myRankSpr.gameObject.SetActive(false);
                                myRankSpr.spriteName = null;
                                myRank.text = (i + 1).ToString();
                                break;
                        }

                        // Honour titles exist only for places 0 to 2, which index the three-entry
                        // honour arrays. Types 66 and 67 both use honourFlower.
                        switch (type)
                        {
                            // Inside each case the type test always repeats the case label, so
                            // only i <= 2 decides whether the honour line is shown.
                            case 65:
                                if (type == 65 && i<=2)
                                {
                                    myHonour.gameObject.SetActive(true);
                                    myHonour.text = honourFight[i];
                                    myName.text = records[i].Name;
                                    // The name moves up to y = 14 to make room for the honour
                                    // line. Without a title it sits at y = -2.
                                    myName.transform.localPosition = new Vector3(0, 14f, 0);
                                }
                                else
                                {
                                    myHonour.gameObject.SetActive(false);
                                    myName.text = records[i].Name;
                                    myName.transform.localPosition = new Vector3(0, -2f, 0);
                                }
                                break;
                            case 64:
                                if (type == 64 && i <= 2)
                                {
                                    myHonour.gameObject.SetActive(true);
                                    myHonour.text = honourLevel[i];
                                    myName.text = records[i].Name;
                                    myName.transform.localPosition = new Vector3(0, 14f, 0);
                                }
                                else
                                {
                                    myHonour.gameObject.SetActive(false);
                                    myName.text = records[i].Name;
                                    myName.transform.localPosition = new Vector3(0, -2f, 0);
                                }
                                break;
                            // Type 0 never enters this loop, because of the type check above, so
                            // this case is never taken from here.
                            case 0:
                                if (type == 0 && i <= 2)
                                {
                                    myHonour.gameObject.SetActive(true);
                                    myHonour.text = honourStadium[i];
                                    myName.text = records[i].Name;
                                    myName.transform.localPosition = new Vector3(0, 14f, 0);
                                }
                                else
                                {
                                    myHonour.gameObject.SetActive(false);
                                    myName.text = records[i].Name;
                                    myName.transform.localPosition = new Vector3(0, -2f, 0);
                                }
                                break;
                            case 1:
                                if (type == 1 && i <= 2)
                                {
                                    myHonour.gameObject.SetActive(true);
                                    myHonour.text = honourRemains[i];
                                    myName.text = records[i].Name;
                                    myName.transform.localPosition = new Vector3(0, 14f, 0);
                                }
                                else
                                {
                                    myHonour.gameObject.SetActive(false);
                                    myName.text = records[i].Name;
                                    myName.transform.localPosition = new Vector3(0, -2f, 0);
                                }
                                break;
                            case 67:
                                if (type == 67 && i <= 2)
                                {
                                    myHonour.gameObject.SetActive(true);
                                    myHonour.text = honourFlower[i];
                                    myName.text = records[i].Name;
                                    myName.transform.localPosition = new Vector3(0, 14f, 0);
                                }
                                else
                                {
                                    myHonour.gameObject.SetActive(false);
                                    myName.text = records[i].Name;
                                    myName.transform.localPosition = new Vector3(0, -2f, 0);
                                }
                                break;
                            case 66:
                                if (type == 66 && i <= 2)
                                {
                                    myHonour.gameObject.SetActive(true);
                                    myHonour.text = honourFlower[i];
                                    myName.text = records[i].Name;
                                    myName.transform.localPosition = new Vector3(0, 14f, 0);
                                }
                                else
                                {
                                    myHonour.gameObject.SetActive(false);
                                    myName.text = records[i].Name;
                                    myName.transform.localPosition = new Vector3(0, -2f, 0);
                                }
                                break;
                        }

                        // Saved for onMyScoreClicked, the tier framing in refreshLeaderboards and
                        // the openBox checks, all of which read it after this call.
                        myScoreInLeaderboardIndex = i;

                        // The displayed value depends on the type. Level (64) and Cs (type 0) are
                        // read as they are. The negated values are shown as -Value to undo the
                        // sign used for ascending sorting.
                        switch (type)
                        {
                            case 65:
                                myValue.text = (-records[i].Value).ToString();
                                break;
                            case 64:
                                myValue.text = records[i].Level.ToString();
                                break;
                            case 1:
                                myValue.text = (-records[i].Value).ToString();
                                break;
                            case 0:
                                myValue.text = (records[i].Cs).ToString();
                                break;
                            case 67:
                                myValue.text = (-records[i].Value).ToString();
                                break;
                            case 66:
                                myValue.text = (-records[i].Value).ToString();
                                break;
                            default:
                                myValue.text = records[i].Value.ToString();
                                break;
                        }

                        // Tier badges belong only to arena lists, so a name match in any other
                        // list turns all five off.
                        for (int j = 0; j < stadiumMsgSpr.Length; j++)
                        {
                            stadiumMsgSpr[j].gameObject.SetActive(false);

                        }
                        // Stops at the first name match, which keeps i at the matched index rather
                        // than records.Count.
                        break;
                    }
                }
            }
            else
            {
                // The arena rank is zero-based, in the same way as list indices. Rank 0 gets the
                // first-place sprite, and rank 5 is shown as 6.
                switch (mySingleArena.Rank)
	            {
                    case 0:
                        myRankSpr.gameObject.SetActive(true);
                        myRankSpr.spriteName = "ui_spr_1st";
                        myRank.text = string.Empty;
                        break;
                    case 1:
                        myRankSpr.gameObject.SetActive(true);
                        myRankSpr.spriteName = "ui_spr_2nd";
                        myRank.text = string.Empty;
                        break;
                    case 2:
                        myRankSpr.gameObject.SetActive(true);
                        myRankSpr.spriteName = "ui_spr_3rd";
                        myRank.text = string.Empty;
                        break;
                    default:
                        myRankSpr.gameObject.SetActive(false);
                        myRankSpr.spriteName = null;
                        myRank.text = (mySingleArena.Rank + 1).ToString();
                        break;
                }


                // This branch handles only type 0, so the type test always holds here, and Rank <=
                // 2 alone chooses the honour line.
                if (type == 0 && mySingleArena.Rank <= 2)
                {
                    myHonour.gameObject.SetActive(true);
                    myHonour.text = honourStadium[mySingleArena.Rank];
                    myName.text = Util.gameMan.hero.roleName;
                    myName.transform.localPosition = new Vector3(0, 14f, 0);
                }
                else
                {
                    myHonour.gameObject.SetActive(false);
                    myName.text = Util.gameMan.hero.roleName;
                    myName.transform.localPosition = new Vector3(0, -2f, 0);
                }

                // For arena lists the own-line index is the server rank, not a list position. Rank
                // 650 is stored as 650 even though only 600 to 629 are fetched.
                myScoreInLeaderboardIndex = mySingleArena.Rank;
                // The arena value is the player's Cs from the self record, which matches the
                // column that rows show for type 0.
                myValue.text = mySingleArena.Cs.ToString();
                // Each tier covers 200 ranks. Rank 437 gives 437 / 200 = 2, so the third tier
                // badge shows 438. Ranks from 1000 upward give 5 or more and show no badge.
                if (mySingleArena.Rank / 200 < 5)
                {
                    stadiumMsgSpr[mySingleArena.Rank / 200].gameObject.SetActive(true);
                    stadiumMsgLab[mySingleArena.Rank / 200].text = (mySingleArena.Rank + 1).ToString();
                }
            }         
        }

        // This block is skipped for type 0. With an arena list and a null records value, none of
        // the own-line widgets are changed by this call.
        if (type != 0)
        {
            // Reached when the player is not in the list. The value then comes from local state,
            // such as combat score, hero level, ruin floor or a token count, and the place is
            // cleared with myScoreInLeaderboardIndex = -1.
            if (records == null || i == records.Count)
            {
                switch (type)
                {
                    case 65:
                        // Combat score is worked out locally from the player's pets, because the
                        // player has no row to read it from.
                        myValue.text = MOLStorage.calcPetTotalCombatScore(0).ToString();
                        break;
                    case 64:
                        // The level list falls back to the hero's current level.
                        myValue.text = Util.gameMan.hero.level.ToString();
                        break;
                    case 1:
                        // The ruins list falls back to the player's highest ruin floor.
                        myValue.text = Util.gameMan.player.ruinMaxFloor.ToString();
                        break;
                    case 0:
                        myValue.text = MOLStorage.calcPetTotalCombatScore(0).ToString();
                        break;
                    case 67:
                        myValue.text = Util.gameMan.tokens.values[14].ToString();
                        break;
                    case 66:
                        myValue.text = Util.gameMan.tokens.values[14].ToString();
                        break;
                    default:
                        myValue.text = "0";
                        break;
                }

                // The name sits at the lower position because no honour line is shown for a player
                // who is not listed.
                myName.text = Util.gameMan.hero.roleName;
                myName.transform.localPosition = new Vector3(0, -2f, 0);
                // string.Format with no arguments returns the translated text unchanged, as long
                // as that text holds no brace placeholders.
                myRank.text = string.Format(_("Not Enter Leader Board"));
                myRankSpr.gameObject.SetActive(false);
                // Setting -1 here also hides the reward box and the medal effect in the handlers
                // that read this field.
                myScoreInLeaderboardIndex = -1;
                myHonour.text = string.Empty;
                myHonour.gameObject.SetActive(false);
                for (int j = 0; j < stadiumMsgSpr.Length; j++)
                {
                    stadiumMsgSpr[j].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Turns every tab back on once the row movement ends.
    /// </summary>
    public void onItemMoveFinished()
    {
        // Re-enables each tab in the row. It is public so that the row animation can call it when
        // it ends.
        for (int i = 0; i < funcTab.tabs.Length; i++)
        {
            funcTab.tabs[i].Enable = true;
        }
    }


    /// <summary>
    /// 刷新排行榜
    /// </summary>
    private void refreshLeaderboards(int nType, List<LeaderboardInfo> records, int startRank = 0, int endRank = 29)
    {
        // With no records, every row is destroyed, the player's own line is still refreshed, and
        // only the panel that matches the type is shown.
        if (records == null || records.Count == 0)
        {
            // Destroying and clearing together leaves the pool empty, so the next fill
            // instantiates new rows.
            for (int j = 0, length = leaderboardItems.Count; j < length; j++)
            {
                GameObject.Destroy(leaderboardItems[j].CachedGo);
            }
            leaderboardItems.Clear();
            // The own line is refreshed even for an empty list. Non-arena types show "not
            // entered", and arena still uses mySingleArena.
            freshMyScore(records, nType);
            // Only the layout matching the type is made visible. No scroll view is reset on this
            // path.
            if (nType != 0)
            {
                normalShow.SetActive(true);
                stadiumShow.SetActive(false);
            }
            else
            {
                // The tier buttons stay reachable with an empty window, so the player can still
                // switch tiers.
                leaderTeam.SetActive(true);
                normalShow.SetActive(false);
                stadiumShow.SetActive(true);
            }

            return;
        }

        // Sorts ascending by Value, then by Time (earlier first), then by Cs. For types 65, 1, 66
        // and 67 the value is displayed as -Value. With values -120 and -90, the row showing 120
        // comes first, so the largest shown value heads the list.
        records.Sort((LeaderboardInfo a, LeaderboardInfo b) =>
        {
            // Ties are broken first by Time, lower first. With equal Value -50 and Times 100 and
            // 200, the record with Time 100 comes first.
            if (a.Value == b.Value)
            {
                if (a.Time < b.Time)
                {
                    return -1;
                }
                else if (a.Time > b.Time)
                {
                    return 1;
                }
                else
                {
                    // When Value and Time are equal, the lower Cs comes first. Only identical
                    // triples compare as 0.
                    if (a.Cs < b.Cs)
                    {
                        return -1;
                    }
                    else if (a.Cs > b.Cs)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
            else
            {
                if (a.Value < b.Value)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
        });
        // freshMyScore runs on the sorted list, so a record's index is the player's place. Index 0
        // shown as first place is valid only after sorting.
        freshMyScore(records, nType);
        
        // The row pool is reused. Rows beyond the new record count are destroyed, then dropped
        // from the list, so leaderboardItems[i] always matches records[i].
        for (int j = records.Count, length = leaderboardItems.Count; j < length; j++)
        {
            GameObject.Destroy(leaderboardItems[j].CachedGo);
        }
        if (leaderboardItems.Count > records.Count)
        {
            // Removes exactly the destroyed tail. Pool size 30 with 12 records removes 18 entries,
            // starting at index 12.
            leaderboardItems.RemoveRange(records.Count, leaderboardItems.Count - records.Count);
        }

        // Both templates must be set, even though each branch below uses only one of them.
        if (leaderboardItemTemplate != null && leaderboardForStadiumItemTemplate != null)
        {
            if (nType != 0)
            {
                // Rows cloned from the arena template use a different layout, so after an arena
                // view the whole pool is discarded before non-arena rows are built.
                if (itemsFromStadiumTemplate)
                {
                    for (int j = 0, length = leaderboardItems.Count; j < length; j++)
                    {
                        GameObject.Destroy(leaderboardItems[j].CachedGo);
                    }
                    leaderboardItems.Clear();
                    itemsFromStadiumTemplate = false;
                }
                // Existing rows are reused by index, and new ones are instantiated only past the
                // end of the pool. Afterwards the pool size equals records.Count.
                for (int i = 0, length = records.Count; i < length; i++)
                {
                    LeaderboardInfo record = records[i];
                    

                    LeaderboardItem item;
                    if (i >= leaderboardItems.Count)
                    {
                        // The layout switch is repeated on every iteration and always gives the
                        // same result. It only runs when there is at least one record.
                        normalShow.SetActive(true);
                        stadiumShow.SetActive(false);
                        item = Instantiate(leaderboardItemTemplate) as LeaderboardItem;
                        leaderboardItems.Add(item);
                    }
                    else
                    {
                        normalShow.SetActive(true);
                        stadiumShow.SetActive(false);
                        item = leaderboardItems[i];
                    }
                    // Reused rows are renamed, so a row's name always matches its current index.
                    item.name = "leaderboard_" + i;
                    // All rows share the template's parent, so they scroll as part of the same
                    // content.
                    item.CachedTr.parent = leaderboardItemTemplate.CachedTr.parent;
                    // Rows are stacked 73 units apart below the template. Row 3 sits 219 below it.
                    item.CachedTr.localPosition = new Vector3(leaderboardItemTemplate.CachedTr.localPosition.x,
                        leaderboardItemTemplate.CachedTr.localPosition.y - 73 * i,
                        leaderboardItemTemplate.CachedTr.localPosition.z);
                    item.CachedTr.localRotation = Quaternion.identity;
                    // Assigning parent in Unity keeps the world transform, so local rotation and
                    // scale are reset here to keep rows the same size as the template.
                    item.CachedTr.localScale = Vector3.one;
                    item.CachedGo.SetActive(true);
        
                    // Only the first five rows slide in, from 450 units to the right. Each starts
                    // 0.2 s after the one before it, so row 4 begins at 1.0 s. Later rows appear
                    // in place.
                    if (i <= 4)
                    {
                        //计算延迟
                        
                        item.GetComponent<TweenPosition>().from =  new Vector3(leaderboardItemTemplate.CachedTr.localPosition.x+450,leaderboardItemTemplate.CachedTr.localPosition.y - 73 * i,leaderboardItemTemplate.CachedTr.localPosition.z);
                        // The tween ends at the row's final slot, the same position set just
                        // above, so the row comes to rest in its proper place.
                        item.GetComponent<TweenPosition>().to =  new Vector3(leaderboardItemTemplate.CachedTr.localPosition.x,leaderboardItemTemplate.CachedTr.localPosition.y - 73 * i,leaderboardItemTemplate.CachedTr.localPosition.z);
                        item.GetComponent<TweenPosition>().duration = 0.2f;
                        // The delay grows per row. Row 0 waits 0.2 s and row 2 waits 0.6 s.
                        item.GetComponent<TweenPosition>().delay = (i+1)*0.2f;
                        item.GetComponent<TweenPosition>().gameObject.SetActive(true);
                        // The tween is rewound before playing, so a reused row animates again
                        // instead of staying at its end state.
                        item.GetComponent<TweenPosition>().ResetToBeginning();
                        item.GetComponent<TweenPosition>().PlayForward();
                    }
                    // The row receives its record, its index and the requested range.
                    // onItemClicked later gets that index back as rank.
                    item.setup(record, i, nType, startRank, endRank, onItemClicked);
                }
            }
            else
            {
                // Only one tier button is framed: the tier holding the player's place. A player
                // outside the list (-1) or at 800 or above falls into the last tier.
                for(int j = 0; j<stadiumTeamBtn.Length;j++)
                {
                    // Every tier button loses its frame first, so only the button chosen below can
                    // end up framed.
                    stadiumTeamBtn[j].showFrame(false);
                }
                // Each tier fetches only its first 30 places (start to start + 29) out of its 200.
                // For example, tier 2 asks for 400 to 429.
                if (myScoreInLeaderboardIndex <= 199 )
                {
                    stadiumTeamBtn[0].showFrame(true);
                    stadiumTeamExplan.text = string.Format("{0}:{1}", teamName[0], teamInfo[0]);
                    // The sorted list is kept as this tier's data and then rebuilt with arena
                    // rows. refreshLeaderboardsForStadium replaces any normal rows that were in
                    // the pool.
                    leaderboardTeam1 = records;
                    refreshLeaderboardsForStadium(leaderboardTeam1, 0, 29);
                }
                // The tier checks mirror the window choice in onTabFunctionChanged. Both use the
                // player's rank, so the tier framed here matches the window that was fetched.
                if (myScoreInLeaderboardIndex >= 200 && myScoreInLeaderboardIndex <= 399)
                {
                    stadiumTeamBtn[1].showFrame(true);
                    stadiumTeamExplan.text = string.Format("{0}:{1}", teamName[1], teamInfo[1]);
                    leaderboardTeam2 = records;
                    refreshLeaderboardsForStadium(leaderboardTeam2, 200, 229);
                }
                if (myScoreInLeaderboardIndex >= 400 && myScoreInLeaderboardIndex <= 599)
                {
                    stadiumTeamBtn[2].showFrame(true);
                    stadiumTeamExplan.text = string.Format("{0}:{1}", teamName[2], teamInfo[2]);
                    leaderboardTeam3 = records;
                    refreshLeaderboardsForStadium(leaderboardTeam3, 400, 429);
                }
                if (myScoreInLeaderboardIndex >= 600 && myScoreInLeaderboardIndex <= 799)
                {
                    stadiumTeamBtn[3].showFrame(true);
                    stadiumTeamExplan.text = string.Format("{0}:{1}", teamName[3], teamInfo[3]);
                    leaderboardTeam4 = records;
                    refreshLeaderboardsForStadium(leaderboardTeam4, 600, 629);
                }
                if (myScoreInLeaderboardIndex == -1 || myScoreInLeaderboardIndex >= 800)
                {
                    stadiumTeamBtn[4].showFrame(true);
                    stadiumTeamExplan.text = string.Format("{0}:{1}", teamName[4], teamInfo[4]);
                    leaderboardTeam5 = records;
                    refreshLeaderboardsForStadium(leaderboardTeam5, 800, 829);
                }
            }
            // This normal scroll view is reset on both paths. The arena path also resets its own
            // view inside refreshLeaderboardsForStadium.
            leaderboardScrollView.ResetPosition();
        }
        else
        {
            // With a template missing, the list is already sorted and the own line refreshed, but
            // no rows are built.
            Debug.LogError("You must set leader board template first.");
        }
    }


    /// <summary>
    /// Rebuilds the arena rows from scratch on every call, so there is no pool reuse here. A null
    /// list leaves the view empty, and the mode button is shown only when there are rows.
    /// </summary>
    private void refreshLeaderboardsForStadium(List<LeaderboardInfo> records, int startRank, int endRank)
    {
        // Every arena refresh starts from an empty pool. Normal rows are destroyed too, not only
        // arena rows.
        for (int j = 0, length = leaderboardItems.Count; j < length; j++)
        {
            GameObject.Destroy(leaderboardItems[j].CachedGo);
        }
        leaderboardItems.Clear();
        // The flag is set before the null check, so even an early return marks the pool as
        // arena-made. The pool is empty at that point either way.
        itemsFromStadiumTemplate = true;
        if (records == null)
        {
            return;
        }

        leaderboardItems.Clear();
        if (records.Count > 0)
        {
            // The mode button is useful only when there is a row to show as an avatar.
            changeShowMode.gameObject.SetActive(true);
        }
        else
        {
            changeShowMode.gameObject.SetActive(false);
        }
        
        // The pool was just emptied, so each iteration takes the instantiate branch and adds one
        // arena row.
        for (int i = 0, length = records.Count; i < length; i++)
        {
            LeaderboardInfo record = records[i];
            

            LeaderboardItem item;
            if (i >= leaderboardItems.Count)
            {
                normalShow.SetActive(false);
                stadiumShow.SetActive(true);
                item = Instantiate(leaderboardForStadiumItemTemplate) as LeaderboardItem;
                leaderboardItems.Add(item);
            }
            else
            {
                normalShow.SetActive(false);
                stadiumShow.SetActive(true);
                item = leaderboardItems[i];
            }
            item.name = "leaderboard_" + i;
            // Arena rows go under the arena template's parent, which sits inside stadiumShow.
            item.CachedTr.parent = leaderboardForStadiumItemTemplate.CachedTr.parent;
            // Arena rows are parented under the arena template but positioned from the normal
            // template's coordinates, 73 units apart.
            item.CachedTr.localPosition = new Vector3(leaderboardItemTemplate.CachedTr.localPosition.x,
                leaderboardItemTemplate.CachedTr.localPosition.y - 73 * i,
                leaderboardItemTemplate.CachedTr.localPosition.z);
            item.CachedTr.localRotation = Quaternion.identity;
            item.CachedTr.localScale = Vector3.one;
            item.CachedGo.SetActive(true);

            if (i <= 4)
            {
                //计算延迟

                item.GetComponent<TweenPosition>().from = new Vector3(leaderboardItemTemplate.CachedTr.localPosition.x + 500, leaderboardItemTemplate.CachedTr.localPosition.y - 73 * i, leaderboardItemTemplate.CachedTr.localPosition.z);
                // Arena rows slide in from 500 units to the right, against 450 for normal rows.
                // The end point matches the row's final position.
                item.GetComponent<TweenPosition>().to = new Vector3(leaderboardItemTemplate.CachedTr.localPosition.x, leaderboardItemTemplate.CachedTr.localPosition.y - 73 * i, leaderboardItemTemplate.CachedTr.localPosition.z);
                item.GetComponent<TweenPosition>().duration = 0.2f;
                // Row 4 starts at 1.0 s. Rows from 5 onward are not animated and appear in place
                // at once.
                item.GetComponent<TweenPosition>().delay = (i + 1) * 0.2f;
                item.GetComponent<TweenPosition>().gameObject.SetActive(true);
                item.GetComponent<TweenPosition>().ResetToBeginning();
                item.GetComponent<TweenPosition>().PlayForward();
            }
            // Passes type 0 so the item and onItemClicked treat the row as an arena entry.
            item.setup(record, i, 0, startRank, endRank, onItemClicked);
        }
        // The arena scroll view returns to its start so the first rows are in view after each
        // rebuild.
        leaderboardScrollStadiumView.ResetPosition();
    }


    #region [event]
    /// <summary>
    /// 说明按钮
    /// </summary>
    /// <param name="sender"></param>
    void onReadMeBtnPress(NGUIExtraControl sender, bool toggle)
    {
        // The group follows the toggle state, so the same button both opens and closes the help
        // text.
        readMeGroupGO.SetActive(toggle);
    }

    /// <summary>
    /// 加好友
    /// </summary>
    /// <param name="sender"></param>
    private void onAddFriendClicked(NGUIExtraControl sender)
    {
        // A selectedIndex of -1 means no row is selected and -2 means the player's own line is
        // selected. Both skip the request.
        if (selectedIndex >= 0)
        {
            // While a friend operation is marked as in progress, clicks are ignored. The mark set
            // below lasts 5 seconds and stops repeated requests.
            if (Util.gameMan.isDoing(GameMan.DoingThing.FRIEND_OPERATION))
                return;

            // The target name comes from the selected row's record, not from the own line.
            LeaderboardInfo lbInfo = leaderboardItems[selectedIndex].getLeaderboardInfo();
            List<string> name = new List<string>();
            // The request takes a list of names, and this path always sends exactly one.
            name.Add(lbInfo.Name);

                FriendOperationRequest request = new FriendOperationRequest();
                request.Op = FriendOperation.ADD;
                request.RoleName = name;
                if (request.RoleName.Count > 0)
                {
                    // The message ids come from the request object, and a pooled Thrift serializer
                    // encodes it.
                    Util.gameMan.msgMan.send(request.MajorId, request.MinorId, request,
                                                ThriftSerializerPool.getInstance().getSerializer<FriendOperationRequest>());

                    // The in-progress mark lasts 5 seconds, and isDoing blocks further friend
                    // requests until it expires.
                    Util.gameMan.setDoing(GameMan.DoingThing.FRIEND_OPERATION, 5.0f);
                }
                else
                {
                    Util.nguiExtraMan.uiNotice.showNotice(_("You must select a item first"), Color.clear, Color.clear);
                }
        }
    }


    /// <summary>
    /// 送花
    /// </summary>
    private void onSendFlowerClicked(NGUIExtraControl sender)
    {
        // Needs a real row, so -1 and -2 open no panel.
        if (selectedIndex >= 0)
        {
            // showWidget returns a base widget, so the result is cast to SendFlowerPanel before
            // setup.
            SendFlowerPanel panel = Util.nguiExtraMan.showWidget("UI/panel_send_flower", "panel_send_flower", null, 0) as SendFlowerPanel;
            LeaderboardInfo lbInfo = leaderboardItems[selectedIndex].getLeaderboardInfo();
            // The selected row's Cs is passed to the flower panel as an int, together with the
            // name and the full record.
            panel.setup(lbInfo.Name, (int)lbInfo.Cs, lbInfo);
        }
    }

    /// <summary>
    /// 私聊
    /// </summary>
    /// <param name="sender"></param>
    private void onTalkingClicked(NGUIExtraControl sender)
    {
        if (selectedIndex >= 0)
        {
            LeaderboardInfo lbInfo = leaderboardItems[selectedIndex].getLeaderboardInfo();
            // The chat panel is opened, forced to its first tab, and then pointed at the selected
            // player's private channel.
            ChatPanel panel = Util.gameMan.mainPanel.chatPanel.openChatPanel(false);
            panel.funcTab.soloDisplay(0);
            panel.intoPrivateCh(lbInfo.Name);
        }
    }

    /// <summary>
    /// 查看他人信息
    /// </summary>
    /// <param name="sender"></param>
    private void onViewClicked(NGUIExtraControl sender)
    {
        // Reads leaderboardItems[selectedIndex] without the range check that the other actions
        // make.
        LeaderboardInfo lbInfo = leaderboardItems[selectedIndex].getLeaderboardInfo();
        // The profile panel opens by resource path and is set up by name only.
        ObservePlayerInfoPanel panel = Util.nguiExtraMan.showWidget("UI/panel_observe_player_info", "panel_observe_player_info", null, 0) as ObservePlayerInfoPanel;
        panel.setup(lbInfo.Name);
    }

    /// <summary>
    /// click team change
    /// </summary>
    /// <param name="sender"></param>
    private void onClickedChangedTeam(NGUIExtraControl sender)
    {
        // UserData carries the tier index 0 to 4, which selects both the fetch range and the
        // teamName and teamInfo entries.
        int nIndex = (int)sender.UserData;
        // The tier is saved before the request, so onBtnOpenBox uses this tier even if the reply
        // never arrives.
        selectedArenaIndex = nIndex;

        // Keeps the own-line selection (-2) across tier changes. Any other selection moves back to
        // the first row.
        if (selectedIndex != -2)
        {
            selectedIndex = 0;
        }

        // All frames are cleared at once. No tier is framed until the chosen tier's callback runs.
        for (int i = 0; i < stadiumTeamBtn.Length; i++)
        {
           stadiumTeamBtn[i].showFrame(false);
        }

        switch (nIndex)
        {
            // Tier n asks for places n * 200 to n * 200 + 29, so tier 0 asks for 0 to 29. The
            // callback captures nIndex for the frame and caption.
            case 0:
                // The frame and caption are set inside the callback, so they appear only after the
                // tier's list has arrived.
                Util.gameMan.leaderboard.getLeaderboard((int)LeaderboardSubCategory.LEADERBOARD_OFFLINEARENA_RANK, 0, 29, (type, leaderboard) =>
                {
                    // The callback skips refreshLeaderboards, so the list is not sorted here and
                    // the own line is not refreshed.
                    leaderboardTeam1 = leaderboard;
                    refreshLeaderboardsForStadium(leaderboardTeam1, 0, 29);
                    stadiumTeamBtn[nIndex].showFrame(true);
                    stadiumTeamExplan.text = string.Format("{0}:{1}", teamName[nIndex], teamInfo[nIndex]);
                });
                break;
            case 1:
                Util.gameMan.leaderboard.getLeaderboard((int)LeaderboardSubCategory.LEADERBOARD_OFFLINEARENA_RANK, 200, 229, (type, leaderboard) =>
                {
                    leaderboardTeam2 = leaderboard;
                    refreshLeaderboardsForStadium(leaderboardTeam2, 200, 229);
                    stadiumTeamBtn[nIndex].showFrame(true);
                    stadiumTeamExplan.text = string.Format("{0}:{1}", teamName[nIndex], teamInfo[nIndex]);
                });
                break;
            case 2:
                Util.gameMan.leaderboard.getLeaderboard((int)LeaderboardSubCategory.LEADERBOARD_OFFLINEARENA_RANK, 400, 429, (type, leaderboard) =>
                {
                    leaderboardTeam3 = leaderboard;
                    refreshLeaderboardsForStadium(leaderboardTeam3, 400, 429);
                    stadiumTeamBtn[nIndex].showFrame(true);
                    stadiumTeamExplan.text = string.Format("{0}:{1}", teamName[nIndex], teamInfo[nIndex]);
                });
                break;
            case 3:
                Util.gameMan.leaderboard.getLeaderboard((int)LeaderboardSubCategory.LEADERBOARD_OFFLINEARENA_RANK, 600, 629, (type, leaderboard) =>
                {
                    leaderboardTeam4 = leaderboard;
                    refreshLeaderboardsForStadium(leaderboardTeam4, 600, 629);
                    stadiumTeamBtn[nIndex].showFrame(true);
                    stadiumTeamExplan.text = string.Format("{0}:{1}", teamName[nIndex], teamInfo[nIndex]);
                });
                break;
            case 4:
                Util.gameMan.leaderboard.getLeaderboard((int)LeaderboardSubCategory.LEADERBOARD_OFFLINEARENA_RANK, 800, 829, (type, leaderboard) =>
                {
                    leaderboardTeam5 = leaderboard;
                    refreshLeaderboardsForStadium(leaderboardTeam5, 800, 829);
                    stadiumTeamBtn[nIndex].showFrame(true);
                    stadiumTeamExplan.text = string.Format("{0}:{1}", teamName[nIndex], teamInfo[nIndex]);
                });
                break;
        
        }
    }

    /// <summary>
    /// 我的排名
    /// </summary>
    /// <param name="sender"></param>
    void onMyScoreClicked(NGUIExtraControl sender)
    {
        // Row frames and name backgrounds are cleared, because the own line, not a row, becomes
        // the selection.
        for (int i = 0; i < leaderboardItems.Count; i++)
        {
            leaderboardItems[i].leaderboardItem.showFrame(false);
            leaderboardItems[i].nameBackgroundSpr.color = Color.white;
        }

        // A selectedIndex of -2 marks the player's own line as selected. onClickedChangedTeam
        // keeps this value, and onBtnChangeShowMode reads it to reopen this view.
        selectedIndex = -2;

        // The own line is framed, and the row actions are hidden because they would target the
        // player.
        myScoreBtn.showFrame(true);
        functionButtons.SetActive(false);

        // The medal effect follows the player's own place, using the same 0, 1, 2 pattern as the
        // row clicks.
        if (myScoreInLeaderboardIndex  >= 0)
        {
            if (myScoreInLeaderboardIndex == 0)
            {
                copperEffect.gameObject.SetActive(false);
                sliverEffect.gameObject.SetActive(false);
                goldenEffect.gameObject.SetActive(true);
                goldenEffect.ResetToBeginning();
                goldenEffect.PlayForward();
            }
            else if (myScoreInLeaderboardIndex == 1)
            {
                copperEffect.gameObject.SetActive(false);
                goldenEffect.gameObject.SetActive(false);
                sliverEffect.gameObject.SetActive(true);
                sliverEffect.ResetToBeginning();
                sliverEffect.PlayForward();
            }
            else if (myScoreInLeaderboardIndex == 2)
            {
                sliverEffect.gameObject.SetActive(false);
                goldenEffect.gameObject.SetActive(false);
                copperEffect.gameObject.SetActive(true);
                copperEffect.ResetToBeginning();
                copperEffect.PlayForward();
            }
            else
            {
                sliverEffect.gameObject.SetActive(false);
                goldenEffect.gameObject.SetActive(false);
                copperEffect.gameObject.SetActive(false);
            }


            // On the arena tab this enters avatar mode: the tier buttons hide, and the mode button
            // now leads back to the tier view.
            if (funcTab.SelectedIndex == (int)LeaderboardCategory.LEADERBOARD_CHAMPION)
            {
                leaderTeam.SetActive(false);
                changeShowMode.gameObject.SetActive(true);
                    openBox.gameObject.SetActive(true);
                changeShowModeState = true;
                changeShowModeLab.text = _("League mathes");

            }
            else
            {
                changeShowMode.gameObject.SetActive(false);
                openBox.gameObject.SetActive(false);
            }
            // Shows the player's own avatar with quality 0 and the hero's class.
            showAvater(Util.gameMan.hero.roleName, Util.gameMan.hero.level.ToString(), 0, (int)Util.gameMan.hero.clazz);

        }
        else
        {
            sliverEffect.gameObject.SetActive(false);
            goldenEffect.gameObject.SetActive(false);
            copperEffect.gameObject.SetActive(false);

            changeShowMode.gameObject.SetActive(true);
            openBox.gameObject.SetActive(false);
            if (funcTab.SelectedIndex == (int)LeaderboardCategory.LEADERBOARD_CHAMPION)
            {
                leaderTeam.SetActive(false);
                changeShowMode.gameObject.SetActive(true);
                openBox.gameObject.SetActive(false);
            }
            else
            {
                changeShowMode.gameObject.SetActive(false);
                openBox.gameObject.SetActive(false);
            }

            if (funcTab.SelectedIndex == (int)LeaderboardCategory.LEADERBOARD_CHAMPION)
            {
                // Avatar mode is entered on the arena tab here as well, even though the label text
                // is not changed on this path.
                changeShowModeState = true;
            }
            showAvater(Util.gameMan.hero.roleName, Util.gameMan.hero.level.ToString(), 0, (int)Util.gameMan.hero.clazz);
        }

    }

    /// <summary>
    /// 点击item事件
    /// </summary>
    /// <param name="name"></param>
    /// <param name="quality"></param>
    /// <param name="clazz"></param>
    public void onItemClicked(string name, string level, int quality, int clazz, int rank, int type)
    {//quality品质，clazz职业
        // The avatar shows the clicked row's own name, level, quality and class. These come from
        // the row, not from the record list.
        showAvater(name, level, quality, clazz);
        // rank is the row index from item setup, so the medal follows the position in the list.
        // For arena rows, index 0 is the first row of the fetched window.
        if (rank == 0)
        {
            copperEffect.gameObject.SetActive(false);
            sliverEffect.gameObject.SetActive(false);
            goldenEffect.gameObject.SetActive(true);
            goldenEffect.ResetToBeginning();
            goldenEffect.PlayForward();
        }
        else if (rank == 1)
        {
            copperEffect.gameObject.SetActive(false);
            goldenEffect.gameObject.SetActive(false);
            sliverEffect.gameObject.SetActive(true);
            sliverEffect.ResetToBeginning();
            sliverEffect.PlayForward();
        }
        else if (rank == 2)
        {
            sliverEffect.gameObject.SetActive(false);
            goldenEffect.gameObject.SetActive(false);
            copperEffect.gameObject.SetActive(true);
            copperEffect.ResetToBeginning();
            copperEffect.PlayForward();
        }
        else
        {
            sliverEffect.gameObject.SetActive(false);
            goldenEffect.gameObject.SetActive(false);

            copperEffect.gameObject.SetActive(false);
        }
        // For arena rows (type 0), the panel switches to the avatar mode. The reward box is shown
        // only if the player holds a place.
        if(type == 0)
        {
            functionButtons.SetActive(true);
            leaderTeam.SetActive(false);
            changeShowMode.gameObject.SetActive(true);
            if (myScoreInLeaderboardIndex >= 0)
            {
                openBox.gameObject.SetActive(true);
            }
            else
            {
                openBox.gameObject.SetActive(false);
            }
            changeShowModeLab.text = _("League mathes");
            changeShowModeState = true;
        }
        else
        {
            // Non-arena rows hide both mode controls, because only the arena tab has two views.
            functionButtons.SetActive(true);
            changeShowMode.gameObject.SetActive(false);
            openBox.CachedGo.SetActive(false);
        }
        


        // The clicked index gets the frame and a dark background at alpha 100 of 255. All other
        // rows go back to white.
        for (int i = 0; i < leaderboardItems.Count; i++)
        {
            if (i != rank)
            {
                leaderboardItems[i].leaderboardItem.showFrame(false);
                leaderboardItems[i].nameBackgroundSpr.color = Color.white;
            }
            else
            {
                    leaderboardItems[i].leaderboardItem.showFrame(true);
                    // selectedIndex changes only when rank matches a pooled row. Otherwise the
                    // earlier value stays.
                    this.selectedIndex = i;
                    leaderboardItems[i].nameBackgroundSpr.color = new Color32(0, 0, 0, 100);
            }
            

            
        }


        // The help button hides in row-selection mode and comes back when onBtnChangeShowMode
        // returns to the tier view.
        readMeBtn.CachedGo.SetActive(false);
        // Clearing the own-line frame keeps a single selection visible at a time.
        myScoreBtn.showFrame(false);
        // The action buttons are hidden when the clicked row is the player, so the player cannot
        // add or message themselves.
        functionButtons.SetActive(name != Util.gameMan.hero.roleName);
    }

    /// <summary>
    /// 关闭
    /// </summary>
    /// <param name="sender"></param>
    private void onBtnCloseClicked(NGUIExtraControl sender)
    {
        // The panel is removed through the widget manager, which is the path where closing brings
        // the hall back.
        Util.nguiExtraMan.destroyWidget(this);
    }

    /// <summary>
    /// 切换显示模式
    /// </summary>
    /// <param name="sender"></param>
    private void onBtnChangeShowMode(NGUIExtraControl sender)
    {
        // Switching the display mode applies only to the arena tab with at least one row.
        if(funcTab.SelectedIndex != (int)LeaderboardCategory.LEADERBOARD_CHAMPION)
            return;
        if(leaderboardItems.Count == 0)
        {
            return;
        }

        // When changeShowModeState is true, the tier list is showing avatars, and the click
        // returns to the tier view. When false, it shows the avatar of the selection: the stored
        // row, the own line (-2), or else row 0.
        if (changeShowModeState)//如果点击的时候状态为战队
        {
            // Back to the tier view: the tier buttons show, the avatar and medals hide, and the
            // row actions are turned off.
            leaderTeam.SetActive(true);
            if (this.leaderboardItems.Count > 0)
            {
                changeShowMode.gameObject.SetActive(true);
            }
            else
            {
                changeShowMode.gameObject.SetActive(false);
            }
            // The reward box follows the same placed-or-not rule as the other arena handlers.
            if (myScoreInLeaderboardIndex >= 0)
            {
                openBox.gameObject.SetActive(true);
            }
            else
            {
                openBox.gameObject.SetActive(false);
            }
            // The label now names the avatar view, which is where the next click leads.
            changeShowModeLab.text = _("Show league avatar");
            copperEffect.gameObject.SetActive(false);
            sliverEffect.gameObject.SetActive(false);
            goldenEffect.gameObject.SetActive(false);
            functionButtons.SetActive(false);
            hideAvater();
            changeShowModeState = false;
            readMeBtn.CachedGo.SetActive(true);
        }
        else
        {
            // Into the avatar view: the help button and tier buttons hide, and the row actions
            // show for the selection restored below.
            readMeBtn.CachedGo.SetActive(false);
            changeShowModeLab.text = _("League mathes");
            leaderTeam.SetActive(false);
            changeShowMode.gameObject.SetActive(true);
            if (myScoreInLeaderboardIndex >= 0)
            {
                openBox.gameObject.SetActive(true);
            }
            else
            {
                openBox.gameObject.SetActive(false);
            }
            functionButtons.SetActive(true);
            
            if (selectedIndex >= 0)
			{
                // The stored row is restored: its avatar shows, it alone is framed, and its name
                // background is darkened. The other backgrounds keep their current color.
                LeaderboardInfo lbInfo = leaderboardItems[selectedIndex].getLeaderboardInfo();
                showAvater(lbInfo.Name, lbInfo.Level.ToString(), 0, lbInfo.Clazz);
                for (int i = 0; i < leaderboardItems.Count; i++)
                {
                    leaderboardItems[i].leaderboardItem.showFrame(false);
                }
                leaderboardItems[selectedIndex].leaderboardItem.showFrame(true);
                leaderboardItems[selectedIndex].nameBackgroundSpr.color = new Color32(0, 0, 0, 100);
            }
            else if (selectedIndex == -2)
            {
                // onMyScoreClicked sets selectedIndex to -2 and handles the medal itself, so the
                // medal block below is skipped for the own line.
                onMyScoreClicked(sender);
            }
            else 
            {
                // Row 0 exists here because an empty pool returned earlier. This path makes row 0
                // the stored selection.
                LeaderboardInfo lbInfo = leaderboardItems[0].getLeaderboardInfo();
                showAvater(lbInfo.Name, lbInfo.Level.ToString(), 0, lbInfo.Clazz);
                for (int i = 0; i < leaderboardItems.Count; i++)
                {
                    leaderboardItems[i].leaderboardItem.showFrame(false);
                }
                leaderboardItems[0].leaderboardItem.showFrame(true);
                leaderboardItems[0].nameBackgroundSpr.color = new Color32(0, 0, 0, 100);
                selectedIndex = 0;
            }
            // Medal choice by selected row, using the same index-to-effect mapping as
            // onItemClicked.
            if (selectedIndex >= 0)
            {
                if (selectedIndex == 0)
                {
                    copperEffect.gameObject.SetActive(false);
                    sliverEffect.gameObject.SetActive(false);
                    goldenEffect.gameObject.SetActive(true);
                    goldenEffect.ResetToBeginning();
                    goldenEffect.PlayForward();
                }
                else if (selectedIndex == 1)
                {
                    copperEffect.gameObject.SetActive(false);
                    goldenEffect.gameObject.SetActive(false);
                    sliverEffect.gameObject.SetActive(true);
                    sliverEffect.ResetToBeginning();
                    sliverEffect.PlayForward();
                }
                else if (selectedIndex == 2)
                {
                    sliverEffect.gameObject.SetActive(false);
                    goldenEffect.gameObject.SetActive(false);
                    copperEffect.gameObject.SetActive(true);
                    copperEffect.ResetToBeginning();
                    copperEffect.PlayForward();
                }
                else
                {
                    sliverEffect.gameObject.SetActive(false);
                    goldenEffect.gameObject.SetActive(false);
                    copperEffect.gameObject.SetActive(false);
                }
            }

            // Set on every route through this branch, so the next click returns to the tier view.
            changeShowModeState = true;
        }
    }

    private void onBtnOpenBox(NGUIExtraControl sender)
    {
        // The reward panel opens by resource path. The cast result is used without a null check.
        StadiumRewardPanel stadiumRewardPanel = Util.nguiExtraMan.showWidget("UI/panel_stadium_reward", "panel_stadium_reward", null, 0) as StadiumRewardPanel;
        // selectedArenaIndex is set only by tier button clicks. It starts at 0, so before any
        // click the box opens for the first tier.
        stadiumRewardPanel.setup(selectedArenaIndex, teamName[selectedArenaIndex], myScoreInLeaderboardIndex, Util.gameMan.leaderboard.canGetRewardFlag, onGetStadiumRewardCallBack);
    }

    /// <summary>
    /// 切换排行榜栏目
    /// </summary>
    /// <param name="index"></param>
    private void onTabFunctionChanged(NGUIExtraControl oldTab, NGUIExtraControl newTab)
    {
        // Tab indices equal LeaderboardCategory values, and the server types used below are 65, 64
        // and the arena sub-category, then 1 and 66. Any other index throws.
        int index = funcTab.getTabIndex(newTab);
        switch (index)
        {
            case (int)LeaderboardCategory.LEADERBOARD_LEVEL:
                readMeGroupGO.SetActive(false);
                readMeBtn.gameObject.SetActive(false);
                // Sets the value column heading before the asynchronous fetch, so the new heading
                // can appear above the old rows until the reply arrives.
                valueNameLab.text = _("CS");
                // The request is asynchronous. Everything in the callback runs after the list
                // arrives, including the selection of row 0 and the gold effect.
                Util.gameMan.leaderboard.getLeaderboard(65, (type, leaderboard) =>
                {
                    refreshLeaderboards(type, leaderboard, 0, 29);
                    leaderTeam.SetActive(false);
                    functionButtons.SetActive(true);
                    
                    if (leaderboardItems.Count > 0)
                    {
                        // After the refresh, row 0 holds the first sorted record, so its avatar
                        // and the gold effect describe the top place.
                        LeaderboardInfo leaderboard0 = leaderboardItems[0].getLeaderboardInfo();

                        showAvater(leaderboard0.Name, leaderboard0.Level.ToString(), 0, leaderboard0.Clazz);
                        changeShowMode.gameObject.SetActive(false);
                        openBox.gameObject.SetActive(false);
                        readMeBtn.CachedGo.SetActive(false);
                        copperEffect.gameObject.SetActive(false);
                        sliverEffect.gameObject.SetActive(false);
                        goldenEffect.gameObject.SetActive(true);
                        goldenEffect.ResetToBeginning();
                        goldenEffect.PlayForward();

                        for (int i = 0; i < leaderboardItems.Count; i++)
                        {
                            leaderboardItems[i].leaderboardItem.showFrame(false);
                        }
                        leaderboardItems[0].leaderboardItem.showFrame(true);
                        leaderboardItems[0].nameBackgroundSpr.color = new Color32(0, 0, 0, 100);
                        selectedIndex = 0;
                    }
                    else 
                    {
                        hideAvater();
                        changeShowMode.gameObject.SetActive(false);
                        openBox.gameObject.SetActive(false);
                        readMeBtn.CachedGo.SetActive(false);
                        copperEffect.gameObject.SetActive(false);
                        sliverEffect.gameObject.SetActive(false);
                        goldenEffect.gameObject.SetActive(false);
                        functionButtons.SetActive(false);
                        // Clears the selection so the action handlers ignore stale indices from
                        // the previous list.
                        selectedIndex = -1;
                    }
                    myScoreBtn.showFrame(false);
                    everyDayFreshPoint.text = _("Everyday Fresh 3 AM");
                });
                break;
            case (int)LeaderboardCategory.LEADERBOARD_RICH:
                readMeGroupGO.SetActive(false);
                readMeBtn.gameObject.SetActive(false);
                valueNameLab.text = _("Level");
                // Server list 64 feeds position 1. freshMyScore shows Level for this type instead
                // of Value.
                Util.gameMan.leaderboard.getLeaderboard(64, (type, leaderboard) =>
                {
                    refreshLeaderboards(type, leaderboard, 0, 29);
                    leaderTeam.SetActive(false);
                    functionButtons.SetActive(true);
                    if (leaderboardItems.Count > 0)
                    {
                        LeaderboardInfo leaderboard0 = leaderboardItems[0].getLeaderboardInfo();
                        showAvater(leaderboard0.Name, leaderboard0.Level.ToString(), 0, leaderboard0.Clazz);
                        changeShowMode.gameObject.SetActive(false);
                        openBox.gameObject.SetActive(false);
                        readMeBtn.CachedGo.SetActive(false);
                        copperEffect.gameObject.SetActive(false);
                        sliverEffect.gameObject.SetActive(false);
                        goldenEffect.gameObject.SetActive(true);
                        goldenEffect.ResetToBeginning();
                        goldenEffect.PlayForward();

                        for (int i = 0; i < leaderboardItems.Count; i++)
                        {
                            leaderboardItems[i].leaderboardItem.showFrame(false);
                        }
                        leaderboardItems[0].leaderboardItem.showFrame(true);
                        leaderboardItems[0].nameBackgroundSpr.color = new Color32(0, 0, 0, 100);
                        selectedIndex = 0;
                    }
                    else 
                    {
                        hideAvater();
                        changeShowMode.gameObject.SetActive(false);
                        openBox.gameObject.SetActive(false);
                        readMeBtn.CachedGo.SetActive(false);
                        copperEffect.gameObject.SetActive(false);
                        sliverEffect.gameObject.SetActive(false);
                        goldenEffect.gameObject.SetActive(false);
                        functionButtons.SetActive(false);
                        selectedIndex = -1;
                    }
                    myScoreBtn.showFrame(false);
                    everyDayFreshPoint.text = _("Everyday Fresh 3 AM");
                });
                break;
            case (int)LeaderboardCategory.LEADERBOARD_CHAMPION:
                // The mark on the reward box follows canGetRewardFlag each time the arena tab
                // opens.
                Transform temp = Util.getChildBone(this.openBox.CachedTr, "spr_mark_box");
                if (temp != null)
                {
                    temp.gameObject.SetActive(Util.gameMan.leaderboard.canGetRewardFlag);
                }
                // The arena tab always opens in the tier view, with the button offering the avatar
                // view.
                changeShowModeState = false;
                changeShowModeLab.text = _("Show league avatar");
                readMeBtn.gameObject.SetActive(true);
                valueNameForStadiumLab.text = _("CS");
                // Reads the stored arena record. Tabs are selected only after a successful
                // response, which is what fills mySingleArena.
                int rank = mySingleArena.Rank;
                int startRank = 0;
                int endRank = 0;
                // Picks the 30-place window inside the player's 200-place tier. Rank 650 fetches
                // 600 to 629.
                if (rank < 200)
                {
                    startRank = 0;
                    endRank = 29;
                }
                if (rank >= 200 && rank < 400)
                {
                    startRank = 200;
                    endRank = 229;
                }
                if (rank >= 400 && rank < 600)
                {
                    startRank = 400;
                    endRank = 429;
                }
                if (rank >= 600 && rank < 800)
                {
                    startRank = 600;
                    endRank = 629;
                }
                if (rank >= 800)
                {
                    startRank = 800;
                    endRank = 829;
                }
                // The lambda captures startRank and endRank, so the rows get the same window that
                // was requested.
                Util.gameMan.leaderboard.getLeaderboard((int)LeaderboardSubCategory.LEADERBOARD_OFFLINEARENA_RANK, startRank, endRank, (type, leaderboard) =>
                {
                    refreshLeaderboards(type, leaderboard, startRank, endRank);
                    leaderTeam.SetActive(true);
                    hideAvater();
                    changeShowMode.gameObject.SetActive(true);
                    // Both the reward box and the help button depend on the player holding a
                    // place.
                    if (myScoreInLeaderboardIndex >= 0)
                    {
                        openBox.gameObject.SetActive(true);
                        readMeBtn.CachedGo.SetActive(true);
                    }
                    else
                    {
                        openBox.gameObject.SetActive(false);
                        readMeBtn.CachedGo.SetActive(false);
                    }
                    copperEffect.gameObject.SetActive(false);
                    sliverEffect.gameObject.SetActive(false);
                    goldenEffect.gameObject.SetActive(false);
                    for (int i = 0; i < leaderboardItems.Count; i++)
                    {
                        leaderboardItems[i].leaderboardItem.showFrame(false);
                    }
                    myScoreBtn.showFrame(false);
                    // Arena rows start unselected, and the action buttons stay hidden until a row
                    // is clicked.
                    selectedIndex = -1;
                    functionButtons.SetActive(false);
                    everyDayFreshPoint.text = _("Everyday Fresh Point");
                });

                break;
            case (int)LeaderboardCategory.LEADERBOARD_RUINS:
                readMeGroupGO.SetActive(false);
                readMeBtn.gameObject.SetActive(false);
                valueNameLab.text = _("Max Floor");
                // Ruins and flower pass method groups. Their callbacks follow the same
                // select-first-row pattern as the level tabs.
                Util.gameMan.leaderboard.getLeaderboard(1, refreshRuinLeaderboard);
                break;
            case (int)LeaderboardCategory.LEADERBOARD_FLOWER:
                readMeGroupGO.SetActive(false);
                readMeBtn.gameObject.SetActive(false);
                valueNameLab.text = _("Flower");
                Util.gameMan.leaderboard.getLeaderboard(66, refreshFlowerLeaderboard);
                break;
            default:
                throw new System.NotImplementedException("Unknown leader board category.");
        }
        // oldTab is null on the first selection, so the paging sound plays only on a real tab
        // change.
        if (oldTab != null)
        {
            // The paging sound is loaded from Resources on each tab change.
            AudioClip clip = Resources.Load("Audio/paging", typeof(AudioClip)) as AudioClip;
            NGUITools.PlaySound(clip);
        }
    }

    /// <summary>
    /// Ruins callback. It selects the first row when there is one, and otherwise clears the
    /// selection to -1 and hides the avatar and action buttons.
    /// </summary>
    private void refreshRuinLeaderboard(int type, List<LeaderboardInfo> leaderboard)
    {
        // Refreshes as type from the server callback. For ruins that is 1, so values are shown as
        // -Value.
        refreshLeaderboards(type, leaderboard, 0, 29);
        leaderTeam.SetActive(false);
        functionButtons.SetActive(true);
        if (leaderboardItems.Count > 0)
        {
            LeaderboardInfo leaderboard0 = leaderboardItems[0].getLeaderboardInfo();

            showAvater(leaderboard0.Name, leaderboard0.Level.ToString(), 0, leaderboard0.Clazz);
            changeShowMode.gameObject.SetActive(false);
            openBox.gameObject.SetActive(false);
            readMeBtn.CachedGo.SetActive(false);
            copperEffect.gameObject.SetActive(false);
            sliverEffect.gameObject.SetActive(false);
            goldenEffect.gameObject.SetActive(true);
            goldenEffect.ResetToBeginning();
            goldenEffect.PlayForward();

            for (int i = 0; i < leaderboardItems.Count; i++)
            {
                leaderboardItems[i].leaderboardItem.showFrame(false);
            }
            leaderboardItems[0].leaderboardItem.showFrame(true);
            leaderboardItems[0].nameBackgroundSpr.color = new Color32(0, 0, 0, 100);
            selectedIndex = 0;
        }
        else
        {
            hideAvater();
            changeShowMode.gameObject.SetActive(false);
            openBox.gameObject.SetActive(false);
            readMeBtn.CachedGo.SetActive(false);
            copperEffect.gameObject.SetActive(false);
            sliverEffect.gameObject.SetActive(false);
            goldenEffect.gameObject.SetActive(false);
            functionButtons.SetActive(false);
            selectedIndex = -1;
        }
        myScoreBtn.showFrame(false);
        // Ruins uses a refresh note of its own. The other non-arena tabs say 3 AM.
        everyDayFreshPoint.text = _("Everyday Everytime Fresh");
    }

    /// <summary>
    /// Flower callback. It has the same selection rules as the ruins list, and its values are
    /// displayed as -Value.
    /// </summary>
    private void refreshFlowerLeaderboard(int type, List<LeaderboardInfo> leaderboard)
    {
        // The flower tab is fetched as type 66. freshMyScore gives 66 and 67 the same honour
        // titles and value sign.
        refreshLeaderboards(type, leaderboard, 0, 29);
        leaderTeam.SetActive(false);
        functionButtons.SetActive(true);
        if (leaderboardItems.Count > 0)
        {
            LeaderboardInfo leaderboard0 = leaderboardItems[0].getLeaderboardInfo();

            // Unlike the ruins callback, this branch leaves the help button as it was.
            showAvater(leaderboard0.Name, leaderboard0.Level.ToString(), 0, leaderboard0.Clazz);
            changeShowMode.gameObject.SetActive(false);
            openBox.gameObject.SetActive(false);
            copperEffect.gameObject.SetActive(false);
            sliverEffect.gameObject.SetActive(false);
            goldenEffect.gameObject.SetActive(true);
            goldenEffect.ResetToBeginning();
            goldenEffect.PlayForward();

            for (int i = 0; i < leaderboardItems.Count; i++)
            {
                leaderboardItems[i].leaderboardItem.showFrame(false);
            }
            leaderboardItems[0].leaderboardItem.showFrame(true);
            leaderboardItems[0].nameBackgroundSpr.color = new Color32(0, 0, 0, 100);
            selectedIndex = 0;
        }
        else
        {
            hideAvater();
            changeShowMode.gameObject.SetActive(false);
            openBox.gameObject.SetActive(false);
            readMeBtn.CachedGo.SetActive(false);
            copperEffect.gameObject.SetActive(false);
            sliverEffect.gameObject.SetActive(false);
            goldenEffect.gameObject.SetActive(false);
            functionButtons.SetActive(false);
            selectedIndex = -1;
        }
        myScoreBtn.showFrame(false);
        everyDayFreshPoint.text = _("Everyday Fresh 3 AM");
    }

    /// <summary>
    /// Runs after a reward claim. The label and mark are cleared, and the box mark is set again
    /// from canGetRewardFlag.
    /// </summary>
    public void onGetStadiumRewardCallBack()
    {
        // After a claim, the label switches to the not-claimable text before the box mark is read
        // again.
        canTakeLab.text = _("Cant take reward");
        Transform temp = Util.getChildBone(this.openBox.CachedTr, "spr_mark_box");
        if (temp != null)
        {
            temp.gameObject.SetActive(Util.gameMan.leaderboard.canGetRewardFlag);
        }
        // The claim marker is hidden whatever the flag says. Only the box mark follows
        // canGetRewardFlag.
        markSprite.gameObject.SetActive(false);
    }
    #endregion

    #region [net message process]

    /// <summary>
    /// Registers the arena reply handler during initialisation, so it is in place for the request
    /// that starting sends.
    /// </summary>
    protected override void initialize()
    {
        base.initialize();
        registerNetworkMessage();
    }

    protected override void terminate()
    {
        // The callback is removed before base teardown, so no reply is delivered to a widget that
        // is going away.
        unregisterNetworkMessage();
        base.terminate();
    }

    private void registerNetworkMessage()
    {
        // The deserializer is passed with the callback, so the handler receives an
        // ArenaSingleInfoResponse object rather than raw bytes.
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.ARENA_SINGLE_INFO_RES, this.onArenaSingleInfoResponse, ThriftSerializerPool.getInstance().getSerializer<ArenaSingleInfoResponse>().deserialize);
    }

    private void unregisterNetworkMessage()
    {
        // Skips removal when the game manager or its message manager is null, so the panel can be
        // torn down after them.
        if (Util.gameMan == null || Util.gameMan.msgMan == null)
        {
            return;
        }
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.ARENA_SINGLE_INFO_RES, this.onArenaSingleInfoResponse, ThriftSerializerPool.getInstance().getSerializer<ArenaSingleInfoResponse>().deserialize, true);
    }

    internal bool onArenaSingleInfoResponse(byte majorId, int minorId, object msg)
    {
        // The as cast gives null for a message of another type, which leads to the logged error
        // path.
        ArenaSingleInfoResponse arenaInfo = msg as ArenaSingleInfoResponse;
        if (arenaInfo != null)
        {
            // Any error code other than OK leaves mySingleArena unset and selects no tab.
            if (arenaInfo.ErrorCode == ArenaSingleInfoErrorCode.OK)
            {
                mySingleArena = arenaInfo.SelfInfo;

                // A calculated time of zero means no reward ranking has been computed yet, so
                // nothing can be claimed.
                if (arenaInfo.RewardRankCalculatedTime == 0)
                {
                    markSprite.gameObject.SetActive(false);
                    canTakeLab.text = _("Cant take reward");
                }
                else if ((Util.gameMan.player.serverTime - arenaInfo.RewardRankCalculatedTime) > 24 * 60 * 60 * 1000)
                {
                    markSprite.gameObject.SetActive(false);
                    canTakeLab.text = _("Cant take reward");
                }			
				else if(arenaInfo.LastGetRewardTime >= arenaInfo.RewardRankCalculatedTime)
				{
                    markSprite.gameObject.SetActive(false);
                    canTakeLab.text = _("Cant take reward");
				}        
                else
                {
                    // Claimable: a ranking exists, is under a day old, and has not been claimed
                    // since it was calculated.
                    markSprite.gameObject.SetActive(true);
                    canTakeLab.text = _("Can take reward");
                }
                // Setting SelectedIndex raises onTabFunctionChanged, and that callback fetches the
                // first leaderboard. mySingleArena must be assigned above before this point.
                initTable();
                funcTab.SelectedIndex = initCategory;
               
            }
        }
        else
        {
            // Logs an error and still returns true, so the message counts as handled.
            Debug.LogError("Receive an interrupted ArenaSingleInfoResponse message.");
        }

        // The message counts as handled even when the error code is not NoError. In that case the
        // tabs are never initialised.
        return true;
    }
    #endregion
}

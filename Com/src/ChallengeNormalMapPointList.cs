/*
 * Drives the stage map of a challenge chapter. setup marks each map point as locked or open, shows
 * stars and quest flags, and auto-selects a starting point. Clicking a point moves the airship
 * sprite to it through a chain of tweens: onPointClicked starts the move tween, or jumps when
 * auto-selecting; the move tween's finish handler onAirShipMoveFinished starts the fade-in;
 * onAirShipAlphaFinished then shows the fight button at the airship, reports isFind to the owner
 * and clears isMoving. While isMoving is set further clicks are dropped, so the chain must end
 * before another point can be chosen. setup must run before any click, because it stores the
 * callbacks the chain invokes.
 */
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using MoeOfLegends;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 闯关副本列表控件
/// </summary>
public sealed class ChallengeNormalMapPointList : NGUIExtraSubWidget
{
    /// <summary>
    /// 地图节点
    /// </summary>
    public ChallengeNormalMapPoint[] Points;

    /// <summary>
    /// 副本地图
    /// </summary>
    public UIScrollView mapPanel;

    /// <summary>
    /// 热气球
    /// </summary>
    public TweenPosition airShipMove;

    /// <summary>
    /// 热气球上下浮动
    /// </summary>
    public TweenPosition airShipUpDown;

    /// <summary>
    /// 出发按钮
    /// </summary>
    public NGUIExtraButton fightBtn;

    /// <summary>
    /// 热气球
    /// </summary>
    public TweenAlpha airShipAlpha;

    /// <summary>
    /// 出发按钮
    /// </summary>
    public TweenScale fightBtnScale;

    /// <summary>
    /// 获得星级统计
    /// </summary>
    private int sumStar = 0;

    /// <summary>
    /// 是否是第一个点
    /// </summary>
    private bool isFirestPoint = false;
    
    /// <summary>
    /// 是否是初始化
    /// </summary>
    private bool isInitAutoSelected = false;

    /// <summary>
    /// 主界面回调
    /// </summary>
    private onPointSelected selectedPointCallback;

    /// <summary>
    /// 热气球回调
    /// </summary>
    private onAirShipMoveCallback airShipCallback;
    
    /// <summary>
    /// Set when onPointClicked accepts a point and cleared only in onAirShipAlphaFinished; while it
    /// is set every click is ignored.
    /// </summary>
    private bool isMoving = false;

    /// <summary>
    /// Stored by setup and called from the fight button's click handler.
    /// </summary>
    private onChallengeBtnCallback challengeBtn;

    /// <summary>
    /// Index of the point last accepted by onPointClicked; -1 means none, so the first click is
    /// never treated as a repeat.
    /// </summary>
    private int lastSelectedPoint = -1;

    /// <summary>
    /// Party id to auto-select; 0 means no target, and AutoSelect then picks a point by progress
    /// instead.
    /// </summary>
    private int mobPartyID = 0;

    /// <summary>
    /// Passed to the owner's airship callback when the fade-in ends; setup sets it when an open
    /// point is auto-selected, and onAirShipMoveFinished sets it from the airship's final position.
    /// </summary>
    private bool isFind = false;

	/// <summary>
	/// 热气球动画的结束事件
	/// </summary>
    public void onAirShipMoveFinished() 
    {
        // isFind becomes true only when neither the x nor the y of the airship's local position
        // equals 2048. Both branches then settle the bobbing tween and restart the fade-in, whose
        // finish calls onAirShipAlphaFinished.
        if (airShipMove.transform.localPosition.x != 2048 && airShipMove.transform.localPosition.y != 2048)
        {
            isFind = true;
            airShipUpDown.to.y = 4;
            airShipUpDown.duration = 3;
            // Copying to into from makes the next move start where this one ended; onPointClicked
            // also compares from.x to choose the sprite's facing.
            airShipMove.from = airShipMove.to;
            airShipAlpha.ResetToBeginning();
            airShipAlpha.PlayForward();
           
        }
        else
        {
            isFind = false;
            airShipUpDown.to.y = 4;
            airShipUpDown.duration = 3;
            airShipMove.from = airShipMove.to;
            airShipAlpha.ResetToBeginning();
            airShipAlpha.PlayForward();
        }
    }
	
    /// <summary>
	/// 热气球淡入动画的结束事件
	/// </summary>
    public void onAirShipAlphaFinished()
    {
        fightBtnScale.ResetToBeginning();
        fightBtnScale.PlayForward();
        // The button goes to the airship's target, which onPointClicked has already offset from
        // the point itself.
        fightBtn.transform.localPosition = new Vector3(airShipMove.to.x, airShipMove.to.y, airShipMove.to.z);
        airShipCallback(isFind);
        // isMoving is cleared last, so clicks stay blocked until the owner has been told the
        // result.
        isMoving = false;
    }

    /// <summary>
    /// 设置挑战队伍数据
    /// </summary>
    /// <param name="teamInfo">副本列表信息</param>
    /// <param name="targetMobPartyID">目标副本ID</param>
    public void setup(List<ChallengeTeamConf.Info> teamInfo, onPointSelected selectedPoint, onAirShipMoveCallback airShip, onChallengeBtnCallback challenge, int targetMobPartyID)
    {
        // The three callbacks are kept for later events; mobPartyID decides which open point, if
        // any, AutoSelect jumps to.
        selectedPointCallback = selectedPoint;
        airShipCallback = airShip;
        challengeBtn = challenge;
        mobPartyID = targetMobPartyID;
       
		// Points is indexed in step with teamInfo, so it needs at least as many entries as the
		// list. Entries are walked in order, and AutoSelect relies on this because the first
		// uncleared entry ends auto-selection.
		for (int i = 0, iMax = teamInfo.Count; i < iMax; ++i)
        {
            MobPartyConf.Info mobInfo = Util.confMan.mobPartyConf.getInfoById(teamInfo[i].partyId);
            // A party missing from challengeExploits has not been cleared. Both sub-branches draw
            // it locked and differ only in whether AutoSelect is told the hero's level is too low.
            if (!Util.gameMan.player.challengeExploits.ContainsKey(teamInfo[i].partyId))
            {
                if (Util.gameMan.hero.level < teamInfo[i].requireLevel)
                {
                    //加载按钮为锁定状态
                    Points[i].hideMainFlag(false,-1);
                    Points[i].hideRewardFlag();
                    Points[i].hideCompleteFlag();
                    Points[i].disablePoint();
                    Points[i].setPointData(i, true, teamInfo[i], mobInfo, onPointClicked);
                    Points[i].showStar(0, false);
                    AutoSelect(true,true, i, iMax);
                }
                else
                {
                    //加载按钮为锁定状态
                    Points[i].hideMainFlag(false,-1);
                    Points[i].hideRewardFlag();
                    Points[i].hideCompleteFlag();
                    Points[i].disablePoint();
                    Points[i].setPointData(i, true, teamInfo[i], mobInfo, onPointClicked);
                    Points[i].showStar(0, false);
                    AutoSelect(true,false, i, iMax);
                }
            }
            else
            {
                //加载按钮为开放状态
                Points[i].hideMainFlag(false,-1);
                Points[i].hideRewardFlag();
                Points[i].hideCompleteFlag();
                Points[i].enablePoint();
                Points[i].setPointData(i, false, teamInfo[i], mobInfo, onPointClicked);

                ChallengeExploitInfo exploit = Util.gameMan.player.challengeExploits[teamInfo[i].partyId];
                Points[i].showStar(exploit.Star, true);
                
                // sumStar counts stages with three stars, not stars: two 3-star stages and one
                // 2-star stage give 2.
                if (exploit.Star == 3)
                {
                    sumStar += 1;
                }
                // With no target, every cleared entry goes to AutoSelect, which acts only on the
                // last one; with a target, only the matching entry goes there.
                if (mobPartyID == 0 )
                {
                    AutoSelect(false,true, i, iMax);
                    isFind = true;
                }
                else if (mobPartyID == teamInfo[i].partyId )
                {
                    AutoSelect(false,true, i, iMax);
                    isFind = true;
                }

            }


            // A code of int.MaxValue means no such quest, so the config lookup is skipped and the
            // branches below fall through to hiding the reward flag.
            int minMainQuestCode = Util.gameMan.quest.minMainQuestCode();
            int minWantedQuestCode = Util.gameMan.quest.minWantedQuestCode();
            QuestBaseConf.Info mainQuestConfInfo = minMainQuestCode == int.MaxValue ? null : Util.confMan.questBaseConf.getInfoById(minMainQuestCode);
            QuestBaseConf.Info wantedQuestConfInfo = minWantedQuestCode == int.MaxValue ? null : Util.confMan.questBaseConf.getInfoById(minWantedQuestCode);
            // A main quest that targets this party wins over a wanted quest. It shows the complete
            // flag once its counter reaches condCount, otherwise the main flag if the hero meets
            // requireLevel, otherwise the level requirement.
            if (mainQuestConfInfo != null && mainQuestConfInfo.condType == (int)MOLQuest.ConditionType.CHALLENGE_TEAM && teamInfo[i].partyId == mainQuestConfInfo.condParam1)
            {
                //存在主线任务  并且主线任务为挑战任务
                QuestInfo mainQuest = Util.gameMan.quest.minMainQuest();
                if (mainQuest.Counter >= mainQuestConfInfo.condCount)
                {
                    //已经完成了任务挑战
                    Points[i].showCompleteFlag();
                }
                else if (Util.gameMan.hero.level >= teamInfo[i].requireLevel)
                {
                    //显示主线任务
                    Points[i].showMainFlag();
                }
                else
                {
                    //隐藏主线任务
                    Points[i].hideMainFlag(true, teamInfo[i].requireLevel);
                }
            }
            else if (wantedQuestConfInfo != null && wantedQuestConfInfo.condType == (int)MOLQuest.ConditionType.CHALLENGE_TEAM && teamInfo[i].partyId == wantedQuestConfInfo.condParam1)
            {
                //存在通缉任务  并且通缉任务为挑战任务
                QuestInfo wantedQuest = Util.gameMan.quest.minWantedQuest();
                // A wanted quest on this party shows the complete flag once its counter reaches
                // condCount, and the reward flag before that.
                if (wantedQuest.Counter >= wantedQuestConfInfo.condCount)
                {
                    //已经完成了任务挑战
                    Points[i].showCompleteFlag();
                }
                else
                {
                    Points[i].showRewardFlag();
                }

            }
            else
            {
                //隐藏任务
                Points[i].hideRewardFlag();
            }

        }

    } 

    /// <summary>
    /// 点击副本按钮触发事件
    /// </summary>
    /// <param name="selectedIndex">副本ID</param>
    /// <param name="islock">副本是否解锁</param>
    /// <param name="challengeInfo">副本配置信息</param>
    /// <param name="mobInfo">小怪配置信息</param>
    public void onPointClicked(int selectedIndex, bool islock, ChallengeTeamConf.Info challengeInfo, MobPartyConf.Info mobInfo)
    {
        // Both guards drop the click: either a move chain is still running or the point is already
        // selected.
        if (isMoving)
        {
            return ;
        }

        //如果点击的是当前的副本，则不执行相关操作
        if (!isMoving && lastSelectedPoint == selectedIndex)
        {
            return;
        }
        // isMoving is set before the owner's callback runs, so a click that arrives during that
        // callback is ignored.
        isMoving = true;
        lastSelectedPoint = selectedIndex;

        //通知副本界面更新
        selectedPointCallback(isInitAutoSelected, islock, challengeInfo, mobInfo);
                
        //更新地图相关数据
        Vector3 selectedPointPos = Points[selectedIndex].transform.localPosition;

        // Indices above 9 lie on the second map page, so 1136 is added to x. The airship then sits
        // 65 right of points with x below 300 and 55 left of the others, and 20 higher. Example:
        // index 12 at x 200 gives 1136 + 200 + 65 = 1401.
        if (selectedIndex > 9)
        {
            if (selectedPointPos.x < 300) 
            {
                selectedPointPos = new Vector3(1136 + selectedPointPos.x + 65, selectedPointPos.y + 20, selectedPointPos.z);
            }
            else
            {
                selectedPointPos = new Vector3(1136 + selectedPointPos.x - 55, selectedPointPos.y + 20 , selectedPointPos.z);
            }
            
        }
        else
        {
            if (selectedPointPos.x < 300)
            {
                selectedPointPos = new Vector3(selectedPointPos.x + 65, selectedPointPos.y + 20, selectedPointPos.z);
            }
            else if (Points.Length == 10)
            {
                selectedPointPos = new Vector3(selectedPointPos.x - 55, selectedPointPos.y + 20, selectedPointPos.z);
            }
            else
            {
                // When Points does not hold exactly ten entries, a first-page point at x 300 or
                // more scrolls the map left by 480, unless the panel is already at -480 or further
                // left, and the airship goes 65 right of the point.
                if (mapPanel.transform.localPosition.x > -480)
                {
                    mapPanel.MoveRelative(new Vector3(-480, 0, 0));
                }
                selectedPointPos = new Vector3(selectedPointPos.x + 65, selectedPointPos.y + 20, selectedPointPos.z);
            }
            
        }


        // Scale x becomes 1 when the target lies left of the current start and -1 otherwise,
        // mirroring the sprite to match the move.
        if (airShipMove.from.x - selectedPointPos.x > 0)
        {
            airShipUpDown.GetComponent<UISprite>().transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            airShipUpDown.GetComponent<UISprite>().transform.localScale = new Vector3(-1, 1, 1);
        }
        
        
        // During auto-selection the airship is placed on the target and the move-finished handler
        // is called directly, skipping the 1.5 s move. Otherwise the fade is reset, the fight
        // button scales back and the move tween plays from the previous end point.
        if (isInitAutoSelected)
        {
            airShipMove.transform.localPosition = selectedPointPos;
            airShipMove.from = selectedPointPos;
            airShipMove.to = selectedPointPos;
            onAirShipMoveFinished();
        }
        else 
        {
            airShipAlpha.ResetToBeginning();
            fightBtnScale.PlayReverse();
            airShipMove.to = selectedPointPos;
            airShipMove.duration = 1.5f;
            airShipMove.ResetToBeginning();
            airShipMove.PlayForward();
        }

        // Cleared after one selection, so only the call made right after AutoSelect passes true to
        // the owner.
        isInitAutoSelected = false;
   }

   /// <summary>
   /// Returns the three-star stage count gathered by setup.
   /// </summary>
   public int getSumStar()
    {
        return sumStar;
    }

    /// <summary>
    /// Inspector fields left empty are looked up by child name. The move and fade tweens get the
    /// finish handlers that continue the selection chain. airShipUpDown and airShipAlpha both come
    /// from the spr_ship child.
    /// </summary>
    protected override void initialize()
    {
        base.initialize();

        if (mapPanel == null)
        {
            mapPanel = getChildControl<UIScrollView>("panel");
        }

        if (airShipMove == null)
        {
            airShipMove = getChildControl<TweenPosition>("airship");
        }
        airShipMove.SetOnFinished(onAirShipMoveFinished);

        if (airShipUpDown == null)
        {
            airShipUpDown = getChildControl<TweenPosition>("spr_ship");
        }

        if (fightBtn == null)
        {
            fightBtn = getChildControl<NGUIExtraButton>("btn_fight");
        }
        fightBtn.clickCallbacks.Add(onFightBtnClicked);

        if (airShipAlpha == null)
        {
            airShipAlpha = getChildControl<TweenAlpha>("spr_ship");
        }
        airShipAlpha.SetOnFinished(onAirShipAlphaFinished);

        if (fightBtnScale == null)
        {
            fightBtnScale = getChildControl<TweenScale>("spr_fight");
        }
        
    }

    internal void OnEnable()
    { 
        mobPartyID = 0;
    }

    //是否自动选择第一个点
    private void AutoSelect(bool isLock, bool isLowLevel, int nIndex,int iMax)
    {
        // Acts only until isFirestPoint is set, which happens on the first uncleared entry or,
        // without a target, on the last entry. isInitAutoSelected is raised so the next
        // onPointClicked jumps the airship instead of animating it.
        if (!isFirestPoint)
        {
            isInitAutoSelected = true;

            if (isLock)
            {
                if (nIndex > 9)
                {
                    // For an uncleared entry past index 9 the map scrolls one page (1136) left,
                    // unless a target party was given that has already been cleared.
                    if (mobPartyID == 0 || (!Util.gameMan.player.challengeExploits.ContainsKey(mobPartyID)))
                    {
                        mapPanel.MoveRelative(new Vector3(-1136, 0, 0));
                    }
                    
                }
                // If the hero's level is too low for this entry, its required level is shown and
                // the previous entry is selected instead, or this one if it is the first.
                if (isLowLevel)
                {
                    
                    Points[nIndex].hideMainFlag(true, Points[nIndex].getTeamInfo().requireLevel);
                    if (nIndex > 0)
                    {
                        onPointClicked(nIndex - 1, Points[nIndex-1].getLockState(), Points[nIndex - 1].getTeamInfo(), Points[nIndex-1].getMobInfo());
                    }
                    else
                    {
                        onPointClicked(nIndex, Points[nIndex].getLockState(), Points[nIndex].getTeamInfo(), Points[nIndex].getMobInfo());
                    }
                }
                else
                { 
                    
                    // If the level is high enough, the entry is opened in place with zero stars,
                    // enabled, unlocked and selected.
                    Points[nIndex].showStar(0, true);
                    Points[nIndex].enablePoint();
                    Points[nIndex].setLockState(false);
                    onPointClicked(nIndex, false, Points[nIndex].getTeamInfo(), Points[nIndex].getMobInfo());
                }

                isFirestPoint = true;
            }
            else
            { 
                //当有通缉和主线任务时，不会是lock
                if (mobPartyID == 0)
                {
                    // Without a target only the last entry is selected, so this fires when every
                    // listed stage has been cleared.
                    if (nIndex == iMax - 1)
                    {
                        if (nIndex > 9)
                        {
                            mapPanel.MoveRelative(new Vector3(-1136, 0, 0));
                        }
                        onPointClicked(nIndex, Points[nIndex].getLockState(), Points[nIndex].getTeamInfo(), Points[nIndex].getMobInfo());
                        isFirestPoint = true;
                    }
                }
                else
                { 
                    // With a target, the millions digit of its id decides the scroll. For example,
                    // 5,000,003 gives 5, which is odd and above 2, so the map moves one page left;
                    // 4,000,003 gives 4 and the map stays.
                    int iMax1 = (mobPartyID / 1000000) % 10;
                    if (iMax1 > 2 && iMax1 % 2 == 1)
                    {
                        mapPanel.MoveRelative(new Vector3(-1136, 0, 0));
                    }
                    onPointClicked(nIndex, Points[nIndex].getLockState(), Points[nIndex].getTeamInfo(), Points[nIndex].getMobInfo());
                }
                
            }

            
        }
    }

    /// <summary>
    /// Forwards the fight button click to the callback stored by setup; invoking a null delegate
    /// throws if setup never ran.
    /// </summary>
    private void onFightBtnClicked(NGUIExtraControl sender)
    {
        challengeBtn(sender);
    }

    private void onBtnFooClicked(NGUIExtraControl sender)
    {

    }


}

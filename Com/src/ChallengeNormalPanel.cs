/*
 * Panel that lists the stages of one challenge chapter as a vertical slide-in list and shows the
 * player's physical power and the stage cost. setup fixes the base chapter. The difficulty tab
 * swaps in the base chapter plus an offset and rebuilds the list, and OnEnable rebuilds it once a
 * chapter is set. Network handlers registered in initialize and removed in terminate refresh the
 * power bar on token updates, hide the panel after a successful challenge and queue the
 * treasure-card panel after a successful mop-up.
 */
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using MoeOfLegends;
using Org.ValvoLix.Roc;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 挑战副本面板
/// </summary>
public sealed class ChallengeNormalPanel : NGUIExtraWidget
{
    /// <summary>
    /// 关卡项纵坐标偏移量
    /// </summary>
    public const int CHALLENGE_TEAM_ITEM_OFFSET_Y = 120;

    /// <summary>
    /// 关卡项模板
    /// </summary>
    public ChallengeNormalItem challengeNormalItemTemplate;

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public NGUIExtraButton closeBtn;

    /// <summary>
    /// 难度选项卡
    /// </summary>
    public NGUIExtraTab funcsTab;

    /// <summary>
    /// 行动力
    /// </summary>
    public UILabel physicalPowerLab;

    /// <summary>
    /// 添加行动力按钮
    /// </summary>
    public NGUIExtraButton addPhysicalPowerBtn;

    /// <summary>
    /// 消耗行动力
    /// </summary>
    public UILabel costLab;

    /// <summary>
    /// 难度注释
    /// </summary>
    public UILabel tabExplanLab;

    /// <summary>
    /// 行动力条
    /// </summary>
    public UISlider physicalPowerSdr;

    /// <summary>
    /// 关卡项列表
    /// </summary>
    private readonly List<ChallengeNormalItem> teamItems = new List<ChallengeNormalItem>();

    /// <summary>
    /// 挑战副本通用章节数
    /// </summary>
    private int origChallengeChapter;

    /// <summary>
    /// 挑战章节
    /// </summary>
    private int challengeChapter;

    /// <summary>
    /// 设置挑战队伍数据
    /// </summary>
    /// <param name="challengeChapter">挑战章节</param>
    public void setup(int challengeChapter)
    {
        // Both fields start at the same chapter. origChallengeChapter stays the base that tab
        // changes add offsets to, and challengeChapter is the chapter being listed.
        origChallengeChapter = this.challengeChapter = challengeChapter;

        refreshTeamList();
    }

	/// <summary>
	/// 启动控件
	/// </summary>
	protected override void starting() 
    {
		base.starting();

        //初始化行动力数值
        refreshPhysicalPower();
    }


	/// <summary>
	/// 关闭控件
	/// </summary>
	internal override void closing()
    {
		base.closing();
    }
	
	/// <summary>
	/// 推入/拉出控件
	/// </summary>
	/// <param name="isIn">是否推入</param>
	/// <param name="delay">推入/拉出延迟</param>
	internal override void pushing(bool isIn, float delay)
    {
		base.pushing(isIn, delay);
    }
	
	/// <summary>
	/// 弹入/弹出控件
	/// </summary>
	/// <param name="isIn">是否弹入</param>
	/// <param name="delay">弹入/弹出延迟</param>
	internal override void popping(bool isIn, float delay) 
    {
		base.popping(isIn, delay);
    }

    internal void OnEnable()
    {
        // 0 means setup has not run yet, so there is nothing to list.
        if (challengeChapter != 0)
        {
            refreshTeamList();
        }
    }


    /// <summary>
    /// 设置tokens信息
    /// </summary>
    private void refreshPhysicalPower()
    {
        // Shown against a fixed maximum of 200: a value of 150 reads 150/200 and fills the slider
        // to 0.75.
        physicalPowerLab.text = string.Format("{0}/{1}", Util.gameMan.tokens.values[(int) MOLTokens.TokenType.PHYSICAL_POWER], 200L);
        physicalPowerSdr.value = Util.gameMan.tokens.values[(int)MOLTokens.TokenType.PHYSICAL_POWER] / 200f;
    }

    /// <summary>
    /// 设置 关卡项 信息
    /// </summary>
    private void refreshTeamList()
    {
        // The loop keeps the stages the hero may see. It stops before the first stage whose
        // required level is above the hero's, and stops right after adding the first stage not yet
        // in challengeExploits. With stages A (cleared), B (uncleared) and C, the list is A, B.
        List<ChallengeTeamConf.Info> challengeChapterList = Util.confMan.challengeTeamConf.getInfoByChapterId(challengeChapter);
        List<ChallengeTeamConf.Info> maxChallengeChapter = new List<ChallengeTeamConf.Info>();
        //只显示通关的关卡和下一章
        for (int i = 0, iMax = challengeChapterList.Count; i < iMax; ++i)
        {
            ChallengeTeamConf.Info info = challengeChapterList[i];
            if (info.requireLevel > Util.gameMan.hero.level)
            {
                break;
            }
            maxChallengeChapter.Add(info);
            if (!Util.gameMan.player.challengeExploits.ContainsKey(info.partyId))
            {
                break;
            }
        }
        // Reversed so the newest reachable stage becomes item 0 at the template's position, with
        // older stages below it.
        maxChallengeChapter.Reverse();
     

        //删除多余的项
		for (int i = maxChallengeChapter.Count, iMax = teamItems.Count; i < iMax; ++i) {
			// Items beyond the new count are destroyed and then removed from teamItems, so the
			// pool shrinks to match; the remaining items are reused below.
			Destroy( teamItems[ i ].CachedGo );
		}
        if (maxChallengeChapter.Count < teamItems.Count)
        {
            teamItems.RemoveRange(maxChallengeChapter.Count, teamItems.Count - maxChallengeChapter.Count);
        }

        // int.MaxValue means there is no main quest, which leaves every item's current-task flag
        // hidden.
        int minMainQuestCode = Util.gameMan.quest.minMainQuestCode();
        QuestBaseConf.Info mainQuestConfInfo = minMainQuestCode == int.MaxValue ? null : Util.confMan.questBaseConf.getInfoById(minMainQuestCode);

        //加载关卡项
        for (int i = 0, iMax = maxChallengeChapter.Count; i < iMax; ++i)
        {
            ChallengeTeamConf.Info info = maxChallengeChapter[i];

            ChallengeNormalItem item;
			// Pooled items are reused in order; any extra items are cloned from the template and
			// added to the pool.
			if (i < teamItems.Count) {
				item = teamItems[ i ];
			}
			else {
				item = Instantiate( challengeNormalItemTemplate ) as ChallengeNormalItem;
				teamItems.Add( item );
			}
			item.name = string.Concat( "challenge_team_", i );
			// Each item sits under the template's parent, 120 units lower per index, so index 2 is
			// 240 below the template.
			item.CachedTr.parent = challengeNormalItemTemplate.CachedTr.parent;
			item.CachedTr.localPosition = new Vector3( challengeNormalItemTemplate.CachedTr.localPosition.x, challengeNormalItemTemplate.CachedTr.localPosition.y - CHALLENGE_TEAM_ITEM_OFFSET_Y * i, challengeNormalItemTemplate.CachedTr.localPosition.z );
			item.CachedTr.localScale = Vector3.one;
			item.CachedGo.SetActive( true );

            item.setup(info);


            // Items start at x 960 and slide to their laid-out position. The first four get timing
            // values 0.8, 0.7, 0.6 and 0.5 in index order; items from index 4 on get no animation
            // call.
            Vector3 fromPos = item.CachedTr.localPosition;
            fromPos.x = 960f;

            Vector3 toPos = item.CachedTr.localPosition;

            if (i == 3)
            {
                item.playAnimation(true, 0.5f, fromPos, toPos);
            }
            else if (i == 2)
            {
                item.playAnimation(true, 0.6f, fromPos, toPos);
            }
            else if (i == 1)
            {
                item.playAnimation(true, 0.7f, fromPos, toPos);
            }
            else if (i == 0)
            {
                item.playAnimation(true, 0.8f, fromPos, toPos);
            }

            if (info.partyId % 10 == 0)
            {
                //是否是boss
                teamItems[i].hideBossFlag();
                teamItems[0].showBossFlag();
            }
            else
            {
                teamItems[i].hideBossFlag();
            }

            //是否是主线任务
            if (mainQuestConfInfo != null && mainQuestConfInfo.condType == (int)MOLQuest.ConditionType.CHALLENGE_TEAM && info.partyId == mainQuestConfInfo.condParam1)
            {
                // Marks the stage that the lowest main quest asks the player to challenge.
                item.showCurrentTaskFlag();
            }
            else
            {
                item.hideCurrentTaskFlag();
            }
        }

        // The cost comes from the first stage of the full chapter list, so the chapter needs at
        // least one configured stage or this index throws.
        costLab.text = challengeChapterList[0].price.ToString();
    }

    /// <summary>
    /// 点击 关闭 按钮 触发事件
    /// </summary>
    /// <param name="sender">关闭按钮</param>
    private void onBtnCloseClicked(NGUIExtraControl sender)
    {
        Util.nguiExtraMan.destroyWidget(this);
    }

    /// <summary>
    /// 点击 添加行动力 按钮 触发事件
    /// </summary>
    /// <param name="sender"></param>
    private void onBtnAddPhysicalPowerClicked(NGUIExtraControl sender)
    {
        //促使玩家购买行动力
        Util.gameMan.tokens.onNoMorePhysicalPower();
    }

    
    protected override void initialize()
    {
        base.initialize();
        registerNetworkMessage();
    }

    protected override void terminate()
    {
        unregisterNetworkMessage();
        base.terminate();
    }

    private void registerNetworkMessage()
    {
        // Each handler is registered with the deserializer for its message type;
        // unregisterNetworkMessage passes the same triples to removeMessageCallback.
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_NTF, this.onTokenNotify, ThriftSerializerPool.getInstance().getSerializer<TokenNotify>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHALLENGE_TEAM_RES, this.onChallengeTeamResponse, ThriftSerializerPool.getInstance().getSerializer<ChallengeTeamResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHALLENGE_MOP_UP_RES, this.onChallengeMopUpResponse, ThriftSerializerPool.getInstance().getSerializer<ChallengeMopUpResponse>().deserialize);
    }

    private void unregisterNetworkMessage()
    {
        // Unregistering is skipped when the game manager or its message manager is already gone.
        if (Util.gameMan == null || Util.gameMan.msgMan == null)
        {
            return;
        }
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_NTF, this.onTokenNotify, ThriftSerializerPool.getInstance().getSerializer<TokenNotify>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHALLENGE_TEAM_RES, this.onChallengeTeamResponse, ThriftSerializerPool.getInstance().getSerializer<ChallengeTeamResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHALLENGE_MOP_UP_RES, this.onChallengeMopUpResponse, ThriftSerializerPool.getInstance().getSerializer<ChallengeMopUpResponse>().deserialize, true);
    }

    internal bool onTokenNotify(byte majorId, int minorId, object msg)
    {
        TokenNotify tokenNotify = msg as TokenNotify;
        // Only a non-empty token list is inspected, and the power display refreshes once if any
        // entry is physical power. Every handler returns true whatever the message held.
        if (tokenNotify != null && tokenNotify.Tokens != null && tokenNotify.Tokens.Count > 0)
        {
            //行动力
            for (int i = 0, iMax = tokenNotify.Tokens.Count; i < iMax; ++i)
            {
                if (tokenNotify.Tokens[i].Type == (int)MOLTokens.TokenType.PHYSICAL_POWER)
                {
                    refreshPhysicalPower();
                    break;
                }
            }
        }
        else
        {
            Debug.LogError("Receive an interrupted TokenNotify message.");
        }

        return true;
    }

    internal bool onChallengeTeamResponse(byte majorId, int minorId, object msg)
    {
        ChallengeTeamResponse challengeTeamResponse = msg as ChallengeTeamResponse;
        if (challengeTeamResponse != null)
        {
            // A successful challenge hides the panel; an error code leaves it open.
            if (challengeTeamResponse.ErrorCode == ChallengeTeamErrorCode.OK)
            { 
                Util.nguiExtraMan.hideWidget(this);
            }
        }
        else
        {
            Debug.LogError("Receive an interrupted ChallengeTeamResponse message.");
        }

        return true;
    }

    internal bool onChallengeMopUpResponse(byte majorId, int minorId, object msg)
    {
        ChallengeMopUpResponse rsp = msg as ChallengeMopUpResponse;
        if (rsp != null)
        {
            if (rsp.ErrorCode == ChallengeMopUpErrorCode.OK)
            {
                //加载战利品列表
                
                Util.nguiExtraMan.queueWidget("panel_treasure_cards", delegate() {
                    Util.nguiExtraMan.showWidget("UI/panel_treasure_cards", "panel_treasure_cards", "FunctionWidget", 2);
                });
            }
        }
        else
        {
            Debug.LogError("Receive an interrupted ChallengeMopUpResponse message.");
        }

        return true;
    }

    private void onTabFunctionsChanged(NGUIExtraControl oldTab, NGUIExtraControl newTab)
    {
        // Tab changes are ignored until setup has set a base chapter.
        if (origChallengeChapter == 0)
        {
            return;
        }

        // Tab 0 lists the base chapter, tab 1 adds 10,000,000 and tab 2 adds 20,000,000, each with
        // its own explanation text. Any other index keeps the current chapter but still rebuilds
        // the list.
        int tabIndex = funcsTab.getTabIndex(newTab);
        switch (tabIndex)
		{
		case 0:
			challengeChapter = origChallengeChapter;
            tabExplanLab.text = string.Empty;
			break;
		case 1:
			challengeChapter = origChallengeChapter + 10000000;
            tabExplanLab.text = Util._("Challenge Hard Explan");
			break;
		case 2:
			challengeChapter = origChallengeChapter + 20000000;
            tabExplanLab.text = Util._("Challenge Hero Explan");
			break;
		}
        refreshTeamList();
    }
}

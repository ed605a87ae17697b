/*
 * Panel for a chapter's star-count rewards. setup must run before starting: it stores the chapter,
 * the star total and the caller's taken-state dictionary. starting then binds one item per
 * configured reward tier and sets each button's state, the progress text and up to three reward
 * slots. A successful claim response marks the clicked item as taken.
 */
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using MoeOfLegends;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 挑战星级奖励面板
/// </summary>
public sealed class ChallengeRewardPanel2 : NGUIExtraWidget
{
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public NGUIExtraButton closeBtn;

    /// <summary>
    /// Items
    /// </summary>
    public ChallengeStarRewardItem[] starRewardItems;

    /// <summary>
    /// 星级统计
    /// </summary>
    private int sumStarCount;

    /// <summary>
    /// 选中章节
    /// </summary>
    private int selectedChapter;

    /// <summary>
    /// 星级领取状态
    /// </summary>
    private Dictionary<int, bool> takenStarRewardStates = new Dictionary<int, bool>();

    /// <summary>
    /// 设置主界面数据
    /// </summary>
    /// <param name="sumStar">星级数</param>
    public void setup(int challengeChapter, int sumStar, Dictionary<int, bool> takenStarReward)
    {
        sumStarCount = sumStar;
        selectedChapter = challengeChapter;
        // The caller's dictionary object itself is kept, not a copy, so the caller's later changes
        // are seen on the next refresh.
        takenStarRewardStates = takenStarReward;
    }


	/// <summary>
	/// 启动控件
	/// </summary>
	protected override void starting() 
    {
		base.starting();

        //根据章节选择 加载 组件
        List<ChallengeStarRewardConf.Info> infoList = Util.confMan.challengeStarRewardConf.getInfoById(selectedChapter);

        // starRewardItems is indexed in step with the config list, so it needs at least as many
        // items as there are tiers. Each item gets the tier's required stars, which it later sends
        // as the claimed star.
        for (int i = 0, iMax = infoList.Count; i < iMax; ++i)
        { 
            starRewardItems[i].setup(selectedChapter, infoList[i].requireStars);
        }

        
        //状态刷新
        freshBtnState();
        freshMsg();
        freshItems();

           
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


    /// <summary>
    /// 刷新奖励状态
    /// </summary>
    private void freshBtnState()
    {
        //根据星级显示奖励状态
        List<ChallengeStarRewardConf.Info> infoList = Util.confMan.challengeStarRewardConf.getInfoById(selectedChapter);
        for (int i = 0, iMax = infoList.Count;i<iMax;++i)
        {
            // A reached tier looks up takenStarRewardStates by its required stars, so the
            // dictionary needs a key for every reached tier. A taken tier shows as accepted and
            // disabled; an untaken one is enabled; an unreached one is disabled with the
            // cannot-claim text.
            if (sumStarCount >= infoList[i].requireStars)
            {
                if (takenStarRewardStates[infoList[i].requireStars])
                {
                    starRewardItems[i].setStarRewardBtnDisable(true);
                }
                else
                { 
                    starRewardItems[i].setStarRewardBtnEnable();
                }
            }
            else 
            {
                starRewardItems[i].setStarRewardBtnDisable(false);
            }
        }

    }


    /// <summary>
    /// 刷新提示信息
    /// </summary>
    private void freshMsg()
    {
        List<ChallengeStarRewardConf.Info> infoList = Util.confMan.challengeStarRewardConf.getInfoById(selectedChapter);
        for (int i = 0, iMax = infoList.Count; i < iMax; ++i)
        {
            starRewardItems[i].setMsg(sumStarCount, infoList[i].requireStars);                      
        }
    }

    /// <summary>
    /// 刷新战利品条目
    /// </summary>
    private void freshItems()
    {
        List<ChallengeStarRewardConf.Info> infoList = Util.confMan.challengeStarRewardConf.getInfoById(selectedChapter);
        for (int i = 0, iMax = infoList.Count; i < iMax; ++i)
        {
            //获取启明星领奖物品
            int temp = 0;
            List<InvLootConf.Info> InvList = Util.confMan.invLootConf.getInfoById(infoList[i].lootId);

            // Only the first three loot entries are shown, in slots 0 to 2. A tier with a single
            // entry fills slot 0 and leaves the other slots as they were.
            if (InvList.Count >= 1)
            {
                starRewardItems[i].setRewardItem(temp, InvList[0].invId, InvList[0].count);
                temp += 1;
            }
            if (InvList.Count >= 2)
            {
                starRewardItems[i].setRewardItem(temp, InvList[1].invId, InvList[1].count);
                temp += 1;
            }
            if (InvList.Count >= 3)
            {
                starRewardItems[i].setRewardItem(temp, InvList[2].invId, InvList[2].count);
                temp += 1;
            }                  
        }
            
    }


    /// <summary>
    /// 点击 关闭 按钮 触发事件
    /// </summary>
    /// <param name="sender">关闭按钮</param>
    private void onBtnCloseClicked(NGUIExtraControl sender)
    {
        Util.nguiExtraMan.destroyWidget(this);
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
        // Registered in initialize and removed in terminate, so the response is handled only while
        // the panel exists.
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHALLENGE_STAR_REWARD_GET_RES, this.onChallengeStarGetRespone, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<ChallengeStarRewardGetResponse>().deserialize);
    }

    private void unregisterNetworkMessage()
    {
        if (Util.gameMan == null || Util.gameMan.msgMan == null)
        {
            return;
        }
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHALLENGE_STAR_REWARD_GET_RES, this.onChallengeStarGetRespone, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<ChallengeStarRewardGetResponse>().deserialize, true);
    }

    internal bool onChallengeStarGetRespone(byte majorId, int minorId, object msg)
    {
        ChallengeStarRewardGetResponse rsp = msg as ChallengeStarRewardGetResponse;
        if (rsp != null)
        {
            if (rsp.ErrorCode == ChallengeStarRewardGetErrorCode.OK)
            {
                // On success, every item whose click flag is set is shown as accepted; only the
                // item's setup clears that flag.
                for (int i = 0, iMax = starRewardItems.Length; i < iMax; ++i)
                { 
                    if (starRewardItems[i].getClickedState())
                    {
                        starRewardItems[i].setStarRewardBtnDisable(true);
                    }
                }
            }
        }

        return true;
    }

}

/*
 * One star-reward tier, with a claim button, a progress label and three reward slots. setup stores
 * the chapter and the tier's required star count, and a button click sends them in a reward
 * request. The owning panel sets the button state and slots, and reads getClickedState when the
 * server answers.
 */
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using MoeOfLegends;
using Org.ValvoLix.Roc;
using System;
using UnityEngine;

/// <summary>
/// 挑战星级奖励项
/// </summary>
public sealed class ChallengeStarRewardItem : NGUIExtraSubWidget
{
    /// <summary>
    /// 领取按钮
    /// </summary>
    public NGUIExtraButton getStarReward;

    /// <summary>
    /// 启明星数量
    /// </summary>
    public UILabel condLab;

    /// <summary>
    /// 奖励物品格子
    /// </summary>
    public NGUIExtraIconButton[] rewardSlots = new NGUIExtraIconButton[3] { null, null, null };

    /// <summary>
    /// 星级统计数
    /// </summary>
    private int sumStarCount;


    /// <summary>
    /// 选中章节
    /// </summary>
    private int selectedChapter;


    /// <summary>
    /// 是否已点击领取
    /// </summary>
    private bool isClicked;


    /// <summary>
    /// The sumStars argument holds the tier's star requirement as passed in by the panel; isClicked
    /// is cleared for the new tier.
    /// </summary>
    public void setup(int nChapter, int sumStars)
    {
        sumStarCount = sumStars;
        selectedChapter = nChapter;

        isClicked = false;
    }

    /// <summary>
    /// 按钮设置可用的状态
    /// </summary>
    public void setStarRewardBtnEnable()
    {
        getStarReward.textLab.text = Util._("Can take reward");
        getStarReward.Enable = true;
    }

    /// <summary>
    /// 按钮设置不可用的状态
    /// </summary>
    public void setStarRewardBtnDisable(bool isAlreadyTaken)
    {
        if (isAlreadyTaken)
        {
            getStarReward.textLab.text = Util._("Accepted");
            getStarReward.Enable = false;
        }
        else
        {
            getStarReward.textLab.text = Util._("Cant take star reward");
            getStarReward.Enable = false;
        }
    }


    public void setMsg(int nSumStars, int requireStars)
    {
        
        if (nSumStars >= requireStars)
        {
            condLab.text = string.Format(" {0}/{1}", nSumStars, requireStars);
        }
        else
        {
            condLab.text = string.Format(" {0}/{1}", nSumStars, requireStars);
        }
             
    }

    /// <summary>
    /// 刷新奖品
    /// </summary>
    public void freshRewardItem()
    {
        // Hides every slot; setRewardItem shows a slot again.
        for (int i = 0; i < rewardSlots.Length; ++i)
        {
            rewardSlots[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 是否点击领取
    /// </summary>
    /// <returns></returns>
    public bool getClickedState()
    {
        return isClicked;
    }

    /// <summary>
    /// 初始化战利品
    /// </summary>
    public void setRewardItem(int idx, int invCode, long invCount)
    {
        // idx must be 0 to 2. The slot keeps the item code as UserData, colours its frame by the
        // item's quality and shows the count only when it is above 1. The icon atlas is loaded
        // through the resource manager and applied to the slot's content sprite by
        // Util.onUISpriteLoaded, using the file name without .unity3d as the asset name.
        rewardSlots[idx].gameObject.SetActive(true);
        rewardSlots[idx].UserData = invCode;

        InvBaseConf.Info invBaseConfInfo = Util.confMan.invBaseConf.getInfoById(invCode);
        rewardSlots[idx].frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)invBaseConfInfo.quality);
        rewardSlots[idx].showFrame(true);
        rewardSlots[idx].txtLayers[0].text = invBaseConfInfo.name;
        if (invCount > 1)
        {
            rewardSlots[idx].txtLayers[1].text = invCount.ToString();
        }
        else
        {
            rewardSlots[idx].txtLayers[1].text = string.Empty;
        }
        Util.resMan.loadResource(string.Concat("prefabs/icons/", invBaseConfInfo.iconFileName)
                        , invBaseConfInfo.iconFileName.Replace(".unity3d", string.Empty)
                        , typeof(UIAtlas)
                        , 0
                        , Util.onUISpriteLoaded
                        , new Util.UISpriteLoadedUserData(rewardSlots[idx].contentSpr, invBaseConfInfo.iconSpriteName)
                        , "Icon"
                        , false
                        , false);

    }


    protected override void initialize()
    {
        base.initialize();

        if (getStarReward == null)
        {
            getStarReward = getChildControl<NGUIExtraButton>("btn_action");
        }
        getStarReward.clickCallbacks.Add(onBtnGetRewardClicked);

        if (condLab == null)
        {
            condLab = getChildControl<UILabel>("lab_condition");
        }

        // Slots are always looked up by the names btn_reward_slot_0 to btn_reward_slot_2,
        // replacing whatever the array held, and their clicks go to the shared inventory handler.
        for (int i = 0; i < rewardSlots.Length; ++i)
        { 
            rewardSlots[i] = getChildControl<NGUIExtraIconButton>("btn_reward_slot_" + i);
            rewardSlots[i].clickCallbacks.Add(MOLStorage.onBtnInventoryClicked);
        }
    }

	/// <summary>
	/// 启动控件
	/// </summary>
	protected override void starting() 
    {
		base.starting();
		
    }

	/// <summary>
	/// 终结控件
	/// </summary>
	protected override void terminate() 
    {
		base.terminate();
    }

    /// <summary>
    /// 领取战利品
    /// </summary>
    /// <param name="selectedChapter"></param>
    /// <param name="selectedStar"></param>
    private void getReward(int selectedChapter, int selectedStar)
    {
        
        // No request is sent while the game manager reports a star-reward claim in progress.
        // Otherwise the click flag is set before sending, so the panel can find this item when the
        // response arrives.
        if (Util.gameMan.isDoing(GameMan.DoingThing.CHALLENGE_GET_STAR_REWARD))
        {
            return;
        }
        isClicked = true;

        ChallengeStarRewardGetRequest getStarRewardInfo = new ChallengeStarRewardGetRequest();
        getStarRewardInfo.Chapter = selectedChapter;
        getStarRewardInfo.Star = selectedStar;

        Util.gameMan.msgMan.send(getStarRewardInfo.MajorId, getStarRewardInfo.MinorId, getStarRewardInfo, ThriftSerializerPool.getInstance().getSerializer<ChallengeStarRewardGetRequest>());
    }

    private void onBtnGetRewardClicked(NGUIExtraControl sender)
    {
        // Sends the stored chapter and the tier's required star count.
        getReward(selectedChapter, sumStarCount);
    }


    private void onBtnFooClicked(NGUIExtraControl sender)
    {

    }
}

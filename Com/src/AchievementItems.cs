/*
 * Shows one achievement row: its description, its progress as current over max, and the reward
 * icon with its amount. The button and completion stamp take one of three states: claimable,
 * already claimed, or not yet reached. A caller fills the row through the setters, and the stored
 * code is what a click on the button sends to the server as a reward request. initialize looks up
 * any control not set in the inspector by its child name, so the setters depend on it having run
 * first.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using MoeOfLegends;
using Org.ValvoLix.Roc;

//功绩系统实现类
public sealed class AchievementItems : NGUIExtraSubWidget
{
    /// <summary>
    /// 成就描述.
    /// </summary>
    public UILabel infoDescLab;

    /// <summary>
    /// 成就值描述.
    /// </summary>
    public UILabel valueLab;

    /// <summary>
    /// 钱币描述.
    /// </summary>
    public UILabel tokenValue;

    /// <summary>
    /// 奖励对应的图标.
    /// </summary>
    public UISprite iconSpr;

    /// <summary>
    /// 操作按钮.
    /// </summary>
    public NGUIExtraButton actionBtn;

    /// <summary>
    /// 完成印章.
    /// </summary>
    public NGUIExtraIconButton completeBtn;

    /// <summary>
    /// 背景图上色
    /// </summary>
    public static Color32 FINISHED_COLOR = new Color32(41, 143, 29, 255);

    /// <summary>
    /// 成就code
    /// </summary>
    private int achievementCode;
    //成就中的最大值
    private int maxAchievementValue;

    
    /// <summary>
    /// 设置完成设置
    /// </summary>
    public void setActionBtnActive()
    {
        // Puts the row in its claimable state: the stamp is hidden and the button is enabled with
        // the reward text. setActionBtnDisable sets the other two states.
        if (actionBtn != null)
        {
            actionBtn.setText(Util._("Get Reward"));
            completeBtn.gameObject.SetActive(false);
            actionBtn.Enable = true;
        }
    }

    /// <summary>
    /// 已经领取成就奖励了，不可再领取
    /// </summary>
    public void setActionBtnDisable(bool isTaken)
    {
        if (actionBtn != null)
        {
            //已经领取奖赏了，或者未达到领取条件
            if (isTaken)
            {
                // Claimed state: the button is locked and the stamp is shown with only its middle
                // text layer visible and its background tinted FINISHED_COLOR.
                actionBtn.setText(Util._("Already Got Reward"));
                actionBtn.Enable = false;
                completeBtn.gameObject.SetActive(true);
                completeBtn.showTextlayer(NGUIExtraIconButton.TextLayer.TOP, false);
				completeBtn.showTextlayer(NGUIExtraIconButton.TextLayer.MIDDLE, true);
                completeBtn.showTextlayer(NGUIExtraIconButton.TextLayer.BOTTOM, false);
                completeBtn.backgroundSpr.color = FINISHED_COLOR;
            }
            else
            {
                // Not-yet-reached state: the button is locked and the stamp is hidden, so the row
                // shows neither a claim option nor completion.
                actionBtn.setText(Util._("NotGet"));
                actionBtn.Enable = false;
                completeBtn.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 设置成就描述.
    /// </summary>
    /// <param name="sDesc">s desc.</param>
    public void setDesc(string sDesc)
    {
        if (infoDescLab != null)
        {
            infoDescLab.text = sDesc;
        }
    }

    /// <summary>
    /// 设置成就值 
    /// 49550 -> 4w
    /// </summary>
    /// <param name="currentValue">当前值</param>
    /// <param name="maxValue">最大值</param>
    public void setValue(int currentValue, int maxValue)
    {
        int w = 0;
        int temp = 0;
        // This is stored before the label check below, so getAchievementMaxValue reflects the last
        // call even when valueLab is missing.
        this.maxAchievementValue = maxValue;

        string strCur;
        // Values of 10000 and up are shown in whole units of ten thousand, truncated by integer
        // division. For example, 49550 becomes 4 and prints as "4w", while 9999 prints unchanged.
        if (currentValue >= 10000)
        {
            w = (int)(currentValue / 10000);
            strCur = string.Format(Util._("{0}w"), w.ToString());
        }
        else
        {
            strCur = currentValue.ToString();
        }

        string strMax;

        if (maxValue >= 10000)
        {
            temp = (int)(maxValue / 10000);
            strMax = string.Format(Util._("{0}w"), temp.ToString());
        }
        else
        {
            strMax = maxValue.ToString();
        }

        if (valueLab != null)
        {
            // The color markup depends only on the raw values, not the shortened text. For
            // example, 49550 of 50000 shows "4w/5w" in the unfinished color.
            if (currentValue >= maxValue)
            {
                valueLab.text = string.Format("[43ff42]{0}/{1}[-]", strCur, strMax);
            }
            else
            {
                valueLab.text = string.Format("[FCDB42]{0}/{1}[-]", strCur, strMax);
            }
        }
    }

    /// <summary>
    /// 设置要奖励的钱币及数量
    /// </summary>
    /// <param name="isGolden">true金钱，false银钱</param>
    /// <param name="lootId">数量id</param>
    public void setToken(bool isGolden, int lootId)
    {
        if (iconSpr != null && tokenValue != null)
        {
            // isGolden only picks the sprite. The count shown comes from the first loot entry
            // configured for lootId.
            if (isGolden)
            {
                iconSpr.spriteName = "ui_sprscale_jingbi";
            }
            else
            {
                iconSpr.spriteName = "ui_sprscale_yinbi";
            }

            List<InvLootConf.Info> infos = Util.confMan.invLootConf.getInfoById(lootId);
            tokenValue.text = infos[0].count.ToString();
        }
    }

    /// <summary>
    /// 设置成就code.
    /// </summary>
    /// <param name="code">Code.</param>
    public void setAchievementCode(int code)
    {
        // onBtnActionClicked sends this code, so it must be set before the button can be clicked.
        this.achievementCode = code;
    }

    /// <summary>
    /// 获取成就code.
    /// </summary>
    /// <returns>The achievement code.</returns>
    public int getAchievementCode()
    {
        return this.achievementCode;
    }

    /// <summary>
    /// 获取成就中的最大值(如:杀冰鸟数的最大值).
    /// </summary>
    /// <returns>The achievement max value.</returns>
    public int getAchievementMaxValue()
    {
        return maxAchievementValue;
    }

    /// <summary>
    /// 功能组件初始化.
    /// </summary>
    protected override void initialize()
    {
        base.initialize();
        // Fields assigned in the inspector are kept, and only missing ones are looked up by child
        // name.
        if (infoDescLab == null)
        {
            infoDescLab = this.getChildControl<UILabel>("lab_description");
        }

        if (valueLab == null)
        {
            valueLab = this.getChildControl<UILabel>("lab_value");
        }

        if (tokenValue == null)
        {
            tokenValue = this.getChildControl<UILabel>("lab_reward_info");
        }

        if (iconSpr == null)
        {
            iconSpr = this.getChildControl<UISprite>("spr_reward_icon");
        }

        if (actionBtn == null)
        {
            actionBtn = this.getChildControl<NGUIExtraButton>("btn_action");
        }

        // The click handler is attached each time initialize runs, after actionBtn has been
        // resolved.
        actionBtn.clickCallbacks.Add(onBtnActionClicked);
        if (completeBtn == null)
        {
            completeBtn = this.getChildControl<NGUIExtraIconButton>("btn_stamp");
        }
    }

    /// <summary>
    /// 组件状态开始.
    /// </summary>
    protected override void starting()
    {
        base.starting();

    }

    /// <summary>
    /// 组件状态终止.
    /// </summary>
    protected override void terminate()
    {
        base.terminate();
    }

    //点击领取奖励  成就仅供属性成就拥有
    private void onBtnActionClicked(NGUIExtraControl sender)
    {
        // While a reward request is marked as in progress, further clicks send nothing.
        if (Util.gameMan.isDoing(GameMan.DoingThing.ACHIEVEMENT_GET_REWARD))
        {
            return;
        }

        QuestAchievementGetRewardRequest request;
        request = new QuestAchievementGetRewardRequest();
        request.AchievementCode = achievementCode;
        // The request is serialized with the pooled Thrift serializer for its type and sent under
        // its major and minor ids.
        Util.gameMan.msgMan.send<QuestAchievementGetRewardRequest>((byte)request.MajorId, (int)request.MinorId, request, ThriftSerializerPool.getInstance().getSerializer<QuestAchievementGetRewardRequest>());

        // Marks the request as in progress with 5f, which the guard above checks. Nothing in this
        // class clears the mark or handles the reply.
        Util.gameMan.setDoing(GameMan.DoingThing.ACHIEVEMENT_GET_REWARD, 5f);
    }
}

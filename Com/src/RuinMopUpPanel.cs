/*
 * Runs an automatic ruin mop-up and keeps a scrolling log of it. When it starts, it hides the
 * parent widget and sends a RuinMopUpRequest, and FixedUpdate sends another each time the timer
 * passes 5000 ms. Each RuinMopUpResponse is appended to the log, and setCurrentMopUpInfo shows the
 * accumulated time and the monster names of the floor after lastFloor, which the responses
 * advance. The cancel button toggles isCancel to pause or resume requests, a bag-full response
 * pauses them, and reaching the top floor stops them for good. Closing shows the parent widget
 * again.
 */
using System.Text;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using MoeOfLegends;
using Org.ValvoLix.Roc;
using UnityEngine;
using Util = MoeOfLegends.Util;

/// <summary>
/// 副本扫荡面板
/// </summary>
public class RuinMopUpPanel : NGUIExtraWidget
{
    private const int DETAIL_OFFSET_Y = 100;

    public NGUIExtraButton closeBtn;
    public UIScrollView detailScrollView;
    public UILabel labDetailContent;
    public UILabel labDetail;
    public NGUIExtraButton cancelBtn;
    public UILabel labTargetContent;

    private TimerInMillis timer;
    private bool isReachMaxFloor = false;//是否达到副本最大层数
    /// <summary>
    /// Floor number from the last OK response; it is 0 until the first one arrives, and the preview
    /// targets lastFloor + 1.
    /// </summary>
    private int lastFloor = 0;
    /// <summary>
    /// Sum of the elapsed time of each completed tick, so it grows by at least 5000 per repeated
    /// request.
    /// </summary>
    private long totalMiliSeconds = 0;//副本计时器
    /// <summary>
    /// True while paused by the cancel button or a full bag; FixedUpdate sends nothing while it is
    /// set.
    /// </summary>
    private bool isCancel = false;
    private bool isMobKilled = false;
    private NGUIExtraWidget parentWidget;

    /// <summary>
    /// Stores the flag that suppresses the first preview and the widget to hide while this panel is
    /// open.
    /// </summary>
    public void setup(int fromFloor, bool isMobKilled, NGUIExtraWidget parentWidget)
    {
        this.isMobKilled = isMobKilled;
        this.parentWidget = parentWidget;
    }

    #region NGUIExtraControl
    protected override void starting()
    {
        base.starting();

        cancelBtn.textLab.text = Util._("Cancel Mop Up");
        sendRuinMopUpRequest();
        // The first preview is drawn before any response arrives, so with lastFloor at 0 it shows
        // floor 1 unless isMobKilled is set.
        setCurrentMopUpInfo();

        //隐藏父级面板
        if (parentWidget != null)
            parentWidget.CachedGo.SetActive(false);
    }

    internal override void closing()
    {
        //显示父级面板
        if (parentWidget != null)
            parentWidget.CachedGo.SetActive(true);

        base.closing();
    }

    internal override void pushing(bool isIn, float delay)
    {
        base.pushing(isIn, delay);
    }

    internal override void popping(bool isIn, float delay)
    {
        base.popping(isIn, delay);
    }
    #endregion

    private void sendRuinMopUpRequest()
    {
        RuinMopUpRequest mopUpReq = new RuinMopUpRequest();
        Util.gameMan.msgMan.send(mopUpReq.MajorId, mopUpReq.MinorId, mopUpReq,
            ThriftSerializerPool.getInstance().getSerializer<RuinMopUpRequest>());
    }

    private void FixedUpdate()
    {
        if (isReachMaxFloor || isCancel)
            return;

        long elapsedTime = timer.getElapsedTime();
        //副本扫荡时间计算，每过5000毫秒去扫荡
        if (elapsedTime >= 5000)
        {
            // The actual elapsed time is added, not 5000, so any overrun is counted; for example,
            // 5020 ms adds 5020.
            totalMiliSeconds += elapsedTime;
            //发送副本扫荡请求
            sendRuinMopUpRequest();
            setCurrentMopUpInfo();
            timer.update();
        }
    }

    private void setCurrentMopUpInfo(bool isEnd = false)
    {
        // Example: 3,725,000 ms gives 3725 s, which is 1 h, 2 min and 5 s, shown as "01:02:05".
        long totalSeconds = totalMiliSeconds / 1000;
        long totH = totalSeconds / 3600;
        long totM = totalSeconds % 3600 / 60;
        long totS = totalSeconds % 60;
        string consumeTime = string.Format("{0:00}:{1:00}:{2:00}", totH, totM, totS);
        //当前扫荡信息
        if (!isEnd)
            labDetail.text = string.Format(Util._("Mopping up, total cost time [EB6161]{0}[-]"), consumeTime);
        else
            labDetail.text = string.Format(Util._("Mopping up end, total cost time [EB6161]{0}[-]"), consumeTime);

        // 如果一开始怪物就全部死亡过了，则不显示下一层所遇到的怪物信息
        if (lastFloor == 0 && isMobKilled)
        {
            labTargetContent.text = string.Empty;
            return;
        }

        SceneRuinConf.Info ruinInfo = null;
        // Config rows are keyed by the default ruin code and a floor number; a floor with no row,
        // such as one past the last, clears the target label.
        SceneRuinConf.JoinKey joinKey = new SceneRuinConf.JoinKey(RuinPanel.DEFAULT_RUIN_CODE, lastFloor + 1);
        if (Util.confMan.sceneRuinConf.getJoinMap().ContainsKey(joinKey))
            ruinInfo = Util.confMan.sceneRuinConf.getInfoByJoin(joinKey);
        if (ruinInfo != null)
        {
            StringBuilder tmpBuilder = new StringBuilder();
            //怪物信息显示
            MobPartyConf.Info partyInfo = Util.confMan.mobPartyConf.getInfoById(ruinInfo.partyId);
            MobHeroConf.Info mobInfo = null;
            // Slots 0 to 8 of the first wave are checked in order; ids of 0 or less and ids
            // without a mobHeroConf entry are skipped, and each name found goes on its own line.
            if (partyInfo.wave1Slot0HeroId > 0)
            {
                mobInfo = Util.confMan.mobHeroConf.getInfoById(partyInfo.wave1Slot0HeroId);
                if (mobInfo != null)
                    tmpBuilder.AppendLine(mobInfo.name);
            }
            if (partyInfo.wave1Slot1HeroId > 0)
            {
                mobInfo = Util.confMan.mobHeroConf.getInfoById(partyInfo.wave1Slot1HeroId);
                if (mobInfo != null)
                    tmpBuilder.AppendLine(mobInfo.name);
            }
            if (partyInfo.wave1Slot2HeroId > 0)
            {
                mobInfo = Util.confMan.mobHeroConf.getInfoById(partyInfo.wave1Slot2HeroId);
                if (mobInfo != null)
                    tmpBuilder.AppendLine(mobInfo.name);
            }
            if (partyInfo.wave1Slot3HeroId > 0)
            {
                mobInfo = Util.confMan.mobHeroConf.getInfoById(partyInfo.wave1Slot3HeroId);
                if (mobInfo != null)
                    tmpBuilder.AppendLine(mobInfo.name);
            }
            if (partyInfo.wave1Slot4HeroId > 0)
            {
                mobInfo = Util.confMan.mobHeroConf.getInfoById(partyInfo.wave1Slot4HeroId);
                if (mobInfo != null)
                    tmpBuilder.AppendLine(mobInfo.name);
            }
            if (partyInfo.wave1Slot5HeroId > 0)
            {
                mobInfo = Util.confMan.mobHeroConf.getInfoById(partyInfo.wave1Slot5HeroId);
                if (mobInfo != null)
                    tmpBuilder.AppendLine(mobInfo.name);
            }
            if (partyInfo.wave1Slot6HeroId > 0)
            {
                mobInfo = Util.confMan.mobHeroConf.getInfoById(partyInfo.wave1Slot6HeroId);
                if (mobInfo != null)
                    tmpBuilder.AppendLine(mobInfo.name);
            }
            if (partyInfo.wave1Slot7HeroId > 0)
            {
                mobInfo = Util.confMan.mobHeroConf.getInfoById(partyInfo.wave1Slot7HeroId);
                if (mobInfo != null)
                    tmpBuilder.AppendLine(mobInfo.name);
            }
            if (partyInfo.wave1Slot8HeroId > 0)
            {
                mobInfo = Util.confMan.mobHeroConf.getInfoById(partyInfo.wave1Slot8HeroId);
                if (mobInfo != null)
                    tmpBuilder.AppendLine(mobInfo.name);
            }
            labTargetContent.text = tmpBuilder.ToString();
        }
        else
            labTargetContent.text = string.Empty;
    }

    //=====================================================================================
    //一般事件
    //=====================================================================================
    private void onBtnCloseClicked(NGUIExtraControl sender)
    {
        Util.nguiExtraMan.destroyWidget(this);
    }

    private void onBtnCancelClicked(NGUIExtraControl sender)
    {
        // After the top floor is reached the button does nothing, so mopping cannot restart from
        // this panel.
        if (isReachMaxFloor)
            return;

        // Each press flips the pause state, and the label shows the action the next press will
        // take.
        isCancel = !isCancel;
        //如果正在扫荡时
        if (isCancel)
            cancelBtn.textLab.text = Util._("Start Mop Up");
        else
            cancelBtn.textLab.text = Util._("Cancel Mop Up");
    }

    //=====================================================================================
    //消息事件
    //=====================================================================================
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
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.RUIN_MOP_UP_RES, this.onRuinMopUpResponse, ThriftSerializerPool.getInstance().getSerializer<RuinMopUpResponse>().deserialize);
    }

    private void unregisterNetworkMessage()
    {
        if (Util.gameMan == null || Util.gameMan.msgMan == null)
        {
            return;
        }
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.RUIN_MOP_UP_RES, this.onRuinMopUpResponse, ThriftSerializerPool.getInstance().getSerializer<RuinMopUpResponse>().deserialize, true);
    }

    internal bool onRuinMopUpResponse(byte majorId, int minorId, object msg)
    {
        RuinMopUpResponse mopUpResp = msg as RuinMopUpResponse;
        if (mopUpResp != null)
        {
            StringBuilder tmpBuilder = new StringBuilder();
            // A newline separates this entry from earlier log text; the first entry gets none.
            if (labDetailContent.text != string.Empty)
                tmpBuilder.AppendLine();
            // Any error code other than the three handled below adds only the separator newline.
            if (mopUpResp.ErrorCode == RuinMopUpErrorCode.OK)
            {
                tmpBuilder.Append(string.Format(Util._("The {0} floor [FDE51F]Reward:[-] "), mopUpResp.Floor));
                // lastFloor advances only on OK responses; the next-floor preview picks it up at
                // the next tick's setCurrentMopUpInfo call, not here.
                lastFloor = mopUpResp.Floor;
                // A floor with no loot, no experience and no ruin coins is logged as moving on to
                // the next floor.
                if ((mopUpResp.LootInfoList == null || mopUpResp.LootInfoList.Count == 0)
                    && mopUpResp.GetExp == 0 && mopUpResp.GetRuinCoins == 0)
                {
                    tmpBuilder.Append(Util._("Entering the next floor"));
                }
                else
                {
                    //新获得的道具
                    if (mopUpResp.LootInfoList != null)
                    {
                        foreach (RuinLootInfo itemInfo in mopUpResp.LootInfoList)
                        {
                            // Each loot entry is written as config name and count; for example,
                            // name "Stone" with count 3 gives "Stonex3 ".
                            InvBaseConf.Info invInfo = Util.confMan.invBaseConf.getInfoById(itemInfo.InvCode);
                            tmpBuilder.Append(string.Format("{0}x{1} ", invInfo.name, itemInfo.InvCount));
                        }
                    }
                    //经验
                    if (mopUpResp.GetExp > 0)
                        tmpBuilder.Append(string.Format("[9DFBB1]EXP[-]x{0} ", mopUpResp.GetExp));
                    //副本币
                    if (mopUpResp.GetRuinCoins > 0)
                        tmpBuilder.Append(string.Format(Util._("[9DFBB1]Ruin Coins[-]x{0}"), mopUpResp.GetRuinCoins));
                }
            }
            else if (mopUpResp.ErrorCode == RuinMopUpErrorCode.REACH_MAX_FLOOR)//达到最高层数
            {
                // Stops both FixedUpdate and the cancel button for good, and redraws the time line
                // with the end wording.
                isReachMaxFloor = true;
                tmpBuilder.Append(Util._("Reach max floor"));
                setCurrentMopUpInfo(true);
            }
            else if (mopUpResp.ErrorCode == RuinMopUpErrorCode.BAG_IS_FULL)//背包已满
            {
                // Pauses further requests the same way the cancel button does.
                isCancel = true;
                tmpBuilder.Append(Util._("Your bag is full"));
            }

            // New text is appended to the log, and the scroll view is reset so its position
            // matches the new content.
            labDetailContent.text += tmpBuilder.ToString();
            detailScrollView.ResetPosition();
        }
        else
            Debug.LogError("Receive an interrupted RuinMopUpResponse message.");
        
        return true;
    }
}

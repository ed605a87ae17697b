/*
 * Drives a worship panel with two views, one for worshipping another player and one for collecting
 * what others' worship of the local player has earned. setup stores the target and view, sends a
 * role-info request and a worship-info request, and shows the matching panel; the responses fill
 * the formation icons, the reward previews, the blackboards or the worship log and silver labels.
 * A worship click snapshots token totals into the *MaxNumMark fields, and token and inventory
 * notifications caused by worship are turned into deltas queued in rewardInfoQueue. After a
 * successful worship response, fixedUpdate drains that queue into the six reward icons on a
 * half-second stagger, and the last step re-enables input.
 */
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Fenbemex.ExMethod.IOSSafeLinq;
using Org.ValvoLix.Roc;
using Fenbemex.ExMethod.Collection;
using MoeOfLegends;
using System.Text;
using System.Collections.Generic;
using System;
using UnityEngine;

public sealed class WorshipPanel : NGUIExtraWidget
{
    #region 常量
    /// <summary>
    /// The cap on silver shown as already collected; once rewardedCount * SILVER_FACTOR reaches it,
    /// refreshWorshipSelf disables the collect button, e.g. 200 collected worships * 1000 = 200000.
    /// </summary>
    private const int GET_SILVER_MAXIMUM = 200 * 1000; //被膜拜获得银币上限
    private const int SILVER_FACTOR = 1 * 1000; //银币系数
    /// <summary>
    /// Indexed by worship type 1 or 2 when the confirmation prompt is built; type 0 sends its
    /// request without a prompt.
    /// </summary>
    private readonly string[] WORSHIP_TIP_TXT_ARR = new string[]
    {Util._("whether to free worship?"),Util._("whether use 10 gold to worship?"),Util._("whether use 100 gold to worship?")};
    /// <summary>
    /// Each per-level worship count from the info response is compared to this value to build the
    /// flags passed to refreshWorshipOther.
    /// </summary>
    private const long CAN_WORSHIP = 0;  //能膜拜的标注(剩余膜拜次数):为0时表示已经膜拜过了
    #endregion 常量

    #region 变量
    /// <summary>
    /// 2级奖励的物品按钮数组
    /// </summary>
    public NGUIExtraIconButton[] reward2BtnArr;

    /// <summary>
    /// 1级奖励的物品按钮数组
    /// </summary>
    public NGUIExtraIconButton[] reward1BtnArr;

    /// <summary>
    /// 0级奖励的物品按钮数组
    /// </summary>
    public NGUIExtraIconButton[] reward0BtnArr;

    /// <summary>
    /// 奖励图标按钮数组,固定为6个
    /// </summary>
    public NGUIExtraIconButton[] rewardIconArr;

    /// <summary>
    /// 对方阵法的图标按钮列表,固定为5个
    /// </summary>
    public NGUIExtraIconButton[] worshipFormationArr;

    /// <summary>
    /// 三个膜拜aikon按钮
    /// </summary>
    public NGUIExtraButton[] worshipOtherBoardBtn;

    /// <summary>
    /// 领取按钮
    /// </summary>
    public NGUIExtraButton worpSelfReceiveBtn;

    /// <summary>
    /// 底部的被膜拜者的描述文本
    /// </summary>
    public UILabel worshipSelfCanGetLab;

    /// <summary>
    /// 底部的被膜拜者的描述文本
    /// </summary>
    public UILabel worshipSelfGotSilverLab;

    /// <summary>
    /// 中间的被膜拜者的描述文本
    /// </summary>
    public UILabel worpshipSelfDescLab;

    /// <summary>
    /// 被膜拜者的标题文本
    /// </summary>
    public UILabel worshipSelfTitleLab;

    /// <summary>
    /// 顶部的文本
    /// </summary>
    public UILabel topDescLab;

    /// <summary>
    /// 被膜拜的面板
    /// </summary>
    public GameObject worshipSelfGO;

    /// <summary>
    /// 膜拜其他人的面板
    /// </summary>
    public GameObject worshipOtherGO;

    /// <summary>
    /// 奖励描述的游戏物体
    /// </summary>
    public GameObject rewardDescGO;

    /// <summary>
    /// 黑板游戏物体数组
    /// </summary>
    public GameObject[] blackBoardGoArr;

    /// <summary>
    /// 不可点击遮挡区域物体
    /// </summary>
    public GameObject disableBoard;

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public NGUIExtraButton closeBtn;

    /// <summary>
    /// 围绕效果
    /// </summary>
    public GameObject aroundEffectSample;

    //最大值标记
    private long goldMaxNumMark = 0;                    //金币最大值标记
    /// <summary>
    /// These marks are baselines taken in onWorshipOtherBoardBtnClicked; onTokenNotify subtracts
    /// them from each new total to get the amount gained, then raises the mark so the same gain is
    /// not queued twice.
    /// </summary>
    private long silverMaxNumMark = 0;                  //魂币最大值标记
    private long ruinMaxNumMark = 0;                    //悟道最大值标记
    private long honorMaxNumMark = 0;                   //荣誉最大值标记
    private long physicalMaxNumMark = 0;                //体力最大值标记
    private long activePointMaxNumMark = 0;             //活跃度最大值标记

    /// <summary>
    /// Last RewardCount from the worship-info response; onWorpSelfReceiveBtnClicked sends it as
    /// RewardTimes.
    /// </summary>
    private int willRewardCount = 0;                    //将要获得的膜拜次数
    /// <summary>
    /// Switches between worshipSelfGO and worshipOtherGO; the two entries are added in initialize,
    /// so setup can only choose after initialize has run.
    /// </summary>
    private SingleSelection singleSelection;            //单选按钮组

    /// <summary>
    /// 奖励信息队列
    /// </summary>
    private Queue<Tuple<int, int>> rewardInfoQueue;

    /// <summary>
    /// 是否需要刷新奖励
    /// </summary>
    private bool isNeedUpdateReward = false;

    /// <summary>
    /// 是否是膜拜自己
    /// </summary>
    private bool isWorshipSelf;

    /// <summary>
    /// 膜拜目标名字
    /// </summary>
    private string worshipTargetName;
    #endregion 变量

    #region 公共方法
    /// <summary>
    /// 膜拜面板的初始化方法
    /// </summary>
    /// <param name="isWorshipSelf">是否是膜拜自己</param>
    /// <param name="worshipName">被膜拜者的名字</param>
    public void setup(bool isWorshipSelf, string worshipName)
    {
        // Stored before any request goes out because onPlayerWorshipInfoResponse branches on
        // isWorshipSelf and refreshWorshipOther puts the name into the title.
        worshipTargetName = worshipName;
        this.isWorshipSelf = isWorshipSelf;
        var message = new Com.BradeRio.MoeOfLegends.GameServer.Protocol.PlayerOtherRoleInfoRequest();
        message.RoleName = worshipName;
        Util.gameMan.msgMan.send(
            (byte)message.MajorId,
            (int)message.MinorId,
            message,
            ThriftSerializerPool.getInstance().
                getSerializer<Com.BradeRio.MoeOfLegends.GameServer.Protocol.
                    PlayerOtherRoleInfoRequest>(
                        () => new Com.BradeRio.MoeOfLegends.GameServer.Protocol.
                            PlayerOtherRoleInfoRequest()));
        // The worship-info response drives both views, either the log and silver labels or the
        // blackboards and reward previews, depending on the isWorshipSelf flag set above.
        var infoRequest = new PlayerWorshipInfoRequest();
        Util.gameMan.msgMan.send((byte)infoRequest.MajorId, (int)infoRequest.MinorId, infoRequest,
            ThriftSerializerPool.getInstance().getSerializer<PlayerWorshipInfoRequest>());
        // Shows one of the two panels; both are registered with show and hide callbacks in
        // initialize.
        if (this.isWorshipSelf == true)
        {
            this.singleSelection.choose(this.worshipSelfGO);
        }
        else
        {
            this.singleSelection.choose(this.worshipOtherGO);
        }
    }
    #endregion 公共方法

    #region NGUIExtraWidget

    /// <summary>
    /// Looks up child controls by name, wires click handlers and builds the panel selector; the
    /// network callbacks are registered first and removed again in terminate.
    /// </summary>
    protected sealed override void initialize()
    {
        base.initialize();
        // Paired with unregisterNetworkMessage in terminate, so every response handler below stays
        // live for the widget's lifetime.
        registerNetworkMessage();

        //---------------初始化物品按钮数组-----------------
        #region 初始化物品按钮数组
        this.reward2BtnArr = new NGUIExtraIconButton[3];
        // Three preview buttons per reward level, found as btn_reward2_icon0..2;
        // refreshPreviewIcons fills them by level and index.
        for (int i = 0; i < this.reward2BtnArr.Length; i++)
        {
            this.reward2BtnArr[i] = this.getChildControl<NGUIExtraIconButton>("btn_reward2_icon" + i);
            this.reward2BtnArr[i].clickCallbacks.Add(onRewardBtnClickCallback);
        }

        this.reward1BtnArr = new NGUIExtraIconButton[3];
        for (int i = 0; i < this.reward1BtnArr.Length; i++)
        {
            this.reward1BtnArr[i] = this.getChildControl<NGUIExtraIconButton>("btn_reward1_icon" + i);
            this.reward1BtnArr[i].clickCallbacks.Add(onRewardBtnClickCallback);
        }
        this.reward0BtnArr = new NGUIExtraIconButton[3];
        for (int i = 0; i < this.reward0BtnArr.Length; i++)
        {
            this.reward0BtnArr[i] = this.getChildControl<NGUIExtraIconButton>("btn_reward0_icon" + i);
            this.reward0BtnArr[i].clickCallbacks.Add(onRewardBtnClickCallback);
        }
        #endregion 初始化物品按钮数组

        // Inspector-assigned references are kept; only empty ones are looked up by child name, and
        // the same pattern is used for the labels and panels below.
        if (this.rewardDescGO == null)
        {
            this.rewardDescGO = this.transform.FindAllChild("lab_reward_desc");
        }

        //---------------初始化关闭按钮-----------------
        #region 初始化关闭按钮
        if (this.closeBtn == null)
        {
            this.closeBtn = this.getChildControl<NGUIExtraButton>("btn_close");
        }
        this.closeBtn.clickCallbacks.Add(onBtnCloseClicked);
        #endregion 初始化关闭按钮

        //---------------初始化奖励图标按钮-----------------
        #region 初始化奖励图标按钮
        this.rewardIconArr = new NGUIExtraIconButton[6];
        for (int i = 0; i < this.rewardIconArr.Length; i++)
        {
            this.rewardIconArr[i] = this.getChildControl<NGUIExtraIconButton>("btn_reward_icon" + i);
            this.rewardIconArr[i].clickCallbacks.Add(onRewardIconArrClicked);
        }
        #endregion 初始化奖励图标按钮

        //---------------初始化膜拜其他人的按钮数组---------------
        #region 初始化膜拜其他人的按钮数组
        this.worshipOtherBoardBtn = new NGUIExtraButton[3];
        for (int i = 0; i < this.worshipOtherBoardBtn.Length; i++)
        {
            this.worshipOtherBoardBtn[i] = this.getChildControl<NGUIExtraButton>("btn_board" + i);
            // The button index is stored as UserData and read back as the worship type, 0, 1 or 2,
            // in onWorshipOtherBoardBtnClicked.
            this.worshipOtherBoardBtn[i].UserData = i;
            this.worshipOtherBoardBtn[i].clickCallbacks.Add(onWorshipOtherBoardBtnClicked);
        }
        #endregion 初始化膜拜其他人的按钮数组

        //--------------初始化阵法按钮数组--------------
        #region 初始化阵法按钮数组
        this.worshipFormationArr = new NGUIExtraIconButton[5];
        for (int i = 0; i < this.worshipFormationArr.Length; i++)
        {
            this.worshipFormationArr[i] = this.getChildControl<NGUIExtraIconButton>(string.Format("btn_inv_{0}", i));
            this.worshipFormationArr[i].clickCallbacks.Add(onBtnObserveIconClicked);
        }
        #endregion 初始化阵法按钮数组

        //---------------初始化黑板数组--------------
        #region 初始化黑板数组
        if (this.blackBoardGoArr.Length == 0)
        {
            // Finds spr_black_board0..2, one blackboard per worship button, toggled by
            // refreshWorshipOtherBlackBoard.
            this.blackBoardGoArr = this.transform.FindArrayAllChild("spr_black_board{0}", 3);
        }
        #endregion 初始化黑板数组

        //---------------初始化范围阻挡区域--------------
        #region 初始化范围阻挡区域
        if (this.disableBoard == null)
        {
            this.disableBoard = this.transform.FindAllChild("disable_board_go");
        }

        // The blocking board starts hidden; it is raised when a worship request is sent and
        // lowered by error responses, by the end of the reward animation or by OnDisable.
        this.disableBoard.SetActive(false);
        #endregion 初始范围阻挡区域

        //-------------初始化领取按钮------------
        if (this.worpSelfReceiveBtn == null)
        {
            this.worpSelfReceiveBtn = this.getChildControl<NGUIExtraButton>("btn_worp_self_receive_get");
        }
        this.worpSelfReceiveBtn.clickCallbacks.Add(onWorpSelfReceiveBtnClicked);

        //--------------初始化底部文本--------------
        if (this.worshipSelfCanGetLab == null)
        {
            this.worshipSelfCanGetLab = this.getChildControl<UILabel>("bottom_worship_self_can_get_silver");
        }

        if (this.worshipSelfGotSilverLab == null)
        {
            this.worshipSelfGotSilverLab = this.getChildControl<UILabel>("bottom_worship_self_got_silver");
        }

        //--------------初始化中间文本--------------
        if (this.worpshipSelfDescLab == null)
        {
            this.worpshipSelfDescLab = this.getChildControl<UILabel>("desc_worship_self");
        }

        //-------------初始化膜拜自己的文本组------------
        if (this.worshipSelfTitleLab == null)
        {
            this.worshipSelfTitleLab = this.getChildControl<UILabel>("title_worship_self_value");
        }
        
        //--------------初始化固定文本--------------
        if (this.topDescLab == null)
        {
            this.topDescLab = this.getChildControl<UILabel>("label_title_desc");
        }

        //--------------初始化面板物体枚举---------------
        if (this.worshipSelfGO == null)
        {
            this.worshipSelfGO = Util.getChildBone(CachedTr, "worship_self").gameObject;
        }

        if (this.worshipOtherGO == null)
        {
            this.worshipOtherGO = Util.getChildBone(CachedTr, "worship_others").gameObject;
        }

        // Filled by onTokenNotify and onInventoryNotify with (item code, count) pairs and drained
        // by fixedUpdate.
        this.rewardInfoQueue = new Queue<Tuple<int, int>>();

        //--------------初始化单选按钮--------------
        this.singleSelection = new SingleSelection();
        // Each panel gets one callback that activates it and one that deactivates it.
        this.singleSelection.add(this.worshipSelfGO, () =>
        {
            this.worshipSelfGO.SetActive(true);
        }, () =>
        {
            this.worshipSelfGO.SetActive(false);
        });

        this.singleSelection.add(this.worshipOtherGO, () =>
        {
            this.worshipOtherGO.SetActive(true);
        }, () =>
        {
            this.worshipOtherGO.SetActive(false);
        });
        // The reward description stays hidden until fixedUpdate finds queued rewards.
        this.rewardDescGO.SetActive(false);
    }
    #endregion NGUIExtraWidget

    #region 虚方法
    internal override void closing()
    {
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

    /// <summary>
    /// Runs the reward reveal only after onPlayerWorshipResponse has set isNeedUpdateReward, so
    /// notifications that arrive outside a worship just wait in the queue.
    /// </summary>
    internal sealed override void fixedUpdate()
    {
        base.fixedUpdate();

        // The flag is cleared at the end, so a batch is revealed once per successful worship
        // response.
        if (this.isNeedUpdateReward == true)
        {
            if (this.rewardInfoQueue.Count > 0)
            {
                this.rewardDescGO.SetActive(true);
            }
            // A snapshot is taken and the queue cleared, so notifications arriving while the
            // delayed calls run start a new batch.
            var rewardInvArr = this.rewardInfoQueue.ToArray();
            this.rewardInfoQueue.Clear();
            //刷新奖励按钮组
            for (int i = 0, count = rewardInvArr.Length; i < count; ++i)
            {
                // Slot i of rewardIconArr holds the i-th queued tuple; the six fixed slots bound
                // how many entries one batch can show.
                this.rewardIconArr[i].UserData = rewardInvArr[i];
                // Each delayed addRewardInfo picks the first inactive icon, not slot i, so they
                // reveal in slot order; with 3 entries they fire at 0, 0.5 and 1.0 seconds.
                this.DelayInvoke(() =>
                {
                    addRewardInfo();
                }, i * 0.5f);
                // On the last entry the blocking board is lowered at the same delay as the last
                // reveal, e.g. at 1.0 seconds for 3 entries.
                if (i == rewardInvArr.Length - 1)
                {
                    this.DelayInvoke(() =>
                    {
                        disableBoard.SetActive(false);
                    }, i * 0.5f);
                }
            }
            this.isNeedUpdateReward = false;
        }
    }

    #endregion 虚方法

    #region Unity生命周期方法

    /// <summary>
    /// Lowering the board here keeps the panel from reopening with input blocked if it is disabled
    /// mid-animation.
    /// </summary>
    private void OnDisable()
    {
        this.disableBoard.SetActive(false);
    }
    #endregion Unity生命周期方法

    #region 私有方法
    /// <summary>
    /// 刷新对方的阵法
    /// </summary>
    /// <param name="info">半神信息</param>
    private void refreshWorshipFormations(PlayerOtherRoleInfo info)
    {
        // All five slots are hidden first, so slots beyond the current pet count stay hidden.
        this.worshipFormationArr.ForEach(m => { m.CachedGo.SetActive(false); });

        GameObject[] formationMarksArr = new GameObject[5];

        for (int i = 0; i < formationMarksArr.Length; ++i)
        {
            formationMarksArr[i] = this.transform.FindAllChild(string.Format("{0}_mode", i));
        }
        // The layout marker is chosen by pet count, e.g. 3 pets use the children of 2_mode as
        // positions; this indexing needs 1 to 5 pets.
        var sizeArr = SafeLinq.ToArray(formationMarksArr[info.Pets.Count - 1].transform.ToEnumerableT());

        for (int i = 0; i < info.Pets.Count; ++i)
        {
            PlayerOtherRolePetInfo pet = info.Pets[i];
            // Each shown slot is moved to the matching child position of the chosen layout marker.
            this.worshipFormationArr[i].transform.localPosition = sizeArr[i].transform.localPosition;
            InvBaseConf.Info conf = Util.confMan.invBaseConf.getInfoById(pet.PetCode);
            this.worshipFormationArr[i].CachedGo.SetActive(true);

            //设置文本
            this.worshipFormationArr[i].transform.FindAllChild<UILabel>("lab_name").text = conf.name;
            this.worshipFormationArr[i].transform.FindAllChild<UILabel>("lab_require_lv").text =
                conf.requireLevel.ToString();
            this.worshipFormationArr[i].showFrame(true);
            this.worshipFormationArr[i].frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)conf.quality);
            // The atlas bundle is loaded from prefabs/icons/ with .unity3d stripped for the asset
            // name, and the loaded sprite is applied to the slot's content sprite.
            Util.resMan.loadResource("prefabs/icons/" + conf.iconFileName,
                conf.iconFileName.Replace(".unity3d", string.Empty), typeof(UIAtlas), 0,
                Util.onUISpriteLoaded,
                new Util.UISpriteLoadedUserData(this.worshipFormationArr[i].contentSpr, conf.iconSpriteName), "Icon",
                false, false);
        }
    }

    /// <summary>
    /// 刷新膜拜自己面板
    /// </summary>
    /// <param name="logList">被膜拜者日志列表</param>
    /// <param name="willRewardCount">将要被获得的膜拜次数</param>
    /// <param name="rewardedCount">已经被领取膜拜次数</param>
    private void refreshWorshipSelf(List<Com.BradeRio.MoeOfLegends.GameServer.Protocol.PlayerWorshipLog> logList,
        int willRewardCount, int rewardedCount)
    {
        string[] descArr = new string[]
        {
            Util._("Free Worship for you orz"),
            Util._("Cost 10 gold worship for you orz"),
            Util._("Cost 100 Gold Worship for you orz"),
        };
        // Kept for the collect request, so collecting sends the count from the most recent info
        // response.
        this.willRewardCount = willRewardCount;
        this.topDescLab.text = Util._("Support for worship");
        // The total of uncollected and collected worships, wrapped in NGUI colour tags.
        this.worshipSelfTitleLab.text = string.Format("[43ff3e]{0}[-]", willRewardCount + rewardedCount);
        StringBuilder sb = new StringBuilder();
        if (logList != null)
        {
            for (int i = 0; i < logList.Count; i++)
            {
                var worshipInfo = logList[i];
                // The log Type indexes descArr, so it must be 0, 1 or 2 to match the three worship
                // costs.
                sb.AppendLine(string.Format("[ffd629]{0}[-] {1}", worshipInfo.RoleName, descArr[worshipInfo.Type]));
            }
        }
        // An empty or null log produces the placeholder line instead of a blank label.
        if (sb.Length == 0)
        {
            sb.AppendLine(Util._("Current nothing people worship self"));
        }
        this.worpshipSelfDescLab.text = sb.ToString();
        // Silver is counts times SILVER_FACTOR, e.g. 15 pending worships show 15000.
        this.worshipSelfCanGetLab.text = string.Format(Util._("Can got silver count: {0}"), willRewardCount * SILVER_FACTOR);
        this.worshipSelfGotSilverLab.text = string.Format(Util._("got silver count: {0}/{1}"), rewardedCount * SILVER_FACTOR, GET_SILVER_MAXIMUM);
        // At or above the cap the pending figure is overwritten with 0 and the collect button is
        // relabelled and disabled, e.g. 200 collected gives 200000, which reaches the cap.
        if ((rewardedCount * SILVER_FACTOR) >= GET_SILVER_MAXIMUM)
        {
            this.worshipSelfCanGetLab.text = string.Format(Util._("Can got silver count: {0}"), 0);
            this.worpSelfReceiveBtn.textLab.text = Util._("NotGet");
            this.worpSelfReceiveBtn.Enable = false;
        }
    }

    /// <summary>
    /// 刷新膜拜其他人(下)面板
    /// </summary>
    /// <param name="canWorshipArr">可以膜拜的情况数组</param>
    private void refreshWorshipOther(bool[] canWorshipArr = null)
    {
        // refreshWorshipSelf sets this exact title text, so once it has run the other-player view
        // is no longer refreshed.
        if (this.topDescLab.text != Util._("Support for worship"))
        {
            this.topDescLab.text = string.Format(Util._("{0}'s formation"), this.worshipTargetName);
            this.refreshWorshipOtherBlackBoard(canWorshipArr);
            this.refreshPreviewIcons();
        }
    }

    /// <summary>
    /// 刷新预览图标
    /// </summary>
    private void refreshPreviewIcons()
    {
        // Loot table ids for reward levels 0, 1 and 2, in the same order as btnGroup.
        int[] invIdArr = new[] { 50000001, 50000002, 50000003 };

        var btnGroup = new[]
        {
            this.reward0BtnArr,
            this.reward1BtnArr,
            this.reward2BtnArr
        };

        //刷新奖励面板
        for (int i = 0; i < invIdArr.Length; i++)
        {
            List<InvLootConf.Info> infos = Util.confMan.invLootConf.getInfoById(invIdArr[i]);
            // The first three loot entries fill the three buttons of each level, so each loot list
            // needs at least three entries.
            for (int j = 0; j < 3; ++j)
            {
                btnGroup[i][j].UserData = infos[j].invId;
                refreshIconBtnContent(btnGroup[i][j], infos[j].invId, (int)infos[j].count);
            }
        }
    }

    /// <summary>
    /// 膜拜面板中间部分的黑板刷新方法
    /// </summary>
    private void refreshWorshipOtherBlackBoard(bool[] canWorshipArr)
    {
        // With no flags, every blackboard is shown.
        if (canWorshipArr == null)
        {
            this.blackBoardGoArr.ForEach(m => { m.SetActive(true); });
        }
        else
        {
            // Each blackboard shows when its flag is false; the flag for level i comes from
            // Lv(i+1)WorshipCount compared with CAN_WORSHIP in onPlayerWorshipInfoResponse.
            for (int i = 0; i < canWorshipArr.Length; ++i)
            {
                //当不能膜拜时显示和可以点击
                this.blackBoardGoArr[i].SetActive(!canWorshipArr[i]);
            }
        }
    }

    /// <summary>
    /// 重置奖励信息
    /// </summary>
    private void resetRewardInfo()
    {
        // Called just before a worship request is sent, so the icons are empty and hidden when
        // fixedUpdate starts filling them.
        this.rewardDescGO.SetActive(false);
        this.rewardIconArr.ForEach(m =>
        {
            // Destroys a child carrying ChangeRenderQueue under each icon, so a leftover effect
            // object does not carry over to the next batch.
            ChangeRenderQueue gl = m.GetComponentInChildren<ChangeRenderQueue>();
            if (gl != null)
            {
                UnityEngine.Object.Destroy(gl.gameObject);
            }
            m.CachedGo.SetActive(false);
            // Inactive icons are both the free slots that addRewardInfo picks and the tiny
            // starting scale its tween grows from.
            m.transform.localScale = Vector3.one * 0.01f;
        });
    }

    /// <summary>
    /// 添加一个奖励信息
    /// </summary>
    private void addRewardInfo()
    {
        // The first inactive icon is the next free slot; each reveal activates one, so successive
        // calls walk the slots in order.
        var btn = SafeLinq.FirstOrDefault(rewardIconArr, m => (!m.gameObject.activeInHierarchy));
        // fixedUpdate stored a tuple here; a slot without one is skipped.
        var info = btn.UserData as Tuple<int, int>;
        if (info == null)
        {
            return;
        }
        refreshIconBtnContent(btn, info.Item1, info.Item2);
        // Replaces the tuple with the plain item code, so onRewardIconArrClicked receives an item
        // code.
        btn.UserData = info.Item1;
        btn.transform.localScale = Vector3.one * 0.01f;

        InvBaseConf.Info conf = Util.confMan.invBaseConf.getInfoById(info.Item1);
        // Items of quality 4 or higher get a copy of aroundEffectSample parented to the icon,
        // placed 5 units up at unit scale.
        if (conf.quality >= 4)
        {
            GameObject obj = Instantiate(aroundEffectSample) as GameObject;
            obj.transform.parent = btn.CachedTr;
            obj.transform.localPosition = new Vector3(0, 5, 0);
            obj.transform.localScale = Vector3.one;
        }
        // The icon pops in by tweening its scale from 0.01 to 1 over 0.2 seconds.
        GoHelper.to(this, btn.transform, 0.2f, new GoTweenConfig().scale(1));
    }

    /// <summary>
    /// 刷新固定的icon按钮
    /// </summary>
    /// <param name="btn">按钮</param>
    /// <param name="invCode">物品的code</param>
    /// <param name="count">数量</param>
    private void refreshIconBtnContent(NGUIExtraIconButton btn, int invCode, int count)
    {
        // UserData becomes the item code, which the inventory click handlers receive.
        btn.UserData = invCode;
        //显示物体,这样才能遮挡
        btn.CachedGo.SetActive(true);

        //设置icon
        var conf = Util.confMan.invBaseConf.getInfoById(invCode);

        // Same atlas loading as the formation icons: bundle path under prefabs/icons/ and asset
        // name without .unity3d.
        Util.resMan.loadResource("prefabs/icons/" + conf.iconFileName,
            conf.iconFileName.Replace(".unity3d", string.Empty), typeof(UIAtlas), 0,
            Util.onUISpriteLoaded,
            new Util.UISpriteLoadedUserData(btn.contentSpr, conf.iconSpriteName), "Icon", false, false);


        //设置品阶
        btn.setText(conf.getNameWithQualityColor(false));

        //设置精灵icon
        btn.contentSpr.spriteName = conf.iconSpriteName;
        btn.frameSpr.gameObject.SetActive(true);
        btn.frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)conf.quality);

        //设置数量文本
        var label = this.getChildControl<UILabel>("lab_count", 0, btn.transform);
        // The count label is looked up by name under the button; a button without one just shows
        // no count.
        if (label != null)
        {
            label.text = count.ToString();
        }
    }
    #endregion 私有方法

    #region button回调方法

    /// <summary>
    /// 奖励图标按钮数组
    /// </summary>
    /// <param name="sender"></param>
    private void onRewardIconArrClicked(NGUIExtraControl sender)
    {
        MOLStorage.onBtnInventoryClicked(sender);
    }

    /// <summary>
    /// 膜拜其他人的三个按钮组中的按钮被点击
    /// </summary>
    /// <param name="sender">事件发送者</param>
    private void onWorshipOtherBoardBtnClicked(NGUIExtraControl sender)
    {
        // UserData is the button index set in initialize, i.e. worship type 0, 1 or 2.
        var worshipType = (int)sender.UserData;
        // Cost by type: 0 is free, 1 costs 10 and 2 costs 100.
        int needGold = worshipType == 0 ? 0 : worshipType == 1 ? 10 : 100;
        // The baselines are snapshotted here, and the gold one already has the cost subtracted, so
        // only gains beyond the payment are queued. E.g. 500 gold with type 2 gives a baseline of
        // 400; a later total of 450 queues 50.
        goldMaxNumMark = Util.gameMan.tokens.values[0] - needGold;
        silverMaxNumMark = Util.gameMan.tokens.values[1];
        honorMaxNumMark = Util.gameMan.tokens.values[4];
        ruinMaxNumMark = Util.gameMan.tokens.values[9];
        physicalMaxNumMark = Util.gameMan.tokens.values[3];
        activePointMaxNumMark = Util.gameMan.tokens.values[11];
        // The free worship sends at once; the paid ones send the same request only from the
        // prompt's confirm callback.
        if (worshipType == 0)
        {
            //禁用按钮
            this.disableBoard.SetActive(true);
            resetRewardInfo();
            var message = new PlayerWorshipRequest();
            message.Type = worshipType;
            Util.gameMan.msgMan.send((byte)message.MajorId, (int)message.MinorId, message,
                ThriftSerializerPool.getInstance().getSerializer<PlayerWorshipRequest>());
        }
        else
        {
            // Cancelling the prompt sends nothing, and the board and icons are left as they were.
            Util.nguiExtraMan.uiNotice.showPrompt(WORSHIP_TIP_TXT_ARR[worshipType], false, true, Color.clear, Color.clear,
                userData =>
                {
                    //禁用按钮
                    this.disableBoard.SetActive(true);
                    resetRewardInfo();
                    var message = new PlayerWorshipRequest();
                    message.Type = worshipType;
                    Util.gameMan.msgMan.send((byte)message.MajorId, (int)message.MinorId, message,
                        ThriftSerializerPool.getInstance().getSerializer<PlayerWorshipRequest>());
                });
        }
    }

    /// <summary>
    /// 领取按钮被点击
    /// </summary>
    /// <param name="sender">事件发送者</param>
    private void onWorpSelfReceiveBtnClicked(NGUIExtraControl sender)
    {
        var message = new PlayerWorshipGetRewardRequest();
        // Sends the pending count from the most recent info response; a successful reply triggers
        // a new info request that refreshes the labels.
        message.RewardTimes = this.willRewardCount;
        Util.gameMan.msgMan.send((byte)message.MajorId, (int)message.MinorId, message,
            ThriftSerializerPool.getInstance().getSerializer<PlayerWorshipGetRewardRequest>());
    }

    /// <summary>
    /// 收到奖励时奖励图标按钮
    /// </summary>
    /// <param name="sender"></param>
    private void onRewardBtnClickCallback(NGUIExtraControl sender)
    {
        MOLStorage.onBtnInventoryClicked(sender);
    }

    /// <summary>
    /// 当关闭界面按钮被点击时
    /// </summary>
    private void onBtnCloseClicked(NGUIExtraControl sender)
    {
        // Destroying the widget leads to terminate, which removes the message callbacks.
        Util.nguiExtraMan.destroyWidget(this);
    }

    /// <summary>
    /// 五个阵法icon按钮事件处理
    /// </summary>
    /// <param name="sender"></param>
    private void onBtnObserveIconClicked(NGUIExtraControl sender)
    {
    }
    #endregion button回调方法

    #region 名字空间事件
    /// <summary>
    /// Unregistering before the base teardown stops server replies from reaching this panel after
    /// destruction.
    /// </summary>
    protected override void terminate()
    {
        unregisterNetworkMessage();
        base.terminate();
    }

    private void registerNetworkMessage()
    {
        // Each handler is registered together with the deserializer for its message type, under
        // the MOL major id.
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_OTHER_ROLE_INFO_RES, this.onPlayerOtherRoleInfoResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerOtherRoleInfoResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_WORSHIP_GET_REWARD_RES, this.onPlayerWorshipGetRewardResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerWorshipGetRewardResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_WORSHIP_INFO_RES, this.onPlayerWorshipInfoResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerWorshipInfoResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_WORSHIP_RES, this.onPlayerWorshipResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerWorshipResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_NTF, this.onTokenNotify, ThriftSerializerPool.getInstance().getSerializer<TokenNotify>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_NTF, this.onInventoryNotify, ThriftSerializerPool.getInstance().getSerializer<InventoryNotify>().deserialize);
    }

    private void unregisterNetworkMessage()
    {
        // Skips unregistering when the game or message manager is already gone.
        if (Util.gameMan == null || Util.gameMan.msgMan == null)
        {
            return;
        }
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_OTHER_ROLE_INFO_RES, this.onPlayerOtherRoleInfoResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerOtherRoleInfoResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_WORSHIP_GET_REWARD_RES, this.onPlayerWorshipGetRewardResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerWorshipGetRewardResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_WORSHIP_INFO_RES, this.onPlayerWorshipInfoResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerWorshipInfoResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_WORSHIP_RES, this.onPlayerWorshipResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerWorshipResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_NTF, this.onTokenNotify, ThriftSerializerPool.getInstance().getSerializer<TokenNotify>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_NTF, this.onInventoryNotify, ThriftSerializerPool.getInstance().getSerializer<InventoryNotify>().deserialize, true);
    }

    /// <summary>
    /// 半神信息请求返回
    /// </summary>
    private bool onPlayerOtherRoleInfoResponse(byte majorId, int minorId, object msg)
    {
        // Only a successful response updates the formation; errors leave the slots as they were.
        var msg1 = msg as PlayerOtherRoleInfoResponse;
        if (msg1.ErrorCode != PlayerOtherRoleInfoErrorCode.OK)
        {
            return true;
        }
        this.refreshWorshipFormations(msg1.OtherRoleInfo);
        return true;
    }

    /// <summary>
    /// 奖励领取返回
    /// </summary>
    /// <param name="majorId"></param>
    /// <param name="minorId"></param>
    /// <param name="msg"></param>
    /// <returns></returns>
    private bool onPlayerWorshipGetRewardResponse(byte majorId, int minorId, object msg)
    {
        var msg1 = msg as PlayerWorshipGetRewardResponse;
        // Any error lowers the blocking board so the panel becomes usable again.
        if (msg1.ErrorCode != 0)
        {
            disableBoard.SetActive(false);
        }
        // This error code gets its own notice; other errors only lower the board.
        if (msg1.ErrorCode == PlayerWorshipGetRewardErrorCode.INTERNAL_FAIL)
        {
            Util.nguiExtraMan.uiNotice.showNotice(Util._("not will get silver"));
            return true;
        }
        // On success the worship info is requested again, so the counts and silver labels reflect
        // the collection.
        if (msg1.ErrorCode == 0)
        {
            var message = new PlayerWorshipInfoRequest();
            Util.gameMan.msgMan.send((byte)message.MajorId, (int)message.MinorId, message,
            ThriftSerializerPool.getInstance().getSerializer<PlayerWorshipInfoRequest>());
            return true;
        }
        return true;
    }

    /// <summary>
    /// 膜拜显示
    /// </summary>
    /// <param name="majorId"></param>
    /// <param name="minorId"></param>
    /// <param name="msg"></param>
    /// <returns></returns>
    private bool onPlayerWorshipInfoResponse(byte majorId, int minorId, object msg)
    {
        // The same response serves both views, and the choice follows the isWorshipSelf flag set
        // in setup.
        var msg1 = msg as PlayerWorshipInfoResponse;
        //这个是膜拜自己的时候需要刷新的,那么就需要根据当前面板的类型去分别刷新
        if (this.isWorshipSelf == true)
        {
            //膜拜自己时收到的消息
            refreshWorshipSelf(msg1.Logs, msg1.RewardCount, msg1.RewardedCount);
        }
        else
        {
            //膜拜其他人的时候需要的时候
            bool[] canWorshipArr = new[]
            {
                msg1.Lv1WorshipCount == CAN_WORSHIP,
                msg1.Lv2WorshipCount == CAN_WORSHIP,
                msg1.Lv3WorshipCount == CAN_WORSHIP
            };
            // One flag per worship level, in blackboard order.
            this.refreshWorshipOther(canWorshipArr);
        }
        return true;
    }

    /// <summary>
    /// 膜拜了人之后
    /// </summary>
    /// <param name="majorId"></param>
    /// <param name="minorId"></param>
    /// <param name="msg"></param>
    /// <returns></returns>
    private bool onPlayerWorshipResponse(byte majorId, int minorId, object msg)
    {
        var msg1 = msg as PlayerWorshipResponse;
        // Each error branch lowers the board and returns without setting isNeedUpdateReward, so
        // the queue is not revealed.
        if (msg1.ErrorCode == PlayerWorshipErrorCode.NO_MORE_GOLD_COINS) //金币不足
        {
            this.disableBoard.SetActive(false);
            // Lets the token manager handle a lack of gold, attaching the recharge panel it opens
            // to this panel.
            Util.gameMan.tokens.onNoMoreGoldCoins(c =>
            {
                (c as RechargePanel).setParent(gameObject);
            });
            return true;
        }
        else if (msg1.ErrorCode == PlayerWorshipErrorCode.NO_MORE_BAG)
        {
            this.disableBoard.SetActive(false);

            //背包不足
            Util.gameMan.storage.onOperationNoMoreBagCapacity();
            return true;
        }

        else if (msg1.ErrorCode != 0)
        {
            this.disableBoard.SetActive(false);
            Debug.LogError("Error: " + msg1.ErrorCode);
            return true;
        }

        //可以刷新领取的物品,刷新物品列表
        this.isNeedUpdateReward = true;
        // Only on success is the reward reveal armed, and the info request refreshes the
        // blackboards or labels afterwards.
        PlayerWorshipInfoRequest request = new PlayerWorshipInfoRequest();
        Util.gameMan.msgMan.send((byte)request.MajorId, (int)request.MinorId, request,
            ThriftSerializerPool.getInstance().getSerializer<PlayerWorshipInfoRequest>());
        return true;
    }

    private bool onTokenNotify(byte majorId, int minorId, object msg)
    {
        // Only notifications caused by worship are turned into rewards.
        var msg1 = msg as TokenNotify;
        //非膜拜的物品消息不处理
        if (msg1.CauseType != TokenCauseType.PLAYER_WORSHIP)
        {
            return true;
        }

        //先添加金钱,再添加物品
        for (int i = 0; i < msg1.Tokens.Count; i++)
        {
            TokenInfo token = msg1.Tokens[i];
            //计算数量
            int count = 0;
            // Each known token type is diffed against its baseline; other types are ignored.
            switch ((MOLTokens.TokenType)token.Type)
            {
                case MOLTokens.TokenType.GOLD_COIN:
                    // A non-positive difference, such as a spend, queues nothing and leaves the
                    // baseline unchanged.
                    count = (int)(token.Value - goldMaxNumMark);
                    if (count > 0)
                    {
                        rewardInfoQueue.Enqueue(new Tuple<int, int>(90009000, count));
                        goldMaxNumMark = token.Value;
                    }
                    break;
                case MOLTokens.TokenType.SILVER_COIN:
                    count = (int)(token.Value - silverMaxNumMark);
                    if (count > 0)
                    {
                        rewardInfoQueue.Enqueue(new Tuple<int, int>(90009001, count));
                        silverMaxNumMark = token.Value;
                    }
                    break;
                case MOLTokens.TokenType.PHYSICAL_POWER:
                    count = (int)(token.Value - physicalMaxNumMark);
                    if (count > 0)
                    {
                        rewardInfoQueue.Enqueue(new Tuple<int, int>(90009003, count));
                        physicalMaxNumMark = token.Value;
                    }
                    break;
                case MOLTokens.TokenType.ACTIVE_POINTS:
                    count = (int)(token.Value - activePointMaxNumMark);
                    if (count > 0)
                    {
                        rewardInfoQueue.Enqueue(new Tuple<int, int>(90009011, count));
                        activePointMaxNumMark = token.Value;
                    }
                    break;
                case MOLTokens.TokenType.HONOR:
                    count = (int)(token.Value - honorMaxNumMark);
                    if (count > 0)
                    {
                        rewardInfoQueue.Enqueue(new Tuple<int, int>(90009004, count));
                        honorMaxNumMark = token.Value;
                    }
                    break;
                case MOLTokens.TokenType.RUIN_COINS:
                    count = (int)(token.Value - ruinMaxNumMark);
                    if (count > 0)
                    {
                        rewardInfoQueue.Enqueue(new Tuple<int, int>(90009009, count));
                        ruinMaxNumMark = token.Value;
                    }
                    break;
                default:
                    break;

            }
        }
        return true;
    }

    private bool onInventoryNotify(byte majorId, int minorId, object msg)
    {
        var msg1 = msg as InventoryNotify;
        //非膜拜的物品消息不处理
        if (msg1.CauseType != InventoryCauseType.PLAYER_WORSHIP)
        {
            return true;
        }
        // Only added or modified items are queued, each under its own item code.
        if (msg1 != null && msg1.Inventories != null && msg1.Inventories.Count > 0)
        {
            for (int i = 0, count = msg1.Inventories.Count; i < count; ++i)
            {
                InventoryInfo inv = msg1.Inventories[i];
                if (inv.Op == InventoryOperation.ADD || inv.Op == InventoryOperation.MODIFY)
                {
                    // If storage recorded a recent change for this item id, that entry's count is
                    // used and the entry is removed so it is matched only once.
                    var x = SafeLinq.FirstOrDefault(Util.gameMan.storage.lastChangedInvs, m => m.id.Compare(inv.Id));
                    if (x != null)
                    {
                        Util.gameMan.storage.lastChangedInvs.Remove(x);
                    }
                    // Without a recorded change, the item's count from the notification is queued
                    // as the amount.
                    rewardInfoQueue.Enqueue(new Tuple<int, int>(msg1.Inventories[i].InvCode, (int)((x != null ? (int)x.count : msg1.Inventories[i].Count))));
                }
            }
        }
        return true;
    }
    #endregion 名字空间事件
}

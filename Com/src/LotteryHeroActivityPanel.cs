/*
 * Runs a pet-draw event panel. On start it fills the weekly countdown, loads a preview hero from
 * the first reward loot entry, builds five reward rows and shows how many draws remain before a
 * guaranteed card. Each fixedUpdate refreshes the countdown and the free-draw cooldown label.
 * OnEnable asks the leaderboard for type 2 entries, and its callback fills up to 20 rank rows plus
 * the player's own row. The draw buttons check bag space, gold and a PET_LOTTERY busy flag, then
 * send a PetDrawRequest. The response handler registered in initialize clears that flag and opens
 * the result panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MoeOfLegends;
using Fenbemex.ExMethod.IOSSafeLinq;
using Fenbemex.ExMethod.Collection;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Org.ValvoLix.Roc;

public sealed class LotteryHeroActivityPanel : NGUIExtraWidget
{
    // 关闭按钮
    public NGUIExtraButton closeBtn;

    // 功能选项卡
    public NGUIExtraTab funcTab;

    // 预览展示容器
    public Transform avatarTfm;

    // 免费
    public NGUIExtraButton freeDrawBtn;

    // 预览标签名字
    public UILabel avatarNameLab;

    // 描述标签
    public UILabel exchangeDescLab;
    /// <summary>
    /// Shows hours:minutes:seconds until the time computed in refreshExchangeInfo, or "--".
    /// </summary>
    public UILabel countdownDescLab;

    // 排名模版
    public GameObject rankTemplate;
    /// <summary>
    /// Row for the local player's own standing, filled apart from the list rows in refreshRankInfo.
    /// </summary>
    public GameObject rankPlayer;

    // 奖励模版
    public GameObject rewardTemplate;

    // 排名列表
    private InstantiateList<Transform> rankList;

    // 奖励列表
    private InstantiateList<Transform> rewardList;

    // 排名段字符串（静态数据）
    public readonly string[] REWARD_SEG_STRING_ARR =
    {
        Util._("top one"),
        string.Format(Util._("top{0} to top{1}"), 2, 5),
        string.Format(Util._("top{0} to top{1}"), 6, 20),
        string.Format(Util._("top{0} to top{1}"), 21, 50),
        string.Format(Util._("draw pet {0} gold coin"), 1000),
    };

    // 奖励道具转化码（静态数据）
    public readonly int[] REAWRD_LOOT_CONF_ID_ARR = { 99910001, 99910002, 99910003, 99910004, 99910005 };

    // 冲洗计时器
    private float timeStrip;

    // Readme 按钮
    public NGUIExtraButton readMeBtn;

    // ReadMe 弹出界面
    public GameObject readMePopupGO;

    public NGUIExtraButton drawTenTimeBtn;

    // ----------------------------------------------------------------------------

    // 生命开始处理的事件方法
    protected override void starting()
    {
        base.starting();

        // Fills the countdown at once rather than waiting for the first fixedUpdate.
        refreshExchangeInfo();

        // The preview hero comes from the first loot id, which is the top-one reward row.
        // getInfoById returns a list, and FirstOrDefault yields null when it is empty, so no
        // avatar is loaded then.
        List<InvLootConf.Info> infoList = Util.confMan.invLootConf.getInfoById(REAWRD_LOOT_CONF_ID_ARR[0]);
        InvLootConf.Info info = infoList.FirstOrDefault();
        if (info != null)
        {
            // The same invId is used as the key for both invBaseConf and mobHeroConf.
            refreshAvatarGroup(info.invId);
        }

        refreshRewardInfo();

        refreshDrawPetFreeTimes();
    }

    // 生命结束处理的事件方法
    internal override void closing()
    {
        base.closing();
    }

    // 生命隐藏处理的事件方法
    internal override void pushing(bool isIn, float delay)
    {
        base.pushing(isIn, delay);
    }

    // 生命显示处理的事件方法
    internal override void popping(bool isIn, float delay)
    {
        base.popping(isIn, delay);
    }

    private void onReadMeBtnPress(NGUIExtraControl sender, bool toggle) {
        readMePopupGO.SetActive(toggle);
    }

    // ----------------------------------------------------------------------------

    // 刷新头像组控件
    private void refreshAvatarGroup(int invCode)
    {
        InvBaseConf.Info invInfo = Util.confMan.invBaseConf.getInfoById(invCode);

        // The hero entry's resId chains on to the resource config, which supplies the prefab,
        // animation and audio file names.
        MobHeroConf.Info mobHeroInfo = Util.confMan.mobHeroConf.getInfoById(invCode);

        MobResourceConf.Info mobResInfo = Util.confMan.mobResourceConf.getInfoById(mobHeroInfo.resId);

        // Three asynchronous loads land under avatarTfm with the "Small" tag: the character
        // prefab, the "idle1" clip and an audio clip. Audio reuses animFilename as its bundle, and
        // its asset name is that file name without ".unity3d".
        Util.resMan.loadResource("prefabs/characters/" + mobResInfo.filename, mobResInfo.objectName, typeof(MOLMob),
                                 0, Util.onUIAvatarLoaded, avatarTfm, "Small");
        Util.resMan.loadResource("prefabs/animations/" + mobResInfo.animFilename, "idle1", typeof(AnimationClip),
                                 0, Util.onUIAvatarAnimationLoaded, avatarTfm, "Small");
        Util.resMan.loadResource("prefabs/audios/" + mobResInfo.animFilename, mobResInfo.animFilename.Replace(".unity3d", string.Empty),
                                 typeof(AudioClip), 0, Util.onUIAvatarAudioLoaded, avatarTfm, "Small");
        avatarNameLab.text = invInfo.getNameWithQualityColor();
    }

    // 刷新兑换信息
    private void refreshExchangeInfo()
    {
        // 固定的
        exchangeDescLab.text = Util._("Every Friday to Sunday");

        // 刷新倒计时
        DateTime nowTime = Util.unixTimeInMillisToDateTime(Util.gameMan.player.serverTime);
        // On Monday no countdown is shown.
        if (nowTime.DayOfWeek == DayOfWeek.Monday)
        {
            countdownDescLab.text = "--";
        }
        else
        {
            // The target is whatever getDayOfNextWeek(0) returns for the current server time.
            DateTime stampTime = nowTime.getDayOfNextWeek(0);
            TimeSpan timeSpan = stampTime - nowTime;
            // nauticalMile holds the remaining span in whole milliseconds. Zero or less falls to
            // "--".
            long nauticalMile = (long)timeSpan.TotalMilliseconds;
            if (nauticalMile > 0)
            {
                // Days are folded into hours, so 1 day 3 h 5 min 9 s reads "27:05:09", wrapped in
                // a green color tag.
                countdownDescLab.text = string.Format("[43ff3e]{0:00}:{1:00}:{2:00}[-]", timeSpan.Hours + timeSpan.Days * 24, timeSpan.Minutes, timeSpan.Seconds);
            }
            else
            {
                countdownDescLab.text = "--";
            }
        }
    }

    // 刷新排名
    private void refreshRankInfo(LeaderboardInfo[] leaderboardInfoArr)
    {
        // 前三名参数初始化
        UILabel rankTopLab = rankPlayer.transform.FindAllChild<UILabel>("lab_rank_top");
        UILabel levelLab = rankPlayer.transform.FindAllChild<UILabel>("lab_col_1_data_2");
        UILabel playerNameLab = rankPlayer.transform.FindAllChild<UILabel>("lab_col_1_data_3");

        // 先找自己在不在里
        LeaderboardInfo selfInfo = leaderboardInfoArr.FirstOrDefault(m => m.Name == Util.gameMan.hero.roleName);

        // 自己不在里面
        if (selfInfo == null)
        {
            rankTopLab.text = Util._("Not on list");
            // The label named lab_col_1_data_2 gets the role name, and lab_col_1_data_3 gets the
            // score.
            levelLab.text = Util.gameMan.hero.roleName;
            playerNameLab.text = "--";
        }
        else // 自己在里面
        {
            // IndexOf is zero-based, so an entry at index 4 is shown as rank 5.
            int selfIndex = leaderboardInfoArr.IndexOf(selfInfo);
            rankTopLab.text = (selfIndex + 1).ToString();
            levelLab.text = Util.gameMan.hero.roleName;
            // Scores are stored negated. A Value of -350 displays as 350.
            playerNameLab.text = (-selfInfo.Value).ToString();
        }

        // 玩家列表
        rankList.BeginCreateBlock();
        // At most 20 rows are built, stopping early when fewer entries arrived.
        for (int i = 0; i < 20; i++)
        {
            if (leaderboardInfoArr.Length <= i) break;

            // 从列表中取得一个新的子控件
            Transform tfm = rankList.Create();

            // 先隐藏所有节点
            GameObject topRankGroup = tfm.FindAllChild("top_group");
            // Every child of top_group is hidden first; then either a medal sprite or the number
            // label is re-enabled, so reused rows show only one.
            topRankGroup.transform.ChildForEach(m => m.gameObject.SetActive(false));

            // 是前三名
            if (i < 3)
            {
                // Ranks 1 to 3 use sprites named spr_rank_top1_style1 to spr_rank_top3_style1
                // instead of a number.
                GameObject topRankSpr = tfm.FindAllChild(string.Format("spr_rank_top{0}_style1", i + 1));
                topRankSpr.SetActive(true);
            }
            else // 前3名以外的
            {
                UILabel tmpRankTopLab = tfm.FindAllChild<UILabel>("lab_rank_top");
                tmpRankTopLab.text = (i + 1).ToString();
                tmpRankTopLab.cachedGameObject.SetActive(true);
            }

            // 获取名字和等级两显示文本框
            UILabel playerLevelLab = tfm.FindAllChild<UILabel>("lab_col_1_data_2");
            UILabel playerNameLab1 = tfm.FindAllChild<UILabel>("lab_col_1_data_3");

            playerLevelLab.text = leaderboardInfoArr[i].Name;
            playerNameLab1.text = (-leaderboardInfoArr[i].Value).ToString();
        }
        rankList.EndCreateBlock();

        // Rows are stacked from (-83, 40), each 23 units below the last.
        rankList.PositionGridVSort(new Vector2(-83f, 40f), 0f, -23f);
        // Resets the parent scroll view so the rebuilt list starts at its top.
        rankTemplate.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    // 刷新排名奖励
    private void refreshRewardInfo()
    {
        rewardList.BeginCreateBlock();
        // Five rows match the five entries of both arrays, so index i pairs a segment label with
        // its loot id.
        for (int i = 0; i < 5; i++)
        {
            // 从列表中取得一个新的子控件
            Transform tfm = rewardList.Create();

            // 排名范围显示文本
            UILabel rewardInfoLab = tfm.FindAllChild<UILabel>("lab_reward_info");
            rewardInfoLab.text = REWARD_SEG_STRING_ARR[i];

            // 奖励名称
            UILabel rewardNameLab = tfm.FindAllChild<UILabel>("lab_reward_name");

            List<InvLootConf.Info> infoList = Util.confMan.invLootConf.getInfoById(REAWRD_LOOT_CONF_ID_ARR[i]);
            // Each loot entry becomes "name*count", joined with commas.
            string infoArrStr = infoList.ToString((m) => string.Format("{0}*{1}", Util.confMan.invBaseConf.getInfoById(m.invId).name, m.count.ToString(F.WNoCol)), ",");
            rewardNameLab.text = string.Format("[ed6df9]{0}[-]", infoArrStr);
        }
        rewardList.EndCreateBlock();
        // Reward rows are stacked from (0, -144), 33 units apart.
        rewardList.PositionGridVSort(new Vector2(0f, -144f), 1f, -33f);
    }

    // 刷新免费抽取地图的赏金猎人信息
    private void refreshFreeDrawPetInfo()
    {
        // 计时器算法
        long deltaTime = (long)(Time.deltaTime * 1000 + timeStrip);
        timeStrip = Time.deltaTime * 1000 + timeStrip - deltaTime;

        // 每 0.001 秒刷新一次，即两次刷新不低于 0.001 秒
        if (deltaTime >= 1)
        {
            // 计算离冷却结束的时间
            if (Util.gameMan.player.nowToNextFreeDrawPetTime > 0)
            {
                // 转换时分秒
                long tmpTime = Util.gameMan.player.nowToNextFreeDrawPetTime / 1000;
                long secondsInHour = tmpTime / 3600;
                long minsInSec = (tmpTime % 3600) / 60;
                long secs = (tmpTime % 60);

                // 显示剩余时机
                UILabel labTime = freeDrawBtn.transform.FindAllChild<UILabel>("lab_time");
                labTime.text = string.Format("{0:00}:{1:00}:{2:00}", secondsInHour, minsInSec, secs);
            }
            else
            {
                // 显示免费抽
                UILabel labTime = freeDrawBtn.transform.FindAllChild<UILabel>("lab_time");
                // Shown once the cooldown has reached zero or below.
                labTime.text = string.Format("{0}", Util._("Get once for free"));
            }
        }
    }

    // 刷新次数说明
    private void refreshDrawPetFreeTimes()
    {
        UILabel tips = TransformExMothod.FindAllChild<UILabel>(this.transform,"lab_bottom");
        long gianGoldCoins = 0;
        // Uses the draw count minus one, modulo 10. A count of 13 gives 2, so the tip reads "next
        // 8". A count of 10 gives 9, and a count of 0 gives -1 (C# keeps the sign), and both show
        // the purple-card text.
        gianGoldCoins = (Util.gameMan.tokens.values[(int)MOLTokens.TokenType.GOLD_DRAW_PET_COUNT] -1 ) % 10;
        if (gianGoldCoins!=9 && gianGoldCoins != -1)
        {
            tips.text = string.Format(Util._("next[fcbb42]{0}[-]times you will get good card"), 10 - gianGoldCoins);
        }
        else
        {
            tips.text = Util._("This time to get purple card");
        }
    }

    // 帧刷新处理事件
    internal override void fixedUpdate()
    {
        base.fixedUpdate();
        // The countdown and cooldown labels are recomputed on every fixed tick.
        refreshExchangeInfo();
        refreshFreeDrawPetInfo();
    }
    // ----------------------------------------------------------------------------

    private void OnEnable()
    {
        // Recomputes the guarantee tip each time the panel is enabled.
        refreshDrawPetFreeTimes();
        // 播放动画
        avatarTfm.ChildForEach(m =>
        {
            if (m.animation == null) return;
            m.animation.Play("idle1");
        });


        // Requests leaderboard type 2 with arguments 0 and 50. The callback ignores other types
        // and null or empty results, and passes on only entries whose negated value is positive.
        Util.gameMan.leaderboard.getLeaderboard(2, 0, 50, (type, info) =>
        {
            if (type != 2 || info == null || info.Count == 0) return;

            // 刷新排名信息
            this.refreshRankInfo(info.Where(m=>-m.Value>0).ToArray());
        });
    }

    // 关闭按钮事件
    private void onBtnCloseClicked(NGUIExtraControl sender)
    {
        // Destroys this widget, which leads to terminate and the callback removal.
        Util.nguiExtraMan.destroyWidget(this);
    }

    // 抽取赏金猎人
    private void onOneDrawClicked(NGUIExtraControl sender)
    {
        // 消息是否正在发送中
        if (checkBag(true) == false) return;
        // The checks run in order: bag space, then gold, then whether a draw is already pending,
        // so a full bag is reported before missing gold.
        if (checkGolden(true) == false) return;
        if (Util.gameMan.isDoing(GameMan.DoingThing.PET_LOTTERY)) return;

        //消息处理
        PetDrawRequest petDrawRequest = new PetDrawRequest();
        // DrawType 1 with CountType 0 is a single draw. The busy flag set below with 5f blocks
        // repeat sends until onLotteryPetResponse clears it.
        petDrawRequest.DrawType = 1;
        petDrawRequest.CountType = 0;
        Util.gameMan.msgMan.send<PetDrawRequest>(petDrawRequest.MajorId, petDrawRequest.MinorId, petDrawRequest,ThriftSerializerPool.getInstance().getSerializer<PetDrawRequest>());
        Util.gameMan.setDoing(GameMan.DoingThing.PET_LOTTERY, 5f);
    }

    // 10连抽
    private void onDrawTenTimeBtnClicked(NGUIExtraControl sender)
    {
        // 消息是否正在发送中
        if (checkBag(false) == false) return;
        if (checkGolden(false) == false) return;

        if (Util.gameMan.isDoing(GameMan.DoingThing.PET_LOTTERY)) return;
        //消息处理
        PetDrawRequest petDrawRequest = new PetDrawRequest();
        petDrawRequest.DrawType = 1;
        // CountType 1 marks the ten-draw. The other fields match the single draw.
        petDrawRequest.CountType = 1;
        Util.gameMan.msgMan.send<PetDrawRequest>(petDrawRequest.MajorId, petDrawRequest.MinorId, petDrawRequest,ThriftSerializerPool.getInstance().getSerializer<PetDrawRequest>());
        Util.gameMan.setDoing(GameMan.DoingThing.PET_LOTTERY, 5f);
    }

    // 选项卡变化（最小索引是 0）
    private void onTabChangeE(NGUIExtraControl oldTab, NGUIExtraControl newTab)
    {
        int oldTabIdx = funcTab.getTabIndex(oldTab);
        int idx = funcTab.getTabIndex(newTab);

        // A change whose old tab isn't found, with index -1, is ignored.
        if (oldTabIdx == -1) return;

        switch (idx)
        {
        case 0:
            // Tab 0 opens the panel_lottery_hero2 widget; tab 1 does nothing.
            Util.nguiExtraMan.showWidgetWithLoading("UI/panel_lottery_hero2", "panel_lottery_hero2", null, "FunctionWidget", 0);
            break;
        case 1:
            break;
        }
    }

    // 检查元宝
    private bool checkGolden(bool isOnce)
    {
        // Gold is only checked while the free draw is on cooldown. Otherwise both draw kinds pass.
        if (Util.gameMan.player.nowToNextFreeDrawPetTime > 0)
        {
            long goldCoins = Util.gameMan.tokens.values[(int)MOLTokens.TokenType.GOLD_COIN];
            if (isOnce)
            {
                // A single draw needs 280 gold and a ten-draw needs 2500. When short, the recharge
                // panel opens with its VIP button hidden.
                if (goldCoins < 280)
                {
                    Util.gameMan.tokens.onNoMoreGoldCoins((NGUIExtraWidget w) =>
                                                          {
                        RechargePanel rw = w as RechargePanel;
                        rw.setVipBtn(false);
                    });
                    return false;
                }
            }
            else
            {
                if (goldCoins < 2500)
                {
                    Util.gameMan.tokens.onNoMoreGoldCoins((NGUIExtraWidget w) =>
                                                          {
                        RechargePanel rw = w as RechargePanel;
                        rw.setVipBtn(false);
                    });
                    return false;
                }
            }
        }
        return true;
    }

    // 检查背包
    private bool checkBag(bool isOnce)
    {
        // 武将包
        Dictionary<PID, InventoryInfo> invBag = Util.gameMan.storage.getInventories(MOLStorage.SlotType.BAG);
        // Free slots are capacity minus the items held. A single draw needs 1 free slot in both
        // the bag and the pet bag; a ten-draw needs 10 in each.
        int bagCapcity = Util.gameMan.storage.capacities[(int)MOLStorage.SlotCapacityType.BAG] - invBag.Count;
        // 神兽包
        Dictionary<PID, InventoryInfo> invPet = Util.gameMan.storage.getInventories(MOLStorage.SlotType.PET);
        int petCapacity = Util.gameMan.storage.capacities[(int)MOLStorage.SlotCapacityType.PET] - invPet.Count;
        if (isOnce)
        {
            // 神兽包不足
            if (bagCapcity < 1 || petCapacity < 1)
            {
                Util.nguiExtraMan.uiNotice.showNotice(Util._("The pet bag is full"), Color.clear, Color.clear);
                return false;
            }
        }
        else
        {

            if (bagCapcity < 10 || petCapacity < 10)
            {
                Util.nguiExtraMan.uiNotice.showNotice(Util._("The pet bag is full"), Color.clear, Color.clear);
                return false;
            }

        }
        return true;
    }
    // ----------------------------------------------------------------------------
    protected override void initialize()
    {
        base.initialize();
        // Registers the response callback, builds both lists from their templates and hides the
        // templates so only clones show.
        registerNetworkMessage();
        rankList = new InstantiateList<Transform>(rankTemplate.transform);
        rewardList = new InstantiateList<Transform>(rewardTemplate.transform);
        rankTemplate.SetActive(false);
        rewardTemplate.SetActive(false);
        // Tab changes and ReadMe presses are wired here.
        funcTab.onTabChangeE += onTabChangeE;
        readMeBtn.pressCallbacks.Add(onReadMeBtnPress);
    }

    protected override void terminate()
    {
        // Removes the callback registered in initialize before base teardown.
        unregisterNetworkMessage();
        base.terminate();
    }

    private void registerNetworkMessage()
    {
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PET_DRAW_RES, this.onLotteryPetResponse, ThriftSerializerPool.getInstance().getSerializer<PetDrawResponse>().deserialize);
    }

    private void unregisterNetworkMessage()
    {
        // Skips removal when the game manager or its message manager is already gone.
        if (Util.gameMan == null || Util.gameMan.msgMan == null)
        {
            return;
        }
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PET_DRAW_RES, this.onLotteryPetResponse, ThriftSerializerPool.getInstance().getSerializer<PetDrawResponse>().deserialize, true);
    }

    /// <summary>
    /// 赏金猎人开启请求
    /// </summary>
    private bool onLotteryPetResponse(byte majorId, int minorId, object msg)
    {

        // 数据检查
        PetDrawResponse petDrawResponse = msg as PetDrawResponse;
        List<int> drawBounty = null;
        // The busy flag is cleared on any response, including errors and messages that aren't a
        // PetDrawResponse, so the buttons unlock again.
        Util.gameMan.clearDoing(GameMan.DoingThing.PET_LOTTERY);
        if (petDrawResponse != null)
        {

            switch (petDrawResponse.ErrorCode)
            {
                case PetDrawErrorCode.OK:
                    // Single draws keep InvCodes as sent; other count types pass them through
                    // Rnd() first.
                    if (petDrawResponse.CountType == 0)
                    {
                        drawBounty = petDrawResponse.InvCodes;
                    }
                    else
                    {
                        drawBounty = petDrawResponse.InvCodes.Rnd().ToList();
                    }
                    //赏金猎人开启界面
                    var lotHeroPanel = Util.nguiExtraMan.showWidget("UI/panel_show_lottery_hero", "panel_show_lottery_hero", null, 0) as ShowLotteryHeroPanel;
                    // Opens the result panel with mode 0, the codes and this panel's cached
                    // GameObject.
                    lotHeroPanel.setup(0, drawBounty, CachedGo);
                    break;

                default: break;
            }
        }
        // Reports the message as handled in every case.
        return true;
    }
}

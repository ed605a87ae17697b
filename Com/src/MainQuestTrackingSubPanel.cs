/*
 * Tracks one main quest in a small panel that is refreshed from game server notifications.
 * initialize resolves designer references, wires both button handlers and registers callbacks for
 * quest and hero info notifications; terminate removes them. refreshQuest runs only from those two
 * handlers and stores the chosen quest in mainQuest, which onBtnGoClicked reads later to choose
 * between tracing the quest and opening the quest panel. Scene changes slide the panel out for
 * Fight2 and back in for every other scene.
 */
using UnityEngine;
using Fenbemex.ExMethod.IOSSafeLinq;
using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

/// <summary>
/// Shows the lowest-id main quest with a go button; hidden in battle and hidden entirely when no
/// main quest is held.
/// </summary>
public class MainQuestTrackingSubPanel : NGUIExtraSubWidget
{
    public void onSceneChanged(SceneMan.SceneType oldSceneType, SceneMan.SceneType newSceneType, int slot)
    {
        switch (newSceneType)
        {
            case SceneMan.SceneType.Fight2:
                panelTweener.PlayReverse();
                break;
            default:
                panelTweener.PlayForward();
                break;
        }
    }

    protected override void initialize()
    {
        base.initialize();
        registerNetworkMessage();

        if (panelTweener == null)
            panelTweener = this.getChildControl<UITweener>("panel");

        if (questBtn == null)
            questBtn = this.getChildControl<NGUIExtraButton>("btn_quest");
        questBtn.clickCallbacks.Add(onBtnQuestClicked);

        if (goBtn == null)
            goBtn = this.getChildControl<NGUIExtraButton>("btn_go");
        goBtn.clickCallbacks.Add(onBtnGoClicked);

        if (onlineGiftFx == null)
            onlineGiftFx = Util.getChildBone(CachedTr, "eff1").gameObject;
        // The effect starts hidden; refreshQuest turns it on only once the tracked quest's counter
        // reaches its condition count.
        onlineGiftFx.SetActive(false);

        if (condLab == null)
            condLab = this.getChildControl<UILabel>("lab_cond");
    }

    void refreshQuest()
    {
        // int.MaxValue seeds the search so any quest id wins; among type 1 quests the smallest id
        // is tracked.
        int toTrackQuestCode = int.MaxValue;
        // Cleared before the scan so that a quest which is no longer held is not left behind when
        // no type 1 quest remains.
        mainQuest = null;
        QuestBaseConf.Info toTrackQuestInfo = null;
        foreach (var quest in Util.gameMan.quest.quests.Values)
        {
            var info = Util.confMan.questBaseConf.getInfoById(quest.QuestCode);
            // Quests whose config type is 1 count as main quests here. For example, with held
            // quests 1005 and 1002 of that type, 1005 first replaces int.MaxValue, then 1002 wins
            // because it is smaller.
            if (info.type == 1 && info.id < toTrackQuestCode)
            {
                toTrackQuestInfo = info;
                toTrackQuestCode = info.id;
                mainQuest = quest;
            }
        }

        if (mainQuest == null)
        {
            questBtn.textLab.text = Util._("No main quest now");
            condLab.text = Util._("Quest");
            questBtn.Enable = false;

            // With no main quest the labels are still reset before the whole panel is hidden, so
            // it reads correctly if shown again.
            cachedGo.SetActive(false);
        }
        else
        {
            cachedGo.SetActive(true);
            questBtn.Enable = true;

            //显示主线信息
            questBtn.textLab.text = toTrackQuestInfo.name;
            //描述
            if (mainQuest.Counter < toTrackQuestInfo.condCount)
            {
                // Below the condition count, the go button shows its background without a frame
                // and the effect stays off.
                condLab.text = Util._("Quest");
                goBtn.showBackground(true);
                goBtn.showFrame(false);
                onlineGiftFx.SetActive(false);
            }
            else
            {
                // When the count is reached or exceeded, a green Finished tag is appended using
                // NGUI colour markup, and the frame and effect are switched on. For example,
                // Counter 3 with condCount 3 lands here.
                condLab.text = Util._("Quest") + string.Format(" [00FF00]({0})[-]", Util._("Finished"));
                goBtn.showBackground(false);
                goBtn.showFrame(true);
                onlineGiftFx.SetActive(true);
            }
        }
    }

    void onBtnQuestClicked(NGUIExtraControl sender)
    {
        Util.nguiExtraMan.showWidget("UI/panel_quest2", "panel_quest2", null);
    }

    void onBtnGoClicked(NGUIExtraControl sender)
    {
        if (mainQuest != null)
        {
            // The config is looked up again from mainQuest, so the decision uses the quest chosen
            // by the last refresh.
            var info = Util.confMan.questBaseConf.getInfoById(mainQuest.QuestCode);
            // Unfinished quests route the player toward the goal; finished ones open the quest
            // panel to claim the reward.
            if (mainQuest.Counter < info.condCount)
            {
                Util.gameMan.quest.traceQuest(info.condType, info.condParam1, info.condParam2, MOLQuest.QuestType.MAIN);
            }
            else
            {
                Util.nguiExtraMan.showWidget("UI/panel_quest2", "panel_quest2", null);
            }
        }
        else
        {
            // With no tracked quest, the button only raises a notice and opens nothing.
            Util.nguiExtraMan.uiNotice.showNotice(Util._("No main quest now"), Color.clear, Color.clear);
        }
    }

    protected override void terminate()
    {
        unregisterNetworkMessage();
        base.terminate();
    }

    private void registerNetworkMessage()
    {
        // Each callback is keyed by the MOL major id and a minor id, with the matching Thrift
        // serializer deserializing the payload into the object that the handler receives as msg.
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_NTF, this.onQuestNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<QuestNotify>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.HERO_INFO_NTF, this.onHeroInfoNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<HeroInfoNotify>().deserialize);
    }

    private void unregisterNetworkMessage()
    {
        // Unregistering is skipped when the game manager or its message manager is already gone.
        if (Util.gameMan == null || Util.gameMan.msgMan == null)
        {
            return;
        }
        // Removal passes the same handler and deserializer that were used to register.
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_NTF, this.onQuestNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<QuestNotify>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.HERO_INFO_NTF, this.onHeroInfoNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<HeroInfoNotify>().deserialize, true);
    }

    internal bool onQuestNotify(byte majorId, int minorId, object msg)
    {
        QuestNotify questNotify = msg as QuestNotify;
        // An empty or null quest list is logged and skipped, leaving the last shown quest in
        // place. Both handlers return true either way.
        if (questNotify != null && questNotify.Quests != null && questNotify.Quests.Count > 0)
        {
            refreshQuest();
        }
        else
        {
            Debug.LogError("Receive an interrupted QuestNotify message.");
        }

        return true;
    }

    internal bool onHeroInfoNotify(byte majorId, int minorId, object msg)
    {
        HeroInfoNotify heroInfoNotify = msg as HeroInfoNotify;
        // Any non-null HeroInfoNotify triggers a refresh, whatever its contents.
        if (heroInfoNotify != null)
        {
            refreshQuest();
        }
        else
        {
            Debug.LogError("Receive an interrupted HeroInfoNotify message.");
        }

        return true;
    }

    #region Designer Code
    public UITweener panelTweener;

    public NGUIExtraButton questBtn;
    public NGUIExtraButton goBtn;
    public GameObject onlineGiftFx;
    public UILabel condLab;

    //主线任务的可能性偶尔存在，只可能缺少而不可能多余
    public QuestInfo mainQuest;
    #endregion
}

using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

/// <summary>
/// Quest panel: the lowest main quest with its rewards, as the quest overview shows it, and the
/// button that takes the reward once the quest is finished. A taken reward closes the panel; the
/// server then sends the next main quest.
/// </summary>
public sealed class QuestPanel2 : MainTaskTrack
{

    #region Protected interface
    protected override void initialize()
    {
        base.initialize();

        if (getBtn == null)
            getBtn = this.getChildControl<NGUIExtraButton>("btn_get");
        getBtn.clickCallbacks.Add(onBtnGetClicked);

        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_GET_REWARD_RES, this.onQuestGetRewardResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<QuestGetRewardResponse>().deserialize);
    }

    protected override void starting()
    {
        base.starting();

        QuestInfo mainQuest = Util.gameMan.quest.minMainQuest();
        finishedQuestCode = mainQuest != null && mainQuest.Counter >= Util.confMan.questBaseConf.getInfoById(mainQuest.QuestCode).condCount ? mainQuest.QuestCode : 0;
        getBtn.CachedGo.SetActive(finishedQuestCode != 0);
    }

    protected override void terminate()
    {
        if (Util.gameMan != null && Util.gameMan.msgMan != null)
            Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_GET_REWARD_RES, this.onQuestGetRewardResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<QuestGetRewardResponse>().deserialize, true);
        base.terminate();
    }
    #endregion

    #region Private interface
    void onBtnGetClicked(NGUIExtraControl sender)
    {
        Util.gameMan.quest.getReward(finishedQuestCode);
    }

    bool onQuestGetRewardResponse(byte majorId, int minorId, object msg)
    {
        QuestGetRewardResponse resp = msg as QuestGetRewardResponse;
        if (resp != null && resp.ErrorCode == QuestGetRewardErrorCode.OK && resp.QuestCode == finishedQuestCode)
            Util.nguiExtraMan.destroyWidget(this);
        return true;
    }
    #endregion

    #region Designer Code
    public NGUIExtraButton getBtn;

    // The shown main quest when it is finished, else 0.
    int finishedQuestCode;
    #endregion
}

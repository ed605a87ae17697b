using UnityEngine;

using MoeOfLegends;
using Org.ValvoLix.Roc;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

/// <summary>
/// One offer of the bounty board: the quest's name in the colour of its quality, what it asks
/// for, and the button that accepts it. Only one bounty can be held at a time, so the button shows
/// only while none is accepted, and the accepted offer is marked instead, with the button that
/// abandons it.
/// </summary>
public sealed class QuestWantedItem : NGUIExtraSubWidget
{
	/// <summary>
	/// Offers of this quality or better count as high quality: refreshing the board while one of
	/// them is still on it asks for confirmation first.
	/// </summary>
	private const int HIGH_QUALITY = (int)MOLStorage.Quality.EPIC;

	public UILabel nameLab;
	public UILabel descLab;
	public NGUIExtraButton acceptBtn;
	public GameObject acceptedGo;
	public NGUIExtraButton abandonBtn;

	private QuestWantedInfo questInfo;
	private bool isAccepted;

	/// <summary>
	/// Shows info; acceptedInfo is the bounty the player holds (null when none).
	/// </summary>
	public void setup(QuestWantedInfo info, QuestWantedInfo acceptedInfo, QuestWantedPanel panel)
	{
		questInfo = info;
		isAccepted = acceptedInfo != null && acceptedInfo.QuestCode == info.QuestCode;

		QuestBaseConf.Info baseInfo = Util.confMan.questBaseConf.getInfoById(info.QuestCode);
		nameLab.text = string.Format("[{0}]{1}[-]", MOLStorage.getQualityColorCode((MOLStorage.Quality)info.Quality), baseInfo.name);
		descLab.text = baseInfo.condDesc;

		acceptedGo.SetActive(isAccepted);
		abandonBtn.CachedGo.SetActive(isAccepted);
		// While the daily bounties are used up, nothing more can be taken.
		acceptBtn.CachedGo.SetActive(acceptedInfo == null && !panel.isWantedQuestMaxCount());
	}

	/// <summary>
	/// A shown, high-quality offer that has not been accepted.
	/// </summary>
	public bool isHighQualityRemained()
	{
		return CachedGo.activeSelf && questInfo != null && !isAccepted && questInfo.Quality >= HIGH_QUALITY;
	}

	protected override void initialize()
	{
		base.initialize();

		if (nameLab == null)
			nameLab = getChildControl<UILabel>("lab_name");
		if (descLab == null)
			descLab = getChildControl<UILabel>("lab_desc");
		if (acceptBtn == null)
			acceptBtn = getChildControl<NGUIExtraButton>("btn_accept");
		if (acceptedGo == null)
			acceptedGo = getChildControl<Transform>("spr_accepted").gameObject;
		if (abandonBtn == null)
			abandonBtn = getChildControl<NGUIExtraButton>("btn_abandon");

		acceptBtn.clickCallbacks.Add(onBtnAcceptClicked);
		abandonBtn.clickCallbacks.Add(onBtnAbandonClicked);
	}

	/// <summary>
	/// False until the offer is shown and while the last bounty operation still waits for its
	/// answer.
	/// </summary>
	private bool canOperate()
	{
		return questInfo != null && !Util.gameMan.isDoing(GameMan.DoingThing.QUEST_OPERATION);
	}

	private void send<T>(T req, GameServerMinorId minorId) where T : class, Thrift.Protocol.TBase
	{
		Util.gameMan.msgMan.send((byte)GameServerMajorId.MOL, (int)minorId, req, ThriftSerializerPool.getInstance().getSerializer<T>());
		Util.gameMan.setDoing(GameMan.DoingThing.QUEST_OPERATION, 5f);
	}

	/// <summary>
	/// The answer (QuestWantedAcceptResponse) is handled by MOLQuest; the accepted bounty then
	/// comes as a quest of the player.
	/// </summary>
	private void onBtnAcceptClicked(NGUIExtraControl sender)
	{
		if (canOperate())
			send(new QuestWantedAcceptRequest { QuestCode = questInfo.QuestCode }, GameServerMinorId.QUEST_WANTED_ACCEPT_REQ);
	}

	/// <summary>
	/// The answer (QuestWantedAbandonResponse) is handled by MOLQuest; the bounty then leaves the
	/// player's quests.
	/// </summary>
	private void onBtnAbandonClicked(NGUIExtraControl sender)
	{
		if (canOperate())
			send(new QuestWantedAbandonRequest { QuestCode = questInfo.QuestCode }, GameServerMinorId.QUEST_WANTED_ABANDON_REQ);
	}
}

/*
 * Shows the rewards of the fixed first-recharge achievement and hides a parent widget while it is
 * open. starting calls refresh, which labels the action button by the total recharged, fills the
 * reward slots from the achievement's loot list and loads a hero avatar from the second loot
 * entry. The action button either sends a reward request or closes the panel and opens recharge. A
 * successful response for the same achievement code destroys the panel, and closing shows the
 * parent again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MoeOfLegends;
using Org.ValvoLix.Roc;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Fenbemex.ExMethod.Collection;

public sealed class FirstRechargePanel : NGUIExtraWidget
{
	/*
	** Consts
	*/
	public const int ACHI_CODE = 20000001;
	/*
	** Fields
	*/
	public NGUIExtraButton closeBtn;

	public NGUIExtraButton todoRecharge;

	public NGUIExtraIconButton[] rewardBtnArr;

	public Transform avatarTr;

	public NGUIExtraWidget parent;

	/*
	** Methods
	*/
	public void setup(NGUIExtraWidget parent)
	{
		this.parent = parent;
		// The parent must not be null here. closing turns it back on only if it was set.
		parent.CachedGo.SetActive(false);
	}

	protected override void starting()
	{
		base.starting();

		refresh();
	}

	internal override void closing()
	{
		if (parent != null)
			parent.CachedGo.SetActive(true);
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

	/*
	** Private Methods
	*/
	private void refresh()
	{
		// The comparison is strictly greater, so exactly 300 still shows the recharge label.
		// onTodoRechargeButton uses the same test, and the two must stay in sync.
		if(Util.gameMan.tokens.values[(int)MOLTokens.TokenType.SUM_RECHARGE] > 300)
		{
			todoRecharge.textLab.text = Util._("Get Reward");
		}
		else
		{
			todoRecharge.textLab.text = Util._("Todo Recharge");
		}

		// Refresh reward icon array.
		refreshRewardIconArr(ACHI_CODE);

		// Check if display avatar.
		QuestAchievementConf.Info info = Util.confMan.questAchievementConf.getInfoById(ACHI_CODE);
		List<InvLootConf.Info> rewardList = Util.confMan.invLootConf.getInfoById(info.lootId);
		// Entry 1 of the loot list is used as the hero code, so the list must have at least two
		// entries.
		refreshAvatar(rewardList[1].invId);
	}
	
	private void refreshAvatar(int invCode = -1)
	{
		// Any old avatar children are destroyed first so that refreshing does not stack models.
		// Passing -1 only clears.
		TransformExMothod.ChildForEach(avatarTr, m => UnityEngine.Object.Destroy(m.gameObject));
		if (invCode == -1)
		{
			return;
		}

		// A missing hero or resource config entry is logged and leaves the avatar slot empty.
		if (Util.confMan.mobHeroConf.getUniqueIdMap().ContainsKey(invCode) == false)
		{
			Debug.LogError("Not find mob hero table conf : " + invCode);
			return;
		}

		MobHeroConf.Info mobHeroInfo = Util.confMan.mobHeroConf.getInfoById(invCode);

		if (Util.confMan.mobResourceConf.getUniqueIdMap().ContainsKey(mobHeroInfo.resId) == false)
		{
			Debug.LogError("Not find mob resource table conf : " + mobHeroInfo.resId);
			return;
		}

		MobResourceConf.Info mobResourceInfo = Util.confMan.mobResourceConf.getInfoById(mobHeroInfo.resId);

		// Model, idle1 animation and audio are loaded separately, and each is parented to avatarTr
		// with the "Small" setting.
		Util.resMan.loadResource(
			"prefabs/characters/" + mobResourceInfo.filename, mobResourceInfo.objectName, typeof(MOLMob), 0, Util.onUIAvatarLoaded,
			avatarTr, "Small");
		
		Util.resMan.loadResource(
			"prefabs/animations/" + mobResourceInfo.animFilename, "idle1", typeof(AnimationClip), 0, Util.onUIAvatarAnimationLoaded,
			avatarTr, "Small");
		
		// The audio bundle uses the animation file name, and its object name is that name without
		// ".unity3d", so "abc.unity3d" becomes "abc".
		Util.resMan.loadResource(
			"prefabs/audios/" + mobResourceInfo.animFilename, mobResourceInfo.animFilename.Replace(".unity3d", string.Empty), typeof(AudioClip), 0, Util.onUIAvatarAudioLoaded,
			avatarTr, "Small");

		OtherExMethod.DelayInvoke(this, () => 
		{
			// After 2 s the UIAvatar under avatarTr is looked up and clicked. This relies on the
			// model having loaded within that time.
			UIAvatar avatar = avatarTr.FindAllChild<UIAvatar>();
			avatar.OnClick();
		}, 2f);
	}
	
	private void refreshRewardIconArr(int achiId)
	{
		// All slots are hidden first, so slots past the end of the reward list stay hidden. The
		// list must not be longer than rewardBtnArr.
		rewardBtnArr.ForEach(m => m.CachedGo.SetActive(false));
		
		QuestAchievementConf.Info info = Util.confMan.questAchievementConf.getInfoById(achiId);
		List<InvLootConf.Info> rewardList = Util.confMan.invLootConf.getInfoById(info.lootId);
		
		for (int i = 0; i < rewardList.Count; ++i)
		{
			// Inventory base table conf.
			int invCode = rewardList[i].invId;
			InvBaseConf.Info invInfo = Util.confMan.invBaseConf.getInfoById(invCode);
			
			// Name.
			rewardBtnArr[i].textLab.text = invInfo.name;
			
			// Show count.
			if (rewardList[i].count > 1)
			{
				// The count is shown only for stacks of more than one.
				rewardBtnArr[i].txtLayers[0].text = rewardList[i].count.ToString();
			}
			else
			{
				rewardBtnArr[i].txtLayers[0].text = string.Empty;
			}
			
			// Show reward button.
			rewardBtnArr[i].CachedGo.SetActive(true);
			
			// Icon
			Util.resMan.loadResource("prefabs/icons/" + invInfo.iconFileName, invInfo.iconFileName.Replace(".unity3d", string.Empty), typeof(UIAtlas), 0, Util.onUISpriteLoaded, new Util.UISpriteLoadedUserData(rewardBtnArr[i].contentSpr, invInfo.iconSpriteName));
			rewardBtnArr[i].frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)invInfo.quality);
			rewardBtnArr[i].showFrame(true);
			// The item id is stored on the button that is passed to onRewardButtonClicked as the
			// sender.
			rewardBtnArr[i].UserData = invInfo.id;

			rewardBtnArr[i].GetComponent<BoxCollider>().enabled = true;
		}
	}

	private void onQuestAchievementGetReward(NGUIExtraControl sender)
	{

	}

	private void onTodoRechargeButton(NGUIExtraControl sender)
	{
		if(Util.gameMan.tokens.values[(int)MOLTokens.TokenType.SUM_RECHARGE] > 300)
		{
			// The server's answer arrives in onQuestAchievementGetRewardResponse, which decides
			// whether the panel closes.
			QuestAchievementGetRewardRequest request = new QuestAchievementGetRewardRequest();
			request.AchievementCode = ACHI_CODE;
			Util.gameMan.msgMan.send(
				(byte)request.MajorId, (int)request.MinorId, request,
				ThriftSerializerPool.getInstance().getSerializer<QuestAchievementGetRewardRequest>());
		}
		else
		{
			// The panel is destroyed before the recharge flow is opened.
			Util.nguiExtraMan.destroyWidget(this);
			Util.gameMan.tokens.gotoRecharge();
		}
	}

	private void onRewardButtonClicked(NGUIExtraControl sender)
	{
		MOLStorage.onBtnInventoryClicked(sender);
	}

	private void onBtnCloseClicked(NGUIExtraControl sender)
	{
		Util.nguiExtraMan.destroyWidget(this);
	}

	/*
	** Message Handler Methods
	*/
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
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_ACHIEVEMENT_GET_REWARD_RES, this.onQuestAchievementGetRewardResponse, ThriftSerializerPool.getInstance().getSerializer<QuestAchievementGetRewardResponse>().deserialize);
	}

	private void unregisterNetworkMessage()
	{
		if (Util.gameMan == null || Util.gameMan.msgMan == null)
		{
			return;
		}
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_ACHIEVEMENT_GET_REWARD_RES, this.onQuestAchievementGetRewardResponse, ThriftSerializerPool.getInstance().getSerializer<QuestAchievementGetRewardResponse>().deserialize, true);
	}

	private bool onQuestAchievementGetRewardResponse(byte majorId, int minorId, object msg)
	{
		QuestAchievementGetRewardResponse response = msg as QuestAchievementGetRewardResponse;
		if (response != null)
		{
			// The panel closes only on error code 0 for this achievement. Any other response
			// leaves it open with no message.
			if (response.ErrorCode == 0 && response.AchievementCode == ACHI_CODE)
			{
				Util.nguiExtraMan.destroyWidget(this);
			}
		}
		else
		{
			Debug.LogError("Receive an interrupted QuestAchievementGetRewardResponse message.");
		}

		return true;
	}
}

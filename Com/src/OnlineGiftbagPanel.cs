/*
 * Shows the timed online gift bag: the reward items of one entry of the duration gift bag
 * configuration, a countdown until that entry can be collected, and how many entries remain.
 * initialize reads the entries once and keeps them sorted by id, so an index passed to refresh
 * picks the entry at that position in id order. refresh chooses between the waiting view and the
 * collected view, starts loading the guide model and its animations, and fills the reward icons.
 * After that, fixedUpdate rewrites the countdown on every tick. In the collected view the close
 * button sends the claim request and opens a fresh panel for the next index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Org.ValvoLix.Roc;
using MoeOfLegends;

using Com.BradeRio.MoeOfLegends.GameServer.Protocol;



public sealed class OnlineGiftbagPanel : NGUIExtraWidget
{

	#region Fields

	public NGUIExtraButton closeBtn;
	public NGUIExtraIconButton[] rewardIcons;
	public UILabel nextLvDescLab;
	public UILabel descLab;
	public UILabel desc2Lab;
	public Transform avatarTr;
	public GameObject completeContentGobj;
	public GameObject waitMomentContentGobj;

	/// <summary>
	/// Number of reward icon slots. initialize builds this many buttons, named btn_icon1 upward,
	/// and refreshGiftbagContent shows at most this many loot entries.
	/// </summary>
	int REWARD_BTN_MAXIMUM = 3;
	/// <summary>
	/// Index into giftbagContentList of the entry this panel shows. fixedUpdate clamps it to the
	/// last entry, and the next-entry button opens a new panel with this value plus one.
	/// </summary>
	private int bagLootInx;
	private readonly List<InvDurationGiftbagConf.Info> giftbagContentList = new List<InvDurationGiftbagConf.Info>();
	/// <summary>
	/// Chooses the clip that onUIAvatarAnimationLoaded plays: joy when true, looping idle1 when
	/// false.
	/// </summary>
	private bool isReceiveComplete;
	#endregion

	#region Property
	#endregion

	#region Method
	/// <summary>
	/// currLoading becomes the position, in id order, of the first entry whose id is greater than
	/// the player's last collected code, or the full count when no entry is. maxLoading is the full
	/// count. For ids 1, 2, 3, 4 and a last code of 2, currLoading is 2 and maxLoading is 4, so two
	/// entries remain.
	/// </summary>
	private void getGiftBagLoading(out int currLoading,out int maxLoading)
	{
		List<InvDurationGiftbagConf.Info> _giftbagContentList = new List<InvDurationGiftbagConf.Info>(
			 Util.confMan.invDurationGiftbagConf.getUniqueIdMap().Values
		);
		// Ascending id order is the same order giftbagContentList uses, so positions found here
		// line up with bagLootInx.
		_giftbagContentList.Sort(delegate(InvDurationGiftbagConf.Info l, InvDurationGiftbagConf.Info r) {
			return l.id - r.id;
		});

		currLoading = _giftbagContentList.Count;
		maxLoading = _giftbagContentList.Count;
		for (int index = 0, max = _giftbagContentList.Count; index < max; index++)
		{
			if (_giftbagContentList[index].id > Util.gameMan.player.lastGetDurationGiftbagCode)
			{
				currLoading = index;
				break;
			}
		}
	}

	/// <summary>
	/// Stores the index that fixedUpdate and the next-entry button use and switches to the
	/// collected view when isComplete is true, or to the waiting view otherwise. It then loads the
	/// guide model and fills the reward icons for that index. initialize must already have run.
	/// </summary>
	public void refresh(int bagLootInx, bool isComplete = false)
	{
		this.bagLootInx = bagLootInx;

		if (isComplete)
		{
			int currLoading = 0;
			int maxLoading = 0;
			getGiftBagLoading(out currLoading, out maxLoading);

			descLab.text = Util._("Gave you all");

			// The remaining-count line is left empty once every entry has been passed.
			if (maxLoading != currLoading)
				desc2Lab.text = string.Format(Util._("remain times {0}"), maxLoading - currLoading);
			else
				desc2Lab.text = string.Empty;

			completeContentGobj.SetActive(true);
			waitMomentContentGobj.SetActive(false);

			// Clearing first removes the close handler added in initialize, so in the collected
			// view this button claims the entry and advances instead of only closing.
			closeBtn.clickCallbacks.Clear();
			closeBtn.clickCallbacks.Add(onBtnDisplayNextLvLootClicked);
		}
		else
		{
			completeContentGobj.SetActive(false);
			waitMomentContentGobj.SetActive(true);
		}
		// Set before loadGuideModel so the animation callbacks, which can arrive later, pick the
		// clip that matches this view.
		this.isReceiveComplete = isComplete;

		loadGuideModel();
		refreshGiftbagContent(bagLootInx);
	}

	protected override void initialize()
	{
		base.initialize();

		if (closeBtn == null)
			closeBtn = getChildControl<NGUIExtraButton>("btn_close");
		closeBtn.clickCallbacks.Add(onBtnCloseClicked);
		if (descLab == null)
			descLab = getChildControl<UILabel>("label_desc");
		if (desc2Lab == null)
			desc2Lab = getChildControl<UILabel>("label_desc2");
		if (nextLvDescLab == null)
			nextLvDescLab = getChildControl<UILabel>("label_wait_desc");
		if (avatarTr == null)
			avatarTr = Util.getChildBone(CachedTr, "avatar_mob");
		if (completeContentGobj == null)
			completeContentGobj = Util.getChildBone(CachedTr, "receive_complete").gameObject;
		if (waitMomentContentGobj == null)
			waitMomentContentGobj = Util.getChildBone(CachedTr, "wait_moment").gameObject;
		// The icon array is built by name lookup only when the editor left it empty.
		if (rewardIcons.Length == 0)
		{
			rewardIcons = new NGUIExtraIconButton[REWARD_BTN_MAXIMUM];
			for (int index = 0; index < rewardIcons.Length; index++)
				rewardIcons[index] = getChildControl<NGUIExtraIconButton>(string.Format("btn_icon{0}", index + 1));
		}

		// The panel keeps its own sorted copy, so indexes handed to refresh stay stable for the
		// panel's lifetime.
		giftbagContentList.AddRange(
			Util.confMan.invDurationGiftbagConf.getUniqueIdMap().Values
		);
		giftbagContentList.Sort(delegate(InvDurationGiftbagConf.Info l, InvDurationGiftbagConf.Info r) {
			return l.id - r.id;
		});
	}

	protected override void starting()
	{
		base.starting();
		// hero stop find way
		if (Util.sceneMan.CurrentSceneTypes[0] == SceneMan.SceneType.MainCity)
		{
			MainScene mainScene = Util.sceneMan.CurrentScenes[0].scene as MainScene;
			mainScene.SelfHero.stopPathFinding();
		}
	}

	internal override void closing()
	{
		base.closing();
	}

	protected override void terminate()
	{
		base.terminate();
	}

	internal override void pushing(bool isIn, float delay)
	{
		base.pushing(isIn, delay);
	}

	internal override void popping(bool isIn, float delay)
	{
		base.popping(isIn, delay);
	}

	internal override void fixedUpdate()
	{
		// Time left until the entry can be collected, in milliseconds: the entry's minutes times
		// 60000, minus the time since the last collection. An entry of 5 minutes with 120000 ms
		// elapsed leaves 180000 ms. Once the value reaches zero or below, the text is no longer
		// updated.
		long subStack = giftbagContentList[Math.Min(bagLootInx, giftbagContentList.Count - 1)].mins * 60 * 1000 - Util.gameMan.player.nowToLastGetDurationGiftbagTime;
		if (subStack > 0)
			refreshDescTxt(subStack.ToString(F.Time));
	}

	void loadGuideModel()
	{
		// The same mob resource is always used as the guide avatar. The model and both clips are
		// requested separately, each with avatarTr as user data.
		MobResourceConf.Info mobResInfo = Util.confMan.mobResourceConf.getInfoById(30000007);
		Util.resMan.loadResource("prefabs/characters/" + mobResInfo.filename, mobResInfo.objectName, typeof(MOLMob), 0, Util.onUIAvatarLoaded, avatarTr, "Small");
		Util.resMan.loadResource("prefabs/animations/" + mobResInfo.animFilename, "joy", typeof(AnimationClip), 0, onUIAvatarAnimationLoaded, avatarTr, "Small");
		Util.resMan.loadResource("prefabs/animations/" + mobResInfo.animFilename, "idle1", typeof(AnimationClip), 0, onUIAvatarAnimationLoaded, avatarTr, "Small");
	}

	void refreshGiftbagContent(int inx)
	{
		// An index of -1, or one past the end of the list, leaves the icons as they were.
		if (inx != -1 && inx < giftbagContentList.Count)
		{
			List<InvLootConf.Info> invContentList = Util.confMan.invLootConf.getInfoById(giftbagContentList[inx].lootId);
			// Every slot is hidden first, so a bag with fewer loot entries than slots shows
			// nothing left over from an earlier fill.
			for (int index = 0; index < REWARD_BTN_MAXIMUM; index++)
			{
				rewardIcons[index].CachedGo.SetActive(false);
			}
			for (int index = 0; index < Mathf.Min(invContentList.Count, REWARD_BTN_MAXIMUM); index++)
			{
				rewardIcons[index].CachedGo.SetActive(true);
				rewardIcons[index].UserData = invContentList[index];
				refreshIconBtnContent(rewardIcons[index], invContentList[index]);
			}
		}
	}

	/// <summary>
	/// The sprite name is set at once while the atlas that holds it loads asynchronously. The frame
	/// is tinted by the item's quality, and the count label, when the button has one, shows the
	/// loot amount.
	/// </summary>
	void refreshIconBtnContent(NGUIExtraIconButton btn, InvLootConf.Info lootInfo)
	{
		btn.UserData = lootInfo;
		InvBaseConf.Info invBaseInfo = Util.confMan.invBaseConf.getInfoById(lootInfo.invId);
		Util.resMan.loadResource("prefabs/icons/" + invBaseInfo.iconFileName, invBaseInfo.iconFileName.Replace(".unity3d", string.Empty), typeof(UIAtlas), 0, Util.onUISpriteLoaded, new Util.UISpriteLoadedUserData(btn.contentSpr, invBaseInfo.iconSpriteName), "Icon");
		btn.setText(invBaseInfo.getNameWithQualityColor());
		btn.contentSpr.spriteName = invBaseInfo.iconSpriteName;
		btn.frameSpr.gameObject.SetActive(true);
		btn.frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)invBaseInfo.quality);
		UILabel lable = getChildControl<UILabel>("lab_count", 0, btn.CachedTr);
		if (lable != null)
		{
			lable.text = lootInfo.count.ToString();
		}
		// Clearing before adding keeps repeated refreshes from stacking several tooltip handlers.
		btn.clickCallbacks.Clear();
		btn.clickCallbacks.Add(onBtnIconClicked);
	}

	/// <summary>
	/// Writes the countdown text and, as the collected view does, the remaining entry count from
	/// getGiftBagLoading.
	/// </summary>
	void refreshDescTxt(string timeStr)
	{
		int currLoading = 0;
		int maxLoading = 0;
		getGiftBagLoading(out currLoading, out maxLoading);

		nextLvDescLab.text = string.Format(Util._("Express delivery is expected to reach {0}"), timeStr);

		if (maxLoading != currLoading)
			desc2Lab.text = string.Format(Util._("remain times {0}"), maxLoading - currLoading);
		else
			desc2Lab.text = string.Empty;
	}

	/// <summary>
	/// Adds each clip to the first child of the avatar transform, which is the loaded model. A clip
	/// that arrives while the avatar has no child is dropped. Only joy is played in the collected
	/// view, and only idle1, set to loop, in the waiting view; the other clip is added but not
	/// played.
	/// </summary>
	public void onUIAvatarAnimationLoaded(AssetBundle assetBundle, UnityEngine.Object asset, string url, string objectName, Type type, int version, object userData, string resGroup, float progress, string error)
	{
		// Calls with progress below 1 are progress reports and are ignored.
		if (progress >= 1.0f)
		{
			AnimationClip clip = asset as AnimationClip;
			if (clip != null)
			{
				Transform parentTr = userData as Transform;
				if (parentTr != null && parentTr != null && parentTr.childCount > 0)
				{
					parentTr.gameObject.SetActive(true);
					Transform target = parentTr.GetChild(0);
					target.animation.AddClip(clip, clip.name);
					if (isReceiveComplete && clip.name == "joy")
					{
						target.animation.Play(clip.name);
					}

					if (!isReceiveComplete && clip.name == "idle1")
					{
						target.animation["idle1"].wrapMode = WrapMode.Loop;
						target.animation.Play(clip.name);
					}
				}
			}
			else
				Debug.LogError(string.Format("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
		}
	}

	private void onBtnCloseClicked(NGUIExtraControl sender)
	{
		Util.nguiExtraMan.destroyWidget(this);
	}
	/// <summary>
	/// Sends the claim request for the current entry and closes this panel. If this was the last
	/// index it then reports that every entry has been collected; otherwise it opens a new panel in
	/// the waiting view for the next index.
	/// </summary>
	private void onBtnDisplayNextLvLootClicked(NGUIExtraControl sender)
	{
		InventoryGetDurationGiftbagRequest request = new InventoryGetDurationGiftbagRequest();
		Util.gameMan.msgMan.send<InventoryGetDurationGiftbagRequest>((byte)request.MajorId, (int)request.MinorId, request, ThriftSerializerPool.getInstance().getSerializer<InventoryGetDurationGiftbagRequest>(null));

		Util.nguiExtraMan.destroyWidget(this);

		if (bagLootInx + 1 >= giftbagContentList.Count)
		{
			Util.nguiExtraMan.uiNotice.showNotice(Util._("All the praise has to receive"), Color.clear, Color.clear);
		}
		else
		{
			OnlineGiftbagPanel panel = Util.nguiExtraMan.showWidget("UI/panel_online_giftbag", "panel_online_giftbag") as OnlineGiftbagPanel;
			panel.refresh(bagLootInx + 1,false);
		}
	}

	private void onBtnIconClicked(NGUIExtraControl sender)
	{
		// While a tooltip is already showing, a second one is not opened.
		if (Util.nguiExtraMan.uiTooltip.tooltips[0].CachedGo.activeSelf)
			return;
		NGUIExtraIconButton btn = sender as NGUIExtraIconButton;
		if (btn != null)
		{
			InvLootConf.Info lootInfo = btn.UserData as InvLootConf.Info;
			InvBaseConf.Info compareInfo = Util.confMan.invBaseConf.getInfoById(lootInfo.invId);
			if (null != compareInfo)
			{
				// The tooltip reuses the icon's atlas and sprite name, together with the base item
				// info for the loot's item id.
				MOLStorage.setupInventoryTip(rank: 0, atlas: btn.contentSpr.atlas, spriteName: btn.contentSpr.spriteName, inventoryInfo: compareInfo);
				Util.nguiExtraMan.uiTooltip.tooltips[0].showWithMouse(Vector2.zero, Vector2.zero, false);
			}
		}
	}
	#endregion
}

/*
 * Fills one row of a friend-suggestion list from a FriendSuggestionInfo, and lets the player send
 * an add-friend request or open that player's info panel. A caller must call setup first. It
 * stores the owning FriendPanel and the info, runs initialize to find child controls and attach
 * button handlers, then writes the labels and starts the class icon load. Both button handlers
 * read the player name back from nameLab, so they act on whatever name setup last wrote there.
 */
using UnityEngine;
using System;
using Org.ValvoLix.Roc;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using MoeOfLegends;

public sealed class FriendSuggestItem : NGUIExtraSubWidget
{
	public UILabel csLab;
	public UILabel levelLab;
	public UILabel nameLab;
	public UILabel isOnlineLab;
	public UISprite iconSpr;
	public NGUIExtraButton addFriendBtn;
	public NGUIExtraButton playerInfoBtn;
	
	private FriendPanel friendPanel;
	
	private FriendSuggestionInfo friendInfo;
	public FriendSuggestionInfo FriendInfo {
		get {
			return this.friendInfo;
		}
	}

	public object userData;
	
	/// <summary>
	/// Calling setup again on a reused row keeps the buttons correct, because initialize clears
	/// their callbacks before adding. Example: CombatScore 0 shows "--" and RoleLevel 12 shows
	/// "Lv:12".
	/// </summary>
	public void setup(FriendPanel friendPanel, FriendSuggestionInfo friendSugInfo) {
		this.friendPanel = friendPanel;
		
		this.friendInfo = friendSugInfo;
		
		this.initialize();

		this.csLab.text = friendSugInfo.CombatScore > 0 ? friendSugInfo.CombatScore.ToString() : "--";
		this.levelLab.text = string.Format("Lv:{0}", friendSugInfo.RoleLevel);
		this.isOnlineLab.text = this.friendInfo.IsOnline ? Util._("[7aee67]Online[-]") : Util._("[f46a53]Offline[-]");
		this.nameLab.text = friendSugInfo.RoleName;
		// Clazz indexes both icon tables. The bundle name minus ".unity3d" is the asset name, so
		// "abc.unity3d" loads asset "abc". Util.onUISpriteLoaded receives iconSpr and the sprite
		// name to apply.
		Util.resMan.loadResource("prefabs/icons/" + MOLHero.roleIconFilenames[friendSugInfo.Clazz], MOLHero.roleIconFilenames[friendSugInfo.Clazz].Replace(".unity3d", string.Empty), typeof(UIAtlas), 0, new ResourceMan.LoadingCallback(Util.onUISpriteLoaded), new Util.UISpriteLoadedUserData(this.iconSpr, MOLHero.roleIconSpriteNames[friendSugInfo.Clazz]), "Icon", false, false);
	}
	
	protected override void initialize() {
		base.initialize();
		
		if (this.csLab == null) {
			this.csLab = this.getChildControl<UILabel>("lab_cs", 0, null, false);
		}
		if (this.levelLab == null) {
			this.levelLab = this.getChildControl<UILabel>("lab_lv", 0, null, false);
		}
		if (this.nameLab == null) {
			this.nameLab = this.getChildControl<UILabel>("lab_name", 0, null, false);
		}
		if (this.iconSpr == null) {
			this.iconSpr = this.getChildControl<UISprite>("spr_icon", 0, null, false);
		}
		if (this.isOnlineLab == null) {
			this.isOnlineLab = this.getChildControl<UILabel>("lab_online", 0, null, false);
		}
		if (this.addFriendBtn == null) {
			this.addFriendBtn = this.getChildControl<NGUIExtraButton>("btn_add_friend", 0, null, false);
		}
		// Clearing first keeps one handler per button even though initialize runs on every setup.
		this.addFriendBtn.clickCallbacks.Clear();
		this.addFriendBtn.clickCallbacks.Add(this.onBtnAddFriendClicked);
		if (this.playerInfoBtn == null) {
			this.playerInfoBtn = this.getChildControl<NGUIExtraButton>("btn_player_info", 0, null, false);
		}
		this.playerInfoBtn.clickCallbacks.Clear();
		this.playerInfoBtn.clickCallbacks.Add(this.onPlayerInfoBtnClicked);
	}
	
	protected override void starting() {
		base.starting();
	}

	protected override void terminate() {
		base.terminate();
	}
	
	private void onBtnAddFriendClicked(NGUIExtraControl sender) {
		sender.UserData = this.friendInfo;
		// The target name is stored on the panel before the ADD request goes out.
		this.friendPanel.selfFindTarget = nameLab.text;
		Util.gameMan.friend.sendFriendOperationRequest(FriendOperation.ADD, nameLab.text);
	}

	private void onPlayerInfoBtnClicked(NGUIExtraControl sender)
	{
		ObservePlayerInfoPanel panel = Util.nguiExtraMan.showWidget("UI/panel_observe_player_info", "panel_observe_player_info", null, 0) as ObservePlayerInfoPanel;
		panel.setup(nameLab.text);
	}
	
}

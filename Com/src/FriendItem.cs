/*
 * Shows one friend as a row in a friend list and lets the player send or claim physical power from
 * that friend. setup stores the friend record and owning panel, then calls initialize to find any
 * unassigned child widgets by name and rebind the three buttons. It then fills the labels, the
 * role icon and the button states from the record. The send and receive handlers share the game
 * manager's FRIEND_OPERATION busy flag, set the panel's physicsSign, and send a request carrying
 * the friend's player id. setup must run before any click, since the handlers read friendInfo and
 * friendPanel.
 */
using MoeOfLegends;

public sealed class FriendItem : NGUIExtraSubWidget
{
	#region Field
	/// <summary>
	/// Compared with SendPhysicalPowerStatus: 0 enables the send button, and any other value
	/// disables it.
	/// </summary>
	private const int POWER_STATUS_UNSEND_PHYSICAL = 0;
	private const int POWER_STATUS_SENT_PHYSICAL = 1;
	
	/// <summary>
	/// Compared with DrawPhysicalPowerStatus, a different field from the send constants, so the
	/// shared value 1 does not clash.
	/// </summary>
	private const int POWER_STATUS_CAN_DRAW_PHYSICAL = 1;
	/// <summary>
	/// Any draw status other than 1 or 2 shows "can not receive".
	/// </summary>
	private const int POWER_STATUS_CAN_DREW_PHYSICAL = 2;

	public UILabel csLab;
	public UILabel levelLab;
	public UILabel nameLab;
	public UILabel onlineLab;
	public UILabel firendGuildLab;
	public UISprite iconSpr;
	public NGUIExtraControl selectedCtrl;
	public UISprite bidIcon;
	public NGUIExtraButton sendPhyBtn;
	public NGUIExtraButton receivePhyBtn;
	public NGUIExtraButton playerInfoBtn;
	public UILabel sendPhyLab;
	public UILabel receivePhyLab;

	public System.Action<NGUIExtraControl> onCtrlSelectedClickedAct;

	private Com.BradeRio.MoeOfLegends.GameServer.Protocol.FriendInfo friendInfo;
	private FriendPanel friendPanel;

	#endregion

	#region Property
	public Com.BradeRio.MoeOfLegends.GameServer.Protocol.FriendInfo FriendInfo
	{
		get { return friendInfo; }
	}
	#endregion


	#region NGUIExtraSubWidget
	public void setup(Com.BradeRio.MoeOfLegends.GameServer.Protocol.FriendInfo friendInfo, FriendPanel friendPanel)
	{
		this.friendPanel = friendPanel;
		this.friendInfo = friendInfo;

		// Must come before the label writes below, because it fills null label references from
		// child names.
		initialize();

		// A score of zero or less shows "--" instead of a number.
		csLab.text = friendInfo.CombatScore > 0 ? friendInfo.CombatScore.ToString() : "--";
		levelLab.text = string.Format("Lv:{0}", friendInfo.RoleLevel);
		
		firendGuildLab.text = string.Empty;
				
		nameLab.text = friendInfo.RoleName;

		// Online only when the last logout is earlier than the last login. For example, login 200
		// and logout 150 gives Online, while equal times give Offline.
		onlineLab.text = friendInfo.LastLogoutTime < friendInfo.LastLoginTime ? Util._("[7aee67]Online[-]") :  Util._("[f46a53]Offline[-]");

		bidIcon.cachedGameObject.SetActive(friendInfo.IsBidirectional);
		// Overwrites the empty text set above, so only two-way friends get this caption.
		firendGuildLab.text =  friendInfo.IsBidirectional ? Util._("Two-way just have good friends"): string.Empty;

		// RoleClazz, cast to int, indexes the filename and sprite-name arrays. The bundle name
		// without ".unity3d" is the asset name, and Util.onUISpriteLoaded puts the sprite on
		// iconSpr when loading finishes.
		Util.resMan.loadResource(
		        			"prefabs/icons/" + MOLHero.roleIconFilenames[(int)friendInfo.RoleClazz],
		        			MOLHero.roleIconFilenames[(int)friendInfo.RoleClazz].Replace(".unity3d", string.Empty),
		        			typeof(UIAtlas),
		        			0,
		        			Util.onUISpriteLoaded,
		        			new Util.UISpriteLoadedUserData(iconSpr, MOLHero.roleIconSpriteNames[(int)friendInfo.RoleClazz]),
		        			"Icon");
		
		if (friendInfo.SendPhysicalPowerStatus == POWER_STATUS_UNSEND_PHYSICAL)
		{
			sendPhyLab.text = Util._("can Send");
			sendPhyBtn.Enable = true;
		}
		else
		{
			sendPhyLab.text = Util._("can not Send");
			sendPhyBtn.Enable = false;
		}

		if (friendInfo.DrawPhysicalPowerStatus == POWER_STATUS_CAN_DRAW_PHYSICAL)
		{
			receivePhyLab.text = Util._("can receive");
			receivePhyBtn.Enable = true;
		}
		else if (friendInfo.DrawPhysicalPowerStatus == POWER_STATUS_CAN_DREW_PHYSICAL)
		{
			receivePhyLab.text = Util._("received");
			receivePhyBtn.Enable = false;
		}
		else
		{
			receivePhyLab.text = Util._("can not receive");
			receivePhyBtn.Enable = false;
		}

	}
	
	protected override void initialize()
	{
		base.initialize();

		// Each reference is looked up only when it is null, so references assigned on the prefab
		// are kept.
		if (sendPhyLab == null)
		{
			sendPhyLab = transform.FindAllChild<UILabel>("lab_send_phy");
		}
		if (receivePhyLab == null)
		{
			receivePhyLab = transform.FindAllChild<UILabel>("lab_receive_phy");
		}
		if (csLab == null)
		{
			csLab = getChildControl<UILabel>("lab_cs");
		}
		
		if (levelLab == null)
		{
			levelLab = getChildControl<UILabel>("lab_lv");
		}
		
		if (nameLab == null)
		{
			nameLab = getChildControl<UILabel>("lab_name");
		}
		if (onlineLab == null)
		{
			onlineLab = getChildControl<UILabel>("lab_online");
		}
		if (bidIcon == null)
		{
			bidIcon = getChildControl<UISprite>("spr_bid_icon");
		}

		if (iconSpr == null)
		{
			iconSpr = getChildControl<UISprite>("spr_icon");
		}
		
		if (playerInfoBtn == null)
		{
			playerInfoBtn = getChildControl<NGUIExtraButton>("btn_player_info");
		}
		
		// Clearing first keeps exactly one handler on each button when setup runs again on a
		// reused row.
		playerInfoBtn.clickCallbacks.Clear();
		playerInfoBtn.clickCallbacks.Add(onPlayerInfoBtn);
		
		
		if (sendPhyBtn == null)
		{
			sendPhyBtn = transform.FindAllChild<NGUIExtraButton>("btn_send_phy");
		}
		
		sendPhyBtn.clickCallbacks.Clear();
		sendPhyBtn.clickCallbacks.Add(onSendPhyBtn);
		
		
		if (receivePhyBtn == null)
		{
			receivePhyBtn = transform.FindAllChild<NGUIExtraButton>("btn_receive_phy");
		}
		
		receivePhyBtn.clickCallbacks.Clear();
		receivePhyBtn.clickCallbacks.Add(onReceivePhyBtn);
	}
	
	protected override void starting()
	{
		base.starting();
	}
	
	protected override void terminate()
	{
		base.terminate();
	}
	
	#endregion
	
	private void onCtrlSelectedClicked(NGUIExtraControl sender)
	{
		if (onCtrlSelectedClickedAct != null)
		{
			onCtrlSelectedClickedAct(sender);
		}
	}
	
	private void onPlayerInfoBtn(NGUIExtraControl sender)
	{
        // Passes the displayed name, and this row, to the observe panel.
        var panel = Util.nguiExtraMan.showWidget("UI/panel_observe_friend_info", "panel_observe_friend_info") as ObserveFriendInfoPanel;
        panel.setup(nameLab.text,this);
	}
	
	
	private void onSendPhyBtn(NGUIExtraControl sender)
	{
		// Drops the click while an earlier friend request is still marked as pending.
		if (Util.gameMan.isDoing(GameMan.DoingThing.FRIEND_OPERATION))
		{
			return;
		}
		
		// If the hero is below the unlock level, a notice is shown and no request is sent.
		if (Util.gameMan.hero.level < MOLFriend.UNLOCK_SEND_PHYSICAL_POWER_LEVEL)
		{
			Util.nguiExtraMan.uiNotice.showNotice(string.Format(Util._("Give power minimum need {0} level"), MOLFriend.UNLOCK_SEND_PHYSICAL_POWER_LEVEL));
			return;
		}

		var req = new Com.BradeRio.MoeOfLegends.GameServer.Protocol.FriendSendPhysicalPowerRequest();
		friendPanel.physicsSign = true;
		
		req.RelatedPlayerId = friendInfo.PlayerId;
		
		
		// The request is routed by its major and minor ids and serialized with the pooled Thrift
		// serializer for its type.
		Util.gameMan.msgMan
				.send((byte)req.MajorId,
		      		(int)req.MinorId,
		      		req,
		      		Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<Com.BradeRio.MoeOfLegends.GameServer.Protocol.FriendSendPhysicalPowerRequest>());
		
		// Blocks further friend operations for 5 seconds, or until something else clears the flag.
		Util.gameMan.setDoing(GameMan.DoingThing.FRIEND_OPERATION, 5f);
	}
	
	private void onReceivePhyBtn(NGUIExtraControl sender)
	{
		if (Util.gameMan.isDoing(GameMan.DoingThing.FRIEND_OPERATION))
		{
			return;
		}
		
		// Receiving is gated by the same unlock level as sending, but the notice omits the number.
		if (Util.gameMan.hero.level < MOLFriend.UNLOCK_SEND_PHYSICAL_POWER_LEVEL)
		{
			Util.nguiExtraMan.uiNotice.showNotice(Util._("Do not meet the level"));
			return;
		}
		
		var req = new Com.BradeRio.MoeOfLegends.GameServer.Protocol.FriendDrawPhysicalPowerRequest();
		
		req.RelatedPlayerId = friendInfo.PlayerId;
		friendPanel.physicsSign = true;
		Util.gameMan.msgMan
				.send((byte)req.MajorId,
		      		(int)req.MinorId,
		      		req,
		      		Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<Com.BradeRio.MoeOfLegends.GameServer.Protocol.FriendDrawPhysicalPowerRequest>());
		
		// Same 5-second busy window as sending, so the two buttons cannot fire requests in quick
		// succession.
		Util.gameMan.setDoing(GameMan.DoingThing.FRIEND_OPERATION, 5f);
	}
}

/*
 * Keeps the player's friend and blocked lists on the client, fills them from server notifications,
 * sends friend requests, and turns server replies into on-screen notices. The friends array holds
 * one dictionary per Status value; both stay null until the first non-empty FriendNotify fills
 * them and runs any callbacks that fetchFriends queued. fetchFriends sends a FriendInfoRequest
 * only when data is missing or older than 60 seconds and nothing is pending; otherwise it answers
 * at once from the cached array. registerNetworkMessage must run for any reply to reach these
 * handlers, and the operation and physical-power handlers clear the FRIEND_OPERATION busy mark
 * before reporting.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Fenbemex.ExMethod.IOSSafeLinq;

public class MOLFriend : MonoBehaviour {
	
	/// <summary>
	/// Values double as indexes into friends, and MAX is the array length used when creating the
	/// dictionaries.
	/// </summary>
	public enum Status : int {
		NORMAL = 0,
		BLOCKED = 1,
		MAX = 2
	}
	
	/// <summary>
	/// Index 0 holds NORMAL friends and index 1 holds BLOCKED ones, keyed by PID through
	/// PIDEqualityComparer; entries are null until onFriendNotify creates them, so readers must
	/// check for null.
	/// </summary>
	public readonly Dictionary<PID, FriendInfo>[] friends = new Dictionary<PID, FriendInfo>[2];
	/// <summary>
	/// Callbacks waiting for the next FriendNotify; a non-empty list also means a FriendInfoRequest
	/// is in flight and stops fetchFriends from sending another.
	/// </summary>
	private List<Action<Dictionary<PID, FriendInfo>[]>> fetchFriendsActions = new List<Action<Dictionary<PID, FriendInfo>[]>>();
	/// <summary>
	/// Starts at float.MinValue so the first fetchFriends call always counts as stale.
	/// </summary>
	private float lastFetchTime = float.MinValue;
	
	/// <summary>
	/// The send pair (0, 1) and the draw pair (1, 2) are separate scales that overlap at 1, so a
	/// value only means something next to the field it came from.
	/// </summary>
	public const int POWER_STATUS_UNSEND_PHYSICAL = 0;
	public const int POWER_STATUS_SENT_PHYSICAL = 1;
	public const int POWER_STATUS_CAN_DRAW_PHYSICAL = 1;
	public const int POWER_STATUS_CAN_DREW_PHYSICAL = 2;
	
	public string friendRecommended;	//好友推荐
	public string nearFriendAdd;	//附近的朋友申请
	public bool hasInvitationReward;
	
	public static int UNLOCK_SEND_PHYSICAL_POWER_LEVEL = 11;
	public static int SEND_PHYSICAL_POWER_VALUE = 10;

	//是否可以领取赠送的体力
	public bool canReceivePower()
	{
		// Reads the NORMAL list through Util.gameMan.friend, not through this instance's field,
		// and returns false before any notify has created it.
		Dictionary<PID, FriendInfo> friends = Util.gameMan.friend.friends[0];
		if(friends == null)
		{
			return false;
		}
		bool canReceive = false;
		foreach( KeyValuePair<PID, FriendInfo> temp in friends)
		{
			// One friend with draw status 1 is enough, so the loop stops at the first match.
			if(temp.Value.DrawPhysicalPowerStatus == POWER_STATUS_CAN_DRAW_PHYSICAL)
			{
				canReceive = true;
				break;
			}
		}
		return canReceive;
	}
	
	/// <summary>
	/// Drops every queued callback so a later FriendNotify will not call it; because the list is
	/// then empty, the next stale fetchFriends sends a fresh request.
	/// </summary>
	public void clearFetchFriendAction() {
		fetchFriendsActions.Clear();
		fetchFriendsActions = null;
		
		fetchFriendsActions = new List<Action<Dictionary<PID, FriendInfo>[]>>();
	}

	public void fetchFriends(Action<Dictionary<PID, FriendInfo>[]> act) {
		// Example: a fetch at time 100 s is reused until 160 s; at 160 s or later, or while either
		// list is still null, the refresh branch runs.
		if (lastFetchTime + 60.0f <= Time.realtimeSinceStartup
			|| friends[0] == null
			|| friends[1] == null) {
			
			bool send = false;
			// Only the first caller queues its callback and sends; later callers during the wait
			// fall to the else branch.
			if (fetchFriendsActions.Count == 0) {
				send = true;
			}
			if (send) {
				fetchFriendsActions.Add(act);
				
				FriendInfoRequest req = new FriendInfoRequest();
				Util.gameMan.msgMan.send((byte) req.MajorId, (int) req.MinorId, req, 
					Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<FriendInfoRequest>());
				
			} else {
				// A request is already pending, so this callback is answered right away with the
				// current array, whose entries may still be null.
				act(friends);
			}

			// Set on both paths of the refresh branch, so a caller answered from a pending request
			// still restarts the 60-second window.
			lastFetchTime = Time.realtimeSinceStartup;
			
		} else {
			// Data is fresh and both lists exist, so the callback runs at once and nothing is
			// sent.
			act(friends);
		}
	}
	
	/// <summary>
	/// Wraps one name in a new list so the list overload handles both cases.
	/// </summary>
	public void sendFriendOperationRequest(FriendOperation operation, String roleName) {
		List<string> list = new List<string>();
		list.Add(roleName);
		sendFriendOperationRequest(operation, list);
	}

	public void sendFriendOperationRequest(FriendOperation operation, List<string> roleNameList = null) {
		// A null or empty list never reaches the server; the player sees a notice instead.
		if (roleNameList == null || roleNameList.Count == 0) {
			Util.nguiExtraMan.uiNotice
				.showNotice(Util._("You must select a player"), Color.clear, Color.clear);
			return;
		}


		FriendOperationRequest req = new FriendOperationRequest();
		req.Op = operation;
		req.RoleName = roleNameList;
		// After the guard above the list holds at least one name, so this check passes for any
		// list that gets here.
		if(req.RoleName.Count > 0)
		{
			Util.gameMan.msgMan.send((byte) req.MajorId, (int) req.MinorId, req, 
			                         Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<FriendOperationRequest>());
		}
		else
		{
			Util.nguiExtraMan.uiNotice
				.showNotice(Util._("You must select a player"), Color.clear, Color.clear);
			return;
		}
	}

	/// <summary>
	/// Each handler is tied to the MOL major id and its own minor id, and the message is
	/// deserialized with the matching pooled Thrift serializer before the handler sees it.
	/// </summary>
	internal void registerNetworkMessage() {
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_INVITATION_INFO_RES, this.onPlayerInvitationInfoResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<PlayerInvitationInfoResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FRIEND_NTF, this.onFriendNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<FriendNotify>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FRIEND_OPERATION_RES, this.onFriendOperationResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<FriendOperationResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FRIEND_SEND_PHYSICAL_POWER_RES, this.onFriendSendPhysicalPowerResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<FriendSendPhysicalPowerResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FRIEND_DRAW_PHYSICAL_POWER_RES, this.onFriendDrawPhysicalPowerResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<FriendDrawPhysicalPowerResponse>().deserialize);
	}

	/// <summary>
	/// Mirrors registerNetworkMessage with the same ids, handlers and deserializers so each
	/// registration has a matching removal.
	/// </summary>
	internal void unregisterNetworkMessage() {
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_INVITATION_INFO_RES, this.onPlayerInvitationInfoResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<PlayerInvitationInfoResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FRIEND_NTF, this.onFriendNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<FriendNotify>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FRIEND_OPERATION_RES, this.onFriendOperationResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<FriendOperationResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FRIEND_SEND_PHYSICAL_POWER_RES, this.onFriendSendPhysicalPowerResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<FriendSendPhysicalPowerResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FRIEND_DRAW_PHYSICAL_POWER_RES, this.onFriendDrawPhysicalPowerResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<FriendDrawPhysicalPowerResponse>().deserialize, true);
	}

	private bool onPlayerInvitationInfoResponse(byte majorId, int minorId, object msg) {
		PlayerInvitationInfoResponse rsp = msg as PlayerInvitationInfoResponse;
		// Reset first, so a reply with no invited players clears any earlier reward flag.
		hasInvitationReward = false;
		
		if(rsp.InvitedPlayers == null) {
			return true;
		}

		int[] lvSegment = InvitationPanel.INVITATION_LV_SEGMENT;
		int[] personCountSeg = InvitationPanel.INVITATION_PERSON_COUNT_SEGMENT;
		
		// IsInvitedGetRewards, INVITATION_LV_SEGMENT and INVITATION_PERSON_COUNT_SEGMENT are read
		// in parallel by index i.
		for(int i = 0; i < lvSegment.Length; ++i) {
			// Example: with segment level 10 and a count of 3, invited players at levels 12, 15
			// and 8 give 2 and no reward; a fourth at level 20 makes 3 and sets the flag, unless
			// that segment's reward is already claimed.
			if(rsp.IsInvitedGetRewards[i] == false
				&& rsp.InvitedPlayers.Count(m => m.RoleLevel >= lvSegment[i]) >= personCountSeg[i]) {
				
				hasInvitationReward = true;
				break;
			}
		}

		return true;
	}
	
	internal bool onFriendNotify(byte majorId, int minorId, object msg) {
		FriendNotify notify = msg as FriendNotify;
		if (notify != null
			&& notify.Friends != null
			&& notify.Friends.Count > 0) {
			
			// Both lists are created here, so after any non-empty notify neither is null.
			for (int i = 0; i < (int) Status.MAX; ++i) {
				if (friends[i] == null) {
					friends[i] = new Dictionary<PID, FriendInfo>(new PIDEqualityComparer());
				}
			}
			
			for (int i = 0, cnt = notify.Friends.Count; i < cnt; ++i) {
				FriendInfo info = notify.Friends[i];
				
				// Each entry changes only the list chosen by its own Status; ADD and MODIFY both
				// overwrite by PlayerId, and REMOVE of a missing id leaves the dictionary
				// unchanged.
				switch (info.Op) {
					case FriendInfoOperation.ADD:
					friends[(int) info.Status][info.PlayerId] = info;
					break;
					
					case FriendInfoOperation.REMOVE:
					friends[(int) info.Status].Remove(info.PlayerId);
					break;
				
					case FriendInfoOperation.MODIFY:
					friends[(int) info.Status][info.PlayerId] = info;
					break;
				}
			}
			
			// Every queued caller now gets the updated array, and the list is then emptied so the
			// next stale fetch sends a new request.
			for (int i = 0, cnt = fetchFriendsActions.Count; i != cnt; ++i) {
				Action<Dictionary<PID, FriendInfo>[]> act = fetchFriendsActions[i];
				act(friends);
			}
			
			fetchFriendsActions.Clear();
			
		} else {
			// On a null or empty notify the lists are untouched and queued callbacks keep waiting.
			Debug.LogError("Receive an interrupted FriendNotify message.");
		}

		return true;
	}
	
	private bool onFriendOperationResponse(byte majorId, int minorId, object msg) {
		FriendOperationResponse rsp = msg as FriendOperationResponse;
		
		if (rsp != null) {
			// Cleared before the error code is checked, so the busy mark is released on success
			// and on every failure.
			Util.gameMan.clearDoing(GameMan.DoingThing.FRIEND_OPERATION);
			
			switch (rsp.ErrorCode) {
				case FriendOperationErrorCode.OK:
				{
					if (rsp.Op == FriendOperation.ADD) {
						Util.nguiExtraMan.uiNotice
							.showNotice(Util._("Add friend succeed"), Color.clear, Color.clear);
					}
				}
				break;
				
				case FriendOperationErrorCode.PLAYER_NOT_FOUND:
				{
					Util.nguiExtraMan.uiNotice
						.showNotice(Util._("Can't find target player"), Color.clear, Color.clear);
				}
				break;

				case FriendOperationErrorCode.NO_MORE_SOAP:
				{
					if(rsp.Op == FriendOperation.ADD)
					{
						long friendCount = 0;
						int viplevel = 0;
						PlayerVipConf.Info nextVipInfo = null;
						Util.gameMan.tokens.getNextVipLevel(v => v.friendCount, out friendCount, out viplevel,out nextVipInfo);
						// An int can't exceed int.MaxValue, so this branch runs only when viplevel
						// equals it; any other value leads to the VIP prompt below.
						if(viplevel >= int.MaxValue)
						{
							Util.nguiExtraMan.uiNotice
								.showNotice(Util._("friend has reached the upper limit"), Color.clear, Color.clear);
						}
						else
						{
							// The prompt names the next VIP level and that level's friendCount,
							// and confirming it opens the VIP panel.
							Util.nguiExtraMan.uiNotice.showPrompt(string.Format(Util._("I'm sorry, today you friend count has run out, immediately recharge VIP{0} immediately increase the upper limit {1}!"), viplevel, nextVipInfo.friendCount),
							                                      false, true, Color.clear, Color.clear,
							                                      (userData) => {
								Util.nguiExtraMan.showWidget("UI/panel_vip", "panel_vip");
								return;
							});
						}
					}
					// Operations other than ADD and BLOCK get no notice for this error code.
					if(rsp.Op == FriendOperation.BLOCK)
					{
						Util.nguiExtraMan.uiNotice
							.showNotice(Util._("blacklist has reached the upper limit"), Color.clear, Color.clear);
					}
				}
				break;

				case FriendOperationErrorCode.YOUR_SOAP_IS_USED:
				{
					if(rsp.Op == FriendOperation.ADD)
					{
						Util.nguiExtraMan.uiNotice
							.showNotice(Util._("He is a friend of you"), Color.clear, Color.clear);
					}
					if(rsp.Op == FriendOperation.BLOCK)
					{
						Util.nguiExtraMan.uiNotice
							.showNotice(Util._("He has added over blacklist"), Color.clear, Color.clear);
					}
				}
				break;
				
				default:
				{
					// Error codes without a case are only logged, with no notice for the player.
					Debug.LogError("Friend operation failed. ErrorCode: " + rsp.ErrorCode);
				}
				break;
			}
		} else {
			Debug.LogError("Receive corrupted FriendOperationResponse.");
		}

		return true;
	}
	
	private bool onFriendSendPhysicalPowerResponse(byte majorId, int minorId, object msg) {
		FriendSendPhysicalPowerResponse rsp = msg as FriendSendPhysicalPowerResponse;
		
		if (rsp != null) {
			// Same busy mark as friend operations, cleared before the result is shown.
			Util.gameMan.clearDoing(GameMan.DoingThing.FRIEND_OPERATION);
			
			switch (rsp.ErrorCode) {
				case FriendSendPhysicalPowerErrorCode.OK:
				{
					Util.nguiExtraMan.uiNotice
						.showNotice(Util._("Send success"), Color.clear, Color.clear);
				}
				break;
				
				case FriendSendPhysicalPowerErrorCode.ALREADY_SENT:
				{
					Util.nguiExtraMan.uiNotice
						.showNotice(Util._("Already sent physical power to the friend today"), Color.clear, Color.clear);
				}
				break;
				
				case FriendSendPhysicalPowerErrorCode.FRIEND_NEED_HIGHER_LEVEL:
				{
					Util.nguiExtraMan.uiNotice
						.showNotice(Util._("The friend need higher level"), Color.clear, Color.clear);
				}
				break;
				
				case FriendSendPhysicalPowerErrorCode.NEED_BIDIRECTINAL_FRIEND:
				{
					Util.nguiExtraMan.uiNotice
						.showNotice(Util._("Need friend bidirectional"), Color.clear, Color.clear);
				}
				break;
				
				case FriendSendPhysicalPowerErrorCode.PLAYER_NEED_HIGHER_LEVEL:
				{
					Util.nguiExtraMan.uiNotice
						.showNotice(Util._("You need higher level"), Color.clear, Color.clear);
				}
				break;
				
				case FriendSendPhysicalPowerErrorCode.SEND_MAX_COUNT:
				{
					Util.nguiExtraMan.uiNotice
						.showNotice(Util._("You sent physical power count reach max limit today"), Color.clear, Color.clear);
				}
				break;
				
				default:
				{
					Debug.LogError("Friend send physical power failed. ErrorCode: " + rsp.ErrorCode);
				}
				break;
			}
		} else {
			Debug.LogError("Receive corrupted FriendSendPhysicalPowerResponse.");
		}

		return true;
	}

	private bool onFriendDrawPhysicalPowerResponse(byte majorId, int minorId, object msg) {
		FriendDrawPhysicalPowerResponse rsp = msg as FriendDrawPhysicalPowerResponse;
		
		if (rsp != null) {
			// Cleared before the switch, as in the other physical-power handler.
			Util.gameMan.clearDoing(GameMan.DoingThing.FRIEND_OPERATION);
			
			switch (rsp.ErrorCode) {
				case FriendDrawPhysicalPowerErrorCode.OK:
				{
					Util.nguiExtraMan.uiNotice
						.showNotice(Util._("Receive success"), Color.clear, Color.clear);
				}
				break;
				
				case FriendDrawPhysicalPowerErrorCode.ALREADY_DRAW:
				{
					Util.nguiExtraMan.uiNotice
						.showNotice(Util._("Already draw physical power from the friend today"), Color.clear, Color.clear);
				}
				break;
				
				case FriendDrawPhysicalPowerErrorCode.FRIEND_NOT_SENT:
				{
					Util.nguiExtraMan.uiNotice
						.showNotice(Util._("The friend did not send physical power to you today"), Color.clear, Color.clear);
				}
				break;
				
				case FriendDrawPhysicalPowerErrorCode.DRAW_MAX_COUNT:
				{
					Util.nguiExtraMan.uiNotice
						.showNotice(Util._("You draw physical power count reach max limit today"), Color.clear, Color.clear);
				}
				break;
				
				case FriendDrawPhysicalPowerErrorCode.PHYSICAL_POWER_IS_FULL:
				{
					Util.nguiExtraMan.uiNotice
						.showNotice(Util._("Your physical power is full"), Color.clear, Color.clear);
				}
				break;
				
				case FriendDrawPhysicalPowerErrorCode.NEED_BIDIRECTINAL_FRIEND:
				{
					Util.nguiExtraMan.uiNotice
						.showNotice(Util._("Need friend bidirectional"), Color.clear, Color.clear);
				}
				break;
				
				default:
				{
					Debug.LogError("Friend draw physical power failed. ErrorCode: " + rsp.ErrorCode);
				}
				break;
			}
		} else {
			Debug.LogError("Receive corrupted FriendDrawPhysicalPowerResponse.");
		}

		// Every handler returns true whether or not the message could be read.
		return true;
	}
}

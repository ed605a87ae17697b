/*
 * Defines the arena champion NPC that MainScene spawns from the online role list response. It
 * stores the champion's role name for its label and for the worship panel. It listens for worship
 * responses while its network messages are registered, and after a successful worship in the main
 * city it plays a victory animation and then returns to idle.
 */
using Org.ValvoLix.Roc;

using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

using u = MoeOfLegends.Util;

public class NPCArenaNo1 : NPCBase {

	private string roleName;

	public NPCArenaNo1() {
	}

	public void setup(MobResourceConf.Info mobResInfo, string roleName, int roleLevel) {
		setup(mobResInfo);
		this.roleName = roleName;
	}

	public override string getName() {
		// The label has two lines: the localised title on the first and the champion's role name
		// on the second.
		return string.Format("{0}\n{1}", u._("No.1 of the world"), roleName);
	}

	public override void onClicked() {
		u.nguiExtraMan.showWidgetWithLoading("UI/panel_worship", "panel_worship", w => {
				(w as WorshipPanel).setup(roleName == u.gameMan.hero.roleName, roleName);
			});
	}

	protected override bool isUnlocked() {
		return true;
	}

	protected override void registerNetworkMessage() {
		base.registerNetworkMessage();
		u.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_WORSHIP_RES, this.onPlayerWorshipResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerWorshipResponse>().deserialize);
	}

	protected override void unregisterNetworkMessage() {
		base.unregisterNetworkMessage();
		// Returns early after the base cleanup when the game manager or message manager is already
		// null.
		if (u.gameMan == null || u.gameMan.msgMan == null) {
			return;
		}
		u.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_WORSHIP_RES, this.onPlayerWorshipResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerWorshipResponse>().deserialize, true);
	}

	protected bool onPlayerWorshipResponse(byte majorId, int minorId, System.Object msg) {
		PlayerWorshipResponse rsp = msg as PlayerWorshipResponse;
		if (rsp != null) {
			// The worship in-progress flag is cleared for any well-formed response, successful or
			// not.
			u.gameMan.clearDoing(GameMan.DoingThing.PLAYER_WORSHIP);
			if (rsp.ErrorCode == PlayerWorshipErrorCode.OK && 
				u.sceneMan.CurrentSceneTypes[0] == SceneMan.SceneType.MainCity) {
				if (CachedTr.childCount > 0) {
					// The model is taken to be the first child of the NPC transform.
					UnityEngine.Transform modelTr = CachedTr.GetChild(0);
					if (modelTr.animation.GetClip("win") != null) {
						modelTr.animation.CrossFadeQueued("win", 0.1f, UnityEngine.QueueMode.PlayNow, UnityEngine.PlayMode.StopAll);
						// "win" starts at once and stops other clips. "idle1" is queued to fade in
						// once the win clip completes.
						modelTr.animation.CrossFadeQueued("idle1", 0.1f, UnityEngine.QueueMode.CompleteOthers, UnityEngine.PlayMode.StopAll);
					}
				}
			}
		}
		else {
			UnityEngine.Debug.LogError("Receive corrupted PlayerWorshipResponse.");
		}
		return true;
	}

}

/*
 * Sets up the local player's avatar in the main city. setup resolves the model from the role's
 * body resource and passes the camera and camera-lock flag to the base setup. The hero's name is
 * shown in orange markup. Enabling plays idle1 if the model has that clip and shows the name
 * panel. Disabling hides the name panel.
 */
using UnityEngine;

using MoeOfLegends;

using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

using u = MoeOfLegends.Util;

public sealed class MainSelfHero : SceneSelfHero {

	private PlayerRoleInfo playerRoleInfo;

	public MainSelfHero() {
	}

	public override string getName() {
		return string.Format("[ff770d]{0}[-]", playerRoleInfo.Name);
	}

	public void setup(PlayMakerObject playMakerObj, PlayerRoleInfo playerRoleInfo, Camera cam, bool isLockCamera = true) {
		this.playerRoleInfo = playerRoleInfo;

		MobResourceConf.Info mobResInfo = u.confMan.mobResourceConf.getInfoById(playerRoleInfo.BodyResId);
		// This is the base class's four-argument overload, not a recursive call.
		setup(playMakerObj, mobResInfo, cam, isLockCamera);
	}

	internal override void OnEnable() {
		base.OnEnable();
		if (mob != null) {
			if (mob.animation.GetClip("idle1") != null) {
				mob.animation.Play("idle1");
			}
		}
		if (namePanel != null) {
			namePanel.CachedGo.SetActive(true);
		}
	}

	internal void OnDisable() {
		if (namePanel != null) {
			namePanel.CachedGo.SetActive(false);
		}
	}

}

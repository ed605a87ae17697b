/*
 * Drives another online player's avatar in the main city. setup stores the role info and the
 * shared list of player spawn points, then builds the model from the role's body resource. Each
 * fixed update, when the idle state is active and the think time has passed, the hero may be sent
 * to run toward one of those spawn points. The hero's name label is shown while the component is
 * enabled and hidden while it is disabled.
 */
using UnityEngine;
using System.Collections.Generic;

using Org.ValvoLix.Roc;
using MoeOfLegends;

using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

using u = MoeOfLegends.Util;

public sealed class MainHero : SceneHero {

	private PlayerRoleInfo playerRoleInfo;
	private List<Transform> otherPlayerTrs;
	/// <summary>
	/// Realtime value at or after which fixedUpdate may choose a new wander target.
	/// </summary>
	private float nextThinkTime;

	public MainHero() {
	}

	public override string getName() {
		return string.Format("[ffd629]{0}[-]", playerRoleInfo.Name);
	}

	public void setup(PlayMakerObject playMakerObj, PlayerRoleInfo playerRoleInfo, List<Transform> otherPlayerTrs) {
		this.playerRoleInfo = playerRoleInfo;
		this.otherPlayerTrs = otherPlayerTrs;

		MobResourceConf.Info mobResInfo = u.confMan.mobResourceConf.getInfoById(playerRoleInfo.BodyResId);
		base.setup(playMakerObj, mobResInfo);
		// Starting the first think 0 to 3 seconds from now keeps heroes created together from all
		// moving at once.
		nextThinkTime = Time.realtimeSinceStartup + Random.value * 3f;
	}

	protected override void fixedUpdate() {
		base.fixedUpdate();

		if (otherPlayerTrs != null && otherPlayerTrs.Count > 0 && 
			Time.realtimeSinceStartup >= nextThinkTime &&
			playMakerObj.PlayMakerFSM.Fsm.ActiveStateName == "idle") {
			const float runProb = 0.5f;
			if (Random.value <= runProb) {
				Transform tr = otherPlayerTrs[Random.Range(0, otherPlayerTrs.Count - 1)];
				if (tr != null && tr.gameObject) {
					// A squared distance above 4 means the target is more than 2 units away, so
					// heroes already near it stay idle.
					if ((tr.position - CachedTr.position).sqrMagnitude > 4f) {
						playMakerObj.PlayMakerFSM.Fsm.GetFsmVector3("waypoint").Value = tr.position;
						playMakerObj.PlayMakerFSM.SendEvent("run");
					}
				}
			}
			// The next think is 5 seconds away whether or not the hero ran.
			nextThinkTime = Time.realtimeSinceStartup + 5f;
		}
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

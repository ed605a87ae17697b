/*
 * Runs the main city scene. On enter it shows any pending world boss result or friend prompt and
 * starts loading the city resources. When the dummy object arrives, it places the camera, applies
 * the environment, spawns the configured NPCs and asks the server for online roles. The response
 * handler spawns the other heroes at the player_N bones, the local hero at the start position and,
 * if one is reported, the arena champion. leave tears all of this down and restores hidden UI once
 * the 3D loading group finishes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Org.ValvoLix.Roc;
using MoeOfLegends;

using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

using u = MoeOfLegends.Util;

public sealed partial class MainScene : SceneBase, IScene {

	public const int MAIN_CITY_RESOURCE_ID = 10000001;

	public List<NPCBase> NPCs {
		get {
			return npcList;
		}
	}

	public MainSelfHero SelfHero {
		get {
			return selfHero;
		}
	}

	private readonly List<NPCBase> npcList = new List<NPCBase>();
	private GameObject rayCasterGo;

	private MainSelfHero selfHero;
	private readonly List<MainHero> otherHeroes = new List<MainHero>();
	/// <summary>
	/// Up to ten player_N bone transforms, which may include null entries. The list is shared with
	/// every MainHero as its set of wander targets.
	/// </summary>
	private readonly List<Transform> otherPlayerTrs = new List<Transform>();

	private Camera mainCamera;

	/// <summary>
	/// Indices at or past npcList.Count do nothing. If no callback is given, arrival triggers the
	/// NPC's own onClicked.
	/// </summary>
	public void gotoNPC(int index, System.Action endPathFindingAct = null) {
		if (index < npcList.Count) {
			selfHero.beginPathFinding(npcList[index].CachedTr.position, 
				endPathFindingAct != null ? endPathFindingAct : new System.Action(npcList[index].onClicked));
		}
	}

	public SceneMan.SceneType getSceneType() {
		return sceneType;
	}

	public override void enter(System.Object userData) {
		base.enter(userData);

		setSceneType(SceneMan.SceneType.MainCity);

		Debug.Log("Enter MainScene.");

		mainCamera = Camera.main;

		createDlg();
		registerNetworkMessage();
		downloadResources();
	}

	public override void leave(SceneMan.SceneType newSceneType) {
		base.leave(newSceneType);

		Debug.Log("Leave MainScene.");

		destroyDlg();
		unregisterNetworkMessage();
		unloadResources();

		LoadingPanel.LoadingGroup lg = u.gameMan.loadingPanel.getLoadingGroup("3D");
		if (lg != null) {
			// restoreUIWidgets removes itself from this event, so it runs only once, after the
			// next 3D load ends.
			lg.loadingEndE += restoreUIWidgets;
		}
	}

	public override void update() {
		base.update();
	}

	/// <summary>
	/// Toggles only the spawned NPC and hero objects. Everything else is left to base.show.
	/// </summary>
	public override void show(bool isShow) {
		base.show(isShow);

		for (int i = 0, cnt = npcList.Count; i < cnt; i++) {
			npcList[i].CachedTr.gameObject.SetActive(isShow);
		}
		if (selfHero != null) {
			selfHero.CachedTr.gameObject.SetActive(isShow);
		}
		for (int i = 0, cnt = otherHeroes.Count; i < cnt; i++) {
			otherHeroes[i].CachedTr.gameObject.SetActive(isShow);
		}
	}

	private void restoreUIWidgets() {
		u.nguiExtraMan.restoreAllHiddenWidgets();
		u.nguiExtraMan.flushAllDelayWidgets();

		LoadingPanel.LoadingGroup lg = u.gameMan.loadingPanel.getLoadingGroup("3D");
		if (lg != null) {
			lg.loadingEndE -= restoreUIWidgets;
		}
	}

	private void createDlg() {
		// The notice is cleared after the panel is set up, so the world boss result shows only
		// once.
		if (u.gameMan.player.WorldBossEndNtf != null) {
			if (u.gameMan.player.WorldBossEndNtf.IsWin) {
				WorldBossRewardPanel worldBossRewardPanel = u.nguiExtraMan.showWidget("UI/panel_world_boss_reward", "panel_world_boss_reward") as WorldBossRewardPanel;
				worldBossRewardPanel.setup(u.gameMan.player.WorldBossEndNtf.IsWin,
					u.gameMan.player.WorldBossEndNtf.Ranking,
					u.gameMan.player.WorldBossEndNtf.RankingSilverCoins,
					u.gameMan.player.WorldBossEndNtf.PercentSilverCoins,
					u.gameMan.player.WorldBossEndNtf.KillSilverCoins,
					u.gameMan.player.WorldBossEndNtf.FirstKillRoleName);
			}
			else {
				WorldBossRewardPanel worldBossRewardPanel = u.nguiExtraMan.showWidget("UI/panel_world_boss_reward", "panel_world_boss_reward") as WorldBossRewardPanel;
				worldBossRewardPanel.setup(u.gameMan.player.WorldBossEndNtf.IsWin,
					u.gameMan.player.WorldBossEndNtf.Ranking,
					u.gameMan.player.WorldBossEndNtf.RankingSilverCoins,
					u.gameMan.player.WorldBossEndNtf.PercentSilverCoins,
					u.gameMan.player.WorldBossEndNtf.KillSilverCoins,
					string.Empty);
			}
			u.gameMan.player.WorldBossEndNtf = null;
		}
		if (!string.IsNullOrEmpty(u.gameMan.friend.friendRecommended)) {
			// The name is copied into a local because the field is cleared below, but the confirm
			// delegate runs later and still needs it.
			string friendName = u.gameMan.friend.friendRecommended;
			NGUIExtraNoticePrompt prompt = u.nguiExtraMan.uiNotice.showPrompt(
				u._("So you go through fire and friends say goodbye?"),
				false, true, Color.clear, Color.clear, delegate(object userData) {
					FriendOperationRequest req = new FriendOperationRequest() {
						Op = FriendOperation.ADD,
						RoleName = new List<string>() {
							friendName
						}
					};
					u.gameMan.msgMan.send((byte)req.MajorId, (int)req.MinorId, req,
						ThriftSerializerPool.getInstance().getSerializer<FriendOperationRequest>(null));
				});
			prompt.titleLab.text = u.gameMan.friend.friendRecommended;
			NGUIExtraButton btnIgnore = u.getChildComponent<NGUIExtraButton>(prompt.CachedTr, "btn_cancel");
			btnIgnore.textLab.text = u._("Say Goodbye");
			// Both button labels are moved to local x 30 and given a frame, so they fit the
			// relabelled prompt.
			btnIgnore.textLab.transform.Set().SetLocalPX(30f);
			btnIgnore.showFrame(true);
			NGUIExtraButton btnAdd = u.getChildComponent<NGUIExtraButton>(prompt.CachedTr, "btn_ok");
			btnAdd.textLab.text = u._("Intercourse");
			btnAdd.textLab.transform.Set().SetLocalPX(30f);
			btnAdd.showFrame(true);
			u.gameMan.friend.friendRecommended = null;
		}
	}

	private void destroyDlg() {
	}

	private void downloadResources() {
		SceneResourceConf.Info sceneResInfo = u.confMan.sceneResourceConf.getInfoById(MAIN_CITY_RESOURCE_ID);
		if (sceneResInfo != null) {
			loadScene(sceneResInfo, null, null, null, onDummyLoadFinished, onBGMLoadFinished, "3D");
		}
		else {
			Debug.LogError(string.Format("Can't find resource configure for city."));
		}
	}

	private void unloadResources() {
		// The second check uses Unity's object truth test, which is false for an object that has
		// already been destroyed.
		if (rayCasterGo != null && rayCasterGo) {
			GameObject.Destroy(rayCasterGo);
			rayCasterGo = null;
		}

		for (int i = 0, cnt = npcList.Count; i < cnt; i++) {
			NPCBase npc = npcList[i];
			npc.destroy();
		}
		npcList.Clear();

		for (int i = 0, cnt = otherHeroes.Count; i < cnt; i++) {
			MainHero hero = otherHeroes[i];
			hero.destroy();
		}
		otherHeroes.Clear();

		otherPlayerTrs.Clear();

		// Everything spawned is destroyed before unloadScene, so no hero or NPC outlives the scene
		// content it was placed in.
		if (selfHero != null) {
			selfHero.destroy();
		}
		selfHero = null;

		unloadScene();
	}

	private void onDummyLoadFinished(GameObject dummyGo) {
		if (dummyGo != null) {
			// The camera pose.
			Transform camPoseTr = u.gameMan.hero.level < 3 ? dummyGo.transform.getChildBone("cam_pose") : dummyGo.transform.getChildBone("cam_pose_1");
			if (camPoseTr != null) {
				MOLCameraInfo molCamInfo = camPoseTr.gameObject.GetComponent<MOLCameraInfo>();
				if (molCamInfo != null) {
					molCamInfo.apply(mainCamera);
				}
				else {
					Debug.LogError("Can't find \"MOLCameraInfo\" component.");
				}
			}
			else {
				Debug.LogError("Can't find \"cam_pose\" dummy object.");
			}

			// The environment settings.
			MOLEnvInfo molEnvInfo = envGo.GetComponent<MOLEnvInfo>();
			if (molEnvInfo != null) {
				molEnvInfo.apply();
			}
			else {
				Debug.LogError("Can't find \"MOLEnvInfo\" component.");
			}

			// The ray caster.
			rayCasterGo = new GameObject("ray_caster", new System.Type[] { typeof(RayCaster) });

			// The other npcs.
			Transform dummyTr = dummyGo.transform;
			Dictionary<int, AreaNpcConf.Info>.ValueCollection npcInfos = u.confMan.areaNpcConf.getUniqueSlotMap().Values;
			foreach (AreaNpcConf.Info npcInfo in npcInfos) {
				// An NPC is created only if the dummy has a matching npc_<slot> bone. Its
				// component type comes from the configured script name.
				Transform tr = dummyTr.getChildBone("npc_" + npcInfo.slot);
				if (tr != null) {
					GameObject npcGo = new GameObject("npc_" + npcInfo.slot);
					NPCBase npc = npcGo.AddComponent(npcInfo.scriptName) as NPCBase;
					MobResourceConf.Info mobResInfo = u.confMan.mobResourceConf.getInfoById(npcInfo.resId);
					npc.setup(mobResInfo);
					npc.CachedTr.position = tr.position;
					npc.CachedTr.rotation = tr.rotation;
					npc.CachedTr.localScale = tr.localScale;
					npcList.Add(npc);
				}
			}

			// The other players.
			PlayerGetOnlineRoleListRequest req = new PlayerGetOnlineRoleListRequest();
			// The online role list is requested only after the dummy exists, because the response
			// handler places heroes on dummy bones.
			u.gameMan.msgMan.send((byte)req.MajorId, (int)req.MinorId, req,
				ThriftSerializerPool.getInstance().getSerializer<PlayerGetOnlineRoleListRequest>(null));
		}
		else {
			Debug.LogError("Can't find \"dummy\" game object.");
		}
	}

	private void onBGMLoadFinished(GameObject bgmGo) {
	}

	private bool onPlayerGetOnlineRoleListResponse(byte majorId, int minorId, System.Object msg) {
		PlayerGetOnlineRoleListResponse rsp = msg as PlayerGetOnlineRoleListResponse;
		if (rsp != null) {
			if (dummyGo != null) {
				PlayMakerObject pfHero = Resources.Load("Scenes/hero", typeof(PlayMakerObject)) as PlayMakerObject;
				if (pfHero != null) {
					// Always adds exactly ten entries, player_0 through player_9, even when a bone
					// is missing and getChildBone gives null.
					for (int i = 0; i < 10; i++) {
						Transform tr = dummyTr.getChildBone("player_" + i);
						otherPlayerTrs.Add(tr);
					}
					// The count is the smaller of the visible-player setting and the roles
					// received. For example, a setting of 5 with 8 roles spawns heroes at player_0
					// to player_4.
					for (int i = 0; i < Mathf.Min(u.settingMan.numOfVisibleOnlinePlayers, rsp.OthersRoleInfo.Count); i++) {
						Transform tr = otherPlayerTrs[i];
						PlayMakerObject playMakeObj = UnityEngine.Object.Instantiate(pfHero,
							tr != null ? tr.position : Vector3.zero,
							tr != null ? tr.rotation : Quaternion.identity) as PlayMakerObject;
						MainHero mainHero = playMakeObj.gameObject.AddComponent<MainHero>();
						mainHero.name = "other_hero_" + i;
						mainHero.setup(playMakeObj, rsp.OthersRoleInfo[i], otherPlayerTrs);
						otherHeroes.Add(mainHero);
					}

					Transform playerTr = u.gameMan.hero.level < 3 ? dummyTr.getChildBone("start_position") : dummyTr.getChildBone("start_position_1");
					PlayMakerObject player = UnityEngine.Object.Instantiate(pfHero,
						playerTr != null ? playerTr.position : Vector3.zero,
						playerTr != null ? playerTr.rotation : Quaternion.identity) as PlayMakerObject;
					selfHero = player.gameObject.AddComponent<MainSelfHero>();
					selfHero.name = "self_hero";
					selfHero.continuePathFindingTime = 0.2f;
					selfHero.setup(player, rsp.SelfRoleInfo, mainCamera);
					Transform leftTr = dummyGo.transform.getChildBone("x_left");
					Transform rightTr = dummyGo.transform.getChildBone("x_right");
					selfHero.XLimitLeft = leftTr != null ? leftTr.position.x : -10000000;
					// With no x_left or x_right bone, the limit falls back to ±10000000, which
					// leaves that side unbounded in practice.
					selfHero.XLimitRight = rightTr != null ? rightTr.position.x : 10000000;
					selfHero.IsLockZ = true;

					if (rsp.ArenaNo1RoleInfo != null) {
						Transform arenaNo1Tr = dummyTr.getChildBone("arena_no1");
						if (arenaNo1Tr != null) {
							GameObject arenaNo1Go = new GameObject("arena_no1");
							NPCArenaNo1 npc = arenaNo1Go.AddComponent<NPCArenaNo1>();
							MobResourceConf.Info mobResInfo = u.confMan.mobResourceConf.getInfoById(rsp.ArenaNo1RoleInfo.BodyResId);
							npc.setup(mobResInfo, rsp.ArenaNo1RoleInfo.Name, rsp.ArenaNo1RoleInfo.Level);
							npc.CachedTr.position = arenaNo1Tr.position;
							npc.CachedTr.rotation = arenaNo1Tr.rotation;
							npc.CachedTr.localScale = arenaNo1Tr.localScale;
							npcList.Add(npc);
						}
					}
				}
				else {
					Debug.LogError("Can't load \"Scenes/hero\" from resources.");
				}
			}
			else {
				// If the dummy has not loaded yet, the response is queued and passed back to this
				// same handler later.
				addDelayNetworkMessage((byte)rsp.MajorId, (int)rsp.MinorId, rsp, onPlayerGetOnlineRoleListResponse);
			}
		}
		else {
			Debug.LogError("Receive corrupted PlayerGetOnlineRoleListResponse.");
		}

		// Returns true for every message, including queued and corrupted ones.
		return true;
	}

}

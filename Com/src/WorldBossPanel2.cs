/*
 * Runs the world boss screen. It polls the game server for the boss's state and shows the boss HP,
 * a damage ranking and a reborn countdown. It also plays a looping scene in which the hero and up
 * to five other ranked players' avatars run up to the boss. The first info request goes out on
 * start, and each OK info reply schedules the next one ten seconds later, so only one poll waits
 * at a time. Reply handlers set rebornTime, worldBossCode and the load flags that fixedUpdate
 * reads for the countdown and the delayed auto fight. A challenge first runs the self avatar up to
 * the boss; only when that run ends is the fight request sent, and reborn, buff and fight requests
 * share one busy mark through setDoing and isDoing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Org.ValvoLix.Roc;
using Util = MoeOfLegends.Util;

/// <summary>
/// Uses the widget lifecycle hooks. initialize creates the timer and registers reply handlers,
/// starting sends the first info request, fixedUpdate runs polling, auto fight and the countdown,
/// and terminate removes the handlers.
/// </summary>
public sealed class WorldBossPanel2 : NGUIExtraWidget
{
	/// <summary>
	/// Seconds of realtime between an OK info reply and the next info request.
	/// </summary>
	private const float	REQUEST_INFO_TIME	= 10.0f;
	/// <summary>
	/// Gold coins for one reborn. It is checked before a manual reborn and before auto reborn is
	/// switched on, and it is shown in both prompts.
	/// </summary>
	private const long	REBORN_PRICE		= 20L;
	/// <summary>
	/// Gold coins the hero must hold before the add-buff prompt is shown.
	/// </summary>
	private const long	BUFF_PRICE			= 20L;
	/// <summary>
	/// Seconds between arming auto fight and the first automatic challenge.
	/// </summary>
	private const float AUTO_FIGHT_TIME_DELAY = 3.0f;
	
	public NGUIExtraButton closeBtn;
    public UISprite bossSpr;
	public UILabel nameLab;
	public UILabel hpLab;
	public UISlider hpSld;
	public NGUIExtraButton challengeBtn;
	public NGUIExtraButton rebornBtn;
	/// <summary>
	/// Holds the countdown label; it is shown only while rebornTime is above zero after an info
	/// reply.
	/// </summary>
	public GameObject rebornGo;
	public UILabel rebornTimeLab;
	public NGUIExtraControl ctrlAutoReborn;
	/// <summary>
	/// Rows of the damage ranking. The array length caps how many list entries are shown, and rows
	/// past the list are blanked.
	/// </summary>
	public WorldBossDamageInfoItem2[] othersDamageInfoItems = new WorldBossDamageInfoItem2[10];
	public NGUIExtraButton addBuffBtn;
	public NGUIExtraIconButton buffBtn;
	public NGUIExtraAnimNumLabel animBuff;
	public NGUIExtraControl ctrlAutoFight;
	public GameObject autoGo;
	public WorldBossDamageInfoItem2 selfDamageInfoItem;
	
	/// <summary>
	/// Set from each OK info reply and sent back in fight and reward requests.
	/// </summary>
	private int worldBossCode			= 0;
	/// <summary>
	/// float.MaxValue means no poll is scheduled. It is raised to MaxValue whenever a request goes
	/// out and lowered only by an OK info reply.
	/// </summary>
	private float nextRequestInfoTime	= 0;
	
	/// <summary>
	/// Remaining dead time in milliseconds. While it is above zero the reborn button replaces the
	/// challenge button and auto fight is held.
	/// </summary>
	private long rebornTime				= 0L;
	/// <summary>
	/// Stays false until the first OK info reply, so the countdown never runs before the server has
	/// set rebornTime.
	/// </summary>
	private bool isGotBossInfo			= false;
	/// <summary>
	/// Created in initialize and read by the countdown in fixedUpdate.
	/// </summary>
	private TimerInMillis timer			= null;

	/// <summary>
	/// Set right after an automatic challenge so that fixedUpdate does not fire the challenge again
	/// on every step.
	/// </summary>
	private bool isAutoClickedBoss		= false;

	/// <summary>
	/// Realtime at which auto fight fires; float.MaxValue means it is not scheduled.
	/// </summary>
	private float autoFightTime			= float.MaxValue;
	/// <summary>
	/// Once this is true, the resource-idle check in fixedUpdate no longer schedules auto fight.
	/// After that only the toggle handler sets the time.
	/// </summary>
	private bool isAutoFightTimeSet		= false;

	/// <summary>
	/// Flipped only when the expand or collapse tween completes.
	/// </summary>
	private bool isExpanded				= false;
	public NGUIExtraButton expandBtn;
	public UISprite damageBGSpr;
	public UIPanel othersDamagePanel;
	public Transform selfDamageTr;

	private int originalChatPanelDepth = -2;

	/// <summary>
	/// Keeps later info replies from loading the NPC avatars again.
	/// </summary>
	private bool isNpcAvatarLoaded		= false;
	public Transform selfAvatarTr;
	public Transform bossAvatarTr;
	/// <summary>
	/// Five NPC slots. Each slot's GameObject name ends with its index digit, which is read back in
	/// onNpcAvatarAnimationLoaded, and each slot needs a TweenPosition.
	/// </summary>
	public Transform[] npcAvatarTrs = new Transform[5];
	
	// 0-4 for NPC's avatar, 5 for self avatar, 6 for boss avatar
	private bool[] loadResFlag = new bool[7];

	/// <summary>
	/// A click on the boss model starts a challenge. Its collider stays off while a challenge is
	/// under way.
	/// </summary>
	public NGUIExtraButton bossBtn;
	public TweenPosition BossTween;
	/// <summary>
	/// Used both for the entry run and for the challenge run-up. Its finish callback is swapped
	/// between onSelfTweenFinished and onSelfFightBoss.
	/// </summary>
	public TweenPosition SelfTween;
	
	/// <summary>
	/// Positions in OthersDamageInfoList of the players given NPC slots, in slot order. doNpcMove
	/// shuffles a copy of this list each round.
	/// </summary>
	private List<int> npcOriginalOrder = new List<int>();
	/// <summary>
	/// One flag per slot, true once that NPC has reached the boss this round. bossAttack waits
	/// until every loaded slot is true, then clears them all.
	/// </summary>
	private bool[] isNpcFightBoss = new bool[5];
	public TweenPosition shockBackground;
	public ParticleSystem shockEffect;
	
	/// <summary>
	/// Indexed by NPC slot. bossOnAttack walks npcAvatarTrs.Length entries, so this array needs at
	/// least that many.
	/// </summary>
	public UISprite[] fightSprs;
	
    // =============================================
    // UIPanel, these are overrided for fitting.
	//

	protected override void starting()
	{
		// Sends the first info request, loads the buff meter and sets both toggles from the
		// player's saved settings.
		base.starting();

		requestWorldBossInfo();
		// Without this, fixedUpdate would compare against the default 0 and send a second request
		// on its first step before any reply arrives.
		nextRequestInfoTime = float.MaxValue;
		
		// The buff meter shows ten per stacked layer, so 3 layers show 30; with no buff it shows
		// 0.
		HeroBuffInfo heroBuff = Util.gameMan.hero.getBuffByCode(10000000);
		if(heroBuff != null){
			animBuff.setValue(heroBuff.Count * 10);
		}
		else{
			animBuff.setValue(0.0f);
		}
		refreshBuff();

		UIToggle uitogBool = ctrlAutoReborn.GetComponent<UIToggle>();
		uitogBool.value = Util.gameMan.player.IsWorldBossAutoReborn;

		uitogBool = ctrlAutoFight.GetComponent<UIToggle>();
		uitogBool.value = Util.gameMan.player.IsWorldBossAutoFight;
	}

	internal override void closing()
	{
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

	internal override void fixedUpdate()
	{
		// Runs each fixed step. It sends a scheduled poll, fires the delayed auto challenge and
		// advances the reborn countdown.
		base.fixedUpdate();

		// Setting MaxValue right after the send stops this from repeating until a reply schedules
		// the next poll.
		if(Time.realtimeSinceStartup >= nextRequestInfoTime){
			requestWorldBossInfo();
			nextRequestInfoTime = float.MaxValue;
		}

		if(Util.gameMan.player.IsWorldBossAutoFight && !isAutoClickedBoss){
			// 当资源组任务数为0时开始计时
			if(Util.resMan.getGroupTaskCount("All") == 0 && !isAutoFightTimeSet){
				autoFightTime = Time.realtimeSinceStartup + AUTO_FIGHT_TIME_DELAY;
				isAutoFightTimeSet = true;
			}
			// Auto fight fires only once the delay has passed, both the self (5) and boss (6)
			// avatars have animations, and the hero is alive. isAutoClickedBoss stops it firing
			// again every fixed step until onBtnBossClicked or the next info reply clears it.
			if(Time.realtimeSinceStartup >= autoFightTime && loadResFlag[5] && loadResFlag[6] && rebornTime <= 0L){
				onBtnBossClicked(challengeBtn);
				isAutoClickedBoss = true;
			}
		}

		// Counts down only after the first info reply. rebornTime is cut only once the timer
		// reports more than 1000 ms, and timer.update() is called only on that branch. Example:
		// 5000 ms left and 1020 ms elapsed leave 3980, shown as ceil(3.98) = 4 s.
		if(rebornTime > 0L && isGotBossInfo){
			long elapseTime = timer.getElapsedTime();
			if(elapseTime > 1000L){
				rebornTime -= elapseTime;
				if(rebornTime > 0L){
					rebornTimeLab.text = string.Format(Util._("Reborn Time: {0}s"), Mathf.CeilToInt(rebornTime / 1000f));
				}
				else{
					// At zero the hero is back. The value is clamped to 0, the reborn button is
					// swapped for the challenge button, the countdown is hidden and the self model
					// returns to idle.
					rebornTime = 0L;
					rebornBtn.CachedGo.SetActive(false);
					challengeBtn.CachedGo.SetActive(true);
					rebornGo.SetActive(false);

					if(selfAvatarTr.childCount > 0){
						Transform avatarTr = selfAvatarTr.GetChild(0);
						avatarTr.animation.CrossFade("idle1", 0.1f);
					}
				}
				timer.update();
			}
		}
	}

	/// <summary>
	/// Sends an info request with no fields set. The reply arrives in onWorldBossInfoResponse
	/// through the callback added in registerNetworkMessage.
	/// </summary>
	private void requestWorldBossInfo(){
		WorldBossInfoRequest request = new WorldBossInfoRequest();
		Util.gameMan.msgMan.send(request.MajorId, request.MinorId, request, ThriftSerializerPool.getInstance().getSerializer<WorldBossInfoRequest>(null));
	}

	// =============================================
	// UI Resource Management
	//

	private void loadNpcAvatar(int idx, int resId){
		// Loads the model and then its idle clip bundle for one NPC slot, passing the slot's
		// Transform as userData to both loads. The slot's loadResFlag is set only when the clips
		// arrive.
		MobResourceConf.Info resInfo = Util.confMan.mobResourceConf.getInfoById(resId);
		Util.resMan.loadResource("prefabs/characters/"+resInfo.filename, resInfo.objectName, typeof(MOLMob),
		                         0, Util.onUIAvatarLoaded, npcAvatarTrs[idx], "Small", false, false);
		Util.resMan.loadResource("prefabs/animations/"+resInfo.animFilename, "idle1", typeof(AnimationClip),
		                         0, onNpcAvatarAnimationLoaded, npcAvatarTrs[idx], "Small", false, false);
	}

	private void loadSelfAvatar(){
		// Uses the same two-step load as the NPC slots, but with the hero's body resource id and
		// selfAvatarTr.
		MobResourceConf.Info confInfo = Util.confMan.mobResourceConf.getInfoById(Util.gameMan.hero.getBodyResId());
		Util.resMan.loadResource("prefabs/characters/"+confInfo.filename, confInfo.objectName, typeof(MOLMob),
		                         0, Util.onUIAvatarLoaded, selfAvatarTr, "Small", false, false);
		Util.resMan.loadResource("prefabs/animations/"+confInfo.animFilename, "idle1", typeof(AnimationClip),
		                         0, onSelfAnimationLoaded, selfAvatarTr, "Small", false, false);
	}
	
	private void loadBossAvatar(int resId){
		// Called only while bossAvatarTr has no child. The clip callback sets loadResFlag[6] and
		// starts the entry tween.
		MobResourceConf.Info confInfo = Util.confMan.mobResourceConf.getInfoById(resId);
		Util.resMan.loadResource("prefabs/characters/"+confInfo.filename, confInfo.objectName, typeof(MOLMob),
		                         0, Util.onUIAvatarLoaded, bossAvatarTr, "Small", false, false);
		Util.resMan.loadResource("prefabs/animations/"+confInfo.animFilename, "idle1", typeof(AnimationClip),
		                         0, onBossAnimationLoaded, bossAvatarTr, "Small", false, false);
	}

	public void onSelfAnimationLoaded(AssetBundle assetBundle, Object asset, string url, string objectName,
	                                    System.Type type, int version, object userData, string resGroup,
	                                    float progress, string error)
	{
		// Acts only on the final callback, where progress >= 1. GetChild(0) below needs the model
		// to be under the Transform by the time the clip arrives.
		if(progress >= 1){
			AnimationClip ac = asset as AnimationClip;
			if(ac != null){
				Util.onUIAvatarAnimationLoaded(assetBundle, asset, url, objectName, type, version, userData, resGroup, progress, error);
				
				Transform avatarTr = userData as Transform;
				if(avatarTr != null){
					Transform mobTr = avatarTr.GetChild(0);
					// Every AnimationClip in the bundle is added to the model, not only the
					// requested idle1, so run, death, win and the other clips can be played by
					// name later.
					Object[] allClips = assetBundle.LoadAll();
					for(int clipIdx = 0, clipCount = allClips.Length; clipIdx < clipCount; clipIdx++){
						AnimationClip clip = allClips[clipIdx] as AnimationClip;
						if(clip != null){
							mobTr.animation.AddClip(clip, clip.name);
						}
					}
					mobTr.collider.enabled = false;
					// A dead hero is placed straight at the start point and plays the death clip.
					// A living hero runs in on SelfTween, and its finish handler starts the first
					// NPC round.
					if(rebornTime > 0L){
						SelfTween.cachedTransform.localPosition = new Vector3(-320, -172, -200);
						mobTr.animation.Play("death");
					}
					else {
						mobTr.animation.Play("run");
						SelfTween.SetOnFinished(onSelfTweenFinished);
						SelfTween.ResetToBeginning();
						SelfTween.PlayForward();
					}
					// Marks the self avatar ready. fixedUpdate needs this flag and loadResFlag[6]
					// before it fires an automatic challenge.
					loadResFlag[5] = true;
				}
			}
			else{
				Debug.LogError(string.Format("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
			}
		}
	}

	public void onNpcAvatarAnimationLoaded(AssetBundle assetBundle, Object asset, string url, string objectName,
	                                   System.Type type, int version, object userData, string resGroup,
	                                   float progress, string error)
	{
		if(progress >= 1){
			AnimationClip ac = asset as AnimationClip;
			if(ac != null){
				Util.onUIAvatarAnimationLoaded(assetBundle, asset, url, objectName, type, version, userData, resGroup, progress, error);
				
				Transform testTr = userData as Transform;
				if(testTr != null){
					Transform mobTr = testTr.GetChild(0);
					Object[] allClips = assetBundle.LoadAll();
					for(int clipIdx = 0, clipCount = allClips.Length; clipIdx < clipCount; clipIdx++){
						AnimationClip clip = allClips[clipIdx] as AnimationClip;
						if(clip != null){
							mobTr.animation.AddClip(clip, clip.name);
						}
					}
					mobTr.collider.enabled = false;
					// The slot index is read from the Transform's name. In "NPC_AVATAR_TR_0"
					// characters 0 to 13 are the prefix, so Substring(14) gives "0".
					int npcIdx = System.Convert.ToInt32(testTr.gameObject.name.Substring(14));	// "NPC_AVATAR_TR_0"
					// Only slots whose clips have loaded take part in doNpcMove and in the
					// bossAttack wait.
					loadResFlag[npcIdx] = true;
				}
			}
			else{
				Debug.LogError(string.Format("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
			}
		}
	}

	public void onBossAnimationLoaded(AssetBundle assetBundle, Object asset, string url, string objectName,
	                                  System.Type type, int version, object userData, string resGroup,
	                                  float progress, string error)
	{
		if(progress >= 1){
			Transform avatarTr = userData as Transform;
			// The Unity object check also skips the callback if the avatar holder was destroyed
			// during the load.
			if(avatarTr != null && avatarTr.gameObject){
				AnimationClip ac = asset as AnimationClip;
				if(ac != null){
					Transform mobTr = avatarTr.GetChild(0);
					Object[] allClips = assetBundle.LoadAll();
					for(int clipIdx = 0, clipCount = allClips.Length; clipIdx < clipCount; clipIdx++){
						AnimationClip clip = allClips[clipIdx] as AnimationClip;
						if(clip != null){
							mobTr.animation.AddClip(clip, clip.name);
							// attack3 plays once so that the idle1 queued after it in bossAttack
							// with QueueMode.CompleteOthers can start when it ends.
							if(clip.name == "attack3"){
								clip.wrapMode = WrapMode.Once;
							}
						}
					}
					mobTr.collider.enabled = false;
					// The boss uses idle3 during its entry tween and switches to idle1 in
					// onBossTweenFinished.
					mobTr.animation.Play("idle3");
					
					BossTween.SetOnFinished(onBossTweenFinished);
					BossTween.ResetToBeginning();
					BossTween.PlayForward();
					loadResFlag[6] = true;
				}
				else{
					Debug.LogError(string.Format("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
				}
			}
		}
	}

	private void refreshBuff(){
		// Shows the buff button only while the hero has the world boss buff. It replays the
		// button's scale tween, writes the percentage (ten per layer) into the first two child
		// labels and writes the layer count into the first text layer.
		HeroBuffInfo heroBuff = Util.gameMan.hero.getBuffByCode(10000000);
		if(heroBuff != null){
			buffBtn.CachedGo.SetActive(true);

			buffBtn.GetComponentInChildren<TweenScale>().ResetToBeginning();
			buffBtn.GetComponentInChildren<TweenScale>().PlayForward();
			
			UILabel[] icoNames = buffBtn.GetComponentsInChildren<UILabel>();
			icoNames[0].text = string.Format(Util._("Damage [88FF88]+{0:0}%[-]"), heroBuff.Count * 10);
			icoNames[1].text = string.Format(Util._("Damage [88FF88]+{0:0}%[-]"), heroBuff.Count * 10);
			buffBtn.txtLayers[0].text = heroBuff.Count.ToString();
		}
		else{
			buffBtn.CachedGo.SetActive(false);
		}
	}

	public void onBossTweenFinished(){
		if(bossAvatarTr.childCount > 0){
			Transform avatarTr = bossAvatarTr.GetChild(0);
			avatarTr.animation.Play("idle1");
		}
	}

	public void onSelfTweenFinished(){
		if(selfAvatarTr.childCount > 0){
			Transform avatarTr = selfAvatarTr.GetChild(0);
			avatarTr.animation.CrossFade("idle1", 0.3f);
		}
		// The end of the self entry run starts the first NPC round; bossAttack starts each later
		// round.
		doNpcMove();
	}
	
	private void doNpcMove(){
		// Shuffles a copy of npcOriginalOrder by taking the entry at Util.randValue(Count - 1)
		// until none are left. Each loaded slot k then starts after a delay equal to k's position
		// in the shuffled list plus one second, so a shuffle of [2, 0] makes slot 0 wait 2 s.
		List<int> resultIdxs = new List<int>();
		List<int> tempList = new List<int>(npcOriginalOrder);
		while(tempList.Count > 0){
			int randomIndex = Util.randValue(tempList.Count - 1);
			resultIdxs.Add(tempList[randomIndex]);
			tempList.RemoveAt(randomIndex);
		}
		
		if(loadResFlag[0]){
			StartCoroutine(npc0Move(resultIdxs.IndexOf(0)+1));
		}
		if(loadResFlag[1]){
			StartCoroutine(npc1Move(resultIdxs.IndexOf(1)+1));
		}
		if(loadResFlag[2]){
			StartCoroutine(npc2Move(resultIdxs.IndexOf(2)+1));
		}
		if(loadResFlag[3]){
			StartCoroutine(npc3Move(resultIdxs.IndexOf(3)+1));
		}
		if(loadResFlag[4]){
			StartCoroutine(npc4Move(resultIdxs.IndexOf(4)+1));
		}
	}

	private IEnumerator npc0Move(float waitTime){
		// Waits the shuffled delay, then runs slot 0 from far off screen to its spot by the boss.
		// Slots 1 to 4 follow the same steps with their own start and end points, so the five
		// stand at different places.
		yield return new WaitForSeconds(waitTime);
		if(npcAvatarTrs[0].childCount > 0){
			Transform mobTr = npcAvatarTrs[0].GetChild(0);
			mobTr.animation.Play("run");
			npcAvatarTrs[0].GetComponent<TweenPosition>().from = new Vector3(-1000, -800, -200);
			npcAvatarTrs[0].GetComponent<TweenPosition>().to = new Vector3(-170, -80, -200);
			npcAvatarTrs[0].GetComponent<TweenPosition>().PlayForward();
			npcAvatarTrs[0].GetComponent<TweenPosition>().SetOnFinished(onNpc0TweenFinished);
		}
	}

	private IEnumerator npc1Move(float waitTime){
		yield return new WaitForSeconds(waitTime);
		if(npcAvatarTrs[1].childCount > 0){
			Transform mobTr = npcAvatarTrs[1].GetChild(0);
			mobTr.animation.Play("run");
			npcAvatarTrs[1].GetComponent<TweenPosition>().from = new Vector3(-1000, -1200, -200);
			npcAvatarTrs[1].GetComponent<TweenPosition>().to = new Vector3(-120, -120, -200);
			npcAvatarTrs[1].GetComponent<TweenPosition>().PlayForward();
			npcAvatarTrs[1].GetComponent<TweenPosition>().SetOnFinished(onNpc1TweenFinished);
		}
	}

	private IEnumerator npc2Move(float waitTime){
		yield return new WaitForSeconds(waitTime);
		if(npcAvatarTrs[2].childCount > 0){
			Transform mobTr = npcAvatarTrs[2].GetChild(0);
			mobTr.animation.Play("run");
			npcAvatarTrs[2].GetComponent<TweenPosition>().from = new Vector3(-1000, -1350, -200);
			npcAvatarTrs[2].GetComponent<TweenPosition>().to = new Vector3(-50, -135, -200);
			npcAvatarTrs[2].GetComponent<TweenPosition>().PlayForward();
			npcAvatarTrs[2].GetComponent<TweenPosition>().SetOnFinished(onNpc2TweenFinished);
		}
	}

	private IEnumerator npc3Move(float waitTime){
		yield return new WaitForSeconds(waitTime);
		if(npcAvatarTrs[3].childCount > 0){
			Transform mobTr = npcAvatarTrs[3].GetChild(0);
			mobTr.animation.Play("run");
			npcAvatarTrs[3].GetComponent<TweenPosition>().from = new Vector3(-1000, -1800, -200);
			npcAvatarTrs[3].GetComponent<TweenPosition>().to = new Vector3(-7, -180, -200);
			npcAvatarTrs[3].GetComponent<TweenPosition>().PlayForward();
			npcAvatarTrs[3].GetComponent<TweenPosition>().SetOnFinished(onNpc3TweenFinished);
		}
	}

	private IEnumerator npc4Move(float waitTime){
		yield return new WaitForSeconds(waitTime);
		if(npcAvatarTrs[4].childCount > 0){
			Transform mobTr = npcAvatarTrs[4].GetChild(0);
			mobTr.animation.Play("run");
			npcAvatarTrs[4].GetComponent<TweenPosition>().from = new Vector3(-1000, -2000, -200);
			npcAvatarTrs[4].GetComponent<TweenPosition>().to = new Vector3(82, -200, -200);
			npcAvatarTrs[4].GetComponent<TweenPosition>().PlayForward();
			npcAvatarTrs[4].GetComponent<TweenPosition>().SetOnFinished(onNpc4TweenFinished);
		}
	}

	private void onNpc0TweenFinished(){
		// Each arriving NPC idles, marks its slot as arrived, shows its fight sprite and starts
		// bossAttack. Only the bossAttack run started by the last arrival gets past the check at
		// the top of that method.
		if(npcAvatarTrs[0].childCount > 0){
			Transform mobTr = npcAvatarTrs[0].GetChild(0);
			mobTr.animation.CrossFade("idle1", 0.3f);
		}
		// boss attack
		isNpcFightBoss[0] = true;
		
		fightSprs[0].cachedGameObject.SetActive(true);

		StartCoroutine(bossAttack());
	}
	
	private void onNpc1TweenFinished(){
		if(npcAvatarTrs[1].childCount > 0){
			Transform mobTr = npcAvatarTrs[1].GetChild(0);
			mobTr.animation.CrossFade("idle1", 0.3f);
		}
		// boss attack
		isNpcFightBoss[1] = true;
		
		fightSprs[1].cachedGameObject.SetActive(true);

		StartCoroutine(bossAttack());
	}
	
	private void onNpc2TweenFinished(){
		if(npcAvatarTrs[2].childCount > 0){
			Transform mobTr = npcAvatarTrs[2].GetChild(0);
			mobTr.animation.CrossFade("idle1", 0.3f);
		}
		// boss attack
		isNpcFightBoss[2] = true;
		
		fightSprs[2].cachedGameObject.SetActive(true);

		StartCoroutine(bossAttack());
	}
	
	private void onNpc3TweenFinished(){
		if(npcAvatarTrs[3].childCount > 0){
			Transform mobTr = npcAvatarTrs[3].GetChild(0);
			mobTr.animation.CrossFade("idle1", 0.3f);
		}
		// boss attack
		isNpcFightBoss[3] = true;

		fightSprs[3].cachedGameObject.SetActive(true);

		StartCoroutine(bossAttack());
	}
	
	private void onNpc4TweenFinished(){
		if(npcAvatarTrs[4].childCount > 0){
			Transform mobTr = npcAvatarTrs[4].GetChild(0);
			mobTr.animation.CrossFade("idle1", 0.3f);
		}
		// boss attack
		isNpcFightBoss[4] = true;

		fightSprs[4].cachedGameObject.SetActive(true);

		StartCoroutine(bossAttack());
	}

	private IEnumerator bossAttack(){
		// Stops at once if any loaded slot has not arrived yet. With slots 0 to 2 loaded, the runs
		// started by the first two arrivals end here and the third one goes on.
		for(int i = 0; i < npcAvatarTrs.Length; i++){
			if(loadResFlag[i] && !isNpcFightBoss[i]){
				yield break;
			}
		}
		// boss attack
		yield return new WaitForSeconds(1f);
		if(bossAvatarTr.childCount > 0){
			Transform mobTr = bossAvatarTr.GetChild(0);
			// attack3 starts now and stops the other clips; idle1 is queued to follow once it
			// completes.
			mobTr.animation.CrossFadeQueued("attack3", 0.1f, QueueMode.PlayNow, PlayMode.StopAll);
			mobTr.animation.CrossFadeQueued("idle1", 0.1f, QueueMode.CompleteOthers, PlayMode.StopAll);
		}

		// The flags are cleared before the 2 s wait so the next round starts with no slot arrived.
		// doNpcMove then starts that round, which makes the scene loop.
		for(int i = 0; i < npcAvatarTrs.Length; i++){
			isNpcFightBoss[i] = false;
		}
		
		yield return new WaitForSeconds(2f);
		doNpcMove();
	}

	public void onSelfFightBoss(){
		// Runs when the self run-up ends, after first resetting SelfTween.from to the start point.
		// While busy or dead it only re-enables the boss and challenge controls. Otherwise it
		// sends the fight request with worldBossCode and sets the 5f busy mark, and the controls
		// stay off until onWorldBossFightResponse.
		SelfTween.from = new Vector3(-320, -172, -200);
		if(Util.gameMan.isDoing(GameMan.DoingThing.WORLD_BOSS_OPERATION)){
			bossBtn.collider.enabled = true;
			challengeBtn.Enable = true;
			return;
		}
		if(rebornTime > 0L){
			bossBtn.collider.enabled = true;
			challengeBtn.Enable = true;
			Util.nguiExtraMan.uiNotice.showNotice(Util._("You are dead. Please waiting for reborn"),
			                                      Color.clear, Color.clear);
		}
		else{
			WorldBossFightRequest request = new WorldBossFightRequest();
			request.WorldBossCode = worldBossCode;
			Util.gameMan.msgMan.send(request.MajorId, request.MinorId, request, ThriftSerializerPool.getInstance().getSerializer<WorldBossFightRequest>(null));
			
			Util.gameMan.setDoing(GameMan.DoingThing.WORLD_BOSS_OPERATION, 5f);
		}
	}
	
	// on boss attack, do this
	public void bossOnAttack(){
		// Hides every fight sprite and sends all NPC slots back by playing their tweens in reverse
		// toward a new from point. The background shake tween and the particle effect play at the
		// same time.
		for(int npcIdx = 0, npcCount = npcAvatarTrs.Length; npcIdx < npcCount; npcIdx++){
			fightSprs[npcIdx].cachedGameObject.SetActive(false);
		}
		for(int npcIdx = 0, npcCount = npcAvatarTrs.Length; npcIdx < npcCount; npcIdx++){
			npcAvatarTrs[npcIdx].GetComponent<TweenPosition>().from = new Vector3(-1000, 250, -770);
			npcAvatarTrs[npcIdx].GetComponent<TweenPosition>().SetOnFinished(onNpcKickedOff);
			npcAvatarTrs[npcIdx].GetComponent<TweenPosition>().PlayReverse();
		}
		shockBackground.ResetToBeginning();
		shockBackground.PlayForward();
		shockEffect.Play();
	}
	
	private void onNpcKickedOff(){
	}

	// =============================================
	// UI Events.
	//

	private void onBtnCloseClicked(NGUIExtraControl sender){
		Util.nguiExtraMan.destroyWidget(this);
	}

	private void onBtnChallengeClicked(NGUIExtraControl sender){
		// The challenge button and a click on the boss model share one path.
		onBtnBossClicked(sender);
	}

	private void onBtnRebornClicked(NGUIExtraControl sender){
		// Acts only while the hero is dead. A busy mark stops it, and too few gold coins opens the
		// recharge flow instead. Otherwise the reborn request is sent only from the delegate
		// passed to showPrompt, and the reply lands in onWorldBossRebornResponse.
		if(rebornTime > 0L){
			if(Util.gameMan.isDoing(GameMan.DoingThing.WORLD_BOSS_OPERATION)) return;
			if(Util.gameMan.tokens.values[(int)MOLTokens.TokenType.GOLD_COIN] < REBORN_PRICE){
				Util.gameMan.tokens.onNoMoreGoldCoins(delegate(NGUIExtraWidget w)
												      {
													      (w as RechargePanel).setVipBtn(false);
												      });
				return;
			}
			
			Util.nguiExtraMan.uiNotice.showPrompt(string.Format(Util._("Pay {0} Gold Coins to reborn."), REBORN_PRICE), false, true, Color.clear, Color.clear,
			                                      delegate(object userData)
			                                      {
				                                      WorldBossRebornRequest request = new WorldBossRebornRequest();
				                                      Util.gameMan.msgMan.send(request.MajorId, request.MinorId, request, ThriftSerializerPool.getInstance().getSerializer<WorldBossRebornRequest>(null));
				
				                                      Util.gameMan.setDoing(GameMan.DoingThing.WORLD_BOSS_OPERATION, 5f);
			                                      },
												  null, null, null, null, null,
												  "enable_world_boss_reborn_pay_notice");
		}
	}

	private void onBtnAddBuffClicked(NGUIExtraControl sender){
		// The checks run in order: busy mark, at least BUFF_PRICE gold coins, then the stack limit
		// from the buff config. With maxStack 5, a hero at 5 layers gets a notice and no prompt,
		// while a hero with no buff always has room.
		if(Util.gameMan.isDoing(GameMan.DoingThing.WORLD_BOSS_OPERATION)) return;
		if(Util.gameMan.tokens.values[(int)MOLTokens.TokenType.GOLD_COIN] < BUFF_PRICE){
			Util.gameMan.tokens.onNoMoreGoldCoins(delegate(NGUIExtraWidget w){
				(w as RechargePanel).setVipBtn(false);
			});
			return;
		}

		HeroBuffInfo heroBuff = Util.gameMan.hero.getBuffByCode(10000000);
		FightBuffConf.Info confInfo = Util.confMan.fightBuffConf.getInfoById(10000000);
		if(heroBuff != null && heroBuff.Count >= confInfo.maxStack){
			Util.nguiExtraMan.uiNotice.showNotice(Util._("The world boss buff reached max layers"), Color.clear, Color.clear);
			return;
		}

		Util.nguiExtraMan.uiNotice.showPrompt(Util._("Gold Coins to add buff."), false, true, Color.clear, Color.clear,
		                                      delegate(object userData)
		                                      {
			                                      // The reply handler then reads the new layer count
			                                      // from the hero's buff.
			                                      WorldBossAddBuffRequest request = new WorldBossAddBuffRequest();
			                                      Util.gameMan.msgMan.send(request.MajorId, request.MinorId, request, ThriftSerializerPool.getInstance().getSerializer<WorldBossAddBuffRequest>(null));
			
			                                      Util.gameMan.setDoing(GameMan.DoingThing.WORLD_BOSS_OPERATION, 5f);
		                                      },
											  null, null, null, null, null,
											  "enable_world_boss_add_buff_pay_notice");
	}

	private void onBtnExpandClicked(NGUIExtraControl sender){
		// isExpanded flips only in the flow's onComplete, so a second click during the 0.5 s tween
		// starts the same direction again. Expanding grows the background to 286 high, moves the
		// self row to y -325 and raises the others panel clip to 246 high. Collapsing returns
		// these to 112, -154 and 78.
		if(!isExpanded){
			GoTweenFlow expandTween = null;
			expandTween = new GoTweenFlow(
										new GoTweenCollectionConfig()
										.onComplete(delegate(AbstractGoTween tween)
							            {
											expandTween = null;
											isExpanded = true;
											// The frame sprite stands upright when expanded and is
											// mirrored with y scale -1 when collapsed.
											expandBtn.frameSpr.transform.localScale = Vector3.one;
											expandBtn.frameSpr.transform.localPosition = new Vector3(0, 4, 0);
							            })
							);
			expandTween.autoRemoveOnComplete = true;

			GoTween damageBGTween = Go.to(damageBGSpr, 0.5f, new GoTweenConfig().intProp("height", 286).setEaseType(GoEaseType.QuadInOut));
			GoTween selfDamageTween = Go.to(selfDamageTr, 0.5f, new GoTweenConfig().localPosition(new Vector3(200, -325, 0)).setEaseType(GoEaseType.QuadInOut));
			GoTween otherDamageTween = Go.to(othersDamagePanel, 0.5f, new GoTweenConfig().vector4Prop("baseClipRegion", new Vector4(0, -116, 332, 246)).setEaseType(GoEaseType.QuadInOut));
			expandTween.insert(0, damageBGTween);
			expandTween.insert(0, selfDamageTween);
			expandTween.insert(0, otherDamageTween);
			expandTween.playForward();
		}
		else{
			GoTweenFlow expandTween = null;
			expandTween = new GoTweenFlow(
										new GoTweenCollectionConfig()
										.onComplete(delegate(AbstractGoTween tween)
							            {
											expandTween = null;
											isExpanded = false;
											expandBtn.frameSpr.transform.localScale = new Vector3(1, -1, 1);
											expandBtn.frameSpr.transform.localPosition = Vector3.zero;
							            })
							);
			expandTween.autoRemoveOnComplete = true;

			GoTween damageBGTween = Go.to(damageBGSpr, 0.5f, new GoTweenConfig().intProp("height", 112).setEaseType(GoEaseType.QuadInOut));
			GoTween selfDamageTween = Go.to(selfDamageTr, 0.5f, new GoTweenConfig().localPosition(new Vector3(200, -154, 0)).setEaseType(GoEaseType.QuadInOut));
			GoTween otherDamageTween = Go.to(othersDamagePanel, 0.5f, new GoTweenConfig().vector4Prop("baseClipRegion", new Vector4(0, -32, 332, 78)).setEaseType(GoEaseType.QuadInOut));
			expandTween.insert(0, damageBGTween);
			expandTween.insert(0, selfDamageTween);
			expandTween.insert(0, otherDamageTween);
			expandTween.playForward();
		}
	}

	private void onBtnBossClicked(NGUIExtraControl sender){
		// 进行挑战
		if(rebornTime <= 0L){
			// 只有当玩家还没死亡状态下才可以挑战
			bossBtn.collider.enabled = false;
			challengeBtn.Enable = false;
			SelfTween.from = new Vector3(-320, -172, -200);
			SelfTween.to = new Vector3(-42, -93, -200);
			SelfTween.duration = 1f;
			SelfTween.SetOnFinished(onSelfFightBoss);
			SelfTween.ResetToBeginning();
			SelfTween.PlayForward();
			selfAvatarTr.GetComponentInChildren<Animation>().CrossFade("run", 0.3f);
			// Clearing the flag here lets a manual click re-arm auto fight. When fixedUpdate is
			// the caller, it sets the flag again right after this returns.
			isAutoClickedBoss = false;
		}
	}

	private void onTogAutoRebornClicked(NGUIExtraControl sender){
		// Switching the toggle on is refused and undone while busy or when gold is below
		// REBORN_PRICE. Otherwise the setting is stored only from the prompt's first delegate,
		// which also sends a reborn at once if the hero is dead and nothing is busy. The other
		// delegate switches the setting and the toggle back off, and switching the toggle off
		// stores false directly.
		UIToggle toggle = sender.GetComponent<UIToggle>();
		if(toggle.value){
			if(Util.gameMan.isDoing(GameMan.DoingThing.WORLD_BOSS_OPERATION)){
				Util.gameMan.player.IsWorldBossAutoReborn = false;
				toggle.value = false;
				return;
			}
			if(Util.gameMan.tokens.values[(int)MOLTokens.TokenType.GOLD_COIN] < REBORN_PRICE){
				Util.gameMan.player.IsWorldBossAutoReborn = false;
				toggle.value = false;
				Util.gameMan.tokens.onNoMoreGoldCoins(delegate(NGUIExtraWidget w){
					(w as RechargePanel).setVipBtn(false);
				});
				return;
			}

			Util.nguiExtraMan.uiNotice.showPrompt(string.Format(Util._("Auto reborn will pay {0} Gold Coins every time."), REBORN_PRICE), false, true, Color.clear, Color.clear,
			                                      delegate(object userData)
			                                      {
				                                      Util.gameMan.player.IsWorldBossAutoReborn = true;
				                                      if(rebornTime > 0L){
					                                      if(Util.gameMan.isDoing(GameMan.DoingThing.WORLD_BOSS_OPERATION)) return;
					                                      WorldBossRebornRequest request = new WorldBossRebornRequest();
					                                      Util.gameMan.msgMan.send(request.MajorId, request.MinorId, request, ThriftSerializerPool.getInstance().getSerializer<WorldBossRebornRequest>(null));
					
					                                      Util.gameMan.setDoing(GameMan.DoingThing.WORLD_BOSS_OPERATION, 5f);
				                                      }
			                                      },
												  null, null, null,
			                                      delegate(object userData)
			                                      {
				                                      Util.gameMan.player.IsWorldBossAutoReborn = false;
				                                      toggle.value = false;
			                                      },
												  null, "enable_world_boss_reborn_pay_notice");
		}
		else{
			Util.gameMan.player.IsWorldBossAutoReborn = false;
		}
	}

	private void onTogAutoFightStateChanged(NGUIExtraControl sender, bool state){
		// Stores the setting, shows autoGo, and schedules the first automatic challenge
		// AUTO_FIGHT_TIME_DELAY seconds ahead, or unschedules it when off.
		Util.gameMan.player.IsWorldBossAutoFight = state;
		autoGo.SetActive(state);

		autoFightTime = state ? Time.realtimeSinceStartup + AUTO_FIGHT_TIME_DELAY : float.MaxValue;
		// Set in both cases so the resource-idle check in fixedUpdate can no longer replace this
		// time.
		isAutoFightTimeSet = true;
	}

	// =============================================
	// Network events.

	protected override void initialize() {
		// Creates the countdown timer and registers the five reply handlers that terminate later
		// removes.
		base.initialize();
		timer = new TimerInMillis();
		registerNetworkMessage();
	}

	protected override void terminate() {
		unregisterNetworkMessage();
		base.terminate();
	}

	private void registerNetworkMessage() {
		// Each handler is keyed by major id MOL and a minor id. The matching Thrift deserializer
		// builds the msg object that the handler casts.
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.WORLD_BOSS_INFO_RES, this.onWorldBossInfoResponse, ThriftSerializerPool.getInstance().getSerializer<WorldBossInfoResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.WORLD_BOSS_FIGHT_RES, this.onWorldBossFightResponse, ThriftSerializerPool.getInstance().getSerializer<WorldBossFightResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.WORLD_BOSS_ADD_BUFF_RES, this.onWorldBossAddBuffResponse, ThriftSerializerPool.getInstance().getSerializer<WorldBossAddBuffResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.WORLD_BOSS_END_NTF, this.onWorldBossEndNotify, ThriftSerializerPool.getInstance().getSerializer<WorldBossEndNotify>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.WORLD_BOSS_REBORN_RES, this.onWorldBossRebornResponse, ThriftSerializerPool.getInstance().getSerializer<WorldBossRebornResponse>().deserialize);
	}

	private void unregisterNetworkMessage() {
		// Skips removal when the game manager or its message manager is already gone. Each removal
		// repeats the arguments that were used to register.
		if (Util.gameMan == null || Util.gameMan.msgMan == null) {
			return;
		}
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.WORLD_BOSS_INFO_RES, this.onWorldBossInfoResponse, ThriftSerializerPool.getInstance().getSerializer<WorldBossInfoResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.WORLD_BOSS_FIGHT_RES, this.onWorldBossFightResponse, ThriftSerializerPool.getInstance().getSerializer<WorldBossFightResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.WORLD_BOSS_ADD_BUFF_RES, this.onWorldBossAddBuffResponse, ThriftSerializerPool.getInstance().getSerializer<WorldBossAddBuffResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.WORLD_BOSS_END_NTF, this.onWorldBossEndNotify, ThriftSerializerPool.getInstance().getSerializer<WorldBossEndNotify>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.WORLD_BOSS_REBORN_RES, this.onWorldBossRebornResponse, ThriftSerializerPool.getInstance().getSerializer<WorldBossRebornResponse>().deserialize, true);
	}

	private	bool onWorldBossInfoResponse(byte majorId, int minorId, object msg){
		// A failed cast means the payload was not this message type, and it is only logged. An OK
		// reply refreshes the screen and schedules the next poll, IS_ENDED closes the panel and
		// asks for the reward, and any other code changes nothing, so polling stops.
		WorldBossInfoResponse response = msg as WorldBossInfoResponse;
		if(response != null){
			if(response.ErrorCode == WorldBossInfoErrorCode.OK){
				worldBossCode = response.WorldBossCode;
				// Zero HP closes the panel and asks for the reward for this boss code.
				if(response.RemainingHP <= 0){
					Util.nguiExtraMan.destroyWidget(this);
					WorldBossGetRewardRequest requestWat = new WorldBossGetRewardRequest();
					requestWat.WorldBossCode = worldBossCode;
					Util.gameMan.msgMan.send(requestWat.MajorId, requestWat.MinorId, requestWat, ThriftSerializerPool.getInstance().getSerializer<WorldBossGetRewardRequest>(null));
				}
				
				// The boss icon and name come from the hero config, reached through the scene
				// config for worldBossCode.
				SceneWorldBossConf.Info infoWat = Util.confMan.sceneWorldBossConf.getInfoById(worldBossCode);
				MobHeroConf.Info heroInfo = Util.confMan.mobHeroConf.getInfoById(infoWat.heroId);
				Util.resMan.loadResource("prefabs/icons/" + heroInfo.iconFilename, heroInfo.iconFilename.Replace(".unity3d", string.Empty),
				                         typeof(UIAtlas), 0, Util.onUISpriteLoaded,
				                         new Util.UISpriteLoadedUserData(bossSpr, heroInfo.iconSpriteName),
				                         "Icon", false, false);
				// Replies every ten seconds reuse the boss model that is already loaded.
				if(bossAvatarTr.childCount == 0){
					loadBossAvatar(heroInfo.resId);
				}
				
				nameLab.text = heroInfo.name;
				hpLab.text = string.Format("{0}/{1}", response.RemainingHP, response.MaxHP);
				// HP as a fraction for the slider, for example 2500 of 10000 gives 0.25.
				hpSld.value = (float)response.RemainingHP / (float)(response.MaxHP);
				
				rebornTime = response.RebornTime;
				rebornGo.SetActive(rebornTime > 0L);
				// Each reply re-arms auto fight, so a challenge that was refused is tried again.
				isAutoClickedBoss = false;

				// While the hero is dead and auto reborn is on, each reply sends another reborn
				// request. A NO_MORE_GOLD_COINS reply to it switches auto reborn off.
				if(rebornTime > 0L && Util.gameMan.player.IsWorldBossAutoReborn){
					WorldBossRebornRequest requestWat = new WorldBossRebornRequest();
					Util.gameMan.msgMan.send(requestWat.MajorId, requestWat.MinorId, requestWat, ThriftSerializerPool.getInstance().getSerializer<WorldBossRebornRequest>(null));
				}

				ctrlAutoReborn.CachedGo.SetActive(true);
				ctrlAutoFight.CachedGo.SetActive(true);

				if(rebornTime > 0L){
					rebornBtn.CachedGo.SetActive(true);
					challengeBtn.CachedGo.SetActive(false);
				}
				else {
					rebornBtn.CachedGo.SetActive(false);
					challengeBtn.CachedGo.SetActive(true);
				}
				// The self avatar load is requested until onSelfAnimationLoaded sets
				// loadResFlag[5].
				if(!loadResFlag[5]){
					loadSelfAvatar();
				}

				isGotBossInfo = true;
				
				if(response.OthersDamageInfoList != null){
					// selfIndex becomes the list position whose role name equals the hero's;
					// otherwise it keeps 11. It is passed to the self row's setup.
					int selfIndex = 11;
					// update others damage
					for(int i = 0, infosCount = Mathf.Min(response.OthersDamageInfoList.Count, othersDamageInfoItems.Length); i < infosCount; i++){
						WorldBossDamageInfo damageInfo = response.OthersDamageInfoList[i];
						WorldBossDamageInfoItem2 item = othersDamageInfoItems[i];
						if(damageInfo.RoleName.Equals(Util.gameMan.hero.roleName)){
							selfIndex = i;
						}
						item.setup(i, damageInfo, response.MaxHP, false);
					}
					for(int i = response.OthersDamageInfoList.Count; i < othersDamageInfoItems.Length; i++){
						WorldBossDamageInfoItem2 item = othersDamageInfoItems[i];
						item.setBlank(i);
					}
					// update self damage
					selfDamageInfoItem.setup(selfIndex, response.SelfDamageInfo, response.MaxHP, true);
					// show up npc avatars
					if(!isNpcAvatarLoaded){
						// Runs once, on the first reply that has a list. The first
						// npcAvatarTrs.Length entries are scanned, the hero's own entry is
						// skipped, and the rest fill slots from 0 upward. For [A, hero, B], slot 0
						// gets A, slot 1 gets B and npcOriginalOrder records [0, 2].
						int avatarTrIdx = 0;
						for(int i = 0, infosCount = Mathf.Min(response.OthersDamageInfoList.Count, npcAvatarTrs.Length); i < infosCount; i++){
							WorldBossDamageInfo damageInfo = response.OthersDamageInfoList[i];
							if(damageInfo.RoleName.Equals(Util.gameMan.hero.roleName))
								continue;
							// The body resource comes from roleBodyResIds[0] indexed by the row's
							// clazz, which is read after that row's setup above.
							loadNpcAvatar(avatarTrIdx, MOLHero.roleBodyResIds[0][othersDamageInfoItems[i].clazz]);
							npcOriginalOrder.Add(i);
							avatarTrIdx++;
						}
						isNpcAvatarLoaded = true;
					}
				}
				// request again after 10 seconds
				nextRequestInfoTime = Time.realtimeSinceStartup + REQUEST_INFO_TIME;
			}
			else if(response.ErrorCode ==  WorldBossInfoErrorCode.IS_ENDED){
				Util.nguiExtraMan.destroyWidget(this);
				
				WorldBossGetRewardRequest request = new WorldBossGetRewardRequest();
				request.WorldBossCode = response.WorldBossCode;
				Util.gameMan.msgMan.send(request.MajorId, request.MinorId, request, ThriftSerializerPool.getInstance().getSerializer<WorldBossGetRewardRequest>(null));
			}
		}
		else{
			Debug.LogError("Receive corrupted WorldBossInfoResponse.");
		}
		return true;
	}

	private bool onWorldBossFightResponse(byte majorId, int minorId, object msg){
		// OK closes this panel and opens the check panel. Any other code re-enables the boss and
		// challenge controls so a manual or automatic challenge can run again.
		WorldBossFightResponse response = msg as WorldBossFightResponse;
		if(response != null){
			if(response.ErrorCode == WorldBossFightErrorCode.OK){
				Util.nguiExtraMan.destroyWidget(this);
				Util.nguiExtraMan.delayShowWidget("UI/panel_worldboss_check", "panel_worldboss_check", null, "FunctionWidget", 0);
			}
			else{
				bossBtn.collider.enabled = true;
				challengeBtn.Enable = true;
			}
		}
		else{
			Debug.LogError("Receive corrupted WorldBossFightResponse.");
		}
		return true;
	}

	private bool onWorldBossAddBuffResponse(byte majorId, int minorId, object msg){
		WorldBossAddBuffResponse response = msg as WorldBossAddBuffResponse;
		if(response != null){
			if(response.ErrorCode == WorldBossAddBuffErrorCode.OK){
				// The meter animates to ten per layer over 5.0f and the buff button is refreshed.
				// A living hero with a loaded model also plays the win clip.
				HeroBuffInfo heroBuff = Util.gameMan.hero.getBuffByCode(10000000);

				animBuff.setAnimTargetValue(heroBuff.Count * 10, 5.0f);
				refreshBuff();
				if(rebornTime <= 0L && selfAvatarTr.childCount > 0){
					Transform avatarTr = selfAvatarTr.GetChild(0);
					avatarTr.animation.Stop();
					avatarTr.animation.CrossFade("win", 0.3f);
				}
			}
		}
		else{
			Debug.LogError("Receive corrupted WorldBossAddBuffResponse.");
		}
		return true;
	}

	private bool onWorldBossEndNotify(byte majorId, int minorId, object msg){
		// Any well-formed end notice closes the panel; no reward request is sent on this path.
		WorldBossEndNotify notify = msg as WorldBossEndNotify;
		if(notify != null){
			Util.nguiExtraMan.destroyWidget(this);
		}
		else{
			Debug.LogError("Receive corrupted WorldBossEndNotify.");
		}
		return true;
	}

	private bool onWorldBossRebornResponse(byte majorId, int minorId, object msg){
		// OK brings the hero back at once, doing what the countdown in fixedUpdate does on
		// reaching zero. NO_MORE_GOLD_COINS turns auto reborn off in both the toggle and the
		// player setting, and any other code changes nothing.
		WorldBossRebornResponse response = msg as WorldBossRebornResponse;
		if(response != null){
			if(response.ErrorCode == WorldBossRebornErrorCode.OK){
				rebornTime = 0L;
				rebornBtn.CachedGo.SetActive(false);
				challengeBtn.CachedGo.SetActive(true);
				rebornGo.SetActive(false);
				if(selfAvatarTr.childCount > 0){
					Transform avatarTr = selfAvatarTr.GetChild(0);
					avatarTr.animation.CrossFade("idle1", 0.3f);
				}
			}
			else if(response.ErrorCode == WorldBossRebornErrorCode.NO_MORE_GOLD_COINS){
				UIToggle toggle = ctrlAutoReborn.GetComponent<UIToggle>();
				toggle.value = false;
				Util.gameMan.player.IsWorldBossAutoReborn = false;
			}
		}
		else{
			Debug.LogError("Receive corrupted WorldBossRebornResponse.");
		}
		return true;
	}
}

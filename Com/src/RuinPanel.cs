/*
 * Runs the ruin dungeon screen, where the player's formation fights one floor at a time. On start
 * it fills the bubble texts, the coin label and the reset button state, loads the hero avatar and
 * asks the server for ruin info. The reply handlers are registered in initialize and removed in
 * terminate. The info reply sets currentFloor, isMobKilled and isTreasureLooted, and those three
 * values decide which buttons, treasure box and enemy party avatar are shown. Most action handlers
 * send one request and then mark RUIN_OPERATION as in progress, so the isDoing checks block repeat
 * clicks. Mop-up moves the avatars with tweens, then fixedUpdate sends sweep requests on a timer
 * and each reply adds a line to the detail log.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using MoeOfLegends;
using Org.ValvoLix.Roc;
using Fenbemex.ExMethod.Collection;
using Fenbemex.ExMethod.IOSSafeLinq;

public class RuinPanel : NGUIExtraWidget
{
	public GameObject readMeGroupGo;
	public NGUIExtraButton readMeBtn;
	public UILabel leftBarHeroNameLab;
	public UISlider heroSld;
	public UISlider petSldTemplate;
	public NGUIExtraButton closeBtn;
	public Transform avatarHeroTr;
	public Transform avatarPartyTr;
	public NGUIExtraButton startBtn;
	public NGUIExtraButton shopBtn;
	public NGUIExtraButton mopUpBtn;
	public NGUIExtraButton formationBtn;
	public NGUIExtraButton resetBtn;
	public NGUIExtraButton goNextBtn;
	public NGUIExtraButton goNext2Btn;
	public NGUIExtraButton leaderboardBtn;
	public UILabel currentFloorLab;
	public UILabel haveTokenLab;
	public UILabel woundedPetsLab;
	public UISprite woundedPetsSpr;
	public TweenPosition ghostPos;
	public NGUIExtraButton avatarBtn;
	public TweenPosition twn1Hero;
	public TweenPosition twn2Hero;
	public TweenPosition twnParty;
	public UILabel resetPriceLab;
	public UILabel labDetailContent;
	public UIScrollView detailScrollView;
	public Transform trMopUp;
	public NGUIExtraButton cancelBtn;

	/// <summary>
	/// Paired with currentFloor as the join key into sceneRuinConf, which gives the enemy party for
	/// a floor.
	/// </summary>
	public static int DEFAULT_RUIN_CODE = 10000001;
	/// <summary>
	/// Gold cost of one reset. It is shown on resetPriceLab and checked against the GOLD_COIN
	/// balance before a reset request is sent.
	/// </summary>
	private static int RESET_PRICE = 300;
	/// <summary>
	/// Once currentFloor reaches this value and the mob is still alive, the start button is shown
	/// but disabled and the floor label says the max floor is reached.
	/// </summary>
	public static int RUIN_MAX_FLOOR = 21;
	public Transform trNormal;
	public PlayMakerObject bubblePMObj;
	public Transform shadowPartyTr;
	/// <summary>
	/// Best floor reported by the server. It is also copied into Util.gameMan.player.ruinMaxFloor.
	/// </summary>
	private int maxFloor = 0;
	/// <summary>
	/// Holds 1 only until the first info reply overwrites it.
	/// </summary>
	private int currentFloor = 1;
	/// <summary>
	/// True when the server says this floor's mob is already dead. Start then sends no fight
	/// request, and mop-up must transport to the next floor first.
	/// </summary>
	private bool isMobKilled = false;
	private bool isTreasureLooted = false;
	/// <summary>
	/// Paid resets already used, from the server. Reset is enabled only while this is below
	/// maxVipCount.
	/// </summary>
	private int payChallengeCount = 0;
	/// <summary>
	/// Found by the child name "treasure_box" in initialize and driven through FSM events "open"
	/// and "close".
	/// </summary>
	private PlayMakerObject treasureBoxPMObj;
	/// <summary>
	/// Overwritten by every loadAvatar call, so it only describes the avatar requested most
	/// recently.
	/// </summary>
	private MobResourceConf.Info mobResInfo;
	/// <summary>
	/// Set by a REACH_MAX_FLOOR sweep reply. It stops fixedUpdate from sending more sweep requests
	/// until onHeroTween2PosFinished clears it.
	/// </summary>
	private bool isReachMaxFloor = false;
	/// <summary>
	/// True from the end of the hero's mop-up tween until close is pressed. It also makes the close
	/// button leave sweep mode instead of closing the panel.
	/// </summary>
	private bool isMoppingUp = false;
	/// <summary>
	/// Created in initialize. fixedUpdate reads its elapsed milliseconds to space the sweep
	/// requests.
	/// </summary>
	private TimerInMillis timer;
	/// <summary>
	/// Set when a sweep starts on a floor whose mob is already dead. The next animation-loaded
	/// callback clears it and calls doMopUp again, once the new floor's avatar is in place.
	/// </summary>
	public bool willMop = false;
	/// <summary>
	/// Pauses sweep requests. It is toggled by the cancel button and also set by a BAG_IS_FULL
	/// reply.
	/// </summary>
	private bool isCancel = false;
	/// <summary>
	/// Two fade tweens that are always restarted together, at the end of the hero's first tween and
	/// when sweep mode is left.
	/// </summary>
	public TweenAlpha[] blackScreenTwns = new TweenAlpha[2];
	/// <summary>
	/// Pet HP bars cloned from petSldTemplate. Each refreshLeftBarHp destroys and rebuilds them.
	/// onBtnStartClicked reads their values to tell whether any pet is still alive.
	/// </summary>
	private List<UISlider> petSldList = new List<UISlider>();

	private FriendQuickFormation quickFormationPanel;


	/// <summary>
	/// 英雄瞬间移动的动画
	/// </summary>
	public void heroTransportAnimation ()
	{
		// Plays the hero's run animation, if an avatar has loaded, and starts twn1Hero.
		// onHeroTween1PosFinished then starts the black-screen fades, and
		// onBlackScreenTweenAlpha0Finished asks for fresh ruin info, which redraws the new floor.
		if (this.avatarHeroTr.childCount > 0) {
			Transform child = this.avatarHeroTr.GetChild (0);
			child.animation.Play ("run");
		}
		this.twn1Hero.PlayForward ();
	}

	#region inherited

	/// <summary>
	/// 初始载入
	/// </summary>
	protected override void starting ()
	{
		// Each of the eight FSM string variables currentText0 to currentText7 gets one localized
		// line for the speech bubble.
		base.starting ();
		this.bubblePMObj.PlayMakerFSM.Fsm.GetFsmString ("currentText0").Value = Util._ ("Do not take my ruin coins~");
		this.bubblePMObj.PlayMakerFSM.Fsm.GetFsmString ("currentText1").Value = Util._ ("I heard that ruin shop has many good things~");
		this.bubblePMObj.PlayMakerFSM.Fsm.GetFsmString ("currentText2").Value = Util._ ("Digging I come~");
		this.bubblePMObj.PlayMakerFSM.Fsm.GetFsmString ("currentText3").Value = Util._ ("There is ruin treasure box every 5 floor, try your hard~");
		this.bubblePMObj.PlayMakerFSM.Fsm.GetFsmString ("currentText4").Value = Util._ ("I am tired after digging, do massage for me~");
		this.bubblePMObj.PlayMakerFSM.Fsm.GetFsmString ("currentText5").Value = Util._ ("The hero all kneel? Reset the underground ruins!");
		this.bubblePMObj.PlayMakerFSM.Fsm.GetFsmString ("currentText6").Value = Util._ ("Digging deeper, reward will be better~");
		this.bubblePMObj.PlayMakerFSM.Fsm.GetFsmString ("currentText7").Value = Util._ ("I heard that here can dig out gem~");
		// Shows the ruin coin balance held in the token store. onTokenNotify repeats this read
		// when the server pushes a token change.
		this.haveTokenLab.text = Util.gameMan.tokens.values [(int)MOLTokens.TokenType.RUIN_COINS].ToString ();
		this.resetPriceLab.text = RESET_PRICE.ToString ();
		// Uses maxVipCount from getNextVipLevel. onRuinGetInfoResponse runs the same check again
		// once the server's payChallengeCount arrives.
		if (this.payChallengeCount < this.maxVipCount) {
			this.resetBtn.Enable = true;
		} else {
			this.resetBtn.Enable = false;
		}
		loadAvatar (Util.gameMan.hero.getBodyResId (), this.avatarHeroTr);
		// The reply comes in through onRuinGetInfoResponse, which lays out the floor.
		sendRuinGetInfoRequest ();

	}

	/// <summary>
	/// 销毁
	/// </summary>
	internal override void closing ()
	{
		base.closing ();

	}
	internal override void pushing (bool isIn, float delay)
	{
		base.pushing (isIn, delay);
	}
	internal override void popping (bool isIn, float delay)
	{
		base.popping (isIn, delay);
	}

	#endregion

	internal void OnEnable ()
	{
		// Returns the avatars to idle each time the panel is shown again. A tween or sweep may
		// have left them running or attacking.
		if (this.avatarHeroTr.childCount > 0) {
			Transform child = this.avatarHeroTr.GetChild (0);
			child.animation.Play ("idle1");
		}
		if (this.avatarPartyTr.childCount > 0) {
			Transform child = this.avatarPartyTr.GetChild (0);
			// The party avatar is first checked for an idle1 clip before playing it. Its clips
			// come from the animation bundle loaded in onUIAvatarAnimationLoaded.
			if (child.animation.GetClip ("idle1") != null) {
				child.animation.Play ("idle1");
			}
		}
	}

	internal void OnDisable ()
	{
		// Hides the help group, which is shown only while its button is held, so it cannot stay
		// visible after the panel is hidden.
		this.readMeGroupGo.SetActive (false);
	}
	/// <summary>
	/// 刷新左侧血条
	/// </summary>
	private void refreshLeftBarHp ()
	{
		// The hero bar is always drawn full. Only pet bars show HP carried over in the ruin.
		this.heroSld.value = 1;
		this.leftBarHeroNameLab.text = Util.gameMan.hero.roleName;
		// Old bars are destroyed before rebuilding, so repeated refreshes do not stack duplicate
		// bars.
		petSldList.DestroyAndClear ();
		// 出阵宠物
		FightFormationSlot[] petSlots = Util.gameMan.player.formationSlots
			.Where (m => m.UnitId != null)
			.ToArray ();
		// One bar per formation slot that holds a unit. Ruin HP is matched by pet id, and a pet
		// with no ruin entry counts as unhurt.
		for (int i = 0; i < petSlots.Length; ++i) {

			FightFormationSlot petSlot = petSlots [i];

			//宠物背包中的信息
			InventoryInfo invInfo = Util.gameMan.storage.findPetFromPID (petSlot.UnitId);
			//遗迹中的宠物信息
			RuinPetInfo ruinPetInfo = Util.gameMan.player.ruinPetInfo == null ? null : Util.gameMan.player.ruinPetInfo
				.FirstOrDefault (m => m.Id.Compare (petSlot.UnitId));
			//宠物配置信息
			InvBaseConf.Info invBaseConfInfo = Util.confMan.invBaseConf.getInfoById (invInfo.InvCode);

			// The storage record fills a 30-entry attribute array. Index 6 of that array is used
			// here as the pet's full HP.
			int[] attrs = new int[30];
			MOLStorage.fetchPetAttributes (invInfo, ref attrs);
			int maxHp = attrs [6];
			int hp = maxHp;
	
			// Each bar is a clone of the template. It takes the template's transform and is
			// renamed sld0, sld1 and so on, in slot order.
			GameObject go = Instantiate (this.petSldTemplate.gameObject) as GameObject;
			go.transform.Set (this.petSldTemplate.transform);
			go.name = "sld" + i;
			go.SetActive (true);

			// 生命值条
			UISlider sld = go.GetComponent<UISlider> ();
			// 名字
			UILabel lab_name = this.getChildControl<UILabel> ("lab_name", root: go.transform);
			// 血量
			UILabel lab_hp = this.getChildControl<UILabel> ("lab_hp", root: go.transform);

			if (ruinPetInfo == null) {
				sld.value = 1;
				lab_hp.text = string.Format ("HP:{0}", hp);
			} else {
				// The bar fill is ruin HP divided by full HP. For example, 150 HP with 300 full
				// gives 0.5. At zero the foreground widget is hidden, so no sliver of fill stays
				// visible.
				sld.value = ruinPetInfo.HP == 0 ? 0 : (float)ruinPetInfo.HP / (float)hp;
				if (sld.value == 0) {
					sld.foregroundWidget.cachedGameObject.SetActive (false);
				}
				lab_hp.text = string.Format ("HP:{0}", ruinPetInfo.HP);
			}
			lab_name.text = invBaseConfInfo.name;
			petSldList.Add (sld);
		}
		// Stacks the bars vertically, starting at (0, -199) with the spacing arguments given here.
		petSldList.PositionGridVSort (new Vector2 (0, -89 - 110), 0f, -41, 1);                                     
	}

	private void sendRuinGetInfoRequest ()
	{
		// The request has no fields set. Asking is enough, and the reply carries the full ruin
		// status.
		RuinGetInfoRequest req = new RuinGetInfoRequest ();
		Util.gameMan.msgMan.send (
			(byte)req.MajorId, (int)req.MinorId, req, ThriftSerializerPool.getInstance ().getSerializer<RuinGetInfoRequest> ());
	}

	/// <summary>
	/// 读取形象
	/// </summary>
	/// <param name="resId">Res identifier.</param>
	/// <param name="avatarTr">Avatar tr.</param>
	/// <param name="animName">Anim name.</param>
	private void loadAvatar (int resId, Transform avatarTr, string animName = "idle1")
	{
		// Keeps the holder hidden until the animation callback has added clips and can play one,
		// so a half-set-up model is never shown.
		avatarTr.gameObject.SetActive (false);
		mobResInfo = Util.confMan.mobResourceConf.getInfoById (resId);

		// Two loads start asynchronously with the same holder as user data. The model prefab goes
		// to Util.onUIAvatarLoaded, and the animation bundle goes to onUIAvatarAnimationLoaded,
		// which later reads the holder's first child.
		Util.resMan.loadResource (@"prefabs/characters/" + mobResInfo.filename,
			mobResInfo.objectName, typeof(MOLMob), 0,
			new ResourceMan.LoadingCallback (Util.onUIAvatarLoaded), avatarTr, "Small", false, false);

		Util.resMan.loadResource (@"prefabs/animations/" + mobResInfo.animFilename,
			animName, typeof(AnimationClip), 0,
			new ResourceMan.LoadingCallback (onUIAvatarAnimationLoaded), avatarTr, "Small", false, false);
	}

	public void onUIAvatarAnimationLoaded (AssetBundle assetBundle,
	                                       UnityEngine.Object asset,
	                                       string url,
	                                       string objectName,
	                                       Type type,
	                                       int version,
	                                       object userData,
	                                       string resGroup,
	                                       float progress,
	                                       string error)
	{
		// The loader reports progress as it goes. Only the completed load, at progress 1, is
		// handled.
		if (progress < 1f) {
			return;
		}
		Transform avatarTr = userData as Transform;
		// Stops if the holder has been destroyed while the load was in progress.
		if (avatarTr == null || avatarTr.gameObject == null) {
			return;
		}
		AnimationClip clip = asset as AnimationClip;
		if (clip != null) {
			Transform t = avatarTr.GetChild (0);
			// Adds every clip in the bundle, not just the one that was asked for, so later calls
			// can play run, idle1 or attack1 on this model.
			UnityEngine.Object[] assets = assetBundle.LoadAll ();
			for (int i = 0; i < assets.Length; ++i) {
				AnimationClip c = assets [i] as AnimationClip;
				if (c != null) {
					t.animation.AddClip (c, c.name);
				}
			}
			// 禁用碰撞器Collider
			t.collider.enabled = false;
			avatarTr.gameObject.SetActive (true);
			// objectName is the animName that loadAvatar asked for, idle1 by default.
			t.animation.Play (objectName);
			// Clearing the flag before calling doMopUp means any later avatar load does not start
			// a second sweep.
			if (willMop) {
				willMop = false;
				doMopUp ();
			}
		} else {
			Debug.LogError (string.Format ("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
		}
	}

	/// <summary>
	/// 开启遗迹宝箱回调
	/// </summary>
	private void onRuinTreasureBoxOpened ()
	{
		RuinBoxRewardPanel panel = Util.nguiExtraMan.showWidget ("UI/panel_ruin_box_reward", "panel_ruin_box_reward") as RuinBoxRewardPanel;
		// After the reward panel's callback, the box FSM is told to close and the hero's transport
		// sequence starts, taking the player to the next floor.
		panel.setup (() => {
			if (this.treasureBoxPMObj.PlayMakerFSM != null) {
				this.treasureBoxPMObj.PlayMakerFSM.Fsm.Event ("close");
			}
			heroTransportAnimation ();
		});
	}

	#region Tween回调


	public void onBlackScreenTweenAlpha0Finished ()
	{
		// Runs at the end of the transport sequence. It asks for the new floor's info, then resets
		// twn1Hero and shows its object again, which onHeroTween1PosFinished had hidden, so the
		// next transport can play.
		sendRuinGetInfoRequest ();
		this.twn1Hero.ResetToBeginning ();
		this.twn1Hero.gameObject.SetActive (true);
		if (this.avatarHeroTr.childCount > 0) {
			Transform child = this.avatarHeroTr.GetChild (0);
			child.animation.Play ("idle1");
		}
	}

	public void onHeroTween1PosFinished ()
	{
		this.twn1Hero.gameObject.SetActive (false);
		this.blackScreenTwns [0].ResetToBeginning ();
		this.blackScreenTwns [0].PlayForward ();
		this.blackScreenTwns [1].ResetToBeginning ();
		this.blackScreenTwns [1].PlayForward ();
	}

	public void onHeroTween2PosFinished ()
	{
		// The hero has reached the fight position for a sweep. The screen switches to the sweep
		// view, the stop flags are cleared and sweeping is switched on, and fixedUpdate sends the
		// requests from here on. The timer is not restarted here, so the first request goes out as
		// soon as 5000 ms have passed since it last updated.
		if (this.avatarHeroTr.childCount > 0) {
			Transform child = this.avatarHeroTr.GetChild (0);
			child.animation.wrapMode = WrapMode.Loop;
			child.animation.Play ("attack1");
		}
		this.trNormal.gameObject.SetActive (false);
		this.trMopUp.gameObject.SetActive (true);
		isReachMaxFloor = false;
		isCancel = false;
		cancelBtn.textLab.text = Util._ ("Stop Mop Up");
		isMoppingUp = true;
	}
	public void onPartyTweenPosFinished ()
	{
		// Keeps the enemy party looping its attack for as long as the sweep view is up.
		if (this.avatarPartyTr.childCount > 0) {
			Transform child = this.avatarPartyTr.GetChild (0);
			child.animation.wrapMode = WrapMode.Loop;
			child.animation.Play ("attack1");
		}
	}

	private void doMopUp ()
	{
		//怪物已被击杀时先传送到下一层,形象载入完成后再扫荡
		if (isMobKilled) {
			willMop = true;
			sendRuinTransportRequest ();
			return;
		}
		if (this.avatarPartyTr.childCount > 0) {
			Transform child = this.avatarPartyTr.GetChild (0);
			child.animation.Play ("run");
		}
		// Both avatars run toward each other. The end of twn2Hero leads to
		// onHeroTween2PosFinished, which turns sweep mode on.
		this.twnParty.PlayForward ();
		if (this.avatarHeroTr.childCount > 0) {
			Transform child = this.avatarHeroTr.GetChild (0);
			child.animation.Play ("run");
		}
		this.twn2Hero.PlayForward ();

	}

	#endregion

	#region 网络通讯

	private void sendRuinMopUpRequest ()
	{
		// No fields are set. Each reply reports the floor that was cleared and what was gained.
		RuinMopUpRequest req = new RuinMopUpRequest ();
		Util.gameMan.msgMan.send (
			(byte)req.MajorId, (int)req.MinorId, req, ThriftSerializerPool.getInstance ().getSerializer<RuinMopUpRequest> ());
	}


	private void sendRuinTransportRequest ()
	{
		RuinTransportRequest req = new RuinTransportRequest ();
		Util.gameMan.msgMan.send (
			(byte)req.MajorId, (int)req.MinorId, req, ThriftSerializerPool.getInstance ().getSerializer<RuinTransportRequest> ());
	}

	#endregion

	#region UI渲染

	internal override void fixedUpdate ()
	{
		base.fixedUpdate ();

		// While sweeping, a sweep request is sent every 5000 ms of elapsed timer time. Sending
		// stops once the server reports the max floor, and pauses while the player has
		// cancelled, until the next sweep starts.
		if (isMoppingUp && !isReachMaxFloor && !isCancel) {

			long t = this.timer.getElapsedTime ();
			if (t >= 5000) {
				sendRuinMopUpRequest ();
				this.timer.update ();
			}
		}
	}
	/// <summary>
	/// 遗迹的玩法说明
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="isDown">If set to <c>true</c> is down.</param>
	private void onReadMeBtnPress (NGUIExtraControl sender, bool isDown)
	{
		// isDown follows the press, so the help text shows only while the button is held.
		this.readMeGroupGo.SetActive (isDown);
	}

	/// <summary>
	/// 关闭，返回世界
	/// </summary>
	/// <param name="sender">Sender.</param>
	private void onBtnCloseClicked (NGUIExtraControl sender)
	{
		// While sweeping, close only leaves sweep mode. It clears the log, rewinds the mop-up
		// tweens, plays the fade, goes back to the normal view and asks for fresh info. A second
		// press then closes the panel.
		if (isMoppingUp) {
			this.labDetailContent.text = string.Empty;
			this.twn2Hero.ResetToBeginning ();
			if (this.avatarHeroTr.childCount > 0) {
				Transform child = this.avatarHeroTr.GetChild (0);
				child.animation.Play ("idle1");
			}
			this.twnParty.ResetToBeginning ();
			this.blackScreenTwns [0].ResetToBeginning ();
			this.blackScreenTwns [0].PlayForward ();
			this.blackScreenTwns [1].ResetToBeginning ();
			this.blackScreenTwns [1].PlayForward ();
			isMoppingUp = false;
			this.trMopUp.gameObject.SetActive (false);
			this.trNormal.gameObject.SetActive (true);
			sendRuinGetInfoRequest ();
		} else {
			Util.nguiExtraMan.destroyWidget (this);
		}
	}

	#region 出征相关


	/// <summary>
	/// 迷宫的第一层地图资源id
	/// </summary>
	private void onBtnStartClicked (NGUIExtraControl sender)
	{
		// All returns true for an empty list, so the notice also shows when no pet is in the
		// formation at all.
		if (petSldList.All (m => m.value == 0f)) {
			Util.nguiExtraMan.uiNotice.showNotice (Util._ ("Your hero has been killed all cannot play, please reset the underground ruins or summon more heroes"));
			return;
		}


		// This action runs from the quick formation panel's start button. It is not run directly
		// here.
		System.Action act = () => {
			if (Util.gameMan.isDoing (GameMan.DoingThing.RUIN_OPERATION)) {
				return;
			}
			// When the floor's mob is already dead, only the busy mark is set and no fight request
			// is sent.
			if (isMobKilled) {
				Util.gameMan.setDoing (GameMan.DoingThing.RUIN_OPERATION, 5.0f);
			} else {
				// Sends the fight request and marks the operation as in progress. It runs right
				// away when no formation pet is dead, and otherwise through the prompt.
				NGUIExtraNotice.ButtonCallback typeCbFunc = (userData) => {
					RuinFightRequest req = new RuinFightRequest ();
					Util.gameMan.msgMan.send (
						(byte)req.MajorId, (int)req.MinorId, req, ThriftSerializerPool.getInstance ().getSerializer<RuinFightRequest> ());
					Util.gameMan.setDoing (GameMan.DoingThing.RUIN_OPERATION, 5.0f);
				};
				if (Util.gameMan.player.ruinPetInfo != null
				    && Util.gameMan.player.ruinPetInfo.Count > 0) {
					bool hasPetDie = false;
					for (int i = 0, size = Util.gameMan.player.ruinPetInfo.Count; i < size; ++i) {
						RuinPetInfo rpinfo = Util.gameMan.player.ruinPetInfo [i];
						// A pet counts as dead only if its ruin HP is 0 and it is in formation 0.
						// Dead pets outside that formation are ignored.
						if (rpinfo.HP == 0 && Util.gameMan.player.isPetInFormation (rpinfo.Id, 0)) {
							hasPetDie = true;
							break;
						}
					}
					if (hasPetDie) {
						// The Change Formation action marks formationBtn's UserData as true, so
						// the pet panel opens in its change-formation mode. typeCbFunc is also
						// passed to the prompt, whose buttons are relabelled Change Formation and
						// Continue Challenge.
						var notice = Util.nguiExtraMan.uiNotice.showPrompt (Util._ ("Some pet(s) in formation is dead. Do you want change your formation?"),
						                                                          false, true, Color.clear, Color.clear, 
						                                                          (userdata) => {
							formationBtn.UserData = true;
							onBtnFormationClicked (formationBtn);
						}, null, null, null, typeCbFunc, null, string.Empty);
						notice.okBtn.GetComponent<NGUIExtraButton> ().textLab.text 
							= Util._ ("Change Formation");
						notice.cancelBtn.GetComponent<NGUIExtraButton> ().textLab.text 
							= Util._ ("Continue Challenge");
					} else {
						typeCbFunc (null);
					}
				} else {
					typeCbFunc (null);
				}
			}
		};

		// 显示快速编队
		Util.nguiExtraMan.showWidgetWithLoading ("UI/panel_quick_formation", "panel_quick_formation",
		                                               (NGUIExtraWidget w) => {
			// Kept in a field so that formation changes made in the pet panel can call refresh on
			// it.
			quickFormationPanel = w as FriendQuickFormation;

			// The enemy party comes from the scene config for the current floor. Pets at 0 HP are
			// passed as fightPIDs, which stays null when there is no ruin pet info.
			SceneRuinConf.Info sceneInfo = Util.confMan.sceneRuinConf
				.getInfoByJoin (new SceneRuinConf.JoinKey (DEFAULT_RUIN_CODE, currentFloor));
			MobPartyConf.Info partyInfo = 
				Util.confMan.mobPartyConf.getInfoById (sceneInfo.partyId);
			PID[] fightPIDs =
				Util.gameMan.player.ruinPetInfo == null 
				        ? null
						: Util.gameMan.player.ruinPetInfo.Where (m => m.HP == 0).ConvertAll (m => m.Id).ToArray ();
			quickFormationPanel.setup (partyInfo, fightPIDs, this.gameObject);
			quickFormationPanel.onStarFightBtnClicked = act;
		});
	}


	#endregion

	#region 取消功能做后台

	private void onBtnCancelClicked (NGUIExtraControl sender)
	{
		// After the max floor is reached the toggle does nothing, because the fixedUpdate loop has
		// already stopped for this sweep.
		if (isReachMaxFloor) {
			return;
		}

		// A BAG_IS_FULL reply also sets isCancel but leaves this label at Stop Mop Up. The next
		// press clears the flag and sweeping resumes.
		isCancel = !isCancel;

		// Paused avatars go back to idle, and resumed ones loop attack1 again, matching
		// onHeroTween2PosFinished.
		if (isCancel) {
			cancelBtn.textLab.text = Util._ ("continue Mop Up");
		} else {
			cancelBtn.textLab.text = Util._ ("Stop Mop Up");
		}

		if (isCancel) {
			if (this.avatarHeroTr.childCount > 0) {
				Transform child = this.avatarHeroTr.GetChild (0);
				child.animation.wrapMode = WrapMode.Loop;
				child.animation.Play ("idle1");
			}
			if (this.avatarPartyTr.childCount > 0) {
				Transform child = this.avatarPartyTr.GetChild (0);
				child.animation.wrapMode = WrapMode.Loop;
				child.animation.Play ("idle1");
			}
		} else {
			if (this.avatarHeroTr.childCount > 0) {
				Transform child = this.avatarHeroTr.GetChild (0);
				child.animation.wrapMode = WrapMode.Loop;
				child.animation.Play ("attack1");
			}
			if (this.avatarPartyTr.childCount > 0) {
				Transform child = this.avatarPartyTr.GetChild (0);
				child.animation.wrapMode = WrapMode.Loop;
				child.animation.Play ("attack1");
			}
		}

	}
	#endregion

	#region 瞬间移动到下一层

	/// <summary>
	/// 移动到下一层按钮事件
	/// </summary>
	/// <param name="sender">Sender.</param>
	private void onBtnGoNextClicked (NGUIExtraControl sender)
	{
		if (Util.gameMan.isDoing (GameMan.DoingThing.RUIN_OPERATION)) {
			return;
		}
		// onRuinTransportResponse hides the go-next buttons and plays the transport sequence,
		// which then refreshes the floor.
		this.sendRuinTransportRequest ();
		Util.gameMan.setDoing (GameMan.DoingThing.RUIN_OPERATION, 5.0f);
	}

	#endregion

	#region 迷宫商店

	/// <summary>
	/// 迷宫商店
	/// </summary>
	/// <param name="sender">Sender.</param>
	private void onBtnShopClicked (NGUIExtraControl sender)
	{
		if (Util.gameMan.isDoing (GameMan.DoingThing.RUIN_OPERATION)) {
			return;
		}
		// Opens the shop in its RUIN_0 mode and passes this panel to its setup.
		Util.nguiExtraMan.showWidgetWithLoading ("UI/panel_shop", "panel_shop", (NGUIExtraWidget w) => {
			(w as ShopPanel).setup (MOLStorage.ShopType.RUIN_0, this);
		});
	}

	#endregion

	#region 迷宫排行榜

	/// <summary>
	/// 迷宫排行榜
	/// </summary>
	/// <param name="sender">Sender.</param>
	private void onBtnLeaderboardClicked (NGUIExtraControl sender)
	{
		// This button has no busy check, unlike the other ruin actions.
		Util.nguiExtraMan.showWidgetWithLoading ("UI/panel_leaderboard2", "panel_leaderboard2", (NGUIExtraWidget w) => {
			(w as LeaderboardPanel2).setup (3, this, true);
		});             
	}

	#endregion

	#region 自动扫荡

	/// <summary>
	/// 自动扫荡
	/// </summary>
	/// <param name="sender">Sender.</param>
	private void onBtnMopUpClicked (NGUIExtraControl sender)
	{
		if (Util.gameMan.isDoing (GameMan.DoingThing.RUIN_OPERATION)) {
			return;
		}
		Util.nguiExtraMan.uiNotice.showPrompt (
			string.Format (Util._ ("Mop up will explore to max floor automatically, and get reward!") + "\r\n\r\n"),
			false, true, Color.clear, Color.clear, (userData) => {
				// Runs only when the confirm button of the prompt is pressed. doMopUp then
				// transports first if the current mob is dead.
				doMopUp ();
			});
	}
	#endregion

	#region 迷宫内宠物编队

	/// <summary>
	/// 迷宫内编队
	/// </summary>
	/// <param name="sender">Sender.</param>
	private void onBtnFormationClicked (NGUIExtraControl sender)
	{
		// With no pets in storage there is nothing to arrange, so the pet panel is never opened.
		if (Util.gameMan.storage.getInventories (MOLStorage.SlotType.PET).Count == 0) {
			Util.nguiExtraMan.uiNotice.showNotice (Util._ ("There is no pet in your party"));
			return;
		}
		// UserData is true only after the dead-pet prompt's Change Formation action. In that mode
		// setup gets null instead of this panel, and the equipment highlight is turned off.
		bool isFromChangeFormationProcess = sender.UserData == null ? false : (bool)sender.UserData;
		Util.nguiExtraMan.showWidgetWithLoading ("UI/panel_pet2", "panel_pet",
		                                               (NGUIExtraWidget w) => {
			PetPanel2 panel = w as PetPanel2;
			// The depths 3, 4 and 5 stack the pet panel, its equipment sub-panel and the attribute
			// toggle in that order.
			panel.GetComponentInChildren<UIPanel> ().depth = 3;
			panel.equipmentSubPanel.toggleLight (false);
			panel.attrDisplaySubPanel.toggleBtn.transform.parent.GetComponent<UIPanel> ().depth = 5;
			panel.setup (2, true, isFromChangeFormationProcess ? null : this);
			panel.equipmentSubPanel.GetComponent<UIPanel> ().depth = 4;
			panel.equipmentSubPanel.toggleLight (!isFromChangeFormationProcess);
			// Each formation change redraws the pet HP bars and, if it is open, the quick
			// formation panel.
			panel.formationPanel.Instance.GetComponent<FormationPanel> ().onFightFormationNotifyCallback += () => {
				this.refreshLeftBarHp ();
				if (quickFormationPanel != null) {
					quickFormationPanel.refresh ();
				}
			};
			if (Util.gameMan.player.ruinPetInfo != null) {
				panel.setRuinPetInfo (Util.gameMan.player.ruinPetInfo);
			}
			panel.CachedTr.localPosition = new Vector3 (panel.CachedTr.localPosition.x, panel.CachedTr.localPosition.y, panel.CachedTr.localPosition.z);
		});
	}
	#endregion
	#region 重置迷宫

	/// <summary>
	/// 重置迷宫
	/// </summary>
	/// <param name="sender">Sender.</param>
	private void onBtnResetClicked (NGUIExtraControl sender)
	{
		if (Util.gameMan.isDoing (GameMan.DoingThing.RUIN_OPERATION)) {
			return;
		}
		PlayerVipConf.Info currentVipInfo = Util.confMan.playerVipConf.getInfoByVip ((int)Util.gameMan.tokens.getVipLevel ());
		int nextVipLevel;
		PlayerVipConf.Info nextVipInfo;
		// Refreshes maxVipCount and also gets the next VIP level with its reset allowance, which
		// the prompt below quotes.
		Util.gameMan.tokens
			.getNextVipLevel (v => v.dailyResetRuinCount, out maxVipCount, out nextVipLevel, out nextVipInfo);
		// Paid resets are limited by the current VIP level's dailyResetRuinCount. Once that is
		// used up, the prompt points to the next VIP level and can open the VIP panel.
		if (payChallengeCount >= currentVipInfo.dailyResetRuinCount) {
			Util.nguiExtraMan.uiNotice.showPrompt (
				string.Format (Util._ ("Recharge VIP{0} daily can reset the ruin {1} times"), 
				               nextVipLevel, nextVipInfo.dailyResetRuinCount), 
				false, true, Color.clear, Color.clear, 
				userData => {
					Util.nguiExtraMan.showWidget ("UI/panel_vip", "panel_vip");
				});
			return;
		}
		Util.nguiExtraMan.uiNotice.showPrompt (string.Format (Util._ ("you can spend {0} gold to reset ruin~Fight from the beginning still get reward~") + "\r\n\r\n", RESET_PRICE),
		                                             false, true, Color.clear, Color.clear,
		                                             (userData) => {

			// The gold check happens only after the player confirms. Too little gold opens the
			// recharge flow with its VIP button hidden, and no request is sent.
			if (Util.gameMan.tokens.values[(int)MOLTokens.TokenType.GOLD_COIN] < RESET_PRICE) {
				Util.gameMan.tokens.onNoMoreGoldCoins (delegate(NGUIExtraWidget w) {
					(w as RechargePanel).setVipBtn (false);
				});
			} else {
				RuinResetRequest req = new RuinResetRequest ();
				Util.gameMan.msgMan.send (
					(byte)req.MajorId, (int)req.MinorId, req, ThriftSerializerPool.getInstance ().getSerializer<RuinResetRequest> ());
				Util.gameMan.setDoing (GameMan.DoingThing.RUIN_OPERATION, 5.0f);
			}
		}, null, null, null, null, null, "enable_buy_ruin_reset_count_pay_notice");
	}
	#endregion

	#region 打开遗迹宝箱
	/// <summary>
	/// 打开遗迹宝箱
	/// </summary>
	/// <param name="sender">Sender.</param>
	private void onBtnAvatarClicked (NGUIExtraControl sender)
	{
		// Only the FSM event is sent here. The box's own FSM runs the opening.
		this.treasureBoxPMObj.PlayMakerFSM.Fsm.Event ("open");

	}
	#endregion
	#endregion
	#region 网络协议处理

	protected override void initialize ()
	{
		base.initialize ();
		// The timer must exist before fixedUpdate can read it during a sweep.
		timer = new TimerInMillis ();
		treasureBoxPMObj = getChildControl<PlayMakerObject> ("treasure_box");
		int nextVipLevel;
		PlayerVipConf.Info nextVipInfo;
		// Fills maxVipCount before starting uses it to enable or disable the reset button.
		Util.gameMan.tokens.getNextVipLevel (v => v.dailyResetRuinCount, out maxVipCount, out nextVipLevel, out nextVipInfo);
		// Handlers are added once here and removed in terminate, so replies reach this panel only
		// while it exists.
		registerNetworkMessage ();
	}

	protected override void terminate ()
	{
		unregisterNetworkMessage ();
		base.terminate ();
	}

	private void registerNetworkMessage ()
	{
		// Each reply id is paired with its handler and the pooled deserializer for its packet
		// type. The same pairs are passed again when the handlers are removed.
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.RUIN_GET_INFO_RES, this.onRuinGetInfoResponse, ThriftSerializerPool.getInstance().getSerializer<RuinGetInfoResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.RUIN_FIGHT_RES, this.onRuinFightResponse, ThriftSerializerPool.getInstance().getSerializer<RuinFightResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.RUIN_TRANSPORT_RES, this.onRuinTransportResponse, ThriftSerializerPool.getInstance().getSerializer<RuinTransportResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.RUIN_RESET_RES, this.onRuinResetResponse, ThriftSerializerPool.getInstance().getSerializer<RuinResetResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_NTF, this.onTokenNotify, ThriftSerializerPool.getInstance().getSerializer<TokenNotify>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.RUIN_MOP_UP_RES, this.onRuinMopUpResponse, ThriftSerializerPool.getInstance().getSerializer<RuinMopUpResponse>().deserialize);
	}

	private void unregisterNetworkMessage ()
	{
		// If the game manager or its message manager is already gone, there is nothing to remove
		// the handlers from.
		if (Util.gameMan == null || Util.gameMan.msgMan == null)
		{
			return;
		}
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.RUIN_GET_INFO_RES, this.onRuinGetInfoResponse, ThriftSerializerPool.getInstance().getSerializer<RuinGetInfoResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.RUIN_FIGHT_RES, this.onRuinFightResponse, ThriftSerializerPool.getInstance().getSerializer<RuinFightResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.RUIN_TRANSPORT_RES, this.onRuinTransportResponse, ThriftSerializerPool.getInstance().getSerializer<RuinTransportResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.RUIN_RESET_RES, this.onRuinResetResponse, ThriftSerializerPool.getInstance().getSerializer<RuinResetResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_NTF, this.onTokenNotify, ThriftSerializerPool.getInstance().getSerializer<TokenNotify>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.RUIN_MOP_UP_RES, this.onRuinMopUpResponse, ThriftSerializerPool.getInstance().getSerializer<RuinMopUpResponse>().deserialize, true);
	}

	/// <summary>
	/// Every handler below returns true on every path, including corrupt packets and error codes.
	/// </summary>
	private bool onRuinGetInfoResponse (
		byte majorId, int minorId, object msg)
	{
		RuinGetInfoResponse packet = msg as RuinGetInfoResponse;
		if (packet == null) {
			Debug.LogError ("Receive corrupted RuinGetInfoResponse.");
			return true;
		}
		// A non-OK reply is dropped with no message, and the screen keeps its previous state.
		if (packet.ErrorCode != RuinGetInfoErrorCode.OK) {
			return true;
		}
		this.currentFloor = packet.RuinStatus.CurrentFloor;
		this.isMobKilled = packet.RuinStatus.IsMobBeKilled;
		this.isTreasureLooted = packet.RuinStatus.IsTreasureLooted;
		this.maxFloor = packet.RuinInfo.MaxFloor;
		Util.gameMan.player.ruinMaxFloor = maxFloor;
		this.payChallengeCount = packet.RuinInfo.PayChallengeCount;
		this.refreshLeftBarHp ();
		if (Util.gameMan.player.ruinPetInfo != null) {
			this.refreshLeftBarHp ();
		}
		// go next 按钮是否可用
		if (this.isMobKilled) {
			if (this.isTreasureLooted) {
				this.goNextBtn.CachedGo.SetActive (true);
				this.goNext2Btn.CachedGo.SetActive (true);
				this.startBtn.CachedGo.SetActive (false);
				this.avatarBtn.CachedGo.SetActive (false);		      
			} else {
				this.goNextBtn.CachedGo.SetActive (false);
				this.goNext2Btn.CachedGo.SetActive (false);
				this.startBtn.CachedGo.SetActive (false);
				this.avatarBtn.CachedGo.SetActive (true);
			}
			this.bubblePMObj.gameObject.SetActive (false);
			this.shadowPartyTr.gameObject.SetActive (false);
		} else if (this.currentFloor >= RUIN_MAX_FLOOR) {			
			this.goNextBtn.CachedGo.SetActive (false);
			this.goNext2Btn.CachedGo.SetActive (false);
			this.startBtn.Enable = false;
			this.startBtn.CachedGo.SetActive (true);
			this.avatarBtn.CachedGo.SetActive (false);
			this.bubblePMObj.gameObject.SetActive (false);
			this.shadowPartyTr.gameObject.SetActive (false);
		} else {
			this.goNextBtn.CachedGo.SetActive (false);
			this.goNext2Btn.CachedGo.SetActive (false);
			this.startBtn.CachedGo.SetActive (true);
			this.avatarBtn.CachedGo.SetActive (false);
			this.bubblePMObj.gameObject.SetActive (true);
			this.shadowPartyTr.gameObject.SetActive (true);
		}
		// 当前层数
		if (this.currentFloor >= RUIN_MAX_FLOOR) {
			this.currentFloorLab.text = Util._ ("The ruin floor has reach the max floor");
		} else {
			// For example, floor 7 shows as Ruin floor 7 with the number in the colour given by
			// the [EB6161] markup.
			this.currentFloorLab.text = string.Format (Util._ ("Ruin floor [EB6161]{0}[-]"), currentFloor);
		}


		// The ghost is hidden by default and shown again below only when a dead mob's treasure has
		// not been looted yet.
		this.ghostPos.gameObject.SetActive (false);

		if (!isMobKilled) {
			if (this.currentFloor >= RUIN_MAX_FLOOR){
				this.treasureBoxPMObj.gameObject.SetActive (false);
				this.avatarPartyTr.gameObject.SetActive (false);
			} else {
				this.treasureBoxPMObj.gameObject.SetActive (false);
				// The enemy party avatar is loaded only for a live mob below the max floor. Its
				// party id comes from the scene config for the current floor.
				SceneRuinConf.Info sceneInfo = Util.confMan.sceneRuinConf
					.getInfoByJoin (new SceneRuinConf.JoinKey (DEFAULT_RUIN_CODE, currentFloor));
				this.avatarPartyTr.gameObject.SetActive (true);
				var partyInfo = Util.confMan.mobPartyConf.getInfoById (sceneInfo.partyId);
				loadAvatar (partyInfo.resId, this.avatarPartyTr);
			}
		} else {
			// 是否开启宝箱
			if (!isTreasureLooted) {
				this.treasureBoxPMObj.gameObject.SetActive (true);
				this.ghostPos.gameObject.SetActive (true);
				Transform t = this.ghostPos.cachedTransform;
				// The ghost tween is set to bob 16 units upward from where the ghost is now.
				this.ghostPos.from.Set (t.localPosition.x, t.localPosition.y, t.localPosition.z);
				this.ghostPos.to.Set (t.localPosition.x, t.localPosition.y + 16, t.localPosition.z);
			} else {
				this.treasureBoxPMObj.gameObject.SetActive (false);
			}
		}

		// The reset button state is decided again on every refresh. maxVipCount is filled in by
		// initialize and onBtnResetClicked.
		if (payChallengeCount < maxVipCount) {
			resetBtn.Enable = true;
		} else {
			resetBtn.Enable = false;
		}
		return true;
	}

	/// <summary>
	/// Written only through getNextVipLevel in initialize and onBtnResetClicked. Reset is enabled
	/// while payChallengeCount is below it.
	/// </summary>
	private long maxVipCount;
	private bool onRuinFightResponse (
		byte majorId, int minorId, object msg)
	{
		RuinFightResponse packet = msg as RuinFightResponse;
		if (packet == null) {
			Debug.LogError ("Receive corrupted RuinFightResponse.");
			return true;
		}
		if (packet.ErrorCode != RuinFightErrorCode.OK) {
			return true;
		}

		// 开始新构的战斗
		Util.nguiExtraMan.destroyWidget (this);
		Util.nguiExtraMan.delayShowWidget ("UI/panel_ruin", "panel_ruin");
		return true;
	}

	private bool onRuinTransportResponse (
		byte majorId, int minorId, object msg)
	{
		RuinTransportResponse packet = msg as RuinTransportResponse;
		if (packet == null) {
			Debug.LogError ("Receive corrupted RuinTransportResponse.");
			return true;
		}
		if (packet.ErrorCode != RuinTransportErrorCode.OK) {
			return true;
		}
		this.goNextBtn.CachedGo.SetActive (false);
		this.goNext2Btn.CachedGo.SetActive (false);
		this.avatarPartyTr.gameObject.SetActive (false);
		this.ghostPos.gameObject.SetActive (false);
		// 瞬间移动的动画
		if (!this.treasureBoxPMObj.gameObject.activeInHierarchy) {
			this.heroTransportAnimation ();
		}
		return true;
	}

	private bool onRuinResetResponse (
		byte majorId, int minorId, object msg)
	{
		RuinResetResponse packet = msg as RuinResetResponse;
		if (packet == null) {
			Debug.LogError ("Receive corrupted RuinResetResponse.");
			return true;
		}
		if (packet.ErrorCode != RuinResetErrorCode.OK) {
			return true;
		}
		Util.nguiExtraMan.uiNotice.showNotice (Util._ ("Ruin has been reset to the first floor"));
		// Asks again so the screen shows the first floor and the new reset count.
		this.sendRuinGetInfoRequest ();
		return true;
	}

	private bool onTokenNotify (
		byte majorId, int minorId, object msg)
	{
		TokenNotify packet = msg as TokenNotify;
		if (packet == null) {
			Debug.LogError ("Receive corrupted TokenNotify.");
			return true;
		}
		// The count is read from the token store, not from the packet. The packet is only checked
		// for being non-null.
		this.haveTokenLab.text = Util.gameMan.tokens.values [(int)MOLTokens.TokenType.RUIN_COINS].ToString ();
		return true;
	}


	internal bool onRuinMopUpResponse (
		byte majorId, int minorId, object msg)
	{
		RuinMopUpResponse packet = msg as RuinMopUpResponse;
		if (packet == null) {
			Debug.LogError ("Receive an interrupted RuinMopUpResponse message.");
			return true;
		}
		System.Text.StringBuilder sb = new System.Text.StringBuilder ();
		// A line break goes in only when the log already has text, so each reply becomes one line
		// and the first line has no blank line above it.
		if (this.labDetailContent.text != string.Empty) {
			sb.AppendLine ();
		}
		if (packet.ErrorCode == RuinMopUpErrorCode.OK) {
			// For example, floor 3 with 2 of one item and 50 EXP gives "The 3 floor Reward: (item
			// name)x2 [9DFBB1]EXP[-]x50" with the reward label coloured by [FDE51F].
			sb.Append (string.Format (Util._ ("The {0} floor [FDE51F]Reward:[-] "), packet.Floor));
			if (packet.LootInfoList == null
			    || packet.LootInfoList.Count == 0) {
				// The text Entering the next floor is used only when the reply has no loot, no EXP
				// and no ruin coins.
				if (packet.GetExp == 0 && packet.GetRuinCoins == 0) {
					sb.Append (Util._ ("Entering the next floor"));
				}
			} else {
				foreach (RuinLootInfo loot in packet.LootInfoList) {
					InvBaseConf.Info invInfo = Util.confMan.invBaseConf.getInfoById (loot.InvCode);
					sb.Append (string.Format ("{0}x{1} ", invInfo.name, loot.InvCount));
				}
			}
			if (packet.GetExp > 0) {
				sb.Append (string.Format ("[9DFBB1]EXP[-]x{0} ", packet.GetExp));
			}
			if (packet.GetRuinCoins > 0) {
				sb.Append (string.Format (Util._ ("[9DFBB1]Ruin Coins[-]x{0}"), packet.GetRuinCoins));
			}
		} else if (packet.ErrorCode == RuinMopUpErrorCode.REACH_MAX_FLOOR) {
			// Stops the fixedUpdate loop for this sweep and makes the cancel button do nothing.
			isReachMaxFloor = true;
			sb.Append (Util._ ("Reach max floor"));

		} else if (packet.ErrorCode == RuinMopUpErrorCode.BAG_IS_FULL) {
			// Pauses sweeping the same way as the cancel button, until the player presses it to
			// resume.
			isCancel = true;
			sb.Append (Util._ ("Your bag is full"));
			Util.nguiExtraMan.uiNotice.showNotice (Util._ ("You bag will burst by the reward, please clear up bag first then continue mop up~"));			
		}
		// Other error codes add nothing to the log except the line break, if any. The scroll view
		// is reset after each reply so the new text is laid out again.
		this.labDetailContent.text += sb.ToString ();
		this.detailScrollView.ResetPosition ();
		return true;
	}

	#endregion

}

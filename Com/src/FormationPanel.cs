/*
 * Drives the formation board of the pet screen. Six slot buttons mirror either the player's main
 * formation or the arena formation, chosen by formationType, and each slot shows a pet icon, a 3D
 * model with an idle animation, and a tween for occupied or empty. Pets are dragged onto a slot
 * from the icon list owned by PetPanel2 or from another slot. Each drop is checked locally for
 * type, leader and capacity rules and then sent to the game server as a change request, and the
 * FORMATION_CHANGE doing flag blocks further drags meanwhile. Server notifications and responses,
 * registered in initialize, redraw the slots they name and reselect the current pet, while
 * fixedUpdate drives a beginner guide finger toward the next empty slot.
 */
using UnityEngine;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using MoeOfLegends;
using Fenbemex;
using Fenbemex.ExMethod.IOSSafeLinq;
using Fenbemex.ExMethod.Collection;
using Org.ValvoLix.Roc;

public sealed class FormationPanel : NGUIExtraWidget, IDynamicLoadMessage {
	
	/// <summary>
	/// Stores the owning pet panel and which formation, main or arena, every later read and request
	/// uses. It then draws the board, hooks the shared icon list's click event and shows the leader
	/// skill for the current selection. refresh relies on the slot buttons, avatars and tweeners
	/// that initialize has already bound.
	/// </summary>
	public void setup(PetPanel2 petPanel, int formationType = (int)MOLPlayer.FormationType.MAIN) {
		this.petPanel = petPanel;
		this.formationType = formationType; // 目前只作用在竞技场特殊设定的阵型格表

		refresh();
		petGroupPanel.init(petPanel);
		petPanel.iconChoosePanel.onClickBtnCallback += onClickIconChoosePanelBtnCallback;

		refreshLeaderSkill();

		petPanel.iconChoosePanel.resetToDefaultSelected(false, true);
	}

	/// <summary>
	/// Pets listed here get the death icon in refreshDeadPetIcon, and null turns that marking off.
	/// The array takes effect only at the next refreshDeadPetIcon call, not at once.
	/// </summary>
	public void setUnavailablePets(PID[] unavailablePets) {
		this.unavailablePets = unavailablePets;
	}
	
	/// <summary>
	/// Switches the panel to the mine-battle layout: it shows the star-war board, hides the default
	/// board, the lab group and the multi-item widget, and keeps the callback that
	/// onStarWarBtnClicked runs. Each call appends onSetLeaderBtnClicked to the click list of
	/// btn_set_leader2 again.
	/// </summary>
	public void openMineFormationMode(System.Action onClickStarWar) {
		onClickStarWarCallback = onClickStarWar;
		
		starWarsBoardGO.SetActive(true);
		defaultBoardGO.SetActive(false);
		labGroupGo.SetActive(false);
		multiItemWidget.CachedGo.SetActive(false);
		
		refreshHeroNum();
		
		setLeaderBtn = TransformExMothod.FindAllChild<NGUIExtraButton>(this.transform, "btn_set_leader2");
		setLeaderBtn.clickCallbacks.Add(onSetLeaderBtnClicked);
	}
	
	// 页面打开事处理
	protected override void starting() {
		base.starting();

		// 左边的领导者不需要
		getChildControl<Transform>("2_leader").gameObject.SetActive(false);
		
		if(startMessageCallback != null) {
			startMessageCallback();
		}

		// Clearing FORMATION_CHANGE on open removes a lock left by an unanswered request, because
		// onSlotBtnDragged, onSlotBtnDrop and onSlotBtnEmptyDrop all refuse to act while it is
		// set.
		Util.gameMan.clearDoing(GameMan.DoingThing.FORMATION_CHANGE);
	}

	// 页面关闭事件
	internal override void closing() {
		base.closing();
    }

	/// <summary>
	/// Subscribes again on every enable. The -= before += removes one earlier subscription first,
	/// so an enable that follows setup leaves a single icon-list handler. refreshDeadPetIcon also
	/// restarts the idle animations on the slot models.
	/// </summary>
	void OnEnable() {
		refreshDeadPetIcon();

		if(groupSkillWidget != null) {
			groupSkillWidget.onUnFoldOverCallback += onGroupSkillWidgetUnFoldOverCallbackFunc;
		}
		
		refreshLeaderSelect();

		// 当捕获页面land后，激活左边的主要形象选择的事件
		if(petPanel != null) {
			petPanel.iconChoosePanel.onClickBtnCallback -= onClickIconChoosePanelBtnCallback;
			petPanel.iconChoosePanel.onClickBtnCallback += onClickIconChoosePanelBtnCallback;
		}
	}

	/// <summary>
	/// Undoes the subscriptions made in OnEnable, so the shared icon list and the group skill
	/// widget stop calling into this panel while it is disabled.
	/// </summary>
	void OnDisable() {
		if (groupSkillWidget != null) {
			groupSkillWidget.onUnFoldOverCallback -= onGroupSkillWidgetUnFoldOverCallbackFunc;
		}
		
		// 当捕获页面land后，激活左边的主要形象选择的事件
		if(petPanel != null) {
			petPanel.iconChoosePanel.onClickBtnCallback -= onClickIconChoosePanelBtnCallback;
		}
	}
	
	internal override void fixedUpdate() {
		base.fixedUpdate();
		
		// 检测状态
		int targetInx = -1, mode = -1;
		if(petPanel != null) {
			// Re-evaluates the guide every fixed tick once setup has set petPanel. Calling
			// enterGuideMode or exitGuideMode on every tick costs little, because each returns
			// early when already in that state: the animation has started, or the finger is
			// hidden.
			if(this.canIntoGuideMode(out targetInx, out mode)) {
				enterGuideMode(targetInx, mode);
			}
			else {
				exitGuideMode();
			}
		}
		
		// 处理ani逻辑
		guideAniEf.update();
		guideTimer.update();
	}
	
	#region 新手指导逻辑

	/// <summary>
	/// The finished-guide id that the two-pet case in canIntoGuideMode requires.
	/// </summary>
	const uint showGuideNoob = 700008080;
	/// <summary>
	/// Decides whether the guide finger should show and where. With an empty formation, only one
	/// finished-guide id qualifies, and it yields target slot 1 in mode 4. Otherwise result starts
	/// false and turns true only when a slot in the per-limit check order is empty, and the first
	/// empty slot in that order becomes the target. Example: limit 3, slots 2 and 1 filled, slot 0
	/// empty gives targetInx 0 and mode 3; the finished-guide id and hero level 8 must then also
	/// hold, or the result is false. Limits other than 2 or 3 give an empty order, mode -1 and
	/// false.
	/// </summary>
	bool canIntoGuideMode(out int targetInx, out int mode) {
		int[] checkArr = null;
		bool result = true;
		targetInx = -1;
		mode = -1;

		var tgtFs = this.formationType == (int)MOLPlayer.FormationType.MAIN
			? Util.gameMan.player.formationSlots
			: Util.gameMan.player.arenaFormationSlots;
		if(tgtFs.FirstOrDefault(m => m.UnitId != null) == null) {
			if(Util.settingMan.finishedGuideId == 700012057) {
				targetInx = 1;
				mode = 4;
				return true;
			}
			return false;
		}
		for(int i = 0; i < tgtFs.Length; ++i) {
			if(tgtFs[i].UnitId != null) {
				result = false;
			}
		}
		
		switch(MOLPlayer.petLimitNumInFormation()) {
			case 2: {
					checkArr = new int[] {
						1, 0, 2
					};
					mode = 2;
					break;
				}
			case 3: {
					checkArr = new int[] {
						2, 1, 0, 5, 4, 3
					};
					mode = 3;
					break;
				}
			default: {
					checkArr = new int[]{};
					break;
				}
		}
		for(int i = 0; i < checkArr.Length; ++i) {
			if(tgtFs[checkArr[i]].UnitId == null) {
				result = true;
				targetInx = checkArr[i];
				break;	
			}
		}
		if(mode == 3) {
			if(Util.settingMan.finishedGuideId != 700010110 || Util.gameMan.hero.level < 8) {
				result = false;
			}
		}
		if(mode == 2) {
			if(Util.settingMan.finishedGuideId != showGuideNoob || Util.gameMan.hero.level < 6) {
				result = false;
			}
		}
		
		return result;
	}
	
	/// <summary>
	/// Shows the finger and narrows the icon list per mode so only the pets to drag stay visible:
	/// the first icon in mode 2, the first two in mode 3, and all of them in mode 4. The target
	/// point is the mode-1 template of the target slot shifted by (+40, -10), so a template at
	/// (100, 50) gives (140, 40). The isStart check makes repeat calls do nothing until guideAniEf
	/// is reset.
	/// </summary>
	void enterGuideMode(int targetInx, int mode) {
		if(this.guideAniEf.isStart) {
			return;
		}
		
		// 启动guide相关显示
		guideFingerGO.SetActive(true);
		guideTargetEmptySlotVec3 = this.mode1SoltArr[targetInx].transform.localPosition - new Vector3(-40, 10, 0);
		switch(mode) {
			case 2: {
					petPanel.iconChoosePanel.iconBtnList.ForEach(m => {
						m.CachedGo.SetActive(false);
					});
					petPanel.iconChoosePanel.iconBtnList[0].CachedGo.SetActive(true);
					guideOriginPosVec3 = new Vector3(-340, -12, 0);
					break;
				}
			case 3: {
					petPanel.iconChoosePanel.iconBtnList.ForEach(m => {
						m.CachedGo.SetActive(false);
					});
					petPanel.iconChoosePanel.iconBtnList[0].CachedGo.SetActive(true);
					petPanel.iconChoosePanel.iconBtnList[1].CachedGo.SetActive(true);
					guideOriginPosVec3 = new Vector3(-340, -118, 0);
					break;
				}
			case 4: {
					guideOriginPosVec3 = new Vector3(-340, 94, 0);
					break;
				}
		}
		this.guideAniEf.start();
	}
	/// <summary>
	/// Hides the finger and makes every icon visible again, undoing what enterGuideMode hid. It
	/// returns at once when the finger is already hidden.
	/// </summary>
	void exitGuideMode() {
		if(!guideFingerGO.gameObject.activeSelf) {
			return;
		}
		
		guideFingerGO.SetActive(false);
		petPanel.iconChoosePanel.iconBtnList.ForEach(m => {
			m.CachedGo.SetActive(true);
		});
		
		this.guideAniEf.reset();
	}
	#endregion
	
	#region esay function
	/// <summary>
	/// Puts the pet's icon on the slot button. An empty slot clears the atlas and sprite name and
	/// stops there. Otherwise the pet's inventory entry gives the InvCode, whose base config names
	/// the atlas bundle and the sprite. Loading runs asynchronously in the Icon group, the same
	/// group whose progress the drag and drop handlers wait on. The asset name is the bundle name
	/// with .unity3d removed, so pet_a.unity3d loads asset pet_a.
	/// </summary>
	void setSlotSpr(FightFormationSlot slot) {
		if(slot == null) {
			Debug.LogError("Slot is null");
			return;
		}
		
		int invCode = 0;
		if(slot.UnitId != null) {
			InventoryInfo inv = Util.gameMan.storage.findInventory(MOLStorage.SlotType.PET, delegate(InventoryInfo inv_) { return inv_.Id.Compare(slot.UnitId); });
			invCode = inv.InvCode;
		} else {
			slotBtns[slot.SlotIndex].contentSpr.atlas = null;
			slotBtns[slot.SlotIndex].contentSpr.spriteName = null;
			return;
		}
		
		InvBaseConf.Info invBaseInfo = Util.confMan.invBaseConf.getInfoById(invCode);
		Util.resMan.loadResource("prefabs/icons/" + invBaseInfo.iconFileName, 
			invBaseInfo.iconFileName.Replace(".unity3d", string.Empty),
			typeof(UIAtlas),
			0,
			Util.onUISpriteLoaded,
			new Util.UISpriteLoadedUserData(slotBtns[slot.SlotIndex].contentSpr, invBaseInfo.iconSpriteName),
			"Icon");
	}
	
	/// <summary>
	/// Replaces the 3D model under the slot's avatar transform. Old children are collected first
	/// and detached in a second loop, because changing parents while iterating a transform skips
	/// children. Detaching also makes childCount zero at once, whereas Destroy only takes effect
	/// later, so GetChild(0) in the animation callback finds the new model. The avatar stays hidden
	/// until a clip arrives. The model, the win clip and the idle1 clip load as three requests that
	/// share the avatar as user data.
	/// </summary>
	void setSlotAvatar(FightFormationSlot slot) {
		if(slot == null) {
			Debug.LogError("Slot is null");
			return;
		}
		
		Transform avatar = avatarTrs[slot.SlotIndex];
		BetterList<Transform> childs = new BetterList<Transform>();
		foreach(Transform child in avatar) {
			childs.Add(child);
			Destroy(child.gameObject);
		}
		for(int i = 0, iMax = childs.size; i < iMax; ++i) {
			childs[i].parent = null;
		}
		avatar.gameObject.SetActive(false);
		
		if(slot.UnitId == null) {
			return;
		}
		
		MobResourceConf.Info info = null;
		InventoryInfo inv = Util.gameMan.storage.findInventory(MOLStorage.SlotType.PET, delegate(InventoryInfo m) { return m.Id.Compare(slot.UnitId); });
		MobHeroConf.Info mHero = Util.confMan.mobHeroConf.getInfoById(inv.InvCode);
		info = Util.confMan.mobResourceConf.getInfoById(mHero.resId);
		
		Util.resMan.loadResource("prefabs/characters/" + info.filename,
			info.objectName,
			typeof(MOLMob),
			0,
			this.onUIAvatarLoaded,
			avatar,
			"Icon");
		Util.resMan.loadResource("prefabs/animations/" + info.animFilename,
			"win",
			typeof(AnimationClip),
			0,
			this.onUIAvatarAnimationLoaded,
			avatar,
			"Icon");
		Util.resMan.loadResource("prefabs/animations/" + info.animFilename,
			"idle1",
			typeof(AnimationClip),
			0,
			this.onUIAvatarAnimationLoaded,
			avatar,
			"Icon");
	}
	
	/// <summary>
	/// Plays the slot's tweener forward for an occupied slot and backward for an empty one; a null
	/// slot is ignored.
	/// </summary>
	void setSlotColor(FightFormationSlot slot) {
		if(slot == null) {
			return;
		}

		if(slot.UnitId == null) {
			this.tweens[slot.SlotIndex].Play(false);
		}
		else {
			this.tweens[slot.SlotIndex].Play(true);
		}
	}

	/// <summary>
	/// Load callback for the model prefab. The !this test drops results that arrive after the panel
	/// was destroyed, and only the final call, at progress 1, does anything. The instance is
	/// parented under the avatar with an identity local transform, moved to the NGUI layer, and has
	/// its collider disabled so it does not catch touches meant for the slot button beneath it.
	/// </summary>
	public void onUIAvatarLoaded(
		AssetBundle assetBundle,
		UnityEngine.Object asset, 
		string url, 
		string objectName, 
		System.Type type, 
		int version, 
		object userData, 
		string resGroup,
		float progress,
		string error) {
		if(!this) {
			return;
		}
		
		if(progress >= 1) {
			if(asset != null) {
				Transform avatar = userData as Transform;
				if(avatar != null && avatar) {
					MOLMob mob = Instantiate(asset) as MOLMob;
					mob.name = objectName;
					Transform mobInstance = mob.transform;
					mobInstance.parent = avatar;
					mobInstance.localPosition = Vector3.zero;
					mobInstance.localRotation = Quaternion.identity;
					mobInstance.localScale = Vector3.one;

					Util.setLayer(mobInstance, Util.NGUI_LAYER);
					if(mobInstance.collider != null) {
						mobInstance.collider.enabled = false;
					}
				}
			}
			else {
				Debug.LogError(string.Format("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
			}
		}
	}
	
	/// <summary>
	/// Load callback for each animation clip. It acts only when the model is already a child of the
	/// avatar, so a clip that finishes before the model is not added. On success it shows the
	/// avatar, adds the clip, also pulls the win clip straight from the same bundle, and then calls
	/// refreshDeadPetIcon, which plays idle1 on every slot model that has that clip.
	/// </summary>
	public void onUIAvatarAnimationLoaded(
		AssetBundle assetBundle,
		UnityEngine.Object asset, 
		string url, 
		string objectName, 
		System.Type type, 
		int version, 
		object userData, 
		string resGroup,
		float progress,
		string error) {
		if(!this) {
			return;
		}
		
		if(progress >= 1) {
			AnimationClip aniClip = asset as AnimationClip;
			if(aniClip != null) {
				Transform avatar = userData as Transform;
				if(avatar != null && avatar && avatar.childCount > 0) {
					Transform model = avatar.GetChild(0);
					avatar.gameObject.SetActive(true);
					model.animation.AddClip(aniClip, aniClip.name);
					AnimationClip winAni = assetBundle.Load("win", typeof(AnimationClip)) as AnimationClip;
					if(winAni != null) {
						model.animation.AddClip(winAni, winAni.name);
					}
				}
				
				refreshDeadPetIcon();
			}
			else {
				Debug.LogError(string.Format("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
			}
		}
	}
	#endregion

	#region refresh data
	/// <summary>
	/// Full redraw used by setup. The combat score is set directly, and refreshLabs then animates
	/// to that same value, so the number appears without counting up. Slot layout comes first, then
	/// the labels, then the slot contents.
	/// </summary>
	void refresh() {
		var csVal = MOLStorage.calcPetTotalCombatScore(this.formationType);
		csAnimNumLab.setValue(csVal);

		refreshFormationMode(currFormationMode);
		refreshLabs();
		refreshFormationSlots();
		refreshHeroNum();
	}

	/// <summary>
	/// Writes the number of pets in the formation against the limit; for example, 3 pets with a
	/// limit of 5 gives 3/5. It also animates the combat score to its new total over one second.
	/// </summary>
	void refreshLabs() {
		heroNumLab.text = string.Format("{0}/{1}",
			Util.gameMan.player.petNumInFormation(this.formationType),
			MOLPlayer.petLimitNumInFormation());

		var csVal = MOLStorage.calcPetTotalCombatScore(this.formationType);
		csAnimNumLab.setAnimTargetValue(csVal, 1f);
	}

	/// <summary>
	/// Copies a layout template onto the slot buttons: mode 0 uses mode1SoltArr with background 1,
	/// and mode 1 uses mode2SoltArr with background 2. For each slot, the button transform, its
	/// avatar child and its BoxCollider take the template's values, so the touch areas move with
	/// the graphics. Both template arrays need at least as many entries as slotBtns.
	/// </summary>
	void refreshFormationMode(int mode) {
		GameObject originGo = null;
		GameObject destGo = null; 
		for (int i = 0; i < this.slotBtns.Length; i++) {
			switch(mode) {
				case 0:	// 创建方式1
					destGo = this.slotBtns[i].gameObject;
					originGo = this.mode1SoltArr[i];
					mode1BgGobj.SetActive(true);
					mode2BgGobj.SetActive(false);
					break;
				case 1:	// 创建方式2
					destGo = this.slotBtns[i].gameObject;
					originGo = this.mode2SoltArr[i];
					mode1BgGobj.SetActive(false);
					mode2BgGobj.SetActive(true);
					break;
			}
			
			// NGUI的位置
			destGo.transform.Set().SetLocalPSR(originGo.transform);
			
			// Avater的位置
			Transform tgtAvatar = Util.getChildBone(destGo.transform, "avatar");
			Transform originAvatar = Util.getChildBone(originGo.transform, "avatar");
			tgtAvatar.transform.Set().SetLocalPSR(originAvatar);
			
			// Collider的位置
			BoxCollider srcCollider = destGo.GetComponent<BoxCollider>();
			BoxCollider tgtCollider = originGo.GetComponent<BoxCollider>();
			srcCollider.Set(tgtCollider);
		}
	}

	/// <summary>
	/// Binds each slot button to its formation slot through UserData, which the click, drag, drop
	/// and set-leader handlers read. It then redraws the icon, the model and the tween. The chosen
	/// formation array must have at least six entries.
	/// </summary>
	void refreshFormationSlots() {
		for(int i = 0; i < this.slotBtns.Length; ++i) {
			var fs = this.formationType == (int)MOLPlayer.FormationType.MAIN
				? Util.gameMan.player.formationSlots[i]
				: Util.gameMan.player.arenaFormationSlots[i];
			this.slotBtns[i].UserData = fs;
			
			setSlotSpr(fs);
			setSlotAvatar(fs);
			setSlotColor(fs);
		}
	}

	/// <summary>
	/// Hides every death icon under the slot buttons. Then, for the six slots of
	/// player.formationSlots, it replays idle1 on each slot model and shows the death icon when the
	/// slot's pet is listed in unavailablePets. When unavailablePets is null, only the animations
	/// are replayed.
	/// </summary>
	void refreshDeadPetIcon() {
		// 将所有死亡图标隐藏
		avatarTrs.Where(m => m != null)
		         .ForEach(m => getChildControl<UISprite>("spr_death_icon", 0, m.parent).gameObject.SetActive(false));
		
		// 重刷阵型上面用的
		for(int i = 0; i < 6; ++i) {
			FightFormationSlot slot = Util.gameMan.player.formationSlots[i];
			avatarTrs[slot.SlotIndex].ChildForEach(m => 
			{
				if(m.animation != null && m.animation.GetClip("idle1")) {
					m.animation.Play("idle1");
				}
			});
			
			if(this.unavailablePets == null) {
				continue;
			}
			if(slot.UnitId == null) {
				continue;
			}
			var inv = OtherExMethod.findPetFromPID(Util.gameMan.storage, slot.UnitId);
			// All returns true when no entry matches this pet, so the slot keeps its death icon
			// hidden.
			if(this.unavailablePets.All(m => !m.Compare(inv.Id))) {
				continue;
			}
			
			var spr = getChildControl<UISprite>("spr_death_icon", 0, avatarTrs[slot.SlotIndex].parent);
			spr.gameObject.SetActive(true);
		}
	}

	#region 阵型图标相关
	/// <summary>
	/// Writes the same count-over-limit text to both the board label and the total label.
	/// </summary>
	void refreshHeroNum() {
		var label = heroNumLab;
		var desc = string.Format("{0}/{1}",
				Util.gameMan.player.petNumInFormation(this.formationType),
				MOLPlayer.petLimitNumInFormation());
		label.text = label.text = desc;
		totalheroNumLab.text = desc;
	}
		
	/// <summary>
	/// Shows the leader's name from the formation, but the skill details belong to the hero
	/// selected in the list; with none selected, the skill item stays hidden.
	/// </summary>
	void refreshLeaderSkill() {
		var fs = this.formationType == (int)MOLPlayer.FormationType.MAIN
			? Util.gameMan.player
				.formationSlots
				.Where(m => m.UnitId != null)
				.FirstOrDefault(m => m.IsLeader)
			: Util.gameMan.player
				.arenaFormationSlots
				.Where(m => m.UnitId != null)
				.FirstOrDefault(m => m.IsLeader);
		var petId = fs == null ? null : fs.UnitId;
		var leaderPetInv = fs == null ? null : OtherExMethod.findPetFromPID(Util.gameMan.storage, petId);
		var chosePetInv = petPanel.iconChoosePanel.currSelectedInv;
		var chosePetInfo = chosePetInv == null ? null : chosePetInv.toInvBaseInfo();
		
		// This hides the item for quality 3 or lower, but the else branch below shows it again for
		// any selected pet without a learned leader skill, so it can carry the reason. Example:
		// quality 3 with skill level 0 shows the blue-grade message; quality 5 with level 2 shows
		// the name and Lv.2.
		leaderSkillItemGo.SetActive(chosePetInv != null && chosePetInfo.quality > 3);
		if(leaderPetInv != null) {
			leaderSkillTitle2Lab.text = string.Format(Util._("Leader: {0}"), leaderPetInv.toInvBaseInfo().getNameWithQualityColor());
		}
		else {
			leaderSkillTitle2Lab.text = string.Empty;
		}
		
		// The skill name and level come from the skill action and skill learn configs, joined on
		// the hero's leader skill id and the learned level. Only the first |-separated part of the
		// description is shown, and the colours use NGUI colour markup.
		if(chosePetInv != null && chosePetInv.SkillLvList[(int)MOLSkill.MobSkillIndex.Leader] > 0) {
			var mobHeroInfo = Util.confMan.mobHeroConf.getInfoById(chosePetInfo.id);
			var keyInfo = new SkillActionConf.JoinKey(mobHeroInfo.leaderSkillId, chosePetInv.SkillLvList[(int)MOLSkill.MobSkillIndex.Leader]);
			var skillActionInfo = Util.confMan.skillActionConf.getInfoByJoin(keyInfo);
			var skillLearnInfo = Util.confMan.skillLearnConf.getInfoByJoin(new SkillLearnConf.JoinKey(mobHeroInfo.leaderSkillId, chosePetInv.SkillLvList[(int)MOLSkill.MobSkillIndex.Leader]));
			
			leaderSkillTitleLab.text = string.Format("[43ff3e]{0}[-]    [fcdb42]Lv.{1}[-]",
				skillActionInfo.name, chosePetInv.SkillLvList[(int)MOLSkill.MobSkillIndex.Leader]);
			string[] descArr = skillLearnInfo.desc.Split('|');
			leaderSkillDescLab.text = descArr[0];
			
			TransformExMothod.FindAllChild<UISprite>(leaderSkillItemGo.transform, "spr_leader").cachedGameObject.SetActive(true);
		} else {
			leaderSkillTitleLab.text = string.Empty;
			leaderSkillDescLab.text = string.Empty;
			if(chosePetInv == null) {
				return;
			}
			leaderSkillItemGo.SetActive(true);
			
			if(OtherExMethod.toInvBaseInfo(chosePetInv).quality < 4) {
				leaderSkillDescLab.text = Util._("Captain skills must be blue above grade");
				return;
			}
			
			if(chosePetInv.SkillLvList[(int)MOLSkill.MobSkillIndex.Leader] == 0) {
				leaderSkillDescLab.text = Util._("The captain has yet to learn");
				return;
			}
		}
	}
	#endregion

	/// <summary>
	/// Highlights one slot and selects its pet in the icon list. Without an id it picks the leader
	/// slot; with an id it picks the slot holding that pet, after SkipWhere has been applied on
	/// empty units. When nothing matches, or petPanel is unset, the toggles are left unchanged.
	/// </summary>
	void refreshLeaderSelect(PID selectId = null) {
		FightFormationSlot tgtData = null;
		var slots = formationType == (int)MOLPlayer.FormationType.MAIN
			? Util.gameMan.player.formationSlots.SkipWhere(m => m.UnitId == null)
			: Util.gameMan.player.arenaFormationSlots.SkipWhere(m => m.UnitId == null);
		if(selectId == null) {
			tgtData = slots.FirstOrDefault(m => m.IsLeader);
		}
		else {
			tgtData = slots.FirstOrDefault(m => m.UnitId.Compare(selectId));
		}
		if(tgtData != null && petPanel != null) {
			// 阵型上面的选择
			this.slotBtns.ForEach(m => m.GetComponent<UIToggle>().SetValueEx(false));
			this.slotBtns[tgtData.SlotIndex].GetComponent<UIToggle>().value = true;
			petPanel.iconChoosePanel.select(OtherExMethod.findPetFromPID(Util.gameMan.storage, tgtData.UnitId), false, false);
		}
	}
	#endregion

	#region 回调函数
	/// <summary>
	/// Reacts to a pet chosen in the shared icon list, and returns when this panel is not active in
	/// the hierarchy. A pet in the formation gets its slot highlighted, while one outside it clears
	/// all slot toggles. The group skill grid and the leader skill text then follow the list's
	/// current selection.
	/// </summary>
	void onClickIconChoosePanelBtnCallback(NGUIExtraControl sender) {
		if(!CachedGo.activeInHierarchy) {
			return;
		}
	
		var invGO = sender.UserData as InventoryInfo;
		if(invGO == null) {
			return;
		}
		
		refreshLeaderSelect(invGO.Id);
		/**
		  *  没有装备的时候不做选择状态显示
		  **/
		if(!Util.gameMan.player.isPetInFormation(invGO.Id, this.formationType)) {
			this.slotBtns.ForEach(m => m.GetComponent<UIToggle>().SetValueEx(false));
		}
		petGroupPanel.refreshSkillInfoGrid(petPanel.iconChoosePanel.currSelectedInv.InvCode);
		refreshLeaderSkill();
	}

	/// <summary>
	/// After the group skill widget finishes unfolding, invalidates the group scroll panel so NGUI
	/// rebuilds its widgets.
	/// </summary>
	void onGroupSkillWidgetUnFoldOverCallbackFunc() {
		var sp = TransformExMothod.FindAllChild<UIPanel>(petGroupPanel.transform, "group_scroll_view");
		sp.Invalidate(true);
	}

	/// <summary>
	/// Confirms before the star-war fight starts. excluded holds the PIDs from
	/// petPanel.getMinePetInfo; noFormationPetCount counts formation pets found in excluded, and
	/// mineFormationPetCount counts all formation pets. Equal counts stop with a notice, and this
	/// includes an empty formation, where both are 0. Example: 3 pets in the formation with 1 of
	/// them in excluded opens a prompt whose final delegate runs the callback; with none in
	/// excluded, the callback runs at once.
	/// </summary>
	void onStarWarBtnClicked(NGUIExtraControl sender) {
		if(onClickStarWarCallback != null) {
			var clickAct = new System.Action(() => {
				onClickStarWarCallback();
			});
			
			// 已存在的宝宝
			PID[] excluded = petPanel.getMinePetInfo();
			int noFormationPetCount = Util.gameMan.player
				.formationSlots
				.Where(m => m.UnitId != null)
				.ConvertAll(m => m.UnitId)
				.Intersect(excluded, delegate(PID l, PID r) { return l.Compare(r); })
				.Count();
			// 已上阵的宝宝数量
			int mineFormationPetCount = Util.gameMan.player.formationSlots.Where(m => m.UnitId != null).Count();
			// 宝宝都上阵了
			if(mineFormationPetCount == noFormationPetCount) {
				Util.nguiExtraMan.uiNotice.showNotice(Util._("All of your hero has been stationed, please change the formation"), Color.clear, Color.clear);
				return;
			}
			
			// 未上阵有宝宝
			if(noFormationPetCount > 0) {
				var prompt = Util.nguiExtraMan.uiNotice.showPrompt(
					Util._("You play the hero contains garrisoned hero, you want to adjust formation?"),
					false,
					true,
					Color.clear,
					Color.clear,
					null,
					null,
					null,
					null,
					delegate(object userdata) {
						clickAct();
					});
				
				// The prompt's two buttons are relabelled after the prompt is shown.
				prompt.okBtn.GetComponent<NGUIExtraButton>().textLab.text = Util._("Change Formation");
				prompt.cancelBtn.GetComponent<NGUIExtraButton>().textLab.text = Util._("Continue Challenge");
			}
			else {
				clickAct();
			}
		}
	}
	
	/// <summary>
	/// 点开阵容说明
	/// </summary>
	void onAttrViewBtnClicked(NGUIExtraControl sender) {
		// 修改的显示说明的位置
		NGUIExtraWidget attrView = Util.nguiExtraMan.showWidget("UI/panel_help", "panel_help");
		// Places the help panel at the pet panel's local position, with z set to -1100.
		attrView.transform.localPosition = Vector3ExMothod.Set(petPanel.transform.localPosition).SetZ(-1100);
	}

	/// <summary>
	/// 修改阵型格式
	/// </summary>
	void onFormationModeBtnClicked(NGUIExtraControl sender) {
		// Layout switches are refused while the guide finger shows, because the guide target is
		// taken from the mode-1 templates. Otherwise the mode flips between 0 and 1 and is kept in
		// currFormationMode for later refreshes.
		if(this.guideFingerGO.activeInHierarchy) {
			return;
		}
		
		currFormationMode = currFormationMode == 0 ? 1 : 0;
		refreshFormationMode(currFormationMode);
	}
	
	/// <summary>
	/// 阵型格点击
	/// </summary>
	public void onSlotBtnClicked(NGUIExtraControl sender) {
		// Clicking an empty slot undoes its toggle through DelayInvoke rather than within this
		// call. Clicking an occupied slot stores it in currSelect, which the server handlers use
		// to re-highlight the slot after updates, and selects the matching pet in the icon list;
		// nothing happens when no icon carries that pet.
		if(sender.UserData == null) {
			return;
		}
		
		FightFormationSlot slot = sender.UserData as FightFormationSlot;
		if(slot.UnitId == null) {
			// 取消选择的状态
			OtherExMethod.DelayInvoke(this, () => {
				sender.GetComponent<UIToggle>().SetValueEx(false);
			});
			
			return;
		}
		if(petPanel == null) {
			Debug.LogError("pet panel is null");
			return;
		}
		NGUIExtraIconButton iconItem = petPanel.iconChoosePanel.iconBtnList.FirstOrDefault(m => (m.UserData as InventoryInfo).Id.Compare(slot.UnitId));
		if(iconItem != null) {
			currSelect = slot;
			
			// 点击宝宝阵型栏里面的宝宝可以到达，宝宝界面选中到该宝宝。
			petPanel.iconChoosePanel.select(iconItem.UserData as InventoryInfo, true, false);
		}
	}
	
	/// <summary>
	/// Starts dragging a pet out of a slot. It waits until the Icon group has fully loaded and no
	/// change is pending, and it needs a slot with a unit and an empty cursor. The cursor then
	/// carries the slot itself, with onSlotBtnEmptyDrop as its empty-drop handler.
	/// </summary>
	public void onSlotBtnDragged(NGUIExtraControl sender, Vector2 delta) {
		NGUIExtraIconButton iconBtn = sender as NGUIExtraIconButton;
		
		if(Util.resMan.getGroupProgress("Icon") < 1) {
			return;
		}
		if(Util.gameMan.isDoing(GameMan.DoingThing.FORMATION_CHANGE)) {
			return;
		}
		if(!(iconBtn.UserData is FightFormationSlot)) {
			return;
		}
		if((iconBtn.UserData as FightFormationSlot).UnitId == null) {
			return;
		}
		if(iconBtn != null && Util.nguiExtraMan.uiTooltip.cursor.UserData == null) {
			currSelect = iconBtn.UserData as FightFormationSlot;
			
			Util.nguiExtraMan.uiTooltip.cursor.setup(iconBtn.contentSpr.atlas, iconBtn.contentSpr.spriteName, iconBtn.UserData, true, onSlotBtnEmptyDrop);
		}
	}
	
	/// <summary>
	/// Removes a pet from the formation by sending a request for the dragged slot's index with a
	/// null UnitId. The cursor is cleared before the pending-change check, so it does not stay on
	/// the pointer either way. All slot toggles are cleared, isChanged is set, and FORMATION_CHANGE
	/// is raised with 5f, so drags and drops wait meanwhile.
	/// </summary>
	public void onSlotBtnEmptyDrop(object userData) {
		FightFormationSlot slot = Util.nguiExtraMan.uiTooltip.cursor.UserData as FightFormationSlot;
		Util.nguiExtraMan.uiTooltip.cursor.clear();
		if(Util.gameMan.isDoing(GameMan.DoingThing.FORMATION_CHANGE)) {
			return;
		}
		if(slot != null) {
			FightChangeFormationRequest2 fcfr = new FightChangeFormationRequest2();
			fcfr.SlotIndex = slot.SlotIndex;
			fcfr.UnitId = null;
			fcfr.FormationType = this.formationType;
			this.slotBtns.ForEach(m => m.GetComponent<UIToggle>().SetValueEx(false));
			Util.gameMan.msgMan.send((byte)fcfr.MajorId, (int)fcfr.MinorId, fcfr, ThriftSerializerPool.getInstance().getSerializer<FightChangeFormationRequest2>(null));
			this.isChanged = true;
			
			Util.gameMan.setDoing(GameMan.DoingThing.FORMATION_CHANGE, 5f);
		}
	}
	
	/// <summary>
	/// Handles a drop onto a slot. The cursor carries either an InventoryInfo, dragged from the
	/// icon list, or a FightFormationSlot, dragged from another slot, and both casts are read
	/// before the cursor is cleared. The checks run in this order: pending change, icons loaded, a
	/// source and a target, same-type rules, same pet, leader, capacity. Only after all of them is
	/// the change request sent.
	/// </summary>
	public void onSlotBtnDrop(NGUIExtraControl sender, GameObject gameObj) {
		NGUIExtraIconButton iconBtn = sender as NGUIExtraIconButton;
		InventoryInfo sourceInv = Util.nguiExtraMan.uiTooltip.cursor.UserData as InventoryInfo;
		FightFormationSlot sourceSlot = Util.nguiExtraMan.uiTooltip.cursor.UserData as FightFormationSlot;
		Util.nguiExtraMan.uiTooltip.cursor.clear();
		
		if(Util.gameMan.isDoing(GameMan.DoingThing.FORMATION_CHANGE)) {
			return;
		}
		if( Util.resMan.getGroupProgress("Icon") < 1) {
			return;
		}
		
		if(sourceInv == null && sourceSlot == null) {
			return;
		}
		
		if(iconBtn == null) {
			return;
		}
		
		// An inventory source is refused when any occupied slot already holds a pet of its type,
		// whether that is the pet itself or another pet of that type; the notice tells the two
		// cases apart.
		if(sourceInv != null) {
			// 类型相同的判断
			FightFormationSlot formationTypeCheck = formationType == (int)MOLPlayer.FormationType.MAIN
				? Util.gameMan.player.formationSlots
					.Where(m => m.UnitId != null)
					.FirstOrDefault(m => MOLStorage.getPetType(Util.gameMan.storage.findInventory(MOLStorage.SlotType.PET, p => p.Id.Compare(m.UnitId)).InvCode) ==
							MOLStorage.getPetType(sourceInv.InvCode))
				: Util.gameMan.player.arenaFormationSlots
					.Where(m => m.UnitId != null)
					.FirstOrDefault(m => MOLStorage.getPetType(Util.gameMan.storage.findInventory(MOLStorage.SlotType.PET, p => p.Id.Compare(m.UnitId)).InvCode) ==
							MOLStorage.getPetType(sourceInv.InvCode));
			if(formationTypeCheck != null) {
				if(Util.gameMan.player.isPetInFormation(sourceInv.Id, formationType)) {
					Util.nguiExtraMan.uiNotice.showNotice(Util._("Pet is already in formation"), Color.clear, Color.clear);
					return;
				} 
				else {
					Util.nguiExtraMan.uiNotice.showNotice(Util._("Pet is already equals type in formation"), Color.clear, Color.clear);
					return;
				}
			}
		}
		
		FightFormationSlot targetSlot = (FightFormationSlot)iconBtn.UserData;
		// Dropping a slot's pet back onto its own slot sends nothing.
		if(targetSlot != null && targetSlot.UnitId != null && sourceSlot != null && targetSlot.UnitId.Compare(sourceSlot.UnitId)) {
			return;
		}
		
		// The target index comes from the button name set in initialize: slot_4 minus its
		// five-character prefix gives 4.
		int tarSlotIndex = System.Convert.ToInt32(iconBtn.name.Substring(5));
		PID unitId = null;
		if(sourceInv != null) {
			unitId = sourceInv.Id;
		} else if(sourceSlot != null) {
			unitId = sourceSlot.UnitId;
		}
		
		// showDiffQualityOnly marks a drop onto a slot whose pet has the same type but a different
		// quality, and it lets the same-type notice below be skipped. For inventory sources, the
		// check above has already returned on any same-type pet, so these flags decide
		// slot-to-slot moves.
		bool showSameTypeNotice = false;
		bool showDiffQualityOnly = false;
		if(this.formationType == (int)MOLPlayer.FormationType.MAIN) {
			// 相同类型，不同品质
			if(Util.gameMan.player.formationSlots[tarSlotIndex].UnitId != null) {
				var sourceSlotId = Util.gameMan.player.formationSlots[tarSlotIndex].UnitId;
				var sourcePetInv = Util.gameMan.storage.findInventory(MOLStorage.SlotType.PET, m => m.Id.Compare(sourceSlotId));
				var targetPetInv = Util.gameMan.storage.findInventory(MOLStorage.SlotType.PET, m => m.Id.Compare(unitId));
				if(sourcePetInv != null && targetPetInv != null
					&& MOLStorage.getPetType(sourcePetInv.InvCode) == MOLStorage.getPetType(targetPetInv.InvCode)
					&& MOLStorage.getPetQuality(sourcePetInv.InvCode) != MOLStorage.getPetQuality(targetPetInv.InvCode)) {
					showDiffQualityOnly = true;
				}
			}
		} else {
			if(Util.gameMan.player.arenaFormationSlots[tarSlotIndex].UnitId != null) {
				var sourceSlotId = Util.gameMan.player.arenaFormationSlots[tarSlotIndex].UnitId;
				var sourcePetInv = Util.gameMan.storage.findInventory(MOLStorage.SlotType.PET, m => m.Id.Compare(sourceSlotId));
				var targetPetInv = Util.gameMan.storage.findInventory(MOLStorage.SlotType.PET, m => m.Id.Compare(unitId));
				if(sourcePetInv != null && targetPetInv != null
					&& MOLStorage.getPetType(sourcePetInv.InvCode) == MOLStorage.getPetType(targetPetInv.InvCode)
					&& MOLStorage.getPetQuality(sourcePetInv.InvCode) != MOLStorage.getPetQuality(targetPetInv.InvCode)) {
					showDiffQualityOnly = true;
				}
			}
		}
		
		// If there is already a pet of same type in other slot, show the notice.
		if(this.formationType == (int)MOLPlayer.FormationType.MAIN) {
			// Every pet except the moved one is compared by type, so a pet moved between slots
			// does not match itself.
			if(Util.gameMan.player.formationSlots.Where(m => m.UnitId != null && !m.UnitId.Compare(unitId))
				.Any(m => {
					var s1 = Util.gameMan.storage.findInventory(MOLStorage.SlotType.PET, _m => _m.Id.Compare(m.UnitId));
					var s2 = Util.gameMan.storage.findInventory(MOLStorage.SlotType.PET, _m => _m.Id.Compare(unitId));
					return s1 != null && s2 != null && MOLStorage.getPetType(s1.InvCode) == MOLStorage.getPetType(s2.InvCode);
				})) {
				showSameTypeNotice = true;
			}
		} else {
			if(Util.gameMan.player.arenaFormationSlots.Where(m => m.UnitId != null && !m.UnitId.Compare(unitId))
				.Any(m => {
					var s1 = Util.gameMan.storage.findInventory(MOLStorage.SlotType.PET, _m => _m.Id.Compare(m.UnitId));
					var s2 = Util.gameMan.storage.findInventory(MOLStorage.SlotType.PET, _m => _m.Id.Compare(unitId));
					return s1 != null && s2 != null && MOLStorage.getPetType(s1.InvCode) == MOLStorage.getPetType(s2.InvCode);
				})) {
				showSameTypeNotice = true;
			}
		}
		
		// If the source is inventory, select it.
		if(sourceInv != null) {
			this.petPanel.iconChoosePanel.select(sourceInv, true, false);
			iconBtn.GetComponent<UIToggle>().value = true;
		}
		
		if(!showDiffQualityOnly && showSameTypeNotice) {
			Util.nguiExtraMan.uiNotice.showNotice(Util._("Can not put same type pet in formation"), Color.clear, Color.clear);
			return;
		}
		
		// If source is not null and leader, do not allow to change formation.
		if(sourceSlot != null && sourceSlot.IsLeader && sourceInv != null) {
			Util.nguiExtraMan.uiNotice.showNotice(Util._("Leader can not leave formation"), Color.clear, Color.clear);
			return;
		}
		
		// Capacity is checked only for a new pet from the icon list dropped on an empty slot;
		// replacing or moving a pet is not counted. Example: 5 pets with a limit of 5 gives 6 > 5,
		// so the notice names the hero level that raises the limit. When
		// petLimitNumInFormationNextLv returns -1, the notice says the limit is final instead.
		if(Util.gameMan.player.petNumInFormation(formationType) + 1 > MOLPlayer.petLimitNumInFormation()
			&& targetSlot.UnitId == null
			&& sourceSlot == null) {
			int nextLevel = MOLPlayer.petLimitNumInFormationNextLv(Util.gameMan.hero.level);
			if(nextLevel != -1) {
				Util.nguiExtraMan.uiNotice.showNotice(string.Format(Util._("Summoners level reached {0} levels, the number of + 1"), nextLevel), 
				                                      Color.clear, Color.clear);
			} else {
				Util.nguiExtraMan.uiNotice.showNotice(Util._("In the number has reached its limit"), 
				                                      Color.clear, Color.clear);
			}
			return;
		}
		
		// Sends the change with the target slot and the pet, sets isChanged, and raises
		// FORMATION_CHANGE with 5f, as onSlotBtnEmptyDrop does.
		FightChangeFormationRequest2 fcfr = new FightChangeFormationRequest2();
		fcfr.SlotIndex = tarSlotIndex;
		fcfr.UnitId = unitId;
		fcfr.FormationType = formationType;
		Util.gameMan.msgMan.send((byte)fcfr.MajorId, (int)fcfr.MinorId, fcfr, ThriftSerializerPool.getInstance().getSerializer<FightChangeFormationRequest2>(null));
		this.isChanged = true;
		Util.gameMan.setDoing(GameMan.DoingThing.FORMATION_CHANGE, 5f);
	}
	
	/// <summary>
	/// 设置一个人为领导者
	/// </summary>
	public void onSetLeaderBtnClicked(NGUIExtraControl sender) {
		// Asks the server to make the toggled slot's pet the leader; a hero below level 8 gets a
		// notice instead. With no slot toggled, the only outcome is a notice when the selected pet
		// is outside the formation. Empty slots and the current leader are refused with notices,
		// and a success reply is handled in onFightFormationSetLeader.
		if(Util.gameMan.hero.level < 8) {
			Util.nguiExtraMan.uiNotice.showNotice(
				string.Format(Util._("Summoners magnitude {0} open set the captain"), 8),
				Color.clear,
				Color.clear);
			return;
		}
		
		FightFormationSetLeaderRequest ffslr = new FightFormationSetLeaderRequest();
		var selectSlot = this.slotBtns.FirstOrDefault(m => m.GetComponent<UIToggle>().value);
		if(selectSlot == null) {
			InventoryInfo invInfo = petPanel.iconChoosePanel.currSelectedInv;
			if(!Util.gameMan.player.isPetInFormation(invInfo.Id, this.formationType)) {
				Util.nguiExtraMan.uiNotice.showNotice(Util._("The hero must to battle"), Color.clear, Color.clear);
			}
			return;
		}
		if(selectSlot == null || selectSlot.UserDataTryAs<FightFormationSlot, bool>(c => c.UnitId == null, () => false)) {
			Util.nguiExtraMan.uiNotice.showNotice(Util._("You must select a target"), Color.clear, Color.clear);
			return;
		}
		if((selectSlot.UserData as FightFormationSlot).IsLeader) {
			Util.nguiExtraMan.uiNotice.showNotice(Util._("selection hero is leader"), Color.clear, Color.clear);
			return;
		}
		ffslr.SlotIndex = (selectSlot.UserData as FightFormationSlot).SlotIndex;
		ffslr.FormationType = this.formationType;
		Util.gameMan.msgMan.send((byte)ffslr.MajorId, (int)ffslr.MinorId, ffslr, ThriftSerializerPool.getInstance().getSerializer<FightFormationSetLeaderRequest>(null));
	}

	/// <summary>
	/// Binds the buttons named slot_0 to slot_5 by name, keeps their avatar child and tweener at
	/// the same index, and hooks click, drag and drop. Network callbacks are registered here and
	/// removed in terminate, and guideTimer reads Time.time as its clock.
	/// </summary>
	protected override void initialize() {
		base.initialize();
		registerNetworkMessage();
		for(int i = 0; i < slotBtns.Length; ++i) {
			slotBtns[i] = getChildControl<NGUIExtraIconButton>("slot_" + i);
			avatarTrs[i] = Util.getChildBone(slotBtns[i].CachedTr, "avatar");
			tweens[i] = slotBtns[i].GetComponent<UITweener>();
			slotBtns[i].clickCallbacks.Add(onSlotBtnClicked);
			slotBtns[i].dragCallbacks.Add(onSlotBtnDragged);
			slotBtns[i].dropCallbacks.Add(onSlotBtnDrop);
		}
		heroNumLab = getChildControl<UILabel>("lab_hero_num");
		petGroupPanel = getChildControl<PetGroupSubPanel2>("group_sub_panel");
		leaderSkillTitle2Lab = getChildControl<UILabel>("lab_leader_title2");
		labGroupGo = Util.getChildBone(CachedTr, "lab_group").gameObject;
		guideTimer = new Timer(0, () => Time.time);
	}

	protected override void terminate() {
		unregisterNetworkMessage();
		base.terminate();
	}

	/// <summary>
	/// Registers six message callbacks, each with its deserializer; unregisterNetworkMessage must
	/// remove the same pairs.
	/// </summary>
	private void registerNetworkMessage() {
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_NTF, this.onInventoryNotify, ThriftSerializerPool.getInstance().getSerializer<InventoryNotify>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FIGHT_FORMATION_NTF, this.onFightFormationNotify, ThriftSerializerPool.getInstance().getSerializer<FightFormationNotify>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FIGHT_CHANGE_FORMATION_RES, this.onFightChangeFormationResponse, ThriftSerializerPool.getInstance().getSerializer<FightChangeFormationResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FIGHT_FORMATION_SET_LEADER_RES, this.onFightFormationSetLeader, ThriftSerializerPool.getInstance().getSerializer<FightFormationSetLeaderResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FIGHT_CHANGE_FORMATION_RES2, this.onFightChangeFormationResponse2, ThriftSerializerPool.getInstance().getSerializer<FightChangeFormationResponse2>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FIGHT_FORMATION_NTF2, this.onFightFormationNotify2, ThriftSerializerPool.getInstance().getSerializer<FightFormationNotify2>().deserialize);
	}

	/// <summary>
	/// Returns without removing anything when the game manager or its message manager is already
	/// gone.
	/// </summary>
	private void unregisterNetworkMessage() {
		if (Util.gameMan == null || Util.gameMan.msgMan == null) {
			return;
		}
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_NTF, this.onInventoryNotify, ThriftSerializerPool.getInstance().getSerializer<InventoryNotify>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FIGHT_FORMATION_NTF, this.onFightFormationNotify, ThriftSerializerPool.getInstance().getSerializer<FightFormationNotify>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FIGHT_CHANGE_FORMATION_RES, this.onFightChangeFormationResponse, ThriftSerializerPool.getInstance().getSerializer<FightChangeFormationResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FIGHT_FORMATION_SET_LEADER_RES, this.onFightFormationSetLeader, ThriftSerializerPool.getInstance().getSerializer<FightFormationSetLeaderResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FIGHT_CHANGE_FORMATION_RES2, this.onFightChangeFormationResponse2, ThriftSerializerPool.getInstance().getSerializer<FightChangeFormationResponse2>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FIGHT_FORMATION_NTF2, this.onFightFormationNotify2, ThriftSerializerPool.getInstance().getSerializer<FightFormationNotify2>().deserialize, true);
	}

	/// <summary>
	/// Returns true for any message; a missing or empty inventory list is logged.
	/// </summary>
	internal bool onInventoryNotify(byte majorId, int minorId, object msg) {
		var ufa = msg as InventoryNotify;
		if(ufa != null && ufa.Inventories != null && ufa.Inventories.Count > 0) {
			for(int i = 0, iMax = ufa.Inventories.Count; i < iMax; ++i) {
				int slotType = ufa.Inventories[i].SlotType;
				if(slotType == 20) {
					break;
				}
			}
		}
		else {
			Debug.LogError("Receive an interrupted onInventoryNotify message.");
		}
		return true;
	}
	
	/// <summary>
	/// Applies a main-formation update. Each slot listed in the message is redrawn from the
	/// player's formationSlots at the same index, while the button's UserData takes the slot object
	/// from the message. Afterwards the button holding currSelect's pet is toggled on and that pet
	/// is reselected, and then onFightFormationNotifyCallback is raised.
	/// </summary>
	internal bool onFightFormationNotify(byte majorId, int minorId, object msg) {
		FightFormationNotify ffn = msg as FightFormationNotify;
		if(ffn != null) {
			refreshDeadPetIcon();
			refreshHeroNum();
			refreshLeaderSkill();
			petGroupPanel.refreshFormationTotalSkillInfo();
			
			for(int i = 0, iMax = ffn.Slots.Count; i < iMax; ++i) {
				FightFormationSlot slot = ffn.Slots[i];
				setSlotSpr(Util.gameMan.player.formationSlots[slot.SlotIndex]);
				setSlotAvatar(Util.gameMan.player.formationSlots[slot.SlotIndex]);
				slotBtns[slot.SlotIndex].UserData = slot;
				setSlotColor(Util.gameMan.player.formationSlots[slot.SlotIndex]);
			}
			
			NGUIExtraIconButton btn = slotBtns.Where(m => (m.UserData as FightFormationSlot).UnitId != null).FirstOrDefault(m => 
					currSelect != null && (m.UserData as FightFormationSlot).UnitId.Compare(currSelect.UnitId));
			if(btn != null) {
				btn.GetComponent<UIToggle>().value = true;
				InventoryInfo inv = OtherExMethod.findPetFromPID(Util.gameMan.storage, currSelect.UnitId);
				petPanel.iconChoosePanel.select(inv, true, false);
			}
			
			if(this.onFightFormationNotifyCallback != null) {
				this.onFightFormationNotifyCallback();
			}
		} else {
			Debug.LogError("Receive an interrupted FightFormationNotify message.");
		}
		
		return true;
	}
	
	/// <summary>
	/// Acts only on ErrorCode 0: it refreshes the pet panel's tab tips and the labels, reselects
	/// currSelect's slot and re-evaluates the guide. guideAniEf is reset before enterGuideMode,
	/// because enterGuideMode returns early while the animation has started, which would keep the
	/// finger on the old target.
	/// </summary>
	internal bool onFightChangeFormationResponse(byte majorId, int minorId, object msg) {
		FightChangeFormationResponse fcfr = msg as FightChangeFormationResponse;
		if(fcfr != null) {
			if((int)fcfr.ErrorCode == 0) {
				// 修改完检查面板是否要继续显示(转职业，换副本等都存在这个要求，所以加了检查面板显示图标)
				petPanel.detectionTabTips();
				
				refreshLabs();
				
				if(this.currSelect != null) {
					NGUIExtraIconButton btn = slotBtns.Where(m => (m.UserData as FightFormationSlot).UnitId != null).FirstOrDefault(m => 
						(m.UserData as FightFormationSlot).UnitId.Compare(this.currSelect.UnitId));
					if(btn != null) {
						btn.GetComponent<UIToggle>().value = true;
						InventoryInfo inv = OtherExMethod.findPetFromPID(Util.gameMan.storage, currSelect.UnitId);
						petPanel.iconChoosePanel.select(inv, true, false);
					}
				}
				int targetInx = -1, mode = -1;
				if(this.canIntoGuideMode(out targetInx, out mode)) {
					this.guideAniEf.reset();
					enterGuideMode(targetInx, mode);
				}
				else {
					exitGuideMode();
				}
			}
		}
		else {
			Debug.LogError("Receive an interrupted FightChangeFormationResponse message.");
		}

		return true;
	}
	
	/// <summary>
	/// On success, finds the leader slot of this panel's formation, announces its pet by name and
	/// then clicks the equipment panel's UIAvatar. Any other error code does nothing.
	/// </summary>
	private bool onFightFormationSetLeader(byte majorId, int minorId, object msg) {
		FightFormationSetLeaderResponse ffslrr = msg as FightFormationSetLeaderResponse;
		if(ffslrr.ErrorCode == 0) {
			UIAvatar avatar = petPanel.equipmentSubPanel.transform.FindAllChild<UIAvatar>();
			FightFormationSlot slot = this.formationType == (int)MOLPlayer.FormationType.MAIN
				? Util.gameMan.player
					.formationSlots
					.Where(m => m.UnitId != null)
					.FirstOrDefault(m => m.IsLeader)
				: Util.gameMan.player
					.arenaFormationSlots
					.Where(m => m.UnitId != null)
					.FirstOrDefault(m => m.IsLeader);
			InventoryInfo inv = OtherExMethod.findPetFromPID(Util.gameMan.storage, slot.UnitId);
			Util.nguiExtraMan.uiNotice.showNotice(
				string.Format(Util._("{0} is leader!"), inv.toInvBaseInfo().getNameWithQualityColor()),
				Color.clear,
				Color.clear);
			avatar.OnClick(); // 这个地方调用是为了刷新领袖技能
		}
		
		return true;
	}

	/// <summary>
	/// Handles the FIGHT_CHANGE_FORMATION_RES2 message the same way onFightChangeFormationResponse
	/// handles its message.
	/// </summary>
	internal bool onFightChangeFormationResponse2(byte majorId, int minorId, object msg) {
		FightChangeFormationResponse2 fcfr = msg as FightChangeFormationResponse2;
		if(fcfr != null) {
			if((int)fcfr.ErrorCode == 0) {
				// 修改完检查面板是否要继续显示(转职业，换副本等都存在这个要求，所以加了检查面板显示图标)
				petPanel.detectionTabTips();
				
				refreshLabs();
				
				if(this.currSelect != null) {
					NGUIExtraIconButton btn = slotBtns.Where(m => (m.UserData as FightFormationSlot).UnitId != null).FirstOrDefault(m => 
						(m.UserData as FightFormationSlot).UnitId.Compare(this.currSelect.UnitId));
					if(btn != null) {
						btn.GetComponent<UIToggle>().value = true;
						InventoryInfo inv = OtherExMethod.findPetFromPID(Util.gameMan.storage, currSelect.UnitId);
						petPanel.iconChoosePanel.select(inv, true, false);
					}
				}
				int targetInx = -1, mode = -1;
				if(this.canIntoGuideMode(out targetInx, out mode)) {
					this.guideAniEf.reset();
					enterGuideMode(targetInx, mode);
				}
				else {
					exitGuideMode();
				}
			}
		}
		else {
			Debug.LogError("Receive an interrupted FightChangeFormationResponse2 message.");
		}
		
		return true;
	}
	
	/// <summary>
	/// Works like onFightFormationNotify, but redraws from formationSlots or arenaFormationSlots
	/// according to the message's FormationType. Other types update no slots but still refresh the
	/// labels, reselect the pet and raise the event.
	/// </summary>
	internal bool onFightFormationNotify2(byte majorId, int minorId, object msg) {
		FightFormationNotify2 ffn = msg as FightFormationNotify2;
		if(ffn != null) {
			refreshDeadPetIcon();
			refreshHeroNum();
			refreshLeaderSkill();
			petGroupPanel.refreshFormationTotalSkillInfo();
			
			if(ffn.FormationType == (int)MOLPlayer.FormationType.MAIN) {
				for(int i = 0, iMax = ffn.Slots.Count; i < iMax; ++i) {
					FightFormationSlot slot = ffn.Slots[i];
					setSlotSpr(Util.gameMan.player.formationSlots[slot.SlotIndex]);
					setSlotAvatar(Util.gameMan.player.formationSlots[slot.SlotIndex]);
					slotBtns[slot.SlotIndex].UserData = slot;
					setSlotColor(Util.gameMan.player.formationSlots[slot.SlotIndex]);
				}
			} else if(ffn.FormationType == (int)MOLPlayer.FormationType.ARENA) {
				for(int i = 0, iMax = ffn.Slots.Count; i < iMax; ++i) {
					FightFormationSlot slot = ffn.Slots[i];
					setSlotSpr(Util.gameMan.player.arenaFormationSlots[slot.SlotIndex]);
					setSlotAvatar(Util.gameMan.player.arenaFormationSlots[slot.SlotIndex]);
					slotBtns[slot.SlotIndex].UserData = slot;
					setSlotColor(Util.gameMan.player.arenaFormationSlots[slot.SlotIndex]);
				}
			}
			
			NGUIExtraIconButton btn = slotBtns.Where(m => (m.UserData as FightFormationSlot).UnitId != null).FirstOrDefault(m => 
					currSelect != null && (m.UserData as FightFormationSlot).UnitId.Compare(currSelect.UnitId));
			if(btn != null) {
				btn.GetComponent<UIToggle>().value = true;
				InventoryInfo inv = OtherExMethod.findPetFromPID(Util.gameMan.storage, currSelect.UnitId);
				petPanel.iconChoosePanel.select(inv, true, false);
			}
			
			if(this.onFightFormationNotifyCallback != null) {
				this.onFightFormationNotifyCallback();
			}
		} else {
			Debug.LogError("Receive an interrupted FightFormationNotify message.");
		}
		
		return true;
	}
	#endregion
	
	public const int NUM_OF_PETS_PER_PAGE = 16;
	
	#region UI Property
	// 第一种阵型界面
	public GameObject defaultBoardGO;
	public UILabel totalheroNumLab;
	
	// 5% start
	public NGUIExtraButton starWarBtn;
	public GameObject starWarsBoardGO;
	
	public GameObject guideFingerGO;		// 新手指导的之神手
	public GameObject mode1BgGobj;
	public GameObject mode2BgGobj;
	public NGUIExtraButton attrViewBtn;
	public GameObject[] mode2SoltArr;
	public GameObject[] mode1SoltArr;
	// 5% end
	UILabel heroNumLab;
	public UILabel groupSkillLab;
	public NGUIExtraButton formationModeBtn;
	public PullToggleBaseWidget groupSkillWidget;
	public NGUIExtraButton setLeaderBtn;			// 设置一个宝宝为队长
	public GameObject leaderSkillItemGo;
	public UILabel leaderSkillDescLab;
	public UILabel leaderSkillTitleLab;
	public MultiItemPullToggleWidget multiItemWidget;
	
	#endregion
	
	public event System.Action onFightFormationNotifyCallback;
	
	/// <summary>
	/// The owning pet panel, set by setup. The guide tick and the enable handlers skip their work
	/// while it is unset.
	/// </summary>
	PetPanel2 petPanel;
	/// <summary>
	/// The slot buttons, avatar transforms and tweeners share one index, the formation slot index 0
	/// to 5, and are filled in initialize.
	/// </summary>
	NGUIExtraIconButton[] slotBtns = new NGUIExtraIconButton[6];
	/// <summary>
	/// 0 or 1, choosing mode1SoltArr or mode2SoltArr in refreshFormationMode.
	/// </summary>
	int currFormationMode = 0;
	/// <summary>
	/// The slot last clicked or dragged; the server handlers look up its pet to restore the
	/// highlight.
	/// </summary>
	public FightFormationSlot currSelect;
	Transform[] avatarTrs = new Transform[6];
	UITweener[] tweens = new UITweener[6];
	PID[] unavailablePets = null;
	PetGroupSubPanel2 petGroupPanel;
	UILabel leaderSkillTitle2Lab;
	
	// 5%
	System.Action onClickStarWarCallback;
	/// <summary>
	/// Compared with MOLPlayer.FormationType.MAIN to choose formationSlots or arenaFormationSlots,
	/// and sent with every request.
	/// </summary>
	int formationType;		// 阵型类型
	GameObject labGroupGo;				// 设置含有扫荡界面的隐藏
	/// <summary>
	/// Set whenever a change request is sent.
	/// </summary>
	bool isChanged = false;
	public System.Action<bool> onPanelClose;
	public NGUIExtraAnimNumLabel csAnimNumLab;	// 总的综合值
	
	#region 新手指引逻辑用的变量
	/// <summary>
	/// The guide animation flow; its isStart guards enterGuideMode, and it is advanced in
	/// fixedUpdate.
	/// </summary>
	EventFlow guideAniEf = new EventFlow();
	/// <summary>
	/// The finger's target and start positions, written by enterGuideMode.
	/// </summary>
	Vector3 guideTargetEmptySlotVec3;
	Vector3 guideOriginPosVec3;
	Timer guideTimer;
	#endregion
	
	/// <summary>
	/// Invoked from starting when the panel opens, if it has been set.
	/// </summary>
	public System.Action startMessageCallback {
		get;
		set;
	}
}

/*
 * Abstract base for a six-slot formation screen. It sets each player slot's avatar, icon and
 * background tween, fills the enemy half from six hero ids, and marks which column pairs beat each
 * other by class. setup hides an optional parent object, which closing or a self-destroying
 * start-fight click shows again. initialize fills the class map, registers the two fight-formation
 * network callbacks and wires slot click, drag and drop to virtual hooks; terminate removes the
 * callbacks. initEnemy must run before refreshPetType, because it records each enemy slot's class
 * in saveEnemyClazz in slot order. Avatar models and idle clips load asynchronously into the
 * "Small" resource group, and starting the fight is refused until that group finishes.
 */
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using System;
using System.Collections.Generic;
using UnityEngine;
using Fenbemex.ExMethod.IOSSafeLinq;
public abstract class FriendQuickFormationBase : NGUIExtraWidget
	{

	/// <summary>
	/// Assigned in the inspector or, when left empty, found by InitPetGroupSkillTip; its skills are
	/// reset after a formation change in the pet panel.
	/// </summary>
	public GroupSkillTipSubPanel groupSkillTipPanel;


	public NGUIExtraButton equipBtn;//装备按钮


	public NGUIExtraButton formationBtn;//站位按钮

	public NGUIExtraButton starWarBtn;//开战按钮


	public NGUIExtraIconButton[] selfSlotBtnArr;//自己半边矩阵按钮

	public NGUIExtraIconButton[] enemySlotBtnArr;//矩阵按钮

	public NGUIExtraButton closeBtn;//关闭按钮

	public NGUIExtraButton helpBtn;//帮助按钮

	/// <summary>
	/// One marker per enemy slot, indexed 0 to 5 like enemySlotBtnArr; refreshPetType decides which
	/// are shown and sets their sprite names.
	/// </summary>
	public UISprite[] enemySlotStateSpr = new UISprite[6];

	/// <summary>
	/// Player-side counterpart of enemySlotStateSpr, with the same slot indexing.
	/// </summary>
	public UISprite[] selfSlotStateSpr = new UISprite[6];

	/// <summary>
	/// Holders for each player slot's loaded avatar model; setSlotAvatar empties and refills them.
	/// </summary>
	public UnityEngine.Transform[] selfAvatarTrs = new UnityEngine.Transform[6];

	public System.Action onStarFightBtnClicked;

	/// <summary>
	/// Per-slot background tweens driven by setSlotColor.
	/// </summary>
	public TweenColor[] tweens = new TweenColor[6];

	/// <summary>
	/// When true, a start-fight click destroys this widget's game object after invoking
	/// onStarFightBtnClicked.
	/// </summary>
	protected  bool starWarDelSelf = false;

	/// <summary>
	/// Object hidden by setup and shown again when this widget closes or destroys itself on
	/// start-fight.
	/// </summary>
	private UnityEngine.GameObject parent;

	/// <summary>
	/// Enemy class per slot, or -1 for an empty slot, appended in slot order by initEnemy;
	/// refreshPetType reads indices 0 to 5.
	/// </summary>
	private System.Collections.Generic.List<int> saveEnemyClazz = new System.Collections.Generic.List<int>();
	/// <summary>
	/// Keys 0 to 3 are set in initialize; refreshPetType indexes it with both player and enemy
	/// classes, so a class outside 0 to 3 would throw KeyNotFoundException.
	/// </summary>
	private System.Collections.Generic.Dictionary<int, int>restrictionMap=new System.Collections.Generic.Dictionary<int, int>();
	public virtual void setup(UnityEngine.GameObject parent = null)
	{
		// A null parent skips both the hiding here and the re-showing later.
		this.parent = parent;
		if(parent != null)
		{
			parent.SetActive(false);
		}
	}
		

	protected virtual void InitPetGroupSkillTip()
	{

		// The child named pet_log is looked up only when no panel was assigned, so an inspector
		// assignment takes precedence.
		if(this.groupSkillTipPanel == null)
		{
			groupSkillTipPanel = this.getChildControl<GroupSkillTipSubPanel>("pet_log");
		}

	}
	/// <summary>
	/// Subclasses supply a factory that yields the formation slots for the group skill tip panel.
	/// </summary>
	protected abstract System.Func<GroupSkillTipSubPanel.FormationSlot[]> GetGroupSkillSubPanelInitArg();
	
	protected virtual void InitEnemy()
	{
		// Replaces the enemy buttons with six looked up by the names enemy_slot_0 to enemy_slot_5;
		// enemySlotStateSpr must already hold six entries.
		enemySlotBtnArr = new NGUIExtraIconButton[6];
		for(int i =0; i<enemySlotBtnArr.Length; i++)
		{
			enemySlotBtnArr[i] = this.getChildControl<NGUIExtraIconButton>("enemy_slot_"+i);
			enemySlotStateSpr[i] = this.getChildControl<UISprite>("spr_state_enemy_"+i);
			// State markers start hidden until refreshPetType decides which to show.
			enemySlotStateSpr[i].gameObject.SetActive(false);
		}
	}
	protected override void starting ()
	{
		base.starting ();
	}

	internal override void closing ()
	{
		// Re-shows the parent hidden by setup before the base close runs.
		if(parent != null)
		{
			this.parent.SetActive(true);
		}
		base.closing ();
	}

	private void OnEnable()
	{
		// Each time the widget is enabled, restarts the idle1 clip on every animated child of the
		// player avatar holders and the enemy slot buttons; children without an Animation
		// component are skipped.
		for(int k = 0; k< selfAvatarTrs.Length; k++)
		{
			selfAvatarTrs[k].ChildForEach(c=>
			                             {
				if(c.animation !=null)
				{
					c.animation.Play("idle1");
				}
			});
		}

		for(int i = 0; i< enemySlotBtnArr.Length; i++)
		{
			enemySlotBtnArr[i].transform.ChildForEach(c=>
			                                          {
				if(c.animation !=null)
				{
					c.animation.Play("idle1");
				}
			});
		}
	}


	//设置格子的角色模型的方法
	protected void setSlotAvatar(int inx,bool isHero,int clazz,int invCode,bool isEmptySlot = false)
	{

		//先清除，再添加
		var tfm = selfAvatarTrs[inx];
		// Children are collected first and then detached, because Destroy only takes effect at the
		// end of the frame. Detaching them at once leaves the holder empty for the new model and
		// avoids changing the hierarchy while foreach walks it.
		var residFilesList = new BetterList<UnityEngine.Transform>();
		foreach (UnityEngine.Transform t in tfm)
		{
			residFilesList.Add(t);
			UnityEngine.Object.Destroy(t.gameObject);
		}
		for(int i=0,max=residFilesList.size;i<max;i++)
		{
			residFilesList[i].parent=null;
		}
		
		// An empty slot stops after clearing, so no model is loaded.
		if(isEmptySlot)
		{
			return;
		}

		MobResourceConf.Info resInfo = null;
		// The holder is deactivated before its model and clip start loading.
		selfAvatarTrs[inx].gameObject.SetActive(false);
		// The player's hero picks the body resource by the hero's role quality and the given
		// class; other units use invCode as a mob hero id whose resId names the resource.
		if(isHero)
		{
			resInfo = MoeOfLegends.Util.confMan.mobResourceConf.getInfoById(MOLHero.roleBodyResIds[(int)MoeOfLegends.Util.gameMan.hero.getRoleQuality()][clazz]);
		}
		else
		{
			MobHeroConf.Info mobHeroInfo = MoeOfLegends.Util.confMan.mobHeroConf.getInfoById(invCode);
			resInfo = MoeOfLegends.Util.confMan.mobResourceConf.getInfoById(mobHeroInfo.resId);
		}
		// Both requests go to the "Small" group with the holder as user data; onUIAvatarLoaded
		// parents the model under it, and onStarWarBtnClicked waits for this group to finish.
		MoeOfLegends.Util.resMan.loadResource(@"prefabs/characters/" + resInfo.filename, resInfo.objectName, typeof(MOLMob), 0, onUIAvatarLoaded, selfAvatarTrs[inx], "Small");
		MoeOfLegends.Util.resMan.loadResource(@"prefabs/animations/" + resInfo.animFilename, "idle1", typeof(UnityEngine.AnimationClip), 0, MoeOfLegends.Util.onUIAvatarAnimationLoaded, selfAvatarTrs[inx], "Small");
	}
	
	//设置格子的角色表情的方法
	protected void setSlotSpr(int inx,bool isHero,int clazz,int invCode,bool isEmptySlot = false)
	{
		// An empty slot clears the icon's atlas and sprite name instead of loading anything.
		if(isEmptySlot)
		{
			selfSlotBtnArr[inx].contentSpr.atlas = null;
			selfSlotBtnArr[inx].contentSpr.spriteName = null;
			return;
		}
		if(isHero)
		{
			// The icon bundle is loaded by file name from prefabs/icons, with the object name
			// being the file name minus ".unity3d"; the target sprite and sprite name travel as
			// user data for the callback to apply.
			MoeOfLegends.Util.resMan.loadResource(@"prefabs/icons/" + MOLHero.roleIconFilenames[clazz], MOLHero.roleIconFilenames[clazz].Replace(".unity3d",string.Empty), typeof(UIAtlas), 0, MoeOfLegends.Util.onUISpriteLoaded, new MoeOfLegends.Util.UISpriteLoadedUserData(selfSlotBtnArr[inx].contentSpr, MOLHero.roleIconSpriteNames[clazz]), "Icon");
		}
		else
		{
			// Non-hero units look up invCode in the inventory config to get the icon file and
			// sprite name.
			InvBaseConf.Info invInfo = MoeOfLegends.Util.confMan.invBaseConf.getInfoById(invCode);
			MoeOfLegends.Util.resMan.loadResource(@"prefabs/icons/" + invInfo.iconFileName, invInfo.iconFileName.Replace(".unity3d",string.Empty), typeof(UIAtlas), 0, MoeOfLegends.Util.onUISpriteLoaded, new MoeOfLegends.Util.UISpriteLoadedUserData(selfSlotBtnArr[inx].contentSpr, invInfo.iconSpriteName), "Icon");
		}

	}
	
	//设置格子角色的图片设置方法当前版本是放在士兵图片框内的小图标（用于区分士兵属性）
	protected void setSlotTargetType(UnityEngine.Transform tfm,int clazz,bool isEmptySlot = false)
	{
		// Takes the first transform named spr_type that ToEnumerableT yields; without one, the
		// method changes nothing.
		Transform sprType = tfm.ToEnumerableT().FirstOrDefault(m => m.name == "spr_type");
		if (sprType != null)
        {
			UISprite typeSpr = sprType.GetComponent<UISprite>();
			typeSpr.cachedGameObject.SetActive(!isEmptySlot);
			if (!isEmptySlot)
            {
				typeSpr.spriteName = MOLHero.classIconSpriteNames[clazz];
			}
		}
	}
	
	//设置格子的颜色设置方法
	protected void setSlotColor(int inx,bool isEmptySlot)
	{

		// The tween target is set on every call; a filled slot plays forward toward this color,
		// and an empty slot plays in reverse.
		tweens[inx].to= new UnityEngine.Color(249.0f/255.0f,159.0f/255.0f,165.0f/255.0f);
		if(isEmptySlot)
		{
			tweens[inx].Play(false);
		}
		else
		{
			tweens[inx].Play(true);
		}
		
	}

	/// <summary>
	/// For each of the three columns (slot i in front, i+3 behind), compares the player's nearest
	/// usable pet with the enemy's nearest filled slot, and shows a marker pair when restrictionMap
	/// says one class beats the other.
	/// </summary>
	protected void refreshPetType(Com.BradeRio.MoeOfLegends.GameServer.Protocol.PID[] disableArr)
	{
		// Item1 true means the slot counts as empty (no unit, or its unit is listed in
		// disableArr); Item2 holds the pet's class when the slot is filled.
		var arr = new Tuple<bool,int>[6];
		for(int i=0; i<selfSlotBtnArr.Length; i++)
		{
			arr[i] = new Tuple<bool,int>(true,0);
			var slot = selfSlotBtnArr[i].UserData as Com.BradeRio.MoeOfLegends.GameServer.Protocol.FightFormationSlot;
			if(slot.UnitId == null)
			{
				continue;
			}
			// Pets listed in disableArr are treated like empty slots.
			if(disableArr != null && disableArr.Any(m => m.Compare(slot.UnitId)))
			{
				continue;
			}
			arr[i].Item1 = false;
			// The class comes from the pet found by PID in storage, via its inventory code in the
			// mob hero config.
			var invCode = MoeOfLegends.Util.gameMan.storage.findPetFromPID(slot.UnitId).InvCode;
			var invInfo = MoeOfLegends.Util.confMan.mobHeroConf.getInfoById(invCode);
			var petClazz = invInfo.clazz;
			arr[i].Item2 = petClazz;
		}
		for(int i=0; i<arr.Length; i++)
		{
			// Only i from 0 to 2 does work, since each pass covers the column pair i and i+3; all
			// four markers of the column are hidden first.
			if(i <= 2)
			{
				this.enemySlotStateSpr[i].gameObject.SetActive(false);
				this.selfSlotStateSpr[i].gameObject.SetActive(false);
				this.enemySlotStateSpr[i+3].gameObject.SetActive(false);
				this.selfSlotStateSpr[i+3].gameObject.SetActive(false);

				//前排有宠物
				if(arr[i].Item1 == false)
				{
					// The enemy's front slot is used when filled, otherwise its back slot i+3, and
					// the filled front player pet is compared with it.
					if(saveEnemyClazz[i]!=-1)
					{
						// Example: a pet of class 0 against enemy class 2 gives restrictionMap[0]
						// = 2, so the pet's marker gets ui_spr_zhandoukezhi. Against enemy class
						// 1, restrictionMap[1] = 0 matches the pet, so the next branch swaps the
						// two sprite names.
						if(saveEnemyClazz[i]==restrictionMap[arr[i].Item2])
						{
							this.selfSlotStateSpr[i].spriteName="ui_spr_zhandoukezhi";
							this.enemySlotStateSpr[i].spriteName="ui_spr_zhandoubeike";
							this.enemySlotStateSpr[i].gameObject.SetActive(true);
							this.selfSlotStateSpr[i].gameObject.SetActive(true);
						}
						else if(restrictionMap[saveEnemyClazz[i]]==arr[i].Item2)
						{
							this.selfSlotStateSpr[i].spriteName="ui_spr_zhandoubeike";
							this.enemySlotStateSpr[i].spriteName="ui_spr_zhandoukezhi";
							this.enemySlotStateSpr[i].gameObject.SetActive(true);
							this.selfSlotStateSpr[i].gameObject.SetActive(true);
						}
						else
						{
							this.enemySlotStateSpr[i].gameObject.SetActive(false);
							this.selfSlotStateSpr[i].gameObject.SetActive(false);
						}
					}
					else
					{
						this.enemySlotStateSpr[i].gameObject.SetActive(false);
						// The enemy front slot is empty, so the pet is compared with the enemy's
						// back slot i+3 instead.
						if(saveEnemyClazz[i+3]!=-1)
						{
							if(saveEnemyClazz[i+3]==restrictionMap[arr[i].Item2])
							{
								this.selfSlotStateSpr[i].spriteName="ui_spr_zhandoukezhi";
								this.enemySlotStateSpr[i+3].spriteName="ui_spr_zhandoubeike";
								this.enemySlotStateSpr[i+3].gameObject.SetActive(true);
								this.selfSlotStateSpr[i].gameObject.SetActive(true);
							}
							else if(restrictionMap[saveEnemyClazz[i+3]]==arr[i].Item2)
							{
								this.selfSlotStateSpr[i].spriteName="ui_spr_zhandoubeike";
								this.enemySlotStateSpr[i+3].spriteName="ui_spr_zhandoukezhi";
								this.enemySlotStateSpr[i+3].gameObject.SetActive(true);
								this.selfSlotStateSpr[i].gameObject.SetActive(true);
							}
							else
							{
								this.enemySlotStateSpr[i+3].gameObject.SetActive(false);
								this.selfSlotStateSpr[i].gameObject.SetActive(false);
							}
						}
						else
						{
							this.enemySlotStateSpr[i+3].gameObject.SetActive(false);
						}
					}
				}
				else
				{
					// With no usable player pet in front, the back slot i+3 stands in, with the
					// same front-then-back choice on the enemy side.
					this.selfSlotStateSpr[i].gameObject.SetActive(false);
					//前排为空时由后排宠物判断
					if(arr[i+3].Item1 == false)
					{
						if(saveEnemyClazz[i]!=-1)
						{
							if(saveEnemyClazz[i]==restrictionMap[arr[i+3].Item2])
							{
								this.selfSlotStateSpr[i+3].spriteName="ui_spr_zhandoukezhi";
								this.enemySlotStateSpr[i].spriteName="ui_spr_zhandoubeike";
								this.enemySlotStateSpr[i].gameObject.SetActive(true);
								this.selfSlotStateSpr[i+3].gameObject.SetActive(true);
							}
							else if(restrictionMap[saveEnemyClazz[i]]==arr[i+3].Item2)
							{
								this.selfSlotStateSpr[i+3].spriteName="ui_spr_zhandoubeike";
								this.enemySlotStateSpr[i].spriteName="ui_spr_zhandoukezhi";
								this.enemySlotStateSpr[i].gameObject.SetActive(true);
								this.selfSlotStateSpr[i+3].gameObject.SetActive(true);
							}
							else
							{
								this.enemySlotStateSpr[i].gameObject.SetActive(false);
								this.selfSlotStateSpr[i+3].gameObject.SetActive(false);
							}
						}
						else
						{
							this.enemySlotStateSpr[i].gameObject.SetActive(false);
							if(saveEnemyClazz[i+3]!=-1)
							{
								if(saveEnemyClazz[i+3]==restrictionMap[arr[i+3].Item2])
								{
									this.selfSlotStateSpr[i+3].spriteName="ui_spr_zhandoukezhi";
									this.enemySlotStateSpr[i+3].spriteName="ui_spr_zhandoubeike";
									this.enemySlotStateSpr[i+3].gameObject.SetActive(true);
									this.selfSlotStateSpr[i+3].gameObject.SetActive(true);
								}
								else if(restrictionMap[saveEnemyClazz[i+3]]==arr[i+3].Item2)
								{
									this.selfSlotStateSpr[i+3].spriteName="ui_spr_zhandoubeike";
									this.enemySlotStateSpr[i+3].spriteName="ui_spr_zhandoukezhi";
									this.enemySlotStateSpr[i+3].gameObject.SetActive(true);
									this.selfSlotStateSpr[i+3].gameObject.SetActive(true);
								}
								else
								{
									this.enemySlotStateSpr[i+3].gameObject.SetActive(false);
									this.selfSlotStateSpr[i+3].gameObject.SetActive(false);
								}
							}
							else
							{
								this.enemySlotStateSpr[i+3].gameObject.SetActive(false);
							}
						}
					}
					else
					{
						// No usable player pet in either row of this column, so no marker is shown
						// for it.
						this.selfSlotStateSpr[i+3].gameObject.SetActive(false);
					}
				}
			}
		}
	}

	protected void setSlotTargetTypeIcon(Com.BradeRio.MoeOfLegends.GameServer.Protocol.PID[] disableArr)
	{
		// Same filtering as refreshPetType: each slot's spr_type icon is hidden, then shown with
		// the pet's class icon only for a filled slot whose unit is not in disableArr.
		for(int i=0; i<selfSlotBtnArr.Length; i++)
		{
			var slot = selfSlotBtnArr[i].UserData as Com.BradeRio.MoeOfLegends.GameServer.Protocol.FightFormationSlot;
			var typeSpr = this.getChildControl<UISprite>("spr_type", 0, selfSlotBtnArr[i].transform);
			typeSpr.cachedGameObject.SetActive(false);
			if(slot.UnitId == null)
			{
				continue;
			}
			if(disableArr != null && disableArr.Any(m => m.Compare(slot.UnitId)))
			{
				continue;
			}
			typeSpr.cachedGameObject.SetActive(true);
			var invCode = MoeOfLegends.Util.gameMan.storage.findPetFromPID(slot.UnitId).InvCode;
			var invInfo = MoeOfLegends.Util.confMan.mobHeroConf.getInfoById(invCode);
			var petClazz = invInfo.clazz;
			typeSpr.spriteName = MOLHero.classIconSpriteNames[petClazz];
		}
	}

	protected virtual void onPetPanelBackRefresh()
	{

	}

	protected void initEnemy(MobPartyConf.Info mobPartyInfo)
	{
		// The six first-wave hero ids of the mob party, in slot order.
		int[]enemyArr = new int[6] { mobPartyInfo.wave1Slot0HeroId,
			mobPartyInfo.wave1Slot1HeroId, 
			mobPartyInfo.wave1Slot2HeroId,
			mobPartyInfo.wave1Slot3HeroId,
			mobPartyInfo.wave1Slot4HeroId,
			
			mobPartyInfo.wave1Slot5HeroId };
		initEnemy (enemyArr);
	}

	protected void initEnemy(int[]enemyArr)
	{


		// enemyArr needs an entry for each enemy button, and an id of 0 marks an empty slot.
		for(int i=0; i<enemySlotBtnArr.Length; i++)
		{
			var tween = this.getChildControl<UITweener>("spr_background", 0, enemySlotBtnArr[i].CachedTr);
			var spr = this.getChildControl<UISprite>("spr_type", 0, enemySlotBtnArr[i].CachedTr);

			// Empty slot: the background tween is reversed, the type icon and state marker are
			// hidden, and -1 is recorded so refreshPetType skips it.
			if(enemyArr[i] == 0)
			{
				tween.Play(false);
				spr.cachedGameObject.SetActive(false);
				enemySlotStateSpr[i].gameObject.SetActive(false);
				saveEnemyClazz.Add(-1);    
			}
			else
			{
				// Filled slot: the background plays forward, the button and its avatar child are
				// activated, and the class icon and saved class come from the hero's mob hero
				// config.
				tween.Play(true);
				var avatarTrs = this.getChildControl<UnityEngine.Transform>("avatar", 0, enemySlotBtnArr[i].CachedTr);
				((UnityEngine.Component)enemySlotBtnArr[i]).gameObject.SetActive(true);
				((UnityEngine.Component)avatarTrs).gameObject.SetActive(true);
				MobHeroConf.Info mobHeroInfo = MoeOfLegends.Util.confMan.mobHeroConf.getInfoById(enemyArr[i]);
				MobResourceConf.Info resInfo = MoeOfLegends.Util.confMan.mobResourceConf.getInfoById(mobHeroInfo.resId);

				var invCode = enemyArr[i];
				var invInfo = MoeOfLegends.Util.confMan.mobHeroConf.getInfoById(invCode);
				var petClazz = invInfo.clazz;
				spr.cachedGameObject.SetActive(true);
				spr.spriteName = MOLHero.classIconSpriteNames[petClazz];
				saveEnemyClazz.Add(petClazz);
                // Loaded into the "Small" group like the player's avatars, targeting this slot's
                // avatar child.
                MoeOfLegends.Util.resMan.loadResource(@"prefabs/characters/" + resInfo.filename, resInfo.objectName, typeof(MOLMob), 0, onUIAvatarLoaded, avatarTrs, "Small");
                MoeOfLegends.Util.resMan.loadResource(@"prefabs/animations/" + resInfo.animFilename, "idle1", typeof(UnityEngine.AnimationClip), 0, MoeOfLegends.Util.onUIAvatarAnimationLoaded, avatarTrs, "Small");
			}
		}
	}

	protected void onEquipBtnClicked(NGUIExtraControl sender)
	{
		// The smithy panel is opened over this widget: its root panel gets depth 3, its scroll and
		// sub panels get depth 4, and it is moved to local z -440.
		MoeOfLegends.Util.nguiExtraMan.showWidgetWithLoading("UI/panel_smithy2", "panel_smithy2", w=>
		                                                   {
									var smithy = w as SmithyPanel2;

				smithy.GetComponentInChildren<UIPanel>().depth = 3;
				var tfm = smithy.transform.Set();
				tfm.SetLocalPZ(-440);
				smithy.scrollIconSubPanel.scrollView.GetComponent<UIPanel>().depth = 4;


				
				smithy.bagSubPanel.transform.parent.GetComponent<UIPanel>().depth  = 4;
				smithy.equipmentSubPanel.GetComponent<UIPanel>().depth  = 4;
				var synthesis = smithy.synthesisPanel.Instance.GetComponent<SmithySynthesisSubPanel2>();
				synthesis.synthesisCategory.scrollView.GetComponent<UIPanel>().depth = 4;
				// Only the first child of the bag sub panel that has a UIPanel is raised.
				foreach(var t in smithy.bagSubPanel.transform)
				{
					if(((UnityEngine.Component)t).GetComponent<UIPanel>() != null)
					{
						((UnityEngine.Component)t).GetComponent<UIPanel>().depth = 4;
						break;
					}
				}


				// The backpack bag panel is raised in a callback, assigned before setup, that the
				// smithy invokes when its bag panel setup is over.
				smithy.onBagPanelSetupOver = ()=>
				{
					smithy.backpackPanel.bagPanel.transform.parent.GetComponent<UIPanel>().depth = 4;
				};
				smithy.equipmentSubPanel.toggleLight(false);
				smithy.scrollIconSubPanel.GetComponent<UIGrid>().repositionNow = true;

				//屏蔽返回ICon
				smithy.displayTipGetBtn = false;
				synthesis.synthesisFormula.displayTipGetBtn = false;
				if (synthesis.smithy != null)
				{
					synthesis.smithy.displayTipGetBtn = false;
				}
				
				// The smithy receives this widget's game object in setup; the equipment highlight
				// stays off during configuration and is turned on afterwards.
				smithy.setup(0, true, cachedGo);
				smithy.equipmentSubPanel.toggleLight(true);
			});
	}
	
	protected void onFormationBtnClicked(NGUIExtraControl sender)
	{

		// Without any pet in storage, a notice is shown and the pet panel is not opened.
		if(MoeOfLegends.Util.gameMan.storage.getInventories(MOLStorage.SlotType.PET).Count == 0)
		{
			MoeOfLegends.Util.nguiExtraMan.uiNotice.showNotice(MoeOfLegends.Util._("There is no pet in your party"), UnityEngine.Color.clear, UnityEngine.Color.clear);
			return;
		}
		MoeOfLegends.Util.nguiExtraMan.showWidgetWithLoading("UI/panel_pet2", "panel_pet2", w=>
		                                                   {
			var pet = w as PetPanel2;
			pet.GetComponentInChildren<UIPanel>().depth = 3;
			// The formation panel reports on close whether the formation changed. Only on a change
			// are the notice shown, the group skill tips reset and the subclass refresh hook run.
			pet.formationPanel.Instance.GetComponent<FormationPanel>().onPanelClose = (isChanged)=>
			{
				if(!isChanged)
				{
					return;
				}
				MoeOfLegends.Util.nguiExtraMan.uiNotice.showNotice(MoeOfLegends.Util._("Changes occurred, formation has been reset"), UnityEngine.Color.clear, UnityEngine.Color.clear);


				groupSkillTipPanel.resetSkills();

				onPetPanelBackRefresh();
			};
			pet.setup(2);
			pet.equipmentSubPanel.toggleLight(false);
		});
	}
	
	protected virtual void onStarWarBtnClicked(NGUIExtraControl sender)
	{

		// Fight start is refused until the "Small" group, which carries the avatar models and
		// clips, reports full progress.
		if(MoeOfLegends.Util.resMan.getGroupProgress("Small") < 1 )
		{
			MoeOfLegends.Util.nguiExtraMan.uiNotice.showNotice(MoeOfLegends.Util._("Please waiting current resource loading finished"), UnityEngine.Color.clear, UnityEngine.Color.clear);
			return;
		}

		if(onStarFightBtnClicked != null)
		{
			onStarFightBtnClicked();
		}
		// A self-destroying start re-shows the parent here, before destroying this widget's game
		// object.
		if (starWarDelSelf)
		{
			
			if(parent != null)
			{
				parent.SetActive(true);
			}
			
			
			GameObject.Destroy(base.gameObject);

		}

	}
	
	protected void onBtnCloseClicked(NGUIExtraControl sender)
	{
		MoeOfLegends.Util.nguiExtraMan.destroyWidget(this);
	}

	protected void onHelpBtnClicked(NGUIExtraControl sender)
	{
		var widget = MoeOfLegends.Util.nguiExtraMan.showWidget("UI/panel_help" , "panel_help");
		// The help panel is pushed to local z -550.
		widget.transform.Set().SetLocalPZ(-550);

	}

	/// <summary>
	/// Empty hooks for subclasses; initialize wires click, drag and drop on each player slot button
	/// to them.
	/// </summary>
	protected virtual void onFriendIconBtnDragged(NGUIExtraControl sender, Vector2 delta)
    {
    }

	protected virtual void onSlotBtnEmptyDrop(object userData)
	{

	}
	
	protected virtual void onSlotBtnClicked(NGUIExtraControl sender)
	{

	}

	protected virtual void onSlotBtnDrop(NGUIExtraControl sender, GameObject gameObj)
	{
		
	}
	
	protected void onUIAvatarLoaded(AssetBundle assetBundle, UnityEngine.Object asset, string url, string objectName, System.Type type, int version, object userData, string resGroup, float progress, string error)
	{
		// Acts only once progress reaches 1; a null asset at that point is logged as an error.
		if (progress >= 1f)
		{
			if (asset != null)
			{
				UnityEngine.Transform tfm = userData as UnityEngine.Transform;
				// The holder may have been destroyed while loading, in which case no model is
				// created.
				if (tfm != null && tfm)
				{
					// The model is placed at the holder's origin with no rotation and unit scale,
					// moved to the NGUI layer, and its collider is disabled.
					MOLMob mob = UnityEngine.Object.Instantiate(asset) as MOLMob;
					mob.name = objectName;
					UnityEngine.Transform t = mob.transform;
					t.parent = tfm;
					t.localPosition = UnityEngine.Vector3.zero;
					t.localRotation = UnityEngine.Quaternion.identity;
					t.localScale = UnityEngine.Vector3.one;
					MoeOfLegends.Util.setLayer(t, MoeOfLegends.Util.NGUI_LAYER);
					if (t.collider != null)
					{
						t.collider.enabled = false;
					}
				}
			}
			else
			{
				UnityEngine.Debug.LogError(string.Format("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
			}
		}
	}

	protected override void initialize()
	{
		base.initialize();
		// The class each class beats, as the fight's name panels mark it.
		restrictionMap[0] = 2;
		restrictionMap[1] = 0;
		restrictionMap[2] = 3;
		restrictionMap[3] = 1;
		// Callbacks registered here are removed in terminate, and each player slot button receives
		// the click, drag and drop hooks.
		registerNetworkMessage();
		foreach (var slotBtn in selfSlotBtnArr)
		{
			slotBtn.clickCallbacks.Add(onSlotBtnClicked);
			slotBtn.dragCallbacks.Add(onFriendIconBtnDragged);
			slotBtn.dropCallbacks.Add(onSlotBtnDrop);
		}
	}

	protected override void terminate()
	{
		unregisterNetworkMessage();
		base.terminate();
	}

	private void registerNetworkMessage()
	{
		MoeOfLegends.Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FIGHT_FORMATION_NTF, this.onFightFormationNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<Com.BradeRio.MoeOfLegends.GameServer.Protocol.FightFormationNotify>().deserialize);
		MoeOfLegends.Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FIGHT_CHANGE_FORMATION_RES2, this.onFightChangeFormationResponse2, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<Com.BradeRio.MoeOfLegends.GameServer.Protocol.FightChangeFormationResponse2>().deserialize);
	}

	private void unregisterNetworkMessage()
	{
		// Returns without removing anything when the game manager or its message manager is
		// already gone.
		if (MoeOfLegends.Util.gameMan == null || MoeOfLegends.Util.gameMan.msgMan == null)
		{
			return;
		}
		MoeOfLegends.Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FIGHT_FORMATION_NTF, this.onFightFormationNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<Com.BradeRio.MoeOfLegends.GameServer.Protocol.FightFormationNotify>().deserialize, true);
		MoeOfLegends.Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FIGHT_CHANGE_FORMATION_RES2, this.onFightChangeFormationResponse2, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<Com.BradeRio.MoeOfLegends.GameServer.Protocol.FightChangeFormationResponse2>().deserialize, true);
	}

	internal virtual bool onFightFormationNotify(byte majorId, int minorId, object msg)
    {
        // The default handlers only log an error when the message is not of the expected type, and
        // they always return true; subclasses override them.
        Com.BradeRio.MoeOfLegends.GameServer.Protocol.FightFormationNotify data = msg as Com.BradeRio.MoeOfLegends.GameServer.Protocol.FightFormationNotify;
        if (data != null)
        {
        }
        else
        {
            UnityEngine.Debug.LogError("Receive an interrupted FightFormationNotify message.");
        }
        return true;
    }

	internal virtual bool onFightChangeFormationResponse2(byte majorId, int minorId, object msg)
    {
        Com.BradeRio.MoeOfLegends.GameServer.Protocol.FightChangeFormationResponse2 data = msg as Com.BradeRio.MoeOfLegends.GameServer.Protocol.FightChangeFormationResponse2;
        if (data != null)
        {
            if (data.ErrorCode == Com.BradeRio.MoeOfLegends.GameServer.Protocol.FightChangeFormationErrorCode2.OK)
            {
            }
        }
        else
        {
            UnityEngine.Debug.LogError("Receive an interrupted FightChangeFormationResponse2 message.");
        }
        return true;
    }
}

/*
 * Builds a short row of recommended equipment buttons for the hero or pet shown by the owning
 * equipment panel, and routes clicks on those buttons to a synthesis formula widget or to an item
 * tooltip. toggleCommendedEquips filters configured items by slot, level bracket, class and
 * quality. It picks at most three of them by quality tier and hands their ids to
 * refreshCommendedEquips, which clones the hidden template button once per id. setup must supply
 * the equipment panel, the parent widget and the panels to hide before initialize creates the
 * shared SynthesisFormula widget under that parent. Clicking an item that has a formula opens that
 * widget; otherwise a tooltip appears, and its optional Get button leads the player to a dungeon,
 * arena, leaderboard, ruin or honor purchase.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Fenbemex.ExMethod;
using Fenbemex.ExMethod.Collection;
using Fenbemex.ExMethod.IOSSafeLinq;
using MoeOfLegends;
using System;

public sealed class RecommendedEquipSubPanel
	: NGUIExtraSubWidget
{
	//------------------------------------------property

	public bool displayGetBtn
	{
		// Reads straight from the formula widget, so it needs synthesisFormula to exist, which
		// only happens once initialize has run.
		get
		{
			return synthesisFormula.displayTipGetBtn;
		}
		
		set
		{
			// Stores a closure instead of writing to the widget. initialize applies it only while
			// creating synthesisFormula, so this has to be set before initialize runs for the
			// value to reach the widget.
			displayTipGetSetAct = ()=> value;
		}
	}
	
	//------------------------------------------public


	public NGUIExtraIconButton commendedEquipTemplateBtn;

	/// <summary>
	/// initialize parents the formula widget to parentPanel and hands it hidePanelArr, so these
	/// references must be in place before that happens.
	/// </summary>
	public void setup(EquipmentSubPanel equipPanel,
	                  NGUIExtraWidget parentPanel,
	                  GameObject[] hidePanelArr)
	{
		this.parentPanel = parentPanel;
		this.hidePanelArr = hidePanelArr;
		this.equipPanel = equipPanel;
	}
	

	/// <summary>
	/// The toggle argument is not read. Every call recomputes the list from config and the current
	/// unit, then rebuilds the buttons.
	/// </summary>
	public void toggleCommendedEquips(bool toggle)
	{
		//refresh equip list
		var roleLv = -1;
		// The slot currently selected in the quick-equip sub panel decides which equipment slot
		// the recommendations are for.
		var currSlotType = (MOLStorage.SlotType)equipPanel.quickEquipSubPanel.currSelectionSlotType;
		var roleClazz = MOLHero.Clazz.MAX;
		// The main role reads its level and class from the hero. Otherwise the pet whose Id
		// matches equipPanel.unitId is found in PET storage, and its level and class come from its
		// inventory code.
		if(equipPanel.isMainRole)
		{
			roleLv = Util.gameMan.hero.level;
			roleClazz = Util.gameMan.hero.clazz;
		}
		else
		{
			var idx = Util.gameMan.storage.findInventory(MOLStorage.SlotType.PET, (m)=> m.Id.Compare(equipPanel.unitId));
			roleLv = MOLStorage.getPetLevel(idx.InvCode);
			roleClazz = (MOLHero.Clazz)Util.confMan.mobHeroConf.getInfoById(idx.InvCode).clazz;
		}
		
		// Keeps trace entries whose item exists in the base config and whose roleLevel equals the
		// bracket Math.Max(1, roleLv/10*10): level 37 gives 30, and level 5 gives 0, which is
		// raised to 1. It then keeps equipment the unit can wear in the selected slot. The class
		// test reads bit (1<<clazz), so class 2 checks the value 4. Ids whose value divided by
		// 100000 equals 999 are dropped, as are exclusive equips. The result is ordered by
		// requireLevel, highest first.
		var filterInvBaseInfoArr = Util.confMan.invMtrlTraceConf.getJoinMap().ValuesToList()
			.Where((m)=> Util.confMan.invBaseConf.getUniqueIdMap().ContainsKey(m.invId))
				.Where((m)=> m.roleLevel == Math.Max(1, roleLv/10*10))
				.ConvertAll((m)=> Util.confMan.invBaseConf.getInfoById(m.invId))
				.Where((m)=> m.type == (int)MOLStorage.InventoryType.EQUIPMENT)
				.Where((m)=> m.requireLevel <= roleLv)
				.Where((m)=> m.id/100000 != 999)
				.Where((m)=> Util.confMan.invEquipConf.getUniqueIdMap().ContainsKey(m.id))
				.Where((m)=> Util.confMan.invEquipConf.getInfoById(m.id).slotType == (int)currSlotType)
				.Where((m)=> (m.requireClazzMask & (1<<(int)roleClazz)) != 0)
				.Where((m)=> MOLStorage.isExclusiveEquip(m.id) == false)
				.BaseSort((l, r)=> l.requireLevel-r.requireLevel).Reverse();

		// Splits the filtered items into one queue per quality value (5, 4, 3, 2), each sorted so
		// that Dequeue yields the highest requireLevel in that tier.
		var orangeQueue = filterInvBaseInfoArr.Where((m)=> m.quality == 5).BaseSort((l, r)=> l.requireLevel-r.requireLevel)
				.Reverse()
				.ToQueue();

		var purpleQueue = filterInvBaseInfoArr.Where((m)=> m.quality == 4).BaseSort((l, r)=> l.requireLevel-r.requireLevel)
				.Reverse()
				.ToQueue();

		var greenQueue = filterInvBaseInfoArr.Where((m)=> m.quality == 3).BaseSort((l, r)=> l.requireLevel-r.requireLevel)
				.Reverse()
				.ToQueue();

		var blueQueue = filterInvBaseInfoArr.Where((m)=> m.quality == 2).BaseSort((l, r)=> l.requireLevel-r.requireLevel)
				.Reverse()
				.ToQueue();

		var commendedEquipInvInfoList = new List<InvBaseConf.Info>();
	
		// The branches are tried in order and only the first match adds items. Orange, purple and
		// green together give three. Purple and green give two when there is no blue, or three
		// when there is. Green and blue give two, and green or blue alone give one. Any other mix,
		// such as orange with no purple, leaves the list empty, and the refresh then just clears
		// the old buttons.
		if(orangeQueue.Count > 0 && purpleQueue.Count > 0 && greenQueue.Count > 0)
		{
			commendedEquipInvInfoList.Add(orangeQueue.Dequeue());
			commendedEquipInvInfoList.Add(purpleQueue.Dequeue());
			commendedEquipInvInfoList.Add(greenQueue.Dequeue());
		}
		else if(purpleQueue.Count > 0 && greenQueue.Count > 0 && blueQueue.Count == 0)
		{
			commendedEquipInvInfoList.Add(purpleQueue.Dequeue());
			commendedEquipInvInfoList.Add(greenQueue.Dequeue());
		}
		else if(purpleQueue.Count > 0 && greenQueue.Count > 0 && blueQueue.Count > 0)
		{
			commendedEquipInvInfoList.Add(purpleQueue.Dequeue());
			commendedEquipInvInfoList.Add(greenQueue.Dequeue());
			commendedEquipInvInfoList.Add(blueQueue.Dequeue());
		}
	
		else if(greenQueue.Count > 0 && blueQueue.Count > 0)
		{
			commendedEquipInvInfoList.Add(greenQueue.Dequeue());
			commendedEquipInvInfoList.Add(blueQueue.Dequeue());
		}
		else if(greenQueue.Count > 0)
		{
			commendedEquipInvInfoList.Add(greenQueue.Dequeue());
		}
		else if(blueQueue.Count > 0)
		{
			commendedEquipInvInfoList.Add(blueQueue.Dequeue());
		}

		// Null entries are dropped before the ids are taken, because refreshCommendedEquips reads
		// config by id for each entry.
		refreshCommendedEquips
		(commendedEquipInvInfoList.Where((m)=> m != null).ConvertAll((m)=>m.id).ToArray());
	}


	//------------------------------------------private


	private EquipmentSubPanel equipPanel;
	private NGUIExtraWidget parentPanel;
	private GameObject[] hidePanelArr;
	/// <summary>
	/// Created once in initialize and reused across clicks. OnDisable and initialize hide it, and a
	/// click on an item that has a formula shows it.
	/// </summary>
	private SynthesisFormula synthesisFormula;
	/// <summary>
	/// Holds the pending displayGetBtn value until initialize can push it into the formula widget.
	/// </summary>
	private Func<bool> displayTipGetSetAct;

	/// <summary>
	/// The formula widget is parented to parentPanel rather than to this panel, so it has to be
	/// hidden explicitly when this panel is disabled.
	/// </summary>
	void OnDisable()
	{
		if(synthesisFormula != null)
		{
			synthesisFormula.CachedGo.SetActive(false);
		}
	}

	protected override void initialize()
	{
		base.initialize();

		// Falls back to a named child lookup when the template was not assigned in the inspector.
		if(commendedEquipTemplateBtn == null)
		{
			commendedEquipTemplateBtn = getChildControl<NGUIExtraIconButton>("btn_commend_equip_template");
		}
		// The template only serves as a clone source for refreshCommendedEquips and is never shown
		// itself.
		commendedEquipTemplateBtn.CachedGo.SetActive(false);

		// The guard keeps repeated initialize calls from creating a second formula widget.
		if(synthesisFormula == null)
		{
			synthesisFormula = Util.nguiExtraMan.showWidget("UI/synthesis_formula_sub_panel", "synthesis_formula") as SynthesisFormula;
			synthesisFormula.transform.parent = parentPanel.transform;
			synthesisFormula.otherHidePanelArr = this.hidePanelArr;
			synthesisFormula.CachedTr.localPosition = new Vector3(-246, -35, 0);
			// The value is applied through DelayInvoke rather than immediately.
			if(displayTipGetSetAct != null)
			{
				this.DelayInvoke(()=> synthesisFormula.displayTipGetBtn = displayTipGetSetAct());
			}

			// After a synthesis, this finds the panel_smithy2 object by name and resets its effect
			// object.
			synthesisFormula.synthesisActCallback = ()=>
			{
				var panel2 = GameObject.Find("panel_smithy2").GetComponent<SmithyPanel2>();
				panel2.synthesisFxGobj.ResetActive();
			};
		}
		 
		// The widget starts hidden; only onCommendEquipBtnClicked shows it.
		synthesisFormula.CachedGo.SetActive(false);
	}

	protected override void starting()
	{
		base.starting();
	}

	protected override void terminate()
	{
		base.terminate();
	}

	private List<NGUIExtraIconButton> commendedEquipBtnList = new List<NGUIExtraIconButton>();
	/// <summary>
	/// Each call destroys the previous buttons and then builds one clone of the template per id, in
	/// array order. An empty array just leaves the row empty.
	/// </summary>
	private void refreshCommendedEquips(int[] invCodeArr)
	{
		commendedEquipBtnList.DestroyAndClear();
		for(var i=0; i < invCodeArr.Length; ++i)
		{
			// Each clone copies the template's transform and is activated, because the template
			// itself stays inactive.
			var go = Instantiate(commendedEquipTemplateBtn.CachedGo) as GameObject;
			go.transform.Set(commendedEquipTemplateBtn.CachedTr);
			go.SetActive(true);
			var btn = go.GetComponent<NGUIExtraIconButton>();
			btn.showFrame(false);
			// An id of -1 still gets a button, but with no icon, no quality frame and no click
			// handler.
			if(invCodeArr[i] != -1)
			{
				var info = Util.confMan.invBaseConf.getInfoById(invCodeArr[i]);
				Util.resMan.loadResource("prefabs/icons/" + info.iconFileName, 
						info.iconFileName.Replace(".unity3d", string.Empty),
				        typeof(UIAtlas), 
						0,
				        Util.onUISpriteLoaded, 
				        new Util.UISpriteLoadedUserData(btn.contentSpr, info.iconSpriteName),
				        "Icon");
				btn.showFrame(true);
				btn.frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)info.quality);
				btn.clickCallbacks.Add(onCommendEquipBtnClicked);
			}
			btn.showContent(true);
			btn.collider.enabled = true;
			// Clicks read the item id back from UserData, so onCommendEquipBtnClicked and
			// commendEquipTip depend on this assignment.
			btn.UserData = invCodeArr[i];
			commendedEquipBtnList.Add(btn);
		}
		// The layout runs once, after every button has been added.
		commendedEquipBtnList.PositionGridHSort(new Vector2(-67,-197), 110, 0, 1);
	}

	/// <summary>
	/// Looks up the entry for the hero's exact level first and then for level 0, and returns null
	/// when neither key exists.
	/// </summary>
	private InvMaterialTraceConf.Info getInvMaterialTraceConfInfo(int invCode)
	{
		{
			var key = new InvMaterialTraceConf.JoinKey(invCode, Util.gameMan.hero.level);
			if(Util.confMan.invMtrlTraceConf.getJoinMap().ContainsKey(key))
			{
				return Util.confMan.invMtrlTraceConf.getInfoByJoin(key);
			}
		}

		{
			var key = new InvMaterialTraceConf.JoinKey(invCode, 0);
			if(Util.confMan.invMtrlTraceConf.getJoinMap().ContainsKey(key))
			{
				return Util.confMan.invMtrlTraceConf.getInfoByJoin(key);
			}
		}
		return null;
	}
		

	/// <summary>
	/// Opens the synthesis formula when some formula produces this item; otherwise it falls back to
	/// the item tooltip.
	/// </summary>
	private void onCommendEquipBtnClicked(NGUIExtraControl sender)
	{
		var invCode = (int)sender.UserData;
		// When no formula matches, FirstOrDefault on the dictionary yields a default pair whose
		// Value is null, which is what the next check relies on.
		var targetSynthesisItem = Util.confMan.invFormulaConf.getUniqueIdMap().FirstOrDefault((m)=> m.Value.finalInvCode == invCode);
		if(targetSynthesisItem.Value != null)
		{
			synthesisFormula.CachedGo.SetActive(true);
			synthesisFormula.parentPanel = this.parentPanel;
			synthesisFormula.otherHidePanelArr = this.hidePanelArr;
			// The parent and hide array are refreshed on the widget before it is shown, and the
			// formula itself is filled in 0.1 seconds later.
			this.DelayInvoke(()=> synthesisFormula.refreshTargetFormula(targetSynthesisItem.Value), 0.1f);
		}
		else
		{
			commendEquipTip(sender, invCode);
		}

	}

	private void commendEquipTip(NGUIExtraControl sender, int invCode)
	{
		// Returns early when any of the first three tooltips is already visible, so a second
		// tooltip is not stacked over an open one.
		if(Util.nguiExtraMan.uiTooltip.tooltips[0].CachedGo.activeSelf == true
		||	Util.nguiExtraMan.uiTooltip.tooltips[1].CachedGo.activeSelf == true
		||	Util.nguiExtraMan.uiTooltip.tooltips[2].CachedGo.activeSelf == true
		)
		{
			return;
		}

		var sprite = sender as NGUIExtraIconButton;
		var invId = (int)sender.UserData;
		var invInfo = Util.confMan.invBaseConf.getInfoById(invId);
		// Without the Get option the tooltip only shows the icon and item info. With it, a Get
		// button is added whose handler resolves where the item can be obtained.
		if(!displayGetBtn)
		{
			MOLStorage.setupInventoryTip(0,
			                             sprite.contentSpr.atlas, sprite.contentSpr.spriteName, invInfo,
			                             null, null, null);
		}
		else
		{
			MOLStorage.setupInventoryTip(0, sprite.contentSpr.atlas, sprite.contentSpr.spriteName, invInfo, Util._("Get"), 
			                             (btn)=> 
			{
				          // The same main-role or pet level source as in toggleCommendedEquips is
				          // used here, so the trace key is built with the same bracket rule.
				          var refreshInvCodeLv = 0;
                          if(equipPanel.isMainRole)
                          {
                              refreshInvCodeLv = Util.gameMan.hero.level;
                          }
                          else
                          {
                              var idx = Util.gameMan.storage.findInventory(MOLStorage.SlotType.PET, (m)=> m.Id.Compare(equipPanel.unitId));
                              refreshInvCodeLv = MOLStorage.getPetLevel(idx.InvCode);
                          }
				
				          var invCodeLv = Math.Max(1, refreshInvCodeLv / 10 * 10);
				
				          {
				        	  // Items with quality above 3 use level 0 as the key. Quality 4
				        	  // therefore looks up (invId, 0), while quality 3 at level 25 looks
				        	  // up (invId, 20).
				        	  if(invInfo.quality > 3)
				              {
				                  invCodeLv = 0;
				              }
				          }
				
				
				
				          // A missing trace key shows a notice, logs the key and every key in the
				          // map, and stops.
				          if(!Util.confMan.invMtrlTraceConf.getJoinMap().ContainsKey(
				                  new InvMaterialTraceConf.JoinKey(invId, invCodeLv)
				                                                                    ))
				          {
				              Util.nguiExtraMan.uiNotice.showNotice(Util._("TODO: Not find mat track conf!"), Color.clear, Color.clear);
				              Debug.LogError("not find inv mtrl trace conf" +
				                             " table" +
				                             " key: invCode: " + invId + " roleLv: " + invCodeLv);
				
				              Debug.LogError("Util.confMan.invMtrlTraceConf.getJoinMap(): " 
				                             + Util.confMan.invMtrlTraceConf.getJoinMap()
				                             	.ToString((m)=> "id:" + m.Key.invId + " lv: " + m.Key.roleLevel, ","));
				              return;
				          }
				
				
				          var invMtrlTraceInfo = Util.confMan.invMtrlTraceConf.getInfoByJoin
				              (
				                  new InvMaterialTraceConf.JoinKey(invId, invCodeLv)
				              );
				
				          // traceType 0 treats traceParam as a challenge team party id. Every
				          // other traceType treats it as a shop goods id.
				          if(invMtrlTraceInfo.traceType == 0)
				          {
				              var challengeTeamInfo = Util.confMan.challengeTeamConf.getInfoByPartyId(invMtrlTraceInfo.traceParam);
				              var mobPartyInfo = Util.confMan.mobPartyConf.getInfoById(challengeTeamInfo.partyId);
				              // The dungeon counts as locked when its required level exceeds the
				              // hero's level, or when it needs a prior party that is not in the
				              // player's challengeExploits.
				              if(challengeTeamInfo.requireLevel > Util.gameMan.hero.level
				                 || (challengeTeamInfo.requirePartyId != 0
				                     && !Util.gameMan.player.challengeExploits.ContainsKey(challengeTeamInfo.requirePartyId))
				                 )
				              {
				                  Util.nguiExtraMan.uiNotice.showNotice(string.Format(Util._("Related dungeon {0} yet unlocked"), mobPartyInfo.name), Color.clear, Color.clear);
				                  return;
				              }
				
				              // At hero level 6 or below, the hidden panels and the parent are
				              // destroyed and the challenge is requested from the server directly.
				              // Higher levels open the challenge map instead.
				              if(Util.gameMan.hero.level <= 6)
				              {
				                  hidePanelArr.SkipWhere((m)=> m == null)
				                      .ForEach((m)=> Util.nguiExtraMan.destroyWidget(m.GetComponent<NGUIExtraWidget>()));
				                  Util.nguiExtraMan.destroyWidget(parentPanel.GetComponent<NGUIExtraWidget>());
				                  var request = new ChallengeTeamRequest();
				                  request.Chapter = challengeTeamInfo.chapterId;
				                  request.MobPartyCode = challengeTeamInfo.partyId;
				                  Util.gameMan.msgMan.send((byte)request.MajorId, (int)request.MinorId, request, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<ChallengeTeamRequest>(null));
				                 
				              }
				              else
				              {
								  // In the main city the map opens only after walking to NPC 0. In
								  // other scenes it opens at once.
								  Util.nguiExtraMan.destroyWidget(this.parentPanel);
				                  if(Util.sceneMan.CurrentSceneTypes[0] == SceneMan.SceneType.MainCity)
				                  {
				                      var scene = Util.sceneMan.CurrentScenes[0].scene as MainScene;
				                      scene.gotoNPC(0, ()=> 
				                  	                {
				                      	                var panel = Util.nguiExtraMan.showWidget("UI/panel_challenge_map", "panel_challenge_map", "FunctionWidget") as ChallengeMapPanel;
				                      	                panel.setup(challengeTeamInfo.chapterId, challengeTeamInfo.partyId);
				                  	                });
				
				                  }
				                  else
				                  {
				                      var panel = Util.nguiExtraMan.showWidget("UI/panel_challenge_map", "panel_challenge_map", "FunctionWidget") as ChallengeMapPanel;
				                      panel.setup(challengeTeamInfo.chapterId, challengeTeamInfo.partyId);
				                  }
				              }
				          }
				          else
				          {
				              // Only HONOR and RUIN_COINS prices are handled below; other token
				              // types show nothing further.
				              var invShopInfo = Util.confMan.invShopConf.getInfoById(invMtrlTraceInfo.traceParam);
				              if(invShopInfo.priceTokenType == (int)MOLTokens.TokenType.HONOR)
				              {
				                  // A short balance shows a two-action prompt; a sufficient
				                  // balance asks to confirm a purchase.
				                  if(Util.gameMan.tokens.values[(int)MOLTokens.TokenType.HONOR] < invShopInfo.price)
				                  {
				                      // Starts true, and one prompt callback clears it. The later
				                      // callback opens the leaderboard only if it is still true,
				                      // so the two callbacks are mutually exclusive per prompt.
				                      var isCancel = true;
				                      var notice = Util.nguiExtraMan.uiNotice.showPrompt(
				                                                                         string.Format(Util._("The item need {0} honor" + 
				                                                                                              " (currently has {1} points),attack and arena can earn great amount of honor"),
				                                                                                       invShopInfo.price, 
				                                                                                       Util.gameMan.tokens.values[(int)MOLTokens.TokenType.HONOR]),
                                                                                       true,
				                                                                       true,
				                                                                       Color.clear, Color.clear,
				                                                                       (userData)=> 
				                                                                       {
				                          if(Util.gameMan.isSingleArenaUnlocked())
				                          {
				                              if(Util.sceneMan.CurrentSceneTypes[0] == SceneMan.SceneType.MainCity)
				                                  {
					                                  Util.nguiExtraMan.destroyWidget(this.synthesisFormula);
					                                  Util.nguiExtraMan.destroyWidget(parentPanel.GetComponent<NGUIExtraWidget>());
					                                  hidePanelArr.SkipWhere((m)=> m == null)
					                                      .ForEach((m)=> Util.nguiExtraMan.destroyWidget(m.GetComponent<NGUIExtraWidget>()));
					                                  var scene = Util.sceneMan.CurrentScenes[0].scene as MainScene;
					                                  scene.gotoNPC(4, ()=> Util.nguiExtraMan.showWidget("UI/panel_single_arena", "panel_single_arena", "FunctionWidget"));
				                                  }
				                              	  else
				                              	  {
				                                  	Util.nguiExtraMan.showWidget("UI/panel_single_arena", "panel_single_arena", "FunctionWidget");
				                              	  }
				                          }
				                          else
				                          {
				                              Util.nguiExtraMan.uiNotice.showNotice(
				                                  string.Format(Util._("The {0} is locked"), Util._("Single Arena"))
				                                  + "\n"
				                                  + GameMan.getNotUnlockTipTxt((int)Com.BradeRio.MoeOfLegends.GameServer.Protocol.FunctionCode.PVP_ARENA, Util._("Single Arena")),
				                                  Color.clear, Color.clear);
				                          }
				                                                                       },
				                                                                       null,
				                                                                       (userData)=> isCancel = false,
                                                                                       null,
				                                                                       (userData)=> 
				                                                                       {
				                          if(isCancel)
				                          {
				                              if(Util.sceneMan.CurrentSceneTypes[0] == SceneMan.SceneType.MainCity)
				                              {
					                              Util.nguiExtraMan.destroyWidget(this.synthesisFormula);
					                              Util.nguiExtraMan.destroyWidget(parentPanel.GetComponent<NGUIExtraWidget>());
				                                  hidePanelArr.SkipWhere((m)=> m == null)
				                                  	.ForEach((m)=> Util.nguiExtraMan.destroyWidget(m.GetComponent<NGUIExtraWidget>()));
					                              Util.nguiExtraMan.showWidgetWithLoading("UI/panel_leaderboard2", "panel_leaderboard2", 
					                                     (w) => (w as LeaderboardPanel2).setup(4, parentPanel, true), "FunctionWidget");
	
				                          	  }
				                          	  else
				                          	  {
				                              	Util.nguiExtraMan.showWidgetWithLoading("UI/panel_leaderboard2", "panel_leaderboard2", 
												    (w) => (w as LeaderboardPanel2).setup(4, parentPanel, true), "FunctionWidget");
                                          	  }
				                          }
				                                                                   }, null, string.Empty);
				                      // The button labels and title are overwritten after the
				                      // prompt is built.
				                      notice.okBtn.GetComponent<NGUIExtraButton>().textLab.text = Util._("Go to arena");
				                      notice.cancelBtn.GetComponent<NGUIExtraButton>().textLab.text = Util._("Send Flower");
				                      notice.titleLab.text = Util._("Lack of honor");
				                  }
				                  else
				                  {
				                  	// traceParam is copied into a local so the purchase callback
				                  	// sends the goods code that was current when the prompt
				                  	// opened.
				                  	var param = invMtrlTraceInfo.traceParam;
				                      Util.nguiExtraMan.uiNotice.showPrompt(string.Format(Util._("Immediately get {0}? Just {1} honor!"), 
				                                                                           Util.confMan.invBaseConf.getInfoById(invCode).name,
				                                                                           invShopInfo.price), false, true, Color.clear, Color.clear, 
				                                                            (userData2)=> 
				                                                            {
				                          var request = new ShopBuyGoodsRequest();
				                          request.GoodsCode = param;
				                          Util.gameMan.msgMan.send((byte)request.MajorId, (int)request.MinorId, request, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<ShopBuyGoodsRequest>(null));
				                      }, null, null, null, null, null, string.Empty);
				                  }
				
				
				              }
				              else if(invShopInfo.priceTokenType == (int)MOLTokens.TokenType.RUIN_COINS)
				              {
				                  // This prompt is shown without checking the ruin balance. Its
				                  // confirm action goes to the ruin panel when that feature is
				                  // unlocked, and otherwise shows the unlock hint.
				                  var notice = Util.nguiExtraMan.uiNotice.showPrompt(
				                      string.Format(Util._("The item need {0} ruin token (currently has {1} points),explore ruin can earn great amount of ruin token"),
				                                    invShopInfo.price, Util.gameMan.tokens.values[(int)MOLTokens.TokenType.RUIN_COINS]),
                                      false,
				                      true,
				                      Color.clear, Color.clear,
				                      (userData)=>
				                      {
				                          if(Util.gameMan.isRuinUnlocked())
				                          {
				                                  if(Util.sceneMan.CurrentSceneTypes[0] == SceneMan.SceneType.MainCity)
				                                  {
				                                      var scene = Util.sceneMan.CurrentScenes[0].scene as MainScene;
				                                  Util.nguiExtraMan.destroyWidget(parentPanel.GetComponent<NGUIExtraWidget>());
				                                      hidePanelArr.SkipWhere((m)=> m == null)
				                                          .ForEach((m)=> Util.nguiExtraMan.destroyWidget(m.GetComponent<NGUIExtraWidget>()));
				                                      scene.gotoNPC(5, ()=> Util.nguiExtraMan.showWidget("UI/panel_ruin", "panel_ruin", "FunctionWidget"));
				                                  }
				                          	  else
				                          	  {
				                              	Util.nguiExtraMan.showWidget("UI/panel_ruin", "panel_ruin", "FunctionWidget");
				                          	  }
				                          }
				                          else
				                          {
				                              Util.nguiExtraMan.uiNotice.showNotice(
				                                  string.Format(Util._("The {0} is locked"), Util._("Ruin")) 
				                                  + "\n"
				                                  + GameMan.getNotUnlockTipTxt((int)Com.BradeRio.MoeOfLegends.GameServer.Protocol.FunctionCode.RUIN, Util._("Ruin")),
				                                  Color.clear, Color.clear);
				                          }
				                      }, null, null, null, null, null, string.Empty
				                  );
				                  notice.okBtn.GetComponent<NGUIExtraButton>().textLab.text = Util._("Explore now");
				                  notice.titleLab.text = Util._("Lack of ruin token");
				              }
				          }
				
			},
			                             null, null, null);
		}
		// Slot 0 was the one set up by setupInventoryTip above, so tooltips[0] is the one shown at
		// the mouse.
		Util.nguiExtraMan.uiTooltip.tooltips[0].showWithMouse(Vector2.zero, Vector2.zero, false);
	}
}

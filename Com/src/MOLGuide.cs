/*
 * Runs scripted scene dialogues and a step-by-step player guide whose steps come from
 * configuration tables. At most one guide step is active at a time, held in
 * triggeredPlayerGuideInfo. triggerPlayerGuide picks the lowest-id eligible step whose trigger
 * matches, and onPlayerGuideTiggered shows it. completePlayerGuide checks the step's finish
 * condition before onPlayerGuideCompleted clears it and immediately tries the next unconditional
 * step. Finished steps live in completedPlayerGuideIdSet, which is rebuilt from
 * Util.settingMan.finishedGuideId on entering the game, can be rolled back by revertPlayerGuide,
 * and is fed by widget and server-message callbacks.
 */
using MoeOfLegends;
using System.Collections.Generic;
using UnityEngine;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

public partial class MOLGuide : MonoBehaviour {
	/// <summary>
	/// A step's triggerCondType is compared with this enum's ordinal, so UNCONDITIONAL is 0 and
	/// QUEST_REWARD is 3.
	/// </summary>
	public enum TriggerType {
		UNCONDITIONAL,
		UI_OPEN,
		UI_CLICK,
		QUEST_REWARD
	}
	/// <summary>
	/// Compared by ordinal with finishCondType. UNCONDITIONAL (0) also makes completePlayerGuide
	/// skip the parameter checks.
	/// </summary>
	public enum CompletionType {
		UNCONDITIONAL,
		UI_CLICK,
		SERVER_RESPONSE,
		UI_CLOSE,
		GOTO_NPC
	}

	/// <summary>
	/// Gates both triggerPlayerGuide and completePlayerGuide; while it is false, no step is started
	/// or finished.
	/// </summary>
	public bool isGuideActivated;
	/// <summary>
	/// One flag per scene-dialogue condition type, indexed by condType + 1, so condType -1 through
	/// 5 fit the seven slots.
	/// </summary>
	readonly bool[] isDialogueShown = new bool[7];

	/// <summary>
	/// Ids of guide steps treated as done. Eligibility, expiry and reverts all read and edit this
	/// set.
	/// </summary>
	readonly HashSet<int> completedPlayerGuideIdSet = new HashSet<int>();
	/// <summary>
	/// The single active step, or null when no step is shown.
	/// </summary>
	PlayerGuideConf.Info triggeredPlayerGuideInfo;

	public bool IsPlayerGuideShown {
		get { return triggeredPlayerGuideInfo != null; }
	}

	public PlayerGuideConf.Info TriggeredPlayerGuideInfo {
		get { return triggeredPlayerGuideInfo; }
	}

	/// <summary>
	/// Invoked with the step id after a step has been shown.
	/// </summary>
	public readonly List <System.Action <int>> guideTriggeredCallbacks = new List <System.Action <int>>();
	/// <summary>
	/// Invoked with the step id while the finished step is still active.
	/// </summary>
	public readonly List <System.Action <int>> guideCompletedCallbacks = new List <System.Action <int>>();

#region Dialogue
	/// <summary>
	/// Clears every condition-type flag so that each scene dialogue can play again.
	/// </summary>
	public void resetDialogue() {
		for (var dialogueTypeIndex = 0; dialogueTypeIndex < isDialogueShown.Length; ++dialogueTypeIndex) {
			isDialogueShown[dialogueTypeIndex] = false;
		}
	}
    /// <summary>
    /// Queues the scene dialogue panel the first time a mob party is challenged, at most once per
    /// condType until resetDialogue. Returns true only when a panel was queued. Returns false when
    /// this condType has already played, the party has a challenge record, no dialogue is
    /// configured for it, or a dialogue panel is already open.
    /// </summary>
    public bool showSceneDialogue(int mobPartyCode,int condType,int condParam,bool isNeedFinishFight=false,bool isEnemyOver=true,Transform dummyTr=null)
    {
        if (isDialogueShown[condType + 1])
        {
            return false;
        }
        if (Util.gameMan.player.challengeExploits.ContainsKey(mobPartyCode))
        {   //不是第一次进入副本
            return false;
        }
        if (!Util.confMan.sceneDialogueConf.getMultiPartyIdMap().ContainsKey(mobPartyCode))
        {   //没有对话内容
            return false;
        }
        if (SceneDialoguePanel.current == null)
        {
            // The RemoveAll below edits this new list only, leaving the list from the
            // configuration unchanged.
            var sceneDialogueList = new List<SceneDialogueConf.Info>(Util.confMan.sceneDialogueConf.getInfoByPartyId(mobPartyCode));
            sceneDialogueList.RemoveAll(sceneDialogueInfo =>
            {
                // With condType -1, only entries of type -1 whose condParam is at least the given
                // value are kept. For example, condParam 2 keeps entries with condParam 2 and 3
                // and drops those with 0 and 1.
                if (condType == -1)
                {   //没有任何条件，直接播放所有对话
                    return sceneDialogueInfo.condType != condType ||
                        (sceneDialogueInfo.condType == condType && sceneDialogueInfo.condParam < condParam);
                }
                else
                {   //有条件对话
                    // Any other condType keeps every entry of that type, whatever its condParam.
                    return sceneDialogueInfo.condType != condType;
                }
            });
            if (sceneDialogueList.Count > 0)
            {
                Util.nguiExtraMan.queueWidget("panel_scene_dialogue", delegate
                {
                    SceneDialoguePanel mSceneSceneDialoguePanel = Util.nguiExtraMan.showWidget("UI/panel_scene_dialogue", "panel_scene_dialogue", "DialogueWidget") as SceneDialoguePanel;
                    mSceneSceneDialoguePanel.setup(condType, sceneDialogueList,isNeedFinishFight,isEnemyOver,dummyTr);
                });
                // The flag is set when the panel is queued, not when it appears, so a repeat call
                // for this condType returns false while the panel is still waiting.
                isDialogueShown[condType + 1] = true;
                return true;
            }
        }
        return false;
    }
#endregion

#region Player Guide
	/// <summary>
	/// Returns the steps that may trigger now, in ascending id order. As a side effect it marks
	/// each step whose end level or end quest has passed as completed and raises finishedGuideId to
	/// the highest such id. Example: at hero level 10, a step that begins at 5 and ends at 20, with
	/// no quest bounds and a completed preId, is eligible.
	/// </summary>
	private List <PlayerGuideConf.Info> getTriggerablePlayerGuideInfoList() {
		List <PlayerGuideConf.Info> triggerablePlayerGuidePreConfList = new List <PlayerGuideConf.Info>();

		int minMainQuestCode = Util.gameMan.quest.minMainQuestCode();
		foreach (var playerGuideInfo in Util.confMan.playerGuideConf.getUniqueIdMap().Values) {
			if (playerGuideInfo.endRoleLevel <= Util.gameMan.hero.level 
				|| (playerGuideInfo.endQuestId != 0 	
					&& playerGuideInfo.endQuestId < minMainQuestCode)) {
				completedPlayerGuideIdSet.Add (playerGuideInfo.id);
				if (playerGuideInfo.id > Util.settingMan.finishedGuideId) {
					Util.settingMan.finishedGuideId = playerGuideInfo.id;
				}
			}

			// Expiry runs before these checks, so a step expired in this same pass is skipped as
			// completed.
			if (playerGuideInfo.beginRoleLevel > Util.gameMan.hero.level) {
				continue;
			}

			if (playerGuideInfo.beginQuestId != 0 && playerGuideInfo.beginQuestId >= minMainQuestCode) {
				continue;
			}

			if (isPlayerGuideCompleted (playerGuideInfo.id)) {
				continue;
			}

			if (playerGuideInfo.preId == 0 || isPlayerGuideCompleted (playerGuideInfo.preId)) {
				triggerablePlayerGuidePreConfList.Add (playerGuideInfo);
			}
		}

		// Ascending ids make triggerPlayerGuide prefer the lowest matching id.
		triggerablePlayerGuidePreConfList.Sort((l, r) => l.id - r.id); 

		return triggerablePlayerGuidePreConfList;
	}

	/// <summary>
	/// Does nothing while the guide is deactivated, while the hero level is 0, or while another
	/// step is shown. Otherwise the first eligible step matching the trigger kind and all four
	/// parameters becomes active. Strings compare by value, and the defaults (0, 0, "N/A", "N/A")
	/// match steps configured with exactly those values.
	/// </summary>
	public void triggerPlayerGuide(TriggerType triggerType = TriggerType.UNCONDITIONAL, int triggerParam1 = 0, int triggerParam2 = 0, string triggerParam3 = "N/A", string triggerParam4 = "N/A") {
		if (!isGuideActivated || Util.gameMan.hero.level == 0) {
			return;
		}

		if (IsPlayerGuideShown) {
			return;
		}

		List <PlayerGuideConf.Info> triggerablePlayerGuideInfoList = getTriggerablePlayerGuideInfoList ();
		for (int triggerablePlayerGuideIndex = 0, triggerablePlayerGuideCount = triggerablePlayerGuideInfoList.Count; triggerablePlayerGuideIndex < triggerablePlayerGuideCount; ++triggerablePlayerGuideIndex) {
			var triggerablePlayerGuideInfo = triggerablePlayerGuideInfoList [triggerablePlayerGuideIndex];
			if (triggerablePlayerGuideInfo.triggerCondType != (int) (triggerType)) {
				continue;
			}
			if (triggerablePlayerGuideInfo.triggerCondParam1 != triggerParam1) {
				continue;
			}
			if (triggerablePlayerGuideInfo.triggerCondParam2 != triggerParam2) {
				continue;
			}
			if (triggerablePlayerGuideInfo.triggerCondParam3 != triggerParam3) {
				continue;
			}
			if (triggerablePlayerGuideInfo.triggerCondParam4 != triggerParam4) {
				continue;
			}

			this.triggeredPlayerGuideInfo = triggerablePlayerGuideInfo;
			break;
		}

		// When nothing matches, the guide stays idle and no callbacks fire.
		if (TriggeredPlayerGuideInfo == null) {
			return;
		}

		onPlayerGuideTiggered ();
	}

	/// <summary>
	/// Unless isForce is set, the active step's finishCondType must equal completionType. For any
	/// type other than UNCONDITIONAL, finish params 1 to 3 must also match. finishCondParam4 is
	/// never compared because it carries display data. On success, the step and its whole preId
	/// chain are marked completed.
	/// </summary>
	public void completePlayerGuide(CompletionType completionType = CompletionType.UNCONDITIONAL, int completionParam1 = 0, int completionParam2 = 0, string completionParam3 = "N/A", string completionParam4 = "N/A", bool isForce = false) {
		if (!isGuideActivated || Util.gameMan.hero.level == 0) {
			return;
		}

		if (!IsPlayerGuideShown) {
			return;
		}
		if (!isForce) {
			if (TriggeredPlayerGuideInfo.finishCondType != (int)(completionType)) {
				return;
			}
			if (TriggeredPlayerGuideInfo.finishCondType != 0) {
				if (TriggeredPlayerGuideInfo.finishCondParam1 != completionParam1)
					return;
				if (TriggeredPlayerGuideInfo.finishCondParam2 != completionParam2)
					return;
				if (TriggeredPlayerGuideInfo.finishCondParam3 != completionParam3)
					return;
			}
		}

		var currentPlayerGuideInfo = TriggeredPlayerGuideInfo;
		// Lowers finishedGuideId to this step's id if it was higher; onPlayerGuideCompleted later
		// sets it to this id anyway.
		if (currentPlayerGuideInfo.id < Util.settingMan.finishedGuideId) {
			Util.settingMan.finishedGuideId = currentPlayerGuideInfo.id;
		}
		// Walks back through the preId links, marking each ancestor done. The loop stops at preId
		// 0 or when a lookup yields null.
		do {
			if (!isPlayerGuideCompleted (currentPlayerGuideInfo.id)) {
				completedPlayerGuideIdSet.Add (currentPlayerGuideInfo.id);
			}
			if (currentPlayerGuideInfo.preId != 0) {
				currentPlayerGuideInfo = Util.confMan.playerGuideConf.getInfoById (currentPlayerGuideInfo.preId);
			} else {
				currentPlayerGuideInfo = null;
			}
		} while (currentPlayerGuideInfo != null);

		onPlayerGuideCompleted ();
	}

	/// <summary>
	/// Marks each not-yet-completed step whose end level or end quest has passed, raising
	/// finishedGuideId as getTriggerablePlayerGuideInfoList does. If any step expired, the active
	/// step is dropped and the panel cleared, whichever step it was.
	/// </summary>
	public void expirePlayerGuide() {
		int minMainQuestCode = Util.gameMan.quest.minMainQuestCode();
		var expiredPlayerGuideCount = 0;
		foreach (var playerGuideInfo in Util.confMan.playerGuideConf.getUniqueIdMap().Values) {
			if (completedPlayerGuideIdSet.Contains (playerGuideInfo.id)) {
				continue;
			}

			if (playerGuideInfo.endRoleLevel <= Util.gameMan.hero.level 
				|| (playerGuideInfo.endQuestId != 0 	
					&& playerGuideInfo.endQuestId < minMainQuestCode)) {
				completedPlayerGuideIdSet.Add (playerGuideInfo.id);
				if (playerGuideInfo.id > Util.settingMan.finishedGuideId) {
					Util.settingMan.finishedGuideId = playerGuideInfo.id;
				}
				
				++expiredPlayerGuideCount;
			}
		}

		if (expiredPlayerGuideCount != 0) {
			onPlayerGuideExpired ();
		}
	}

	/// <summary>
	/// Rolls completion back to the given step's restoreId. Nothing happens for code 0, an unknown
	/// step, or restoreId 0.
	/// </summary>
	public void revertPlayerGuide(int guideCode) {
		if (guideCode == 0) {
			return;
		}

		var playerGuideInfo = Util.confMan.playerGuideConf.getInfoById (guideCode);
		if (playerGuideInfo == null || playerGuideInfo.restoreId == 0) {
			return;
		}

		var settledPlayerGuideCode = Util.settingMan.finishedGuideId;
		// If the restore point is at or below finishedGuideId, completed ids from restoreId upward
		// are forgotten. For example, finishedGuideId 120 with restoreId 100 drops 100 and above,
		// so those steps can trigger again. Otherwise every configured id below restoreId is
		// marked done.
		if (playerGuideInfo.restoreId <= settledPlayerGuideCode) {
			completedPlayerGuideIdSet.RemoveWhere(completedGuideCode => completedGuideCode >= playerGuideInfo.restoreId);
		} else {
			foreach(var playerGuideCode in Util.confMan.playerGuideConf.getUniqueIdMap().Keys) {
				if (playerGuideCode < playerGuideInfo.restoreId) {
					completedPlayerGuideIdSet.Add(playerGuideCode);
				}
			}
		}

		// onPlayerGuideReverted then recomputes finishedGuideId from the edited set.
		onPlayerGuideReverted ();
	}

	public bool isPlayerGuideCompleted(int guideCode) {
		return completedPlayerGuideIdSet.Contains (guideCode);
	}

	/// <summary>
	/// Rebuilds the set from finishedGuideId alone: every configured id not above it counts as
	/// completed, so a value of 50 marks all configured ids up to 50.
	/// </summary>
	public void resetCompletedPlayerGuides() {
		var settledPlayerGuideCode = Util.settingMan.finishedGuideId;
		completedPlayerGuideIdSet.Clear();

		foreach(var playerGuideCode in Util.confMan.playerGuideConf.getUniqueIdMap().Keys) {
			if (playerGuideCode <= settledPlayerGuideCode) {
				completedPlayerGuideIdSet.Add(playerGuideCode);
			}
		}
	}
#endregion

	/// <summary>
	/// While an arrow step (type 1) is active, its layout is re-read on every physics step and
	/// pushed to the guide panel. param1 supplies the offset, direction and arrow offset;
	/// finishCondParam4 supplies the mask rectangle and whether to place it directly.
	/// </summary>
	void FixedUpdate() {
		if (IsPlayerGuideShown && TriggeredPlayerGuideInfo.type == 1) {
			Vector2 guideOffset;
			int guideDirection;
			Vector2 guideArrowOffset;
			getPositionAndDirectionFrom2DFormatString (TriggeredPlayerGuideInfo.param1, out guideOffset, out guideDirection, out guideArrowOffset);
			
			Rect maskTransformRect;
			bool isSetPositionDirectly;
			getMaskRectFromString(TriggeredPlayerGuideInfo.finishCondParam4, out maskTransformRect, out isSetPositionDirectly);
			
			Util.gameMan.guidePanel.show(guideOffset, guideDirection, guideArrowOffset, maskTransformRect, TriggeredPlayerGuideInfo.param2, TriggeredPlayerGuideInfo.panelDepth, isSetPositionDirectly);		
		}
	}

#region Guide Behaviors
	void onPlayerGuideTiggered() {
		// Restarts the guide panel's forced-guide timer for the new step.
		Util.gameMan.guidePanel.timeInForceGuide = 0.0f;
		// The id is captured first because the OPEN_UI path below completes the step
		// synchronously. That clears triggeredPlayerGuideInfo and may activate the next step
		// before the callbacks run.
		var triggeredGuideId = TriggeredPlayerGuideInfo.id;
		switch (TriggeredPlayerGuideInfo.type) {
		case 0: // Dialogue
			{
				// The delegate reads TriggeredPlayerGuideInfo when the queued widget is shown, not
				// now. The last argument is false only when finishCondParam4 is exactly
				// "OFFLIGHT".
				Util.nguiExtraMan.queueWidget("panel_guide_dialogue", delegate {
					var guideDialoguePanel = Util.nguiExtraMan.showWidget("UI/panel_guide_dialogue", "panel_guide_dialogue", "DialogueWidget") as GuideDialoguePanel;
					guideDialoguePanel.setup(TriggeredPlayerGuideInfo.param1, TriggeredPlayerGuideInfo.panelDepth, TriggeredPlayerGuideInfo.finishCondParam4 != "OFFLIGHT");
				});
				break;
			}
		case 1:	// Arrow Guide
			{
				// Format "NPC|code|widget": blocks main-panel input and walks to the NPC. On
				// arrival it unblocks input, completes the step as GOTO_NPC and opens the widget.
				// A non-numeric code leaves npcCode at 0. Fewer than three parts, or a current
				// scene that is not MainScene, does nothing.
				if (TriggeredPlayerGuideInfo.finishCondParam4.StartsWith("NPC|")) {
					var maxChartSplitInfo = TriggeredPlayerGuideInfo.finishCondParam4.Split('|');
					if (maxChartSplitInfo.Length >= 3) {
						var npcCode = 0;
						int.TryParse(maxChartSplitInfo[1], out npcCode);
						var widgetName = maxChartSplitInfo[2];
						var mainScene = Util.sceneMan.CurrentScenes[0].scene as MainScene;
						if (mainScene != null) {
							Util.gameMan.mainPanel.blockGo.SetActive(true);
							mainScene.gotoNPC(npcCode, delegate{
								Util.gameMan.mainPanel.blockGo.SetActive(false);
								completePlayerGuide (CompletionType.GOTO_NPC);
								Util.nguiExtraMan.showWidget("UI/"+widgetName, widgetName, "FunctionWidget");
							});
						}
					}
				}
				else if (TriggeredPlayerGuideInfo.finishCondParam4.StartsWith("OPEN_UI|")) {
					// Format "OPEN_UI|widget": completes the step straight away, then opens the
					// widget.
					var maxChartSplitInfo = TriggeredPlayerGuideInfo.finishCondParam4.Split('|');
					if (maxChartSplitInfo.Length >= 2) {
						var widgetName = maxChartSplitInfo[1];
						// Like the NPC branch, this uses default params, so it only succeeds for
						// steps whose finish is GOTO_NPC with params 0, 0 and "N/A".
						completePlayerGuide(CompletionType.GOTO_NPC);
						// The first-recharge panel opens only while the SUM_RECHARGE token is at
						// most 300; any other widget always opens.
						if (widgetName!="panel_first_recharge" ||  Util.gameMan.tokens.values[(int)MOLTokens.TokenType.SUM_RECHARGE] <=300)
							Util.nguiExtraMan.showWidget ("UI/" + widgetName, widgetName, "FunctionWidget");
					}
				}
				break;
			}
		}
		// If the step was already completed above, callbacks for any step chained after it have
		// already run before these.
		guideTriggeredCallbacks.ForEach(cb => cb(triggeredGuideId));
	}

	/// <summary>
	/// Sets finishedGuideId to the highest id left in the set (0 if the set is empty), drops the
	/// active step, clears the panel and tries an unconditional trigger.
	/// </summary>
	void onPlayerGuideReverted() {
		int completedGuideIdDisplay = 0;
		foreach(var completedGuideId in completedPlayerGuideIdSet) {
			if (completedGuideId > completedGuideIdDisplay) {
				completedGuideIdDisplay = completedGuideId;
			}
		}

		Util.settingMan.finishedGuideId = completedGuideIdDisplay;

		triggeredPlayerGuideInfo = null;

		Util.gameMan.guidePanel.clear ();
		triggerPlayerGuide ();
	}

	/// <summary>
	/// Callbacks and PlayerFaq.checkGuide run while the step is still active. Then finishedGuideId
	/// becomes this id, and triggerPlayerGuide at once activates the next unconditional step,
	/// chaining steps that have no trigger condition.
	/// </summary>
	void onPlayerGuideCompleted() {
		guideCompletedCallbacks.ForEach(cb => cb(TriggeredPlayerGuideInfo.id));
		PlayerFaq.checkGuide(TriggeredPlayerGuideInfo.id);
		Util.settingMan.finishedGuideId = TriggeredPlayerGuideInfo.id;

		triggeredPlayerGuideInfo = null;

		Util.gameMan.guidePanel.clear ();
		triggerPlayerGuide ();
	}

	/// <summary>
	/// Unlike completion, this does not trigger a new step.
	/// </summary>
	void onPlayerGuideExpired() {
		triggeredPlayerGuideInfo = null;

		Util.gameMan.guidePanel.clear ();
	}

#endregion

#region Callbacks
	/// <summary>
	/// Lets a UI_OPEN step fire when its third trigger parameter names the opened widget.
	/// </summary>
	void onWidgetShow(NGUIExtraWidget widget) {
		triggerPlayerGuide (TriggerType.UI_OPEN, 0, 0, widget.name);
	}

	/// <summary>
	/// May complete a UI_CLOSE step whose third parameter names the closed widget. Closing the
	/// guide's own dialogue panel is ignored.
	/// </summary>
	void onWidgetDestroy(NGUIExtraWidget widget) {
        if (widget.name == "panel_guide_dialogue")
        {
            return;
        }
		completePlayerGuide (CompletionType.UI_CLOSE, 0, 0, widget.name, string.Empty);
		// This applies when a function widget closed while a step is still active, meaning the
		// close did not finish it. If the step at finishedGuideId has isCloseUIWithRestore set,
		// progress rolls back to that step's restore point.
		if (widget.tag == "FunctionWidget" && IsPlayerGuideShown && Util.settingMan.finishedGuideId != 0) {
			var finishedGuideInfo = Util.confMan.playerGuideConf.getInfoById(Util.settingMan.finishedGuideId);
			// !!! Close UI as interrupt guide process.
			if(finishedGuideInfo.isCloseUIWithRestore != 0) {
				revertPlayerGuide(Util.settingMan.finishedGuideId);
			}
		}
	}
#endregion

#region Network Callbacks
	/// <summary>
	/// Registers seven handlers, each with its deserializer. unregisterNetworkMessage removes the
	/// same seven with matching arguments, so the two lists must stay in step.
	/// </summary>
	internal void registerNetworkMessage() {
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_ENTER_GAME_RES, this.onPlayerEnterGameResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<PlayerEnterGameResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.HERO_INFO_NTF, this.onHeroInfoNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<HeroInfoNotify>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_GET_REWARD_RES, this.onQuestGetRewardResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<QuestGetRewardResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TREASURE_CARDS_LOOT_RES, this.onTreasureCardsLootResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<TreasureCardsLootResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FIGHT_CHANGE_FORMATION_RES2, this.onFightChangeFormationResponse2, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<FightChangeFormationResponse2>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_MOVE_RES, this.onInventoryMoveResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<InventoryMoveResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_STRENGTHEN_RES, this.onInventoryStrengthenResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<InventoryStrengthenResponse>().deserialize);
	}

	internal void unregisterNetworkMessage() {
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_ENTER_GAME_RES, this.onPlayerEnterGameResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<PlayerEnterGameResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.HERO_INFO_NTF, this.onHeroInfoNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<HeroInfoNotify>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_GET_REWARD_RES, this.onQuestGetRewardResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<QuestGetRewardResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TREASURE_CARDS_LOOT_RES, this.onTreasureCardsLootResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<TreasureCardsLootResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FIGHT_CHANGE_FORMATION_RES2, this.onFightChangeFormationResponse2, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<FightChangeFormationResponse2>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_MOVE_RES, this.onInventoryMoveResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<InventoryMoveResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_STRENGTHEN_RES, this.onInventoryStrengthenResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<InventoryStrengthenResponse>().deserialize, true);
	}

	/// <summary>
	/// After a successful entry, a returning player is never placed before the SELECT_ROLE step.
	/// The set is rebuilt from finishedGuideId before revertPlayerGuide edits it, and then the
	/// first unconditional step is tried.
	/// </summary>
	bool onPlayerEnterGameResponse(byte majorId, int minorId, object msg) {
		PlayerEnterGameResponse playerEnterGameResponse = msg as PlayerEnterGameResponse;
		if (playerEnterGameResponse != null) {
			if (playerEnterGameResponse.ErrorCode == PlayerEnterGameErrorCode.OK) {
				if (playerEnterGameResponse.EnterGameCount > 0) {
					if (Util.settingMan.finishedGuideId < (int)GameConst.UserGuideConst.SELECT_ROLE) {
						Util.settingMan.finishedGuideId = (int) GameConst.UserGuideConst.SELECT_ROLE;
					}
				}

				resetCompletedPlayerGuides ();
				revertPlayerGuide (Util.settingMan.finishedGuideId);
				triggerPlayerGuide ();

				Util.gameMan.hero.checkCheckIn();
			} else {
				Debug.LogError("Player enter game failed. ErrorCode: " + playerEnterGameResponse.ErrorCode);
			}
		} else {
			Debug.LogError("Receive an interrupted PlayerEnterGameResponse message.");
		}
		return true;
	}

	/// <summary>
	/// Hero data, possibly the level, has changed, so steps may have ended or become eligible.
	/// </summary>
	bool onHeroInfoNotify(byte majorId, int minorId, object msg) {
		HeroInfoNotify heroInfoNotify = msg as HeroInfoNotify;
		if (heroInfoNotify != null) {
			expirePlayerGuide ();
			triggerPlayerGuide ();
		} else {
			Debug.LogError("Receive an interrupted HeroInfoNotify message.");
		}
		return true;
	}

	/// <summary>
	/// Only a successful claim re-checks, and it tries an unconditional trigger rather than
	/// QUEST_REWARD.
	/// </summary>
	bool onQuestGetRewardResponse(byte majorId, int minorId, object msg) {
		QuestGetRewardResponse questGetRewardResponse = msg as QuestGetRewardResponse;
		if (questGetRewardResponse != null) {
			if (questGetRewardResponse.ErrorCode == QuestGetRewardErrorCode.OK) {
				expirePlayerGuide ();
				triggerPlayerGuide ();
			}
		} else {
			Debug.LogError("Receive an interrupted QuestGetRewardResponse message.");
		}
		return true;
	}

	/// <summary>
	/// Matches finish param1 against the message's MinorId and param2 against its error code as an
	/// int, so a step can wait for one response and outcome. The three handlers below do the same.
	/// </summary>
	bool onTreasureCardsLootResponse (byte majorId, int minorId, object msg) {
		TreasureCardsLootResponse treasureCardsLootResponse = msg as TreasureCardsLootResponse;
		if (treasureCardsLootResponse != null) {
			completePlayerGuide (CompletionType.SERVER_RESPONSE, (int)treasureCardsLootResponse.MinorId, (int)treasureCardsLootResponse.ErrorCode);
		} else {
			Debug.LogError("Receive an interrupted TreasureCardsLootResponse message.");
		}
		return true;
	}

	bool onFightChangeFormationResponse2 (byte majorId, int minorId, object msg) {
		FightChangeFormationResponse2 fightChangeFormationResponse = msg as FightChangeFormationResponse2;
		if (fightChangeFormationResponse != null) {
			completePlayerGuide(CompletionType.SERVER_RESPONSE, (int)fightChangeFormationResponse.MinorId, (int)fightChangeFormationResponse.ErrorCode);
		} else {
			Debug.LogError("Receive an interrupted FightChangeFormationResponse2 message.");
		}
		return true;
	}

	bool onInventoryMoveResponse(byte majorId, int minorId, object msg) {
		InventoryMoveResponse inventoryMoveResponse = msg as InventoryMoveResponse;
		if (inventoryMoveResponse != null) {
			completePlayerGuide (CompletionType.SERVER_RESPONSE, (int)inventoryMoveResponse.MinorId, (int)inventoryMoveResponse.ErrorCode);
		} else {
			Debug.LogError("Receive corrupted InventoryMoveResponse.");
		}
		return true;
	}

	bool onInventoryStrengthenResponse(byte majorId, int minorId, object msg) {
		InventoryStrengthenResponse inventoryStrengthenResponse = msg as InventoryStrengthenResponse;
		if (inventoryStrengthenResponse != null) {
			completePlayerGuide (CompletionType.SERVER_RESPONSE, (int)inventoryStrengthenResponse.MinorId, (int)inventoryStrengthenResponse.ErrorCode);
		} else {
			Debug.LogError("Receive corrupted InventoryStrengthenResponse.");
		}
		return true;
	}
#endregion
}

/*
 * Runs a card-draw screen: on start it asks the server for the card set, lays out one button per
 * card in a row, and steps through the LootStage states as the player shuffles and flips.
 * changeStage applies the UI and tween animation for each stage, and the shuffle chain's
 * completion moves on to SHUFFLED or LOOTED by itself. A flip sends a loot request, and its
 * response reveals the chosen card, removes it from cardItems and increments lootedCount.
 * lootedCount then indexes the price table and limits further flips. Network callbacks are added
 * in initialize and removed in terminate, and chainTween is the shared animation that closing
 * finishes early.
 */
using System;
using System.Collections.Generic;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using MoeOfLegends;
using Org.ValvoLix.Roc;
using Thrift.Protocol;
using Thrift.Transport;
using UnityEngine;

public sealed class TreasureCardsPanel : NGUIExtraWidget {
    /// <summary>
    /// Groups a card button with the child transforms it animates: the front and back faces turned
    /// during shuffle and reveal, and an effect object shown while a loot request is pending.
    /// </summary>
    private class CardItem {
        public NGUIExtraIconButton cardBtn;
        public Transform frontTr;
        public Transform backTr;
        public GameObject effectGo;
        public CardItem(NGUIExtraIconButton cardBtn, Transform frontTr, Transform backTr, GameObject effectGo) {
            this.cardBtn = cardBtn;
            this.frontTr = frontTr;
            this.backTr = backTr;
            this.effectGo = effectGo;
        }
    }
    /// <summary>
    /// PREPARE is the default until cards arrive and OK does nothing in it; UNSHUFFLED waits for
    /// the shuffle press, SHUFFLING plays the chain, SHUFFLED allows the first pick, and LOOTED
    /// shows results and any further paid picks.
    /// </summary>
    private enum LootStage {
        PREPARE,
        UNSHUFFLED,
        SHUFFLING,
        SHUFFLED,
        LOOTED
    }
    /// <summary>
    /// Horizontal spacing in local units between neighbouring cards; initCards also uses it to
    /// shift the row by half a slot per looted card.
    /// </summary>
    private const int CARD_OFFSET_X = 175;
	
    public NGUIExtraButton okBtn;
    public UILabel tipLab;
    public NGUIExtraIconButton cardBtnTemplate;
    public GameObject ghostGo;
    public UILabel loadingLab;
    public AudioClip shuffleAudio;
    public AudioClip chooseAudio;
    public GameObject aroundEffectSample;
    private LootStage lootStage;
    private TreasureCardsType treasureCardsType;
    /// <summary>
    /// Cards already taken: first derived from the server as MAX_GEN_COUNT minus the cards still
    /// offered, then incremented on each successful loot; it indexes LOOT_PRICE and is compared
    /// with getMaxLootCount.
    /// </summary>
    private int lootedCount;
    /// <summary>
    /// Card picked and awaiting the loot response; set in the confirm callback before the request
    /// is sent and cleared after a successful reveal.
    /// </summary>
    private CardItem lootedCardItem;
    /// <summary>
    /// Only cards that can still be picked; revealed cards are removed in the loot response.
    /// </summary>
    private readonly List<CardItem> cardItems = new List<CardItem>();
	
	/// <summary>
	/// These arrays are indexed by the TreasureCardsType value cast to int: full card count per
	/// type, flips allowed per type, and the gold cost of the flip at position lootedCount.
	/// </summary>
	public static readonly int[] MAX_GEN_COUNT = new int[]{5, 5};
    public static readonly int[] MAX_LOOT_COUNT = new int[]{5, 1};
	/// <summary>
	/// Index 0 of each row costs nothing, matching the free first flip; for type 0 with lootedCount
	/// 2 the next flip costs 10.
	/// </summary>
	public static readonly long[][] LOOT_PRICE = new long[][]{new long[]{0L, 5L, 10L, 50L, 100L}, new long[]{0L, 999999999999L, 999999999999L, 999999999999L, 999999999999L}};
	
	#region Property
	/// <summary>
	/// Heroes below level 10 get one flip whatever the type; otherwise the per-type limit applies,
	/// e.g. type 0 at level 12 allows 5.
	/// </summary>
	public int getMaxLootCount(int lootType) {
		if(Util.gameMan.hero.level < 10) {
			return 1;
		}
		return MAX_LOOT_COUNT[lootType];
	}
	#endregion
	
	/// <summary>
	/// The OK button and fight bar stay hidden until cards arrive; the reply is handled by
	/// onTreasureCardsGetResponse, registered in initialize.
	/// </summary>
	protected override void starting() {
		base.starting();
		okBtn.textLab.text = Util._("Shuffle");
		okBtn.CachedGo.SetActive(false);
		Util.gameMan.fightBarPanel.show(false);
		
		TreasureCardsGetRequest request = new TreasureCardsGetRequest();
		Util.gameMan.msgMan.send<TreasureCardsGetRequest>((byte)request.MajorId, (int)request.MinorId, request, ThriftSerializerPool.getInstance().getSerializer<TreasureCardsGetRequest>(null));
	}
	
	/// <summary>
	/// Finishing the chain first makes its completion callbacks run before the tween is destroyed;
	/// the chain is held in a local, as its completion callback clears chainTween.
	/// </summary>
	internal override void closing() {
		// Finishing the chain first lets its completion callbacks run before the tween is
		// destroyed; the chain is held in a local because its completion callback clears
		// chainTween.
		if(chainTween != null) {
			GoTweenChain chain = chainTween;
			chain.complete();
			chain.destroy();
		}
		
		base.closing();
	}
	
    internal override void pushing(bool isIn, float delay) {
        base.pushing(isIn, delay);
		
    }
	
    internal override void popping(bool isIn, float delay) {
        base.popping(isIn, delay);
		
    }
	
	/// <summary>
	/// Builds one button per server card from the template and then enters UNSHUFFLED, which shows
	/// the shuffle button.
	/// </summary>
	private void initCards(List<TreasureCardInfo> cards) {
		if(cardBtnTemplate != null) {
			// Schedules forceContinue, which presses OK for the player so the panel moves on if
			// left idle; each call acts on whatever stage is current when it fires.
			Invoke("forceContinue", 900f);
			Invoke("forceContinue", 910f);
			Invoke("forceContinue", 910f);
			// Swaps the last card with the one at the index from Util.randValue, so a randomly
			// chosen card ends up in the final slot.
			int lastIndex = Util.randValue(cards.Count);
			TreasureCardInfo lastCard = cards[cards.Count - 1];
			cards[cards.Count - 1] = cards[lastIndex];
			cards[lastIndex] = lastCard;
			for(int i = 0; i < cards.Count; ++i) {
				TreasureCardInfo card = cards[i];
				NGUIExtraIconButton cardBtn = (NGUIExtraIconButton)Instantiate(cardBtnTemplate);
				cardBtn.name = @"card_" + i;
				cardBtn.CachedTr.parent = cardBtnTemplate.CachedTr.parent;
				// Worked example: lootedCount 2 and i 1 give template x plus 175*2/2 plus 1*175,
				// i.e. x + 350.
				cardBtn.CachedTr.localPosition = new Vector3(cardBtnTemplate.CachedTr.localPosition.x + (CARD_OFFSET_X * lootedCount) / 2 + (i + 0) * CARD_OFFSET_X, cardBtnTemplate.CachedTr.localPosition.y, cardBtnTemplate.CachedTr.localPosition.z);
				cardBtn.CachedTr.localRotation = Quaternion.identity;
				cardBtn.CachedTr.localScale = Vector3.one;
				InvBaseConf.Info info = Util.confMan.invBaseConf.getInfoById(card.InvCode);
				cardBtn.textLab.text = info.name;
				// A count label is written only for stacks above one; otherwise the layer keeps
				// the template's text.
				if(card.Count > 1) {
				cardBtn.txtLayers[0].text = card.Count.ToString();
				}
				cardBtn.frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)(info.quality));
				// The atlas key is the icon file name with its .unity3d suffix removed.
				Util.resMan.loadResource(@"prefabs/icons/" + info.iconFileName, info.iconFileName.Replace(".unity3d", string.Empty), typeof(UIAtlas), 0, Util.onUISpriteLoaded, new Util.UISpriteLoadedUserData(cardBtn.contentSpr, info.iconSpriteName), @"Icon");
				// UserData holding the info marks a face-up card: onBtnCardClicked shows its
				// tooltip instead of looting it, and SHUFFLED clears it again.
				cardBtn.UserData = info;
				cardBtn.clickCallbacks.Add(onBtnCardClicked);
				cardBtn.CachedGo.SetActive(true);
				cardBtn.showOverlayer(0, true);
				// The front, back and effect children are looked up by name on each clone.
				cardItems.Add(new CardItem(cardBtn, Util.getChildBone(cardBtn.CachedTr, "front"), Util.getChildBone(cardBtn.CachedTr, "back"), Util.getChildBone(cardBtn.CachedTr, @"effect").gameObject));
			}
			
			changeStage(LootStage.UNSHUFFLED);
		} else {
			Debug.LogError(@"You must set card template first.");
		}
	}
	
	/// <summary>
	/// Animation currently playing, or null; each chain clears it from its own completion callback.
	/// </summary>
	private GoTweenChain chainTween;
	/// <summary>
	/// SHUFFLING starts an animation whose completion calls back in with the next stage, so that
	/// step needs no further input.
	/// </summary>
	private void changeStage(LootStage lootStage) {
		this.lootStage = lootStage;
		switch(lootStage) {
		case LootStage.UNSHUFFLED:
			okBtn.CachedGo.SetActive(true);
			break;
		case LootStage.SHUFFLING:
			chainTween = new GoTweenChain(new GoTweenCollectionConfig().setIterations(1)
								.onComplete(
									(AbstractGoTween tween) => {
										chainTween = null;
										// With nothing looted yet the player goes on to the free
										// first pick; a reopened panel with earlier loot goes
										// straight to LOOTED.
										changeStage(lootedCount == 0 ? LootStage.SHUFFLED : LootStage.LOOTED);
									}
								)
							);
			chainTween.autoRemoveOnComplete = true;
			// flow1 turns every front face edge-on, flow2 the back faces, flow3 gathers all cards
			// to the centre and flow4 spreads them back; tweens in a flow start together and the
			// chain plays the flows in turn.
			GoTweenFlow flow1 = new GoTweenFlow(new GoTweenCollectionConfig().setIterations(1));
			GoTweenFlow flow2 = new GoTweenFlow(new GoTweenCollectionConfig().setIterations(1));
			GoTweenFlow flow3 = new GoTweenFlow(new GoTweenCollectionConfig().setIterations(1));
			GoTweenFlow flow4 = new GoTweenFlow(new GoTweenCollectionConfig().setIterations(1));
			okBtn.CachedGo.SetActive(false);
			for(int i = 0, cnt = cardItems.Count; i < cnt; ++i) {
				CardItem cardItem = cardItems[i];
				cardItem.cardBtn.Enable = false;
				// Once the front is edge-on, the face content is hidden and overlayer 1 replaces
				// overlayer 0, so the card reads as face-down.
				GoTween frontTween = Go.to(cardItem.frontTr, 0.20f, new GoTweenConfig().localRotation(new Vector3(0, 90, 0))
										.setEaseType(GoEaseType.QuadIn)
										.onComplete(
											(AbstractGoTween tween) => {
												cardItem.cardBtn.showText(false);
												cardItem.cardBtn.showTextlayer(0, false);
												cardItem.cardBtn.showContent(false);
												cardItem.cardBtn.showFrame(false);
												cardItem.cardBtn.showOverlayer(0, false);
												cardItem.cardBtn.showOverlayer(1, true);
											}
										)
									);
				flow1.insert(0f, frontTween);
				GoTween backTween = Go.to(cardItem.backTr, 0.20f, new GoTweenConfig().localRotation(new Vector3(0, 90, 0))
										.setEaseType(GoEaseType.QuadOut)
									);
				flow2.insert(0f, backTween);
				// Captured before any tween runs, so flow4 returns each card to its laid-out slot.
				Vector3 oriPos = cardItem.cardBtn.CachedTr.localPosition;
				GoTween posTween = Go.to(cardItem.cardBtn.CachedTr, 0.5f, new GoTweenConfig().localPosition(Vector3.zero)
										.setEaseType(GoEaseType.ElasticOut)
									);
				flow3.insert(0f, posTween);
				GoTween posTween2 = Go.to(cardItem.cardBtn.CachedTr, 0.30f, new GoTweenConfig().localPosition(oriPos)
										.setEaseType(GoEaseType.QuadOut)
									);
				flow4.insert(0f, posTween2);
			}
			chainTween.append(flow1);
			chainTween.append(flow2);
			// The gather and spread play only when more than one card of the type remains; type 0
			// with lootedCount 4 leaves 5-4=1, so the cards just turn over.
			if((MAX_GEN_COUNT[(int)treasureCardsType] - lootedCount) > 1) {
				chainTween.appendDelay(0.1f);
				chainTween.append(flow3);
				chainTween.appendDelay(0.1f);
				chainTween.append(flow4);
			}
			chainTween.playForward();
			break;
		case LootStage.SHUFFLED:
			okBtn.CachedGo.SetActive(true);
			okBtn.textLab.text = Util._("Loot");
			// Clearing UserData makes later clicks loot rather than show tooltips.
			for(int i = 0, cnt = cardItems.Count; i < cnt; ++i) {
				NGUIExtraIconButton cardBtn = cardItems[i].cardBtn;
				cardBtn.UserData = null;
				cardBtn.Enable = true;
			}
			randomGhostPosition();
			tipLab.text = Util._("Flip the first card is FREE.");
			okBtn.CachedGo.SetActive(false);
			break;
		case LootStage.LOOTED:
			okBtn.CachedGo.SetActive(true);
			okBtn.textLab.text = Util._("Finish");
			// With flips left, the tip shows the price of the next one; type 0 after one flip
			// shows 5.
			if(lootedCount < getMaxLootCount((int)treasureCardsType)) {
				long price = LOOT_PRICE[(int)treasureCardsType][lootedCount];
				tipLab.text = string.Format(Util._("Pay [f5d53e]{0}[-] gold icons to flip another card."), price);
			} else {
				// Low-level heroes on CHALLENGE_NORMAL are capped at one flip by getMaxLootCount
				// and get their own message.
				if(treasureCardsType == TreasureCardsType.CHALLENGE_NORMAL && Util.gameMan.hero.level < 10) {
					tipLab.text = Util._("Want to draw more cards? Take it easy. It will be available soon.");
				} else {
					tipLab.text = Util._("There is no more loot count.");
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// Acts as an OK press in whatever stage is current.
	/// </summary>
	private void forceContinue() {
		onBtnOkClicked(okBtn);
	}
	
	/// <summary>
	/// Places ghostGo at the x of a randomly chosen card, keeping its own y and z, when both
	/// conditions hold; it is hidden otherwise, including when no cards remain.
	/// </summary>
	private void randomGhostPosition() {
		if(lootedCount < getMaxLootCount((int)treasureCardsType) && Util.gameMan.hero.level < 0) {
			ghostGo.SetActive(true);
			int index = 0;
			if(cardItems.Count > 0) {
				System.Random random = new System.Random();
				index = random.Next(0, (cardItems.Count - 1));
				ghostGo.transform.localPosition = new Vector3(cardItems[index].cardBtn.gameObject.transform.localPosition.x, ghostGo.transform.localPosition.y, ghostGo.transform.localPosition.z);
			} else {
				ghostGo.SetActive(false);
			}
		} else {
			ghostGo.SetActive(false);
		}
	}
	
    /// <summary>
    /// One button serves three stages: shuffle, pick a card for the player, then close.
    /// </summary>
    void onBtnOkClicked(NGUIExtraControl sender) {
		switch(lootStage) {
		case LootStage.UNSHUFFLED:
			if(shuffleAudio != null) {
				NGUITools.PlaySound(shuffleAudio);
			}
			changeStage(LootStage.SHUFFLING);
			break;
		case LootStage.SHUFFLED:
			if(chooseAudio != null) {
				NGUITools.PlaySound(chooseAudio);
			}
			// Goes through onBtnCardClicked, so the pick passes the same limit, busy, price and
			// gold checks as a manual click.
			onBtnCardClicked(cardItems[UnityEngine.Random.Range(0, cardItems.Count - 1)].cardBtn);
			break;
		case LootStage.LOOTED:
			Util.nguiExtraMan.destroyWidget(this);
			// After the panel is destroyed, the current scene is popped unless it is the main
			// city.
			if(Util.sceneMan.CurrentSceneTypes[0] != SceneMan.SceneType.MainCity) {
				Util.sceneMan.pop();
			}
			break;
		}
    }
	
    /// <summary>
    /// Once the flip limit is reached, clicks only show tooltips for face-up cards; before that, a
    /// face-up card shows its tooltip and a face-down card in SHUFFLED or LOOTED is looted.
    /// </summary>
    void onBtnCardClicked(NGUIExtraControl sender) {
		NGUIExtraIconButton cardBtn = sender as NGUIExtraIconButton;
		if(cardBtn != null) {
		InvBaseConf.Info info = cardBtn.UserData as InvBaseConf.Info;
		if(lootedCount >= getMaxLootCount((int)treasureCardsType)) {
		if(info != null) {
			// An open tooltip is left as it is.
			if(Util.nguiExtraMan.uiTooltip.tooltips[0].CachedGo.activeSelf) {
			return;
			}
			MOLStorage.setupInventoryTip(0, cardBtn.contentSpr.atlas, cardBtn.contentSpr.spriteName, info);
			Util.nguiExtraMan.uiTooltip.tooltips[0].showWithMouse();
		}
		} else {
			// Ignores clicks while a loot request is pending; setDoing marks the request after it
			// is sent.
			if(Util.gameMan.isDoing(GameMan.DoingThing.TREASURE_CARDS_LOOT)) {
				return;
			}
			
			// Finds the CardItem for the clicked button, lights its effect and sends the loot
			// request; the response handler reads lootedCardItem to know which card to reveal.
			NGUIExtraNotice.ButtonCallback onYesCallback = (object userData) => {
				for(int i = 0, cnt = cardItems.Count; i < cnt; ++i) {
					if(cardItems[i].cardBtn.Equals(cardBtn)) {
						lootedCardItem = cardItems[i];
						break;
					}
				}
				if(lootedCardItem != null) {
					if(chooseAudio != null) {
						NGUITools.PlaySound(chooseAudio);
					}
					lootedCardItem.effectGo.SetActive(true);
					TreasureCardsLootRequest request = new TreasureCardsLootRequest();
					Util.gameMan.msgMan.send<TreasureCardsLootRequest>((byte)request.MajorId, (int)request.MinorId, request, ThriftSerializerPool.getInstance().getSerializer<TreasureCardsLootRequest>(null));
					Util.gameMan.setDoing(GameMan.DoingThing.TREASURE_CARDS_LOOT, 0f);
				} else {
					Debug.LogError(@"Can't find your selected card.");
				}
			};
			if(info != null) {
			if(Util.nguiExtraMan.uiTooltip.tooltips[0].CachedGo.activeSelf) {
			return;
			}
			MOLStorage.setupInventoryTip(0, cardBtn.contentSpr.atlas, cardBtn.contentSpr.spriteName, info);
			Util.nguiExtraMan.uiTooltip.tooltips[0].showWithMouse();
			} else if(lootStage == LootStage.SHUFFLED || lootStage == LootStage.LOOTED) {
			// The first flip (lootedCount 0) skips price and prompt; later ones read LOOT_PRICE,
			// so the second flip of type 0 costs 5.
			if(lootedCount > 0) {
				long price = LOOT_PRICE[(int)treasureCardsType][lootedCount];
				// Too little gold opens the recharge flow instead of the prompt; its callback
				// receives that widget as a RechargePanel.
				if(Util.gameMan.tokens.values[(int)MOLTokens.TokenType.GOLD_COIN] < price) {
				Util.gameMan.tokens.onNoMoreGoldCoins((w) => {
					(w as RechargePanel).setVipBtn(false);
				});
				} else {
				// The prompt is handed onYesCallback, so a paid request is sent from the prompt.
				Util.nguiExtraMan.uiNotice.showPrompt(string.Format(Util._("Pay {0} gold coins to loot a card."), price)
												, false
												, true
												, Color.clear
												, Color.clear
												, onYesCallback
												, null
												, null
												, null
												, null
												, null
												, "enable_loot_treasure_card_pay_notice");
				}
			} else {
				onYesCallback.Invoke(null);
			}
			}
		}
		}
    }
	
	/// <summary>
	/// Handlers are registered here and removed in terminate with the same handler and deserializer
	/// pair.
	/// </summary>
	protected override void initialize() {
		base.initialize();
		registerNetworkMessage();
	}

	protected override void terminate() {
		unregisterNetworkMessage();
		base.terminate();
	}

	private void registerNetworkMessage() {
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TREASURE_CARDS_GET_RES, this.onTreasureCardsGetResponse, ThriftSerializerPool.getInstance().getSerializer<TreasureCardsGetResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TREASURE_CARDS_LOOT_RES, this.onTreasureCardsLootResponse, ThriftSerializerPool.getInstance().getSerializer<TreasureCardsLootResponse>().deserialize);
	}

	private void unregisterNetworkMessage() {
		// Skips unregistering when the game manager or its message manager is already gone.
		if (Util.gameMan == null || Util.gameMan.msgMan == null) {
			return;
		}
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TREASURE_CARDS_GET_RES, this.onTreasureCardsGetResponse, ThriftSerializerPool.getInstance().getSerializer<TreasureCardsGetResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TREASURE_CARDS_LOOT_RES, this.onTreasureCardsLootResponse, ThriftSerializerPool.getInstance().getSerializer<TreasureCardsLootResponse>().deserialize, true);
	}

	/// <summary>
	/// On OK, stores the type, derives lootedCount from how many cards the server still offers
	/// (type 0 with 3 cards gives 2) and builds the row; an expired reward goes straight to LOOTED.
	/// Returns true in every case.
	/// </summary>
	internal bool onTreasureCardsGetResponse(byte majorId, int minorId, object msg) {
		TreasureCardsGetResponse r = msg as TreasureCardsGetResponse;
		if(r != null) {
		loadingLab.cachedGameObject.SetActive(false);
		switch(r.ErrorCode) {
		case TreasureCardsGetErrorCode.OK:
		treasureCardsType = r.Type;
		lootedCount = MAX_GEN_COUNT[(int)treasureCardsType] - r.Cards.Count;
		initCards(r.Cards);
		break;
		case TreasureCardsGetErrorCode.REWARD_HAS_EXPIRED:
		changeStage(LootStage.LOOTED);
		break;
		}
		} else {
		Debug.LogError(@"Receive an interrupted TreasureCardsGetResponse message.");
		}
        return true;
    }
	
    bool onTreasureCardsLootResponse(byte majorId, int minorId, object msg) {
		TreasureCardsLootResponse r = msg as TreasureCardsLootResponse;
		if(r != null) {
		// The pending effect is turned off before the error code is read, so it also clears on
		// failure.
		lootedCardItem.effectGo.SetActive(false);
		if(r.ErrorCode == 0) {
			InvBaseConf.Info info = Util.confMan.invBaseConf.getInfoById(r.Card.InvCode);
			lootedCardItem.cardBtn.textLab.text = info.name;
			if(r.Card.Count > 1) {
				lootedCardItem.cardBtn.txtLayers[0].text = r.Card.Count.ToString();
			} else {
				// Cleared explicitly because the button may still hold the count that initCards
				// wrote for the card it first showed.
				lootedCardItem.cardBtn.txtLayers[0].text = string.Empty;
			}
			lootedCardItem.cardBtn.frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)(info.quality));
			// Cards of quality 4 and above get an extra effect parented to the front face.
			if(info.quality >= 4) {
				GameObject aroundEffectGo = (GameObject)Instantiate(aroundEffectSample);
				aroundEffectGo.transform.parent = lootedCardItem.frontTr;
				aroundEffectGo.transform.eulerAngles = new Vector3(0, 90, 0);
				aroundEffectGo.transform.localPosition = new Vector3(0, 20, 0);
				aroundEffectGo.transform.localScale = Vector3.one;
			}
			Util.resMan.loadResource(@"prefabs/icons/" + info.iconFileName, info.iconFileName.Replace(".unity3d", string.Empty), typeof(UIAtlas), 0, Util.onUISpriteLoaded, new Util.UISpriteLoadedUserData(lootedCardItem.cardBtn.contentSpr, info.iconSpriteName), @"Icon");
			lootedCardItem.cardBtn.UserData = info;
			chainTween = new GoTweenChain(new GoTweenCollectionConfig().setIterations(1)
								.onComplete((AbstractGoTween tween) => {
									chainTween = null;
								})
							);
			chainTween.autoRemoveOnComplete = true;
			// The lift scales with the card's x, e.g. x 350 gives (30, 60, 0); the front face
			// moves half at once and tweens the other half, ending a full delta up, while the back
			// face moves half.
			Vector3 delta = new Vector3(30 * lootedCardItem.cardBtn.CachedTr.localPosition.x / 350, 60, 0);
			// Copied because lootedCardItem is set to null below, before this completion callback
			// runs.
			CardItem cardItem = lootedCardItem;
			// Turns the back face flat again from its edge-on shuffle angle, then shows the face
			// content and swaps the overlayers back.
			GoTween backTween = Go.to(lootedCardItem.backTr, 0.15f, new GoTweenConfig().localRotation(new Vector3(0, 0, 0)).localPosition(delta/2, true).scale(1.1f)
									.setEaseType(GoEaseType.Linear)
									.onComplete((AbstractGoTween tween) => {
										cardItem.cardBtn.showText(true);
										cardItem.cardBtn.showTextlayer(0, true);
										cardItem.cardBtn.showContent(true);
										cardItem.cardBtn.showFrame(true);
										cardItem.cardBtn.showOverlayer(0, true);
										cardItem.cardBtn.showOverlayer(1, false);
									})
								);
			lootedCardItem.frontTr.localPosition += delta/2;
			GoTween frontTween = Go.to(lootedCardItem.frontTr, 0.15f, new GoTweenConfig().localRotation(new Vector3(0, 45, 0)).localPosition(delta/2, true).scale(1.2f)
									.setEaseType(GoEaseType.Linear)
								);
			GoTween frontTween2 = Go.to(lootedCardItem.frontTr, 1f, new GoTweenConfig().localRotation(new Vector3(0, 0, 0))
									.setEaseType(GoEaseType.ElasticOut)
								);
			// The chain plays the back turn, the front tilt, then the front's elastic settle to
			// zero rotation.
			chainTween.append(backTween);
			chainTween.append(frontTween);
			chainTween.append(frontTween2);
			chainTween.playForward();
			// After removal, later picks, the OK button's pick and SHUFFLED re-enabling see only
			// unrevealed cards.
			cardItems.Remove(lootedCardItem);
			lootedCardItem = null;
			++lootedCount;
			changeStage(LootStage.LOOTED);
			randomGhostPosition();
		} else if(r.ErrorCode == TreasureCardsLootErrorCode.REWARD_HAS_EXPIRED) {
			// An expired reward disables every remaining card before entering LOOTED, whose tip
			// text then replaces this message.
			for(int i = 0, cnt = cardItems.Count; i < cnt; ++i) {
				cardItems[i].cardBtn.Enable = false;
			}
			tipLab.text = Util._("Your reward is expired!");
			changeStage(LootStage.LOOTED);
		}
		} else {
		Debug.LogError(@"Receive corrupted TreasureCardsLootResponse.");
		}
		return true;
	}
}

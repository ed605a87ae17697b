/*
 * Runs a pet-training sub-panel. It shows the selected pet's exp bar, level against the hero's
 * level, seven attribute rows with next-step previews, the training cost, the silver held and the
 * train cooldown, and it sends a PetLevelupRequest when the train button is clicked or held. init
 * must run first: it links the parent PetPanel2 and its icon chooser, which supplies currPet, and
 * it builds holdAct, without which FixedUpdate does nothing. initialize registers four server
 * message handlers and terminate removes them. Those handlers refresh the labels, fire
 * onPetUpLevel when an inventory update changes the pet's level, and drive holdAct after each
 * level-up response.
 */
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Fenbemex;
using MoeOfLegends;
using Org.ValvoLix.Roc;
using System;
using System.Collections.Generic;
using UnityEngine;

public sealed class PetLevelupSubPanel2 : NGUIExtraSubWidget, IDynamicLoadMessage
{
	/// <summary>
	/// Serializable so the three labels of one attribute row can be assigned as a group in the
	/// Unity inspector; initialize fills any label left unassigned from children of that row's
	/// node.
	/// </summary>
	[Serializable]
	public class AttributeItem
	{
		public UILabel currLab;

		public UILabel nextLab;

		public UILabel nextAddValueLab;
	}

	/// <summary>
	/// initialize looks up row i under ATTRIBUTE_NODE_NAMES[i], and refresh writes attribute array
	/// entry j into attrLabs[j], so this order decides which stat each row displays.
	/// </summary>
	private readonly string[] ATTRIBUTE_NODE_NAMES = new string[]
	{
		"phy_atk",
		"phy_def",
		"mag_atk",
		"mag_def",
		"crit",
		"parry",
		"hp"
	};

	public UILabel gainExpLab;

	public UILabel needSilverLab;

	public UILabel haveSilverLab;

	public UILabel expLab;

	public UISlider expSld;

	public UILabel levelupCdLab;

	public UILabel lvInfoLab;

	/// <summary>
	/// initialize and refresh dereference entries 0 through 6, so each must be non-null by then;
	/// this initializer only sizes the array and leaves its elements null.
	/// </summary>
	public PetLevelupSubPanel2.AttributeItem[] attrLabs = new PetLevelupSubPanel2.AttributeItem[7];

	public NGUIExtraButton trainBtn;

	public List<NGUIExtraIconButton> petBtnList = new List<NGUIExtraIconButton>();

	/// <summary>
	/// Invoked by onInventoryNotify with true when the notified level differs from lastLevel; not
	/// invoked for notifications caused by selling.
	/// </summary>
	public Action<bool> onPetUpLevel;

	/// <summary>
	/// Lets FixedUpdate refresh the cooldown label once at least 1000 ms have passed, instead of on
	/// every fixed step.
	/// </summary>
	private TimerInMillis timer;

	/// <summary>
	/// Level recorded at the last matching inventory notify; 0 means not yet recorded. refresh with
	/// isChangeHero set reseeds it, so switching pets does not read as a level change.
	/// </summary>
	private int lastLevel;

	/// <summary>
	/// Set by refresh from the (level, quality) row. If no row matches, it keeps its previous
	/// value. While it is null, the click and hold paths send nothing.
	/// </summary>
	private PetLevelupPriceConf.Info petLevelupPriceInfo;

	private PetIconChoosePanel iconChoosePanel;

	private HoldAction holdAct;

	private PetPanel2 petPanel;

	/// <summary>
	/// Invoked at the end of starting, after the silver label has been filled.
	/// </summary>
	public Action startMessageCallback
	{
		get;
		set;
	}

	/// <summary>
	/// Null until init assigns iconChoosePanel; refresh and both train paths return early on null.
	/// </summary>
	private InventoryInfo currPet
	{
		get
		{
			if (this.iconChoosePanel != null)
			{
				return this.iconChoosePanel.currSelectedInv;
			}
			return null;
		}
	}

	public void init(PetPanel2 petPanel)
	{
		this.petPanel = petPanel;
		this.iconChoosePanel = petPanel.iconChoosePanel;
		// Mirrors the click checks, but each failed check calls holdAct.reset so a held button
		// stops repeating instead of retrying every tick. On success it sends through
		// onBtnTrainClicked and pauses holdAct; onPetLevelupResponse calls pause(false) after an
		// OK reply.
		Action rawAction = delegate
		{
			if (Util.gameMan.isDoing(GameMan.DoingThing.PET_TRAIN))
			{
				return;
			}
			if (this.currPet == null || this.petLevelupPriceInfo == null)
			{
				this.holdAct.reset(true, true);
				return;
			}
			int petLevel = MOLStorage.getPetLevel(this.currPet.InvCode);
			// A pet cannot pass the hero's level. For example, a pet at 30 with a hero at 30 shows
			// the notice and stops the repeat.
			if (petLevel >= Util.gameMan.hero.level)
			{
				Util.nguiExtraMan.uiNotice.showNotice(Util._("Pet reach max level"), Color.clear, Color.clear);
				this.holdAct.reset(true, true);
				return;
			}
			if (Util.gameMan.tokens.values[1] < this.petLevelupPriceInfo.costSilver)
			{
				// Opens the out-of-silver flow only when no NGUIExtraNoticePrompt is already under
				// the notice root, so repeated ticks do not stack prompts.
				if (Util.nguiExtraMan.uiNotice.rootTr.GetComponentInChildren<NGUIExtraNoticePrompt>() == null)
				{
					Util.gameMan.tokens.onNoMoreSilverCoins(delegate(NGUIExtraWidget w)
					{
						(w as AlchemyPanel).setup(petPanel.gameObject);
					});
				}
				this.holdAct.reset(true, true);
				return;
			}
			this.onBtnTrainClicked(this.trainBtn);
			this.holdAct.pause(true);
		};
		// Passing Time.time as the clock makes hold timing follow Unity's scaled game time.
		this.holdAct = new HoldAction(0.2f, 0.6f, rawAction, () => Time.time);
	}

	/// <summary>
	/// refrshAnimSlide chooses between animating the exp bar and setting it at once; isChangeHero
	/// reseeds lastLevel. Returns without changes when no pet is selected.
	/// </summary>
	public void refresh(bool refrshAnimSlide = true, bool isChangeHero = false)
	{
		if (this.currPet == null)
		{
			return;
		}
		if (refrshAnimSlide)
		{
			NGUIExtraSlider component = this.expSld.GetComponent<NGUIExtraSlider>();
			PetLevelupConf.Info info = null;
			// Ratio of current exp to the exp required at the next level: Exp 150 against 600
			// gives 0.25. When no row exists for level + 1, the bar is left alone here and handled
			// in the max-level branch below.
			if (Util.confMan.petLevelupConf.getUniqueLevelMap().ContainsKey(MOLStorage.getPetLevel(this.currPet.InvCode) + 1))
			{
				info = Util.confMan.petLevelupConf.getInfoByLevel(MOLStorage.getPetLevel(this.currPet.InvCode) + 1);
				component.setAnimTargetValue((float)this.currPet.Exp / (float)info.exp, 0.5f, GoEaseType.BounceIn, true);
			}
		}
		else
		{
			NGUIExtraSlider component2 = this.expSld.GetComponent<NGUIExtraSlider>();
			PetLevelupConf.Info info2 = null;
			if (Util.confMan.petLevelupConf.getUniqueLevelMap().ContainsKey(MOLStorage.getPetLevel(this.currPet.InvCode) + 1))
			{
				info2 = Util.confMan.petLevelupConf.getInfoByLevel(MOLStorage.getPetLevel(this.currPet.InvCode) + 1);
				component2.value = (float)this.currPet.Exp / (float)info2.exp;
			}
		}
		int petLevel = MOLStorage.getPetLevel(this.currPet.InvCode);
		if (isChangeHero)
		{
			this.lastLevel = petLevel;
		}
		// Four 30-slot arrays: the pet's fetched attributes, base attributes for its InvCode, base
		// attributes for InvCode + 1 (the next-step preview), and base attributes for the code one
		// quality higher.
		int[] array = new int[30];
		MOLStorage.fetchPetAttributes(this.currPet, ref array);
		int[] array2 = new int[30];
		MOLStorage.fetchPetBaseAttributes(this.currPet.InvCode, ref array2);
		int[] array3 = new int[30];
		MOLStorage.fetchPetBaseAttributes(this.currPet.InvCode + 1, ref array3);
		int[] array4 = new int[30];
		MOLStorage.fetchPetBaseAttributes(MOLStorage.addPetInvCodeQuality(this.currPet.InvCode, 1), ref array4);
		long num;
		int petExpSegementInfo = Util.gameMan.storage.getPetExpSegementInfo(this.currPet, out num);
		int[] array5 = new int[30];
		for (int i = 0; i < 30; i++)
		{
			// Integer division happens before the multiplication. With array4 at 103, array2 at 90
			// and segment 2, the result is (13 / 4) * 2 = 3 * 2 = 6, so remainders are dropped.
			array5[i] = (array4[i] - array2[i]) / 4 * petExpSegementInfo;
		}
		for (int j = 0; j <= 6; j++)
		{
			// Current value is fetched attribute plus segment bonus, and next is current plus the
			// base difference. Example: 200 + 6 = 206 now, and 206 + 12 = 218 next.
			int num2 = array[j] + array5[j];
			int num3 = array3[j] - array2[j];
			// When petLevel equals 70, the next column shows "Max" and the arrow and add-value
			// label are hidden.
			bool flag = petLevel == 70;
			this.attrLabs[j].nextLab.text = string.Format("[43ff3e]{0}[-]", (!flag) ? (num2 + num3).ToString() : "        Max");
			// The arrow and add-value label show only when the step gain is positive; a zero or
			// negative difference hides both.
			this.attrLabs[j].nextAddValueLab.cachedGameObject.SetActive(num3 > 0 && !flag);
			this.attrLabs[j].nextAddValueLab.transform.parent.FindAllChild<UISprite>("arrow").cachedGameObject.SetActive(num3 > 0 && !flag);
			this.attrLabs[j].currLab.text = num2.ToString();
			this.attrLabs[j].nextAddValueLab.text = string.Format("[43ff3e]{0}[-]", num3);
		}
		// Price rows are keyed by level and quality. A missing key leaves petLevelupPriceInfo at
		// its earlier value, which may belong to a previous pet or level.
		PetLevelupPriceConf.JoinKey key = new PetLevelupPriceConf.JoinKey(MOLStorage.getPetLevel(this.currPet.InvCode), MOLStorage.getPetQuality(this.currPet.InvCode));
		if (Util.confMan.petLevelupPriceConf.getJoinMap().ContainsKey(key))
		{
			this.petLevelupPriceInfo = Util.confMan.petLevelupPriceConf.getInfoByJoin(key);
		}
		if (this.petLevelupPriceInfo != null)
		{
			this.gainExpLab.text = string.Format("{0}[43ff3e]{1}[-]", Util._("Upgrade Exp:"), this.petLevelupPriceInfo.gainExp.ToString(F.WNoCol));
			long num4 = Util.gameMan.tokens.values[1];
			// Compares tokens.values[1] with costSilver to pick between the two cost label
			// colours.
			bool flag2 = num4 >= (long)this.petLevelupPriceInfo.costSilver;
			this.needSilverLab.text = string.Format("{0}[{2}]{1}[-]", Util._("Cost Silver:"), this.petLevelupPriceInfo.costSilver, (!flag2) ? "f65d42" : "43ff3e");
			PetLevelupConf.Info info3 = null;
			if (Util.confMan.petLevelupConf.getUniqueLevelMap().ContainsKey(MOLStorage.getPetLevel(this.currPet.InvCode) + 1))
			{
				info3 = Util.confMan.petLevelupConf.getInfoByLevel(MOLStorage.getPetLevel(this.currPet.InvCode) + 1);
			}
			// With no next-level row, the label reports max level and the bar is pinned to 1, both
			// set directly and animated.
			if (info3 != null)
			{
				this.expLab.text = string.Format("{0}/{1}", this.currPet.Exp, info3.exp);
			}
			else
			{
				this.expLab.text = Util._("Pet has reached the maximum level");
				this.expSld.value = 1f;
				NGUIExtraSlider component3 = this.expSld.GetComponent<NGUIExtraSlider>();
				component3.setAnimTargetValue(1f, 0.5f, GoEaseType.ElasticInOut, false);
			}
			// The level label takes one colour while the hero is above the pet, and the other
			// colour once they are equal.
			bool flag3 = Util.gameMan.hero.level > MOLStorage.getPetLevel(this.currPet.InvCode);
			this.lvInfoLab.text = string.Format("[{2}]Lv {0}/{1}[-]", MOLStorage.getPetLevel(this.currPet.InvCode), Util.gameMan.hero.level, (!flag3) ? "f65d42" : "43ff3e");
		}
	}

	/// <summary>
	/// With inv null, every button is redrawn from its own UserData. With inv set, only the button
	/// whose id matches on Time and ClockSeqAndNode is handled, and the loop then stops. For a DEL,
	/// the button is marked and a neighbour chosen, next before previous. It is removed after the
	/// loop only if a neighbour exists; a sole button stays and a notice is shown instead.
	/// </summary>
	public void refreshPetList(InventoryInfo inv = null)
	{
		NGUIExtraIconButton nGUIExtraIconButton = null;
		NGUIExtraIconButton nGUIExtraIconButton2 = null;
		int i = 0;
		int count = this.petBtnList.Count;
		while (i < count)
		{
			InventoryInfo inventoryInfo = this.petBtnList[i].UserData as InventoryInfo;
			if (inv == null || (inv.Id.Time == inventoryInfo.Id.Time && inv.Id.ClockSeqAndNode == inventoryInfo.Id.ClockSeqAndNode))
			{
				if (inv != null && inv.Op == InventoryOperation.DEL)
				{
					nGUIExtraIconButton = this.petBtnList[i];
					if (i + 1 < this.petBtnList.Count)
					{
						nGUIExtraIconButton2 = this.petBtnList[i + 1];
					}
					else if (i - 1 >= 0)
					{
						nGUIExtraIconButton2 = this.petBtnList[i - 1];
					}
				}
				else
				{
					// Icon data comes from inv when given, otherwise from the stored info. The
					// atlas loads asynchronously from "prefabs/icons/" plus the file name, with
					// ".unity3d" stripped to form the asset name. Util.onUISpriteLoaded then
					// applies iconSpriteName to contentSpr.
					InvBaseConf.Info infoById = Util.confMan.invBaseConf.getInfoById((inv == null) ? inventoryInfo.InvCode : inv.InvCode);
					this.petBtnList[i].frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)infoById.quality);
					this.petBtnList[i].showFrame(true);
					Util.resMan.loadResource("prefabs/icons/" + infoById.iconFileName, infoById.iconFileName.Replace(".unity3d", string.Empty), typeof(UIAtlas), 0, new ResourceMan.LoadingCallback(Util.onUISpriteLoaded), new Util.UISpriteLoadedUserData(this.petBtnList[i].contentSpr, infoById.iconSpriteName), "Icon", false, false);
					this.petBtnList[i].showContent(true);
					if (inv != null)
					{
						// Replaces UserData so later matches and redraws use the updated
						// inventory.
						this.petBtnList[i].UserData = inv;
					}
					// Overlayer 0 marks a pet that occupies a formation slot, matched by id
					// against each non-null slot's UnitId.
					bool flag = false;
					if (inventoryInfo != null)
					{
						foreach (FightFormationSlot current in Util.gameMan.player.formationSlots)
						{
							if (current != null && current.UnitId != null && inventoryInfo.Id.Time == current.UnitId.Time && inventoryInfo.Id.ClockSeqAndNode == current.UnitId.ClockSeqAndNode)
							{
								flag = true;
								break;
							}
						}
					}
					if (flag)
					{
						this.petBtnList[i].showOverlayer(0, true);
					}
					else
					{
						this.petBtnList[i].showOverlayer(0, false);
					}
				}
				if (inv != null)
				{
					break;
				}
			}
			i++;
		}
		// Removal happens after the loop, so petBtnList is not changed while it is being indexed.
		if (nGUIExtraIconButton != null)
		{
			if (nGUIExtraIconButton2 != null)
			{
				this.petBtnList.Remove(nGUIExtraIconButton);
				nGUIExtraIconButton.CachedGo.SetActive(false);
				UnityEngine.Object.Destroy(nGUIExtraIconButton.CachedGo);
			}
			else
			{
				Util.nguiExtraMan.uiNotice.showNotice(Util._("Your party don't have any pet already"), Color.clear, Color.clear);
			}
		}
	}

	/// <summary>
	/// Message handlers are registered before controls are resolved. Each field left empty in the
	/// inspector is looked up by child name. The train button gets two handlers: press feeds
	/// holdAct, and click sends a single request.
	/// </summary>
	protected override void initialize()
	{
		base.initialize();
		registerNetworkMessage();
		if (this.gainExpLab == null)
		{
			this.gainExpLab = base.getChildControl<UILabel>("lab_gain_exp", 0, null, false);
		}
		if (this.needSilverLab == null)
		{
			this.needSilverLab = base.getChildControl<UILabel>("lab_need_silver", 0, null, false);
		}
		if (this.haveSilverLab == null)
		{
			this.haveSilverLab = base.getChildControl<UILabel>("lab_have_silver", 0, null, false);
		}
		if (this.expLab == null)
		{
			this.expLab = base.getChildControl<UILabel>("lab_exp", 0, null, false);
		}
		if (this.expSld == null)
		{
			this.expSld = base.getChildControl<UISlider>("sld_exp", 0, null, false);
		}
		if (this.levelupCdLab == null)
		{
			this.levelupCdLab = base.getChildControl<UILabel>("lab_levelup_cd", 0, null, false);
		}
		if (this.lvInfoLab == null)
		{
			this.lvInfoLab = base.transform.FindAllChild<UILabel>("lab_lv_info");
		}
		this.timer = new TimerInMillis();
		if (this.trainBtn == null)
		{
			this.trainBtn = base.getChildControl<NGUIExtraButton>("btn_train", 0, null, false);
		}
		this.trainBtn.clickCallbacks.Add(new NGUIExtraControl.ClickCallback(this.onBtnTrainClicked));
		this.trainBtn.pressCallbacks.Add(new NGUIExtraControl.PressCallback(this.onBtnTrainPress));
		// Rows 0–6 resolve their node by name, and labels are searched only beneath that node, so
		// each row's labels can share the same names.
		for (int i = 0; i <= 6; i++)
		{
			Transform childBone = Util.getChildBone(this.CachedTr, this.ATTRIBUTE_NODE_NAMES[i], 0);
			if (this.attrLabs[i].currLab == null)
			{
				this.attrLabs[i].currLab = base.getChildControl<UILabel>("lab_attr_value", 0, childBone, false);
			}
			if (this.attrLabs[i].nextLab == null)
			{
				this.attrLabs[i].nextLab = base.getChildControl<UILabel>("lab_attr_next_value", 0, childBone, false);
			}
			if (this.attrLabs[i].nextAddValueLab == null)
			{
				this.attrLabs[i].nextAddValueLab = base.getChildControl<UILabel>("lab_attr_next_add_value", 0, childBone, false);
			}
		}
	}

	protected override void starting()
	{
		base.starting();
		// Filled once here; onTokenNotify keeps it current afterwards.
		this.haveSilverLab.text = string.Format("{0}[43ff3e]{1}[-]", Util._("Have Silver:"), Util.gameMan.tokens.values[1].ToString(F.WNoCol));
		if (this.startMessageCallback != null)
		{
			this.startMessageCallback();
		}
	}

	/// <summary>
	/// Does nothing until init has created holdAct. The cooldown text refreshes when at least 1000
	/// ms have elapsed since the last timer.update, and holdAct.update runs on every fixed step.
	/// </summary>
	private void FixedUpdate()
	{
		if (this.holdAct == null)
		{
			return;
		}
		long elapsedTime = this.timer.getElapsedTime();
		if (elapsedTime >= 1000L)
		{
			this.refreshTrainCooldown();
			this.timer.update();
		}
		this.holdAct.update();
	}

	private void refreshTrainCooldown()
	{
		string text = string.Empty;
		// Cooldowns under 1000 ms show "--" rather than a countdown; the colour depends only on
		// isTired.
		if (Util.gameMan.cooldowns.getCooldown(CooldownType.PET_TRAIN) >= 1000L)
		{
			text = Util.gameMan.cooldowns.getCooldownString(CooldownType.PET_TRAIN);
		}
		else
		{
			text = "--";
		}
		bool flag = Util.gameMan.cooldowns.isTired(CooldownType.PET_TRAIN);
		this.levelupCdLab.text = string.Format("{0}[{2}]{1}[-]", Util._("Tired Time: "), text, (!flag) ? "43ff3e" : "e36049");
	}

	private void onBtnTrainPress(NGUIExtraControl sender, bool toggle)
	{
		// Pressing starts the hold and releasing resets it. The first reset argument is false
		// here, while the failure paths pass true.
		if (!toggle)
		{
			this.holdAct.reset(false, true);
		}
		else
		{
			this.holdAct.hold();
		}
	}

	private void onBtnTrainClicked(NGUIExtraControl sender)
	{
		// The PET_TRAIN and CLEAR_CD doing flags block re-entry while a request or clear prompt is
		// pending. The checks then run in order: pet and price, level cap, silver, cooldown.
		if (Util.gameMan.isDoing(GameMan.DoingThing.PET_TRAIN) || Util.gameMan.isDoing(GameMan.DoingThing.CLEAR_CD))
		{
			return;
		}
		if (this.currPet == null || this.petLevelupPriceInfo == null)
		{
			return;
		}
		int petLevel = MOLStorage.getPetLevel(this.currPet.InvCode);
		if (petLevel >= Util.gameMan.hero.level)
		{
			Util.nguiExtraMan.uiNotice.showNotice(Util._("Pet reach max level"), Color.clear, Color.clear);
			return;
		}
		if (Util.gameMan.tokens.values[1] < this.petLevelupPriceInfo.costSilver)
		{
			if (Util.nguiExtraMan.uiNotice.rootTr.GetComponentInChildren<NGUIExtraNoticePrompt>() == null)
			{
				Util.gameMan.tokens.onNoMoreSilverCoins(delegate(NGUIExtraWidget w)
				{
					(w as AlchemyPanel).setup(this.petPanel.gameObject);
				});
			}
			return;
		}
		if (Util.gameMan.cooldowns.isTired(CooldownType.PET_TRAIN))
		{
			CooldownPriceConf.Info infoByCdType = Util.confMan.cdPriceConf.getInfoByCdType((int)CooldownType.PET_TRAIN);
			// Clear price uses whole minutes rounded up: 90,000 ms gives 1.5 minutes, which rounds
			// to 2; with clearPrice 10 the cost is 20 gold.
			float num = (float)Math.Ceiling((decimal)((float)Util.gameMan.cooldowns.getCooldown(CooldownType.PET_TRAIN) / 1000f / 60f));
			int num2 = (int)((float)infoByCdType.clearPrice * num);
			// CLEAR_CD is set before the prompt. The cancel callback clears it, and the confirm
			// callback sends a CooldownClearRequest for PET_TRAIN.
			Util.gameMan.setDoing(GameMan.DoingThing.CLEAR_CD, 5f);
			Util.nguiExtraMan.uiNotice.showPrompt(string.Format(Util._("Would you want to spend {0} gold coins to clear cd?") + "\r\n\r\n", num2), false, true, Color.clear, Color.clear, delegate(object userData)
			{
				CooldownClearRequest cooldownClearRequest = new CooldownClearRequest();
				cooldownClearRequest.Type = CooldownType.PET_TRAIN;
				Util.gameMan.msgMan.send<CooldownClearRequest>((byte)cooldownClearRequest.MajorId, cooldownClearRequest.MinorId, cooldownClearRequest, ThriftSerializerPool.getInstance().getSerializer<CooldownClearRequest>(null));
			}, null, null, null, delegate(object userData)
			{
				Util.gameMan.clearDoing(GameMan.DoingThing.CLEAR_CD);
			}, null, string.Empty);
			// Stops a held repeat while training is tired, so the prompt is not reopened on each
			// tick.
			this.holdAct.reset(true, true);
			return;
		}
		PetLevelupRequest petLevelupRequest = new PetLevelupRequest();
		petLevelupRequest.InvId = this.currPet.Id;
		Util.gameMan.msgMan.send<PetLevelupRequest>((byte)petLevelupRequest.MajorId, petLevelupRequest.MinorId, petLevelupRequest, ThriftSerializerPool.getInstance().getSerializer<PetLevelupRequest>(null));
		// The hero toggle stays locked until onPetLevelupResponse unlocks it on any reply.
		this.petPanel.iconChoosePanel.LockHeroToggle = true;
		Util.gameMan.setDoing(GameMan.DoingThing.PET_TRAIN, 5f);
	}

	protected override void terminate()
	{
		// Handlers are removed before the base teardown, using the same delegates that
		// registerNetworkMessage added.
		unregisterNetworkMessage();
		base.terminate();
	}

	private void registerNetworkMessage()
	{
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_NTF, this.onInventoryNotify, ThriftSerializerPool.getInstance().getSerializer<InventoryNotify>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_NTF, this.onTokenNotify, ThriftSerializerPool.getInstance().getSerializer<TokenNotify>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PET_LEVELUP_RES, this.onPetLevelupResponse, ThriftSerializerPool.getInstance().getSerializer<PetLevelupResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.COOLDOWN_NTF, this.onCooldownNotify, ThriftSerializerPool.getInstance().getSerializer<CooldownNotify>().deserialize);
	}

	private void unregisterNetworkMessage()
	{
		// Skips removal when gameMan or msgMan is already gone.
		if (Util.gameMan == null || Util.gameMan.msgMan == null)
		{
			return;
		}
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_NTF, this.onInventoryNotify, ThriftSerializerPool.getInstance().getSerializer<InventoryNotify>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_NTF, this.onTokenNotify, ThriftSerializerPool.getInstance().getSerializer<TokenNotify>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PET_LEVELUP_RES, this.onPetLevelupResponse, ThriftSerializerPool.getInstance().getSerializer<PetLevelupResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.COOLDOWN_NTF, this.onCooldownNotify, ThriftSerializerPool.getInstance().getSerializer<CooldownNotify>().deserialize, true);
	}

	private bool onInventoryNotify(byte majorId, int minorId, object msg)
	{
		// Returns false when the panel is inactive in the hierarchy; every other path returns true
		// except the no-next-level case below.
		if (!this.cachedGo.activeInHierarchy)
		{
			return false;
		}
		List<InventoryInfo> inventoriesByFilter = Util.gameMan.storage.getInventoriesByFilter(MOLStorage.SlotType.PET, (InventoryInfo inv) => true);
		if (inventoriesByFilter.Count == 0)
		{
			// With no pets left, the parent panel is destroyed, but processing of the message
			// still continues.
			Util.nguiExtraMan.destroyWidget(this.petPanel);
		}
		InventoryNotify inventoryNotify = msg as InventoryNotify;
		if (inventoryNotify != null && inventoryNotify.Inventories != null && inventoryNotify.Inventories.Count > 0)
		{
			int i = 0;
			int count = inventoryNotify.Inventories.Count;
			while (i < count)
			{
				InventoryInfo inventoryInfo = inventoryNotify.Inventories[i];
				// Only the entry matching currPet is handled; a DEL passes null to refreshIcons
				// along with the delete flag.
				if (inventoryInfo.Id.Compare(this.currPet.Id))
				{
					this.iconChoosePanel.refreshIcons((inventoryInfo.Op != InventoryOperation.DEL) ? inventoryInfo : null, inventoryNotify.CauseType == InventoryCauseType.INV_SELL, inventoryInfo.Op == InventoryOperation.DEL);
					// Returns false when no row exists for level + 1. Otherwise it copies the
					// notified Exp into currPet and re-animates the bar from it.
					this.refresh(true, false);
					PetLevelupConf.Info info = null;
					if (Util.confMan.petLevelupConf.getUniqueLevelMap().ContainsKey(MOLStorage.getPetLevel(this.currPet.InvCode) + 1))
					{
						info = Util.confMan.petLevelupConf.getInfoByLevel(MOLStorage.getPetLevel(this.currPet.InvCode) + 1);
					}
					if (info == null)
					{
						return false;
					}
					this.currPet.Exp = inventoryInfo.Exp;
					float value = (float)this.currPet.Exp / (float)info.exp;
					NGUIExtraSlider component = this.expSld.GetComponent<NGUIExtraSlider>();
					if (component != null)
					{
						component.setAnimTargetValue(value, 0.5f, GoEaseType.BounceIn, true);
					}
					// Seeds lastLevel on first use. Example: lastLevel 12 and a notified InvCode
					// at level 13 call onPetUpLevel(true); it then becomes 13.
					if (this.lastLevel == 0)
					{
						this.lastLevel = MOLStorage.getPetLevel(this.currPet.InvCode);
					}
					if (inventoryNotify.CauseType != InventoryCauseType.INV_SELL)
					{
						bool flag = this.lastLevel != MOLStorage.getPetLevel(inventoryInfo.InvCode);
						if (this.onPetUpLevel != null)
						{
							this.onPetUpLevel(flag);
						}
					}
					this.lastLevel = MOLStorage.getPetLevel(inventoryInfo.InvCode);
					break;
				}
				else
				{
					i++;
				}
			}
		}
		else
		{
			Debug.LogError("Receive an interrupted onInventoryNotify message.");
		}
		return true;
	}

	private bool onTokenNotify(byte majorId, int minorId, object msg)
	{
		TokenNotify tokenNotify = msg as TokenNotify;
		if (tokenNotify != null)
		{
			// The value shown is read from tokens.values[1], not from the message, and is updated
			// only while a pet is selected.
			if (this.currPet != null)
			{
				this.haveSilverLab.text = string.Format("{0}[43ff3e]{1}[-]", Util._("Have Silver:"), Util.gameMan.tokens.values[1].ToString(F.WNoCol));
			}
		}
		else
		{
			Debug.LogError("Receive corrupted TokenNotify.");
		}
		return true;
	}

	private bool onPetLevelupResponse(byte majorId, int minorId, object msg)
	{
		PetLevelupResponse petLevelupResponse = msg as PetLevelupResponse;
		// Unlocks the hero toggle on every reply. Only COOLDOWN_IS_TIRED resets holdAct and only
		// OK calls pause(false); other codes touch neither.
		this.iconChoosePanel.LockHeroToggle = false;
		if (petLevelupResponse.ErrorCode == PetLevelupErrorCode.COOLDOWN_IS_TIRED)
		{
			this.holdAct.reset(true, true);
		}
		if (petLevelupResponse.ErrorCode == PetLevelupErrorCode.OK)
		{
			this.holdAct.pause(false);
			this.petPanel.detectionTabTips();
		}
		return true;
	}

	private bool onCooldownNotify(byte majorId, int minorId, object msg)
	{
		CooldownNotify cooldownNotify = msg as CooldownNotify;
		if (cooldownNotify != null)
		{
			int i = 0;
			int count = cooldownNotify.Cooldowns.Count;
			// Refreshes the label at most once, on the first PET_TRAIN entry.
			while (i < count)
			{
				if (cooldownNotify.Cooldowns[i].Type == CooldownType.PET_TRAIN)
				{
					this.refreshTrainCooldown();
					break;
				}
				i++;
			}
		}
		else
		{
			Debug.LogError("Receive an interrupted CooldownNotify message.");
		}
		return true;
	}

	private void refreshAll()
	{
		// Redraws the exp bar immediately without animation, then the cooldown, then re-reads
		// iconChoosePanel from the parent.
		this.refresh(false, false);
		this.refreshTrainCooldown();
		this.iconChoosePanel = this.petPanel.iconChoosePanel;
	}
}

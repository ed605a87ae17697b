/*
 * Shows the bag items of a smithy screen as a filtered, sorted icon grid and builds the tooltip
 * actions for clicked items. setup borrows the smithy panel's bag sub-panel, parents it here and
 * routes the equipment panel's icon clicks to strengthenClickAction. initialize registers the
 * inventory notification handler and the filter tab listener, and terminate unregisters the
 * handler. Tab changes and bag-related server notifications both lead to refreshInventoryButtons,
 * which filters the bag, sorts it and hands the list to the bag panel with onBtnInventoryClicked
 * as the button callback. Both click handlers share the three global tooltips and ignore clicks
 * while any of them is open.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;


public sealed class RoleBackpackSubPanel : NGUIExtraSubWidget
{
	//--------------------------INSTANCE VARIES-------------------------

	public const int NUM_OF_INVENTORIES_PER_PAGE = 12;


	public BagSubPanel bagPanelTemplate;
	/// <summary>
	/// Points at the smithy panel's own bag sub-panel once setup has run; onTabFiltersChanged
	/// ignores tab changes while it is still null.
	/// </summary>
	public BagSubPanel bagPanel;

	public Transform bagPanelPoint;
	public NGUIExtraTab filtersTab;
	/// <summary>
	/// Holds the list from the most recent refresh, filtered and sorted, as it was passed to
	/// bagPanel.refresh.
	/// </summary>
	List<InventoryInfo> filteredInvs;

	SmithyPanel2 smithyPanel;
	/// <summary>
	/// Number of bag-touching inventory notifications still to absorb before one triggers a
	/// refresh; each such notification decrements it, and a refresh happens only once it is zero or
	/// below.
	/// </summary>
	int invNtfRefreshCounter;


	//--------------------------SERVICE METHODS-------------------------

	public void setInvNtfRefreshCounter(int invNtfRefreshCounter)
	{
		// Setting this to 2, for example, makes the first bag notification only drop it to 1, so
		// the grid refreshes on the second notification and every later one.
		this.invNtfRefreshCounter = invNtfRefreshCounter;
	}

	public void setup(SmithyPanel2 smithyPanel)
	{
		this.smithyPanel = smithyPanel;

		// The bag panel is shared with the smithy panel, so this reparents that instance under
		// bagPanelPoint rather than building a new one; layout is then reset to three columns with
		// a 120 offset at the anchor's origin.
		bagPanel = smithyPanel.bagSubPanel;
		bagPanel.transform.parent = bagPanelPoint;
		bagPanel.CachedGo.SetActive(true);
		bagPanel.resetColNumber(3);
		bagPanel.offsetX = 120;
		bagPanel.transform.localPosition = Vector3.zero;

		filtersTab.SelectedIndex = 0;
		// bagPanel must already be assigned here, because refreshInventoryButtons passes the list
		// to it; isChangeTab is true so the bag panel treats this as a fresh tab.
		refreshInventoryButtons(0, true);

		// Clicks on equipped-item icons in the smithy's equipment panel are handled by
		// strengthenClickAction in this class.
		smithyPanel.equipmentSubPanel.onEquipIconBtnClickCallback = strengthenClickAction;
	}


	//--------------------------INHERITED SERVICE METHODS---------------

	protected override void initialize()
	{
		base.initialize();
		// Paired with unregisterNetworkMessage in terminate, so the handler is only attached while
		// this widget lives.
		registerNetworkMessage();

		if (bagPanelPoint == null)
		{
			// Scene references not set in the inspector are looked up by child name.
			bagPanelPoint = Util.getChildBone(CachedTr, "bag_panel_point");
		}

		if (filtersTab == null)
		{
			filtersTab = getChildControl<NGUIExtraTab>("tab_filters");
		}

		filtersTab.onTabChangeE += onTabFiltersChanged;
	}

	protected override void starting()
	{
		base.starting();
	}

	protected override void terminate()
	{
		unregisterNetworkMessage();
		base.terminate();
	}


	//--------------------------CALLBACKS-------------------------

	void refreshInventoryButtons(int filterIdx, bool isChangeTab = false)
	{
		bool equipBtnVisible = false;

		// Index 0 and any unknown index show every bag item and hide the equip button; 1 to 3 keep
		// a single item type, and 4 keeps every type other than those three.
		switch (filterIdx)
		{
			case 1:
				equipBtnVisible = true;
				filteredInvs = Util.gameMan.storage.getInventoriesByFilter(MOLStorage.SlotType.BAG, (InventoryInfo inv) =>
				{
					InvBaseConf.Info invBaseInfo = Util.confMan.invBaseConf.getInfoById(inv.InvCode);
					return invBaseInfo.type == (int)MOLStorage.InventoryType.EQUIPMENT;
				});
				break;

			case 2:
				equipBtnVisible = true;
				filteredInvs = Util.gameMan.storage.getInventoriesByFilter(MOLStorage.SlotType.BAG, (InventoryInfo inv) =>
				{
					InvBaseConf.Info invBaseInfo = Util.confMan.invBaseConf.getInfoById(inv.InvCode);
					return invBaseInfo.type == (int)MOLStorage.InventoryType.MATERIAL;
				});
				break;

			case 3:
				equipBtnVisible = true;
				filteredInvs = Util.gameMan.storage.getInventoriesByFilter(MOLStorage.SlotType.BAG, (InventoryInfo inv) =>
				{
					InvBaseConf.Info invBaseInfo = Util.confMan.invBaseConf.getInfoById(inv.InvCode);
					return invBaseInfo.type == (int)MOLStorage.InventoryType.GEM;
				});
				break;

			case 4:
				equipBtnVisible = true;
				filteredInvs = Util.gameMan.storage.getInventoriesByFilter(MOLStorage.SlotType.BAG, (InventoryInfo inv) =>
				{
					InvBaseConf.Info invBaseInfo = Util.confMan.invBaseConf.getInfoById(inv.InvCode);
					return invBaseInfo.type != (int)MOLStorage.InventoryType.EQUIPMENT && invBaseInfo.type != (int)MOLStorage.InventoryType.MATERIAL
						&& invBaseInfo.type != (int)MOLStorage.InventoryType.GEM;
				});
				break;

			default:
				filteredInvs = new List<InventoryInfo>(Util.gameMan.storage.getInventories(MOLStorage.SlotType.BAG).Values);
				break;
		}

		// Lookup from an equipment slot type to its sort rank, used when two items tie on type and
		// quality; lower rank sorts first.
		int[] slotType2SortIdx = new int[22] { 5, 4, 6, 7, 3, 8, 9, 10, 11, 12, 2, 1, 0,
				13, 14, 15, 16, 17, 18, 19, 20, 21, };

		// Ordering keys, in turn: new items first, then item type, then higher quality, then slot
		// rank, then higher id, then higher star for equipment or smaller stack count for other
		// items.
		filteredInvs.Sort((InventoryInfo invL, InventoryInfo invR) =>
		{
			// Items listed in newInvs get 0 and others 1, so new items always come before the
			// rest.
			int newInvFlagL = Util.gameMan.storage.newInvs.ContainsKey(invL.Id) ? 0 : 1;
			int newInvFlagR = Util.gameMan.storage.newInvs.ContainsKey(invR.Id) ? 0 : 1;
			if (newInvFlagL != newInvFlagR)
			{
				return newInvFlagL - newInvFlagR;
			}

			InvBaseConf.Info invBaseInfoL = Util.confMan.invBaseConf.getInfoById(invL.InvCode);
			InvBaseConf.Info invBaseInfoR = Util.confMan.invBaseConf.getInfoById(invR.InvCode);
			if (invBaseInfoL.type == invBaseInfoR.type)
			{
				// Items that are not equipment use the bag slot value as their slot type, so two
				// of them always tie at this key.
				int slotTypeL = (int)MOLStorage.SlotType.BAG;
				int slotTypeR = (int)MOLStorage.SlotType.BAG;
				if (invBaseInfoL.type == (int)MOLStorage.InventoryType.EQUIPMENT)
				{
					InvEquipConf.Info invEquipInfo = Util.confMan.invEquipConf.getInfoById(invL.InvCode);
					slotTypeL = invEquipInfo.slotType;
				}
				if (invBaseInfoR.type == (int)MOLStorage.InventoryType.EQUIPMENT)
				{
					InvEquipConf.Info invEquipInfo = Util.confMan.invEquipConf.getInfoById(invR.InvCode);
					slotTypeR = invEquipInfo.slotType;
				}

				if (invBaseInfoL.quality == invBaseInfoR.quality)
				{
					if (slotTypeL == slotTypeR)
					{
						if (invBaseInfoL.id == invBaseInfoR.id)
						{
							if (invBaseInfoR.type == (int)MOLStorage.InventoryType.EQUIPMENT
								&& invBaseInfoL.type == (int)MOLStorage.InventoryType.EQUIPMENT)
								return invR.Star - invL.Star;
							else
							{
								if (invL.Count < invR.Count)
								{
									return -1;
								}
								else if (invL.Count > invR.Count)
								{
									return 1;
								}
								else
								{
									return 0;
								}
							}
						}
						else
						{
							// Reversed subtraction puts the larger config id first.
							return invBaseInfoR.id - invBaseInfoL.id;
						}
					}
					else
					{
						return slotType2SortIdx[slotTypeL] - slotType2SortIdx[slotTypeR];
					}
				}
				else
				{
					return invBaseInfoR.quality - invBaseInfoL.quality;
				}
			}
			else
			{
				// Types are ranked by (type + 1) % 7, so type 6 ranks as 0 and sorts before type
				// 0, which ranks as 1; types 7 and 13 would tie with 6 and 0 respectively.
				return (invBaseInfoL.type + 1) % 7 - (invBaseInfoR.type + 1) % 7;
			}
		});

		bagPanel.refresh(filteredInvs, onBtnInventoryClicked, equipBtnVisible, isChangeTab,
				5, smithyPanel.scrollIconSubPanel.CurrSelectedInv);
	}

	void onTabFiltersChanged(NGUIExtraControl oldTab, NGUIExtraControl newTab)
	{
		if (bagPanel == null)
		{
			return;
		}

		// The old and new indices differ only on a real switch; re-selecting the same tab
		// refreshes without flagging a tab change.
		int oldIndex = filtersTab.getTabIndex(oldTab);
		int newIndex = filtersTab.getTabIndex(newTab);

		int activeIndex = filtersTab.getTabIndex(newTab);
		refreshInventoryButtons(activeIndex, oldIndex != newIndex);
	}

	public void onBtnInventoryClicked(NGUIExtraControl sender)
	{
		// Any open item tooltip blocks new clicks, so one tooltip is not rebuilt while another is
		// showing.
		if (Util.nguiExtraMan.uiTooltip.tooltips[0].CachedGo.activeSelf
			|| Util.nguiExtraMan.uiTooltip.tooltips[1].CachedGo.activeSelf
			|| Util.nguiExtraMan.uiTooltip.tooltips[2].CachedGo.activeSelf)
		{
			return;
		}

		NGUIExtraIconButton invBtn = sender as NGUIExtraIconButton;
		if (invBtn == null) return;

		InventoryInfo inv = invBtn.UserData as InventoryInfo;
		if (inv == null) return;

		// Without a compare target the click does nothing; compareId is also the owner passed to
		// equipInventory and matched against EquippedId below.
		if (bagPanel.compareId == null)
		{
			return;
		}

		InvBaseConf.Info invBaseInfo = Util.confMan.invBaseConf.getInfoById(inv.InvCode);

		switch ((MOLStorage.InventoryType)invBaseInfo.type)
		{
			case MOLStorage.InventoryType.EQUIPMENT:
				InvEquipConf.Info invEquipInfo = inv.toInvEquipInfo();
				MOLStorage.setupInventoryTip(0, invBtn.contentSpr.atlas, invBtn.contentSpr.spriteName,
					inv, invBaseInfo,
					Util._("Equip"), (object userData) =>
					{
						// Equip is skipped while a sell is in progress, but Sell below has no such
						// check in this branch.
						if (!Util.gameMan.isDoing(GameMan.DoingThing.INVENTORY_SELL))
						{
							MOLStorage.equipInventory(inv, bagPanel.compareId);
						}
					}, null,
					Util._("Sell"), (object userData) =>
					{
						MOLStorage.sellInventory(inv, 1);
					}, null);
				bagPanel.canEquipDetection(inv, bagPanel.compareId);

				// Collects the items already equipped by compareId in the clicked item's slot
				// type; each one gets its own comparison tooltip.
				List<InventoryInfo> equippedInvs = Util.gameMan.storage.getInventoriesByFilter((MOLStorage.SlotType)invEquipInfo.slotType,
					(InventoryInfo findInv) => findInv.EquippedId.Compare(bagPanel.compareId));

				Vector2 mousePosition = Input.mousePosition;
				// Mouse position and screen width are scaled into UI units so they can be compared
				// with the fixed 310-unit step below.
				mousePosition *= Util.nguiExtraMan.uiRoot.pixelSizeAdjustment;
				float screenWidth = Screen.width * Util.nguiExtraMan.uiRoot.pixelSizeAdjustment;
				Vector2 offset = Vector2.zero;

				// Right of 61.8% of the width, the comparisons extend left of the mouse; with x =
				// 500 and one equipped item, 500 - 310 - 310 = -120, so the main tooltip shifts by
				// -120. On the left side with x = 500 and two items, 500 - 620 = -120, so the
				// offset is +120.
				if (mousePosition.x > screenWidth * 0.618f)
				{
					if ((mousePosition.x - 310) - 310 * equippedInvs.Count < 0)
					{
						offset.x = (mousePosition.x - 310) - 310 * equippedInvs.Count;
					}
				}
				else
				{
					if ((mousePosition.x - 310 * equippedInvs.Count) < 0)
					{
						offset.x = 310 * equippedInvs.Count - mousePosition.x;
					}
				}

				Util.nguiExtraMan.uiTooltip.tooltips[0].showWithMouse(offset);

				int tipIdx = 1;
				foreach (InventoryInfo equippedInv in equippedInvs)
				{
					// Each comparison tooltip sits one tooltip width further left of the main
					// tooltip: tipIdx 1 at -size.x, tipIdx 2 at -2 * size.x, converted to screen
					// space for showAtWithoutAutoPose.
					var posOnScreen = Util.nguiExtraMan.uiTooltip.tooltips[0].CachedTr
							.TransformPoint(Util.nguiExtraMan.uiTooltip.tooltips[0].size.x * -tipIdx, 0, 0);
					posOnScreen = Util.nguiExtraMan.uiTooltip.uiCamera.cachedCamera.WorldToScreenPoint(posOnScreen);

					InvBaseConf.Info equippedInvBaseInfo = Util.confMan.invBaseConf.getInfoById(equippedInv.InvCode);

					MOLStorage.setupInventoryTip(tipIdx, null, string.Empty,
						equippedInv, equippedInvBaseInfo);
					Util.nguiExtraMan.uiTooltip.tooltips[tipIdx].showAtWithoutAutoPose(posOnScreen);
					// The comparison tooltips get no atlas above, so the item's icon atlas is
					// loaded here and applied to that tooltip's icon sprite once loaded.
					Util.resMan.loadResource(string.Format("prefabs/icons/" + equippedInvBaseInfo.iconFileName),
						equippedInvBaseInfo.iconFileName.Replace(".unity3d", string.Empty), typeof(UIAtlas), 0,
						Util.onUISpriteLoaded, new Util.UISpriteLoadedUserData(Util.nguiExtraMan.uiTooltip.tooltips[tipIdx].iconSpr, equippedInvBaseInfo.iconSpriteName),
						"Icon");

					++tipIdx;
				}
				break;

			case MOLStorage.InventoryType.CONSUMABLE:
			case MOLStorage.InventoryType.GIFT_BAG:
			case MOLStorage.InventoryType.PET:
				MOLStorage.setupInventoryTip(0, invBtn.contentSpr.atlas, invBtn.contentSpr.spriteName,
					inv, invBaseInfo,
					Util._("Use"), (object userData) =>
					{
						// Use is blocked while an inventory move is running and Sell while a sell
						// is running, so a second request is not sent mid-operation.
						if (!Util.gameMan.isDoing(GameMan.DoingThing.INVENTORY_MOVE))
						{
							MOLStorage.useInventory(inv);
						}
					}, null,
					Util._("Sell"), (object userData) =>
					{
						if (!Util.gameMan.isDoing(GameMan.DoingThing.INVENTORY_SELL))
						{
							MOLStorage.sellInventory(inv, 1);
						}
					}, null);
				break;

			default:
				// In special setup mode, items of other types only get an info tooltip without
				// buttons.
				if (!smithyPanel.IsSpecialSetup)
				{
					// 类型不同，功能不同
					Tuple<Func<bool>, Action<int>, string, int>[] specials = new Tuple<Func<bool>, Action<int>, string, int>[4];

					bool tabTipsSeted = false;

					// Each entry holds a match test, the action for the main button (called with
					// the item's code), the button label and the function id checked for
					// unlocking.
					specials[0] = new Tuple<Func<bool>, Action<int>, string, int>();
					specials[0].Item1 = () => MOLStorage.isDiamantine(inv.InvCode);
					specials[0].Item2 = (int c) => smithyPanel.funcTab.SelectedIndex = 2;
					specials[0].Item3 = Util._("Setting");
					specials[0].Item4 = 13;

					specials[1] = new Tuple<Func<bool>, Action<int>, string, int>();
					specials[1].Item1 = () => MOLStorage.isLuckStone(inv.InvCode);
					// Unlike the plain Sell button, this sells the whole stack using the item's
					// current count.
					specials[1].Item2 = (int c) => MOLStorage.sellInventory(inv, (int)inv.Count);
					specials[1].Item3 = Util._("Sell All");
					specials[1].Item4 = 11;

					specials[2] = new Tuple<Func<bool>, Action<int>, string, int>();
					specials[2].Item1 = () => MOLStorage.isSmithyScroll(inv.InvCode);
					specials[2].Item2 = (int c) =>
					{
						smithyPanel.funcTab.SelectedIndex = 3;
						// The item code passed in as c selects the synthesis category after
						// switching to function tab 3.
						smithyPanel.synthesisPanel.Instance.GetComponent<SmithySynthesisSubPanel2>()
							.synthesisCategory.select(c);
					};
					specials[2].Item3 = Util._("Synthesis");
					specials[2].Item4 = 12;

					specials[3] = new Tuple<Func<bool>, Action<int>, string, int>();
					specials[3].Item1 = () => invBaseInfo.type == (int)MOLStorage.InventoryType.MATERIAL;
					specials[3].Item2 = (int c) => smithyPanel.funcTab.SelectedIndex = 2;
					specials[3].Item3 = Util._("Setting");
					specials[3].Item4 = 13;

					// No break follows a match, so every matching entry calls setupInventoryTip on
					// tooltip 0 again and the last match is configured last.
					foreach (Tuple<Func<bool>, Action<int>, string, int> item in specials)
					{
						if (!item.Item1())
							continue;

						tabTipsSeted = true;

						MOLStorage.setupInventoryTip(0, invBtn.contentSpr.atlas, invBtn.contentSpr.spriteName,
							inv, invBaseInfo,
							item.Item3, (object userData) =>
							{
								item.Item2(inv.InvCode);
							}, null,
							Util._("Sell"), (object userData) =>
							{
								if (!Util.gameMan.isDoing(GameMan.DoingThing.INVENTORY_SELL))
								{
									MOLStorage.sellInventory(inv, 1);
								}
							}, null);

						int unlockLevel = -1;
						// When the function is locked the tooltip's right button is disabled and
						// its label shows why; setupInventoryTip must run first so these edits are
						// not replaced.
						if (!GameMan.isFuncUnlock(item.Item4, out unlockLevel))
						{
							Util.nguiExtraMan.uiTooltip.tooltips[0].rightBtn.Enable = false;
							// The check compares against the translated label, so it depends on
							// Util._ returning the same text for "Setting" each time.
							if (item.Item3 == Util._("Setting"))
							{
								if (Util.gameMan.hero.level < unlockLevel)
								{
									Util.nguiExtraMan.uiTooltip.tooltips[0].rightLab.text =
										string.Format(Util._("[FF0000]Complete quests to unlock level {0}[-]"),
												26);
								}
							}
							else
							{
								if (Util.gameMan.hero.level < unlockLevel)
								{
									Util.nguiExtraMan.uiTooltip.tooltips[0].rightLab.text =
											string.Format(Util._("[FF0000]Func Requir Lv.{0} Unlock[-]"),
													unlockLevel);
								}
								else
								{
									Util.nguiExtraMan.uiTooltip.tooltips[0].rightLab.text =
											string.Format(Util._("[FF0000]Task has not been unlocked[-]"),
													unlockLevel);
								}
							}
						}
					}

					// Items matching no entry still get a tooltip, with only a Sell button.
					if (!tabTipsSeted)
					{
						MOLStorage.setupInventoryTip(0, invBtn.contentSpr.atlas, invBtn.contentSpr.spriteName,
							inv, invBaseInfo,
							Util._("Sell"), (object userData) =>
							{
								if (!Util.gameMan.isDoing(GameMan.DoingThing.INVENTORY_SELL))
								{
									MOLStorage.sellInventory(inv, 1);
								}
							});
					}
				}
				else
				{
					MOLStorage.setupInventoryTip(0, invBtn.contentSpr.atlas, invBtn.contentSpr.spriteName,
						inv, invBaseInfo);
				}
				break;
		}
		Util.nguiExtraMan.uiTooltip.tooltips[0].showWithMouse();
	}

	void strengthenClickAction(NGUIExtraControl sender)
	{
		if (Util.nguiExtraMan.uiTooltip.tooltips[0].CachedGo.activeSelf
			|| Util.nguiExtraMan.uiTooltip.tooltips[1].CachedGo.activeSelf
			|| Util.nguiExtraMan.uiTooltip.tooltips[2].CachedGo.activeSelf)
		{
			return;
		}

		NGUIExtraIconButton invBtn = sender as NGUIExtraIconButton;
		if (invBtn != null)
		{
			InventoryInfo inv = invBtn.UserData as InventoryInfo;
			if (inv != null)
			{
				InvBaseConf.Info invBaseInfo = Util.confMan.invBaseConf.getInfoById(inv.InvCode);

				// A non-null EquippedId marks an item that is worn; other items only get an info
				// tooltip.
				if (inv.EquippedId != null)
				{
					// With function 11 unlocked, the tooltip offers Take Off and, outside special
					// setup, Strengthen; the else below pairs with this unlock check, not with the
					// special-setup test.
					if (GameMan.isFuncUnlock(11))
						if (smithyPanel != null && smithyPanel.IsSpecialSetup)
						{
							MOLStorage.setupInventoryTip(0, invBtn.contentSpr.atlas, invBtn.contentSpr.spriteName,
								inv, invBaseInfo,
								Util._("Take Off"), (object userData) =>
								{
									if (!Util.gameMan.isDoing(GameMan.DoingThing.INVENTORY_MOVE))
									{
										MOLStorage.takeOffInventory(inv);
									}
								}, null);
						}
						else
						{
							MOLStorage.setupInventoryTip(0, invBtn.contentSpr.atlas, invBtn.contentSpr.spriteName,
								inv, invBaseInfo,
								Util._("Take Off"), (object userData) =>
								{
									if (!Util.gameMan.isDoing(GameMan.DoingThing.INVENTORY_MOVE))
									{
										MOLStorage.takeOffInventory(inv);
									}
								}, null,
								Util._("Strengthen"), (object userData) =>
								{
									smithyPanel.funcTab.SelectedIndex = 1;
									// The strengthen sub-panel may not exist yet, so the clicked
									// button is handed over through a callback that runs once that
									// panel has loaded.
									smithyPanel.strengthenLoadedCallback = (SmithyStrengthenSubPanel2 c) =>
									{
										c.onBtnInventoryClicked(invBtn);
									};
								}, null);
						}
					else
					{
						MOLStorage.setupInventoryTip(0, invBtn.contentSpr.atlas, invBtn.contentSpr.spriteName,
							inv, invBaseInfo,
							Util._("Take Off"), (object userData) =>
							{
								if (!Util.gameMan.isDoing(GameMan.DoingThing.INVENTORY_MOVE))
								{
									MOLStorage.takeOffInventory(inv);
								}
							}, null);
					}
				}
				else
				{
					MOLStorage.setupInventoryTip(0, invBtn.contentSpr.atlas, invBtn.contentSpr.spriteName,
						inv, invBaseInfo);
				}

				Util.nguiExtraMan.uiTooltip.tooltips[0].showWithMouse();
			}
			else if (invBtn.UserData != null)
			{
				int invCode = (int)invBtn.UserData;
				InvBaseConf.Info invBaseInfo = Util.confMan.invBaseConf.getInfoById(invCode);
				MOLStorage.setupInventoryTip(0, invBtn.contentSpr.atlas, invBtn.contentSpr.spriteName, invBaseInfo);
				Util.nguiExtraMan.uiTooltip.tooltips[0].showWithMouse();
			}
		}


	}

	void detectionInventoryDrop()
	{
		// Needs setup to have run, because smithyPanel is only assigned there.
		smithyPanel.detectionTabTips();
	}


	//----------------------------NETWORK-------------------------------
	private void registerNetworkMessage()
	{
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_NTF, this.onInventoryNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<InventoryNotify>().deserialize);
	}

	private void unregisterNetworkMessage()
	{
		// During shutdown the game manager or its message manager may already be gone, and then
		// there is nothing to unregister from.
		if (Util.gameMan == null || Util.gameMan.msgMan == null)
		{
			return;
		}
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_NTF, this.onInventoryNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<InventoryNotify>().deserialize, true);
	}

	internal bool onInventoryNotify(byte majorId, int minorId, object msg)
	{
		// Hidden panels return false at once, so neither the counter nor the grid changes while
		// the panel is inactive.
		if (!gameObject.activeInHierarchy)
			return false;

		InventoryNotify notify = msg as InventoryNotify;
		if (notify != null && notify.Inventories != null && notify.Inventories.Count > 0)
		{
			bool bagChangeDetection = false;
			// The loop only notes whether any item is in the bag; a notification touching only
			// other slots leaves the counter and grid as they are.
			for (int ind = 0, len = notify.Inventories.Count; ind < len; ++ind)
			{
				if (notify.Inventories[ind].SlotType == (int)MOLStorage.SlotType.BAG)
				{
					bagChangeDetection = true;
				}
			}

			if (bagChangeDetection)
			{
				--invNtfRefreshCounter;
				if (invNtfRefreshCounter <= 0)
				{
					// Refreshes with the tab currently selected and isChangeTab left false, since
					// the tab itself did not change.
					refreshInventoryButtons(filtersTab.SelectedIndex);
				}
			}
		}
		else
		{
			// Null, non-InventoryNotify or empty notifications are logged and still return true.
			Debug.LogError("Receive an interrupted onInventoryNotify message.");
		}

		return true;
	}
}

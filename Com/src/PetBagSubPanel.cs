/*
 * Shows the pet inventory as pages of cloned icon buttons. setup builds the grid once from a
 * template, and refresh fills it with the current page's slice of the pet list. Empty slots past
 * the pet capacity become locked slots, and clicking one offers to buy more capacity. The previous
 * and next buttons move between pages and refresh again with the stored list, and a server notice
 * about pet slot capacity also triggers a refresh. The network callback is registered in
 * initialize and removed in terminate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Org.ValvoLix.Roc;
using MoeOfLegends;


using Com.BradeRio.MoeOfLegends.GameServer.Protocol;


public sealed class PetBagSubPanel : NGUIExtraSubWidget
{
	#region Constants
	/// <summary>
	/// Pixel spacing between neighbouring buttons in the grid.
	/// </summary>
	public const int BUTTON_OFFSET_X = 107;
	public const int BUTTON_OFFSET_Y = 102;

	#endregion
	#region Property
	#endregion

	#region Fields
	public NGUIExtraIconButton invBtnTemplate;
	public NGUIExtraIconButton[] invBtns;
	public NGUIExtraButton prevBtn;
	public NGUIExtraButton nextBtn;
	public UILabel pageLab;

	/// <summary>
	/// The last list passed to refresh. Page changes and capacity notices redraw from it, so
	/// refresh must have been called with a non-null list before either of them happens.
	/// </summary>
	private List<InventoryInfo> invs; 
	private int currentPage = 0;
	/// <summary>
	/// Drag callback stored by setup and handed to every pet button that refresh sets up.
	/// </summary>
	private NGUIExtraControl.DragCallback invBtnDragCB;
	#endregion

	#region Method
	/// <summary>
	/// Must run before refresh, which reads invBtns. Each clone shares the template's parent and is
	/// placed row by row in column i % cols and row i / cols. With cols set to 2, button 5 sits in
	/// column 1, row 2, which is 107 px right of and 204 px below the template.
	/// </summary>
	public void setup(int numOfSlots, int cols=2, NGUIExtraControl.DragCallback invBtnDragCB=null)
	{
		this.invBtnDragCB = invBtnDragCB;
		if (invBtnTemplate != null)
		{
			invBtns = new NGUIExtraIconButton[numOfSlots];
			for (int i = 0; i < numOfSlots; i++)
			{
				NGUIExtraIconButton invBtn = UnityEngine.Object.Instantiate(invBtnTemplate) as NGUIExtraIconButton;
				invBtn.name = "btn_inv_" + i;
				invBtn.CachedTr.parent = invBtnTemplate.CachedTr.parent;
				invBtn.CachedTr.localPosition = new Vector3(invBtnTemplate.CachedTr.localPosition.x + (i % cols) * BUTTON_OFFSET_X, 
				                                            invBtnTemplate.CachedTr.localPosition.y - (i / cols) * BUTTON_OFFSET_Y, 
				                                            invBtnTemplate.CachedTr.localPosition.z);
				invBtn.CachedTr.localScale = Vector3.one;
				MOLStorage.resetInventoryButton(invBtn);
				invBtn.CachedGo.SetActive(true);
				invBtns[i] = invBtn;
			}
		}
		else
		{
			Debug.LogError( "You must set inventory button template for bag panel.");
		}
	}

	public void refresh(List<InventoryInfo> invs, NGUIExtraControl.ClickCallback clickCB=null)
	{
		this.invs = invs;
		List<InventoryInfo> replaceCurrPetInvs = null;
		// Index of the first pet on the current page; with 8 buttons, page 1 starts at 8. The
		// slice holds at most one page and stops at the end of the list.
		int startInx = currentPage * invBtns.Length;
		if (startInx < invs.Count)
		{
			int rangeCount = Mathf.Min(invBtns.Length, invs.Count - startInx);
			replaceCurrPetInvs = invs.GetRange(currentPage * invBtns.Length, rangeCount);
		}

		if (replaceCurrPetInvs != null && replaceCurrPetInvs.Count > 0)
		{
			for (int invBtnsInx = 0, invBtnsMax = replaceCurrPetInvs.Count; invBtnsInx < invBtnsMax; invBtnsInx++)
			{
				InventoryInfo invInfo = replaceCurrPetInvs[invBtnsInx];
				InvBaseConf.Info compareInfo = Util.confMan.invBaseConf.getInfoById(invInfo.InvCode);
				MOLStorage.resetInventoryButton(invBtns[invBtnsInx]);
				MOLStorage.setupPetButton(invBtns[invBtnsInx], invInfo, compareInfo: compareInfo, dragCB: invBtnDragCB, clickCB: clickCB);
				invBtns[invBtnsInx].txtLayers[0].text = "Lv." + MOLStorage.getPetLevel(invInfo.InvCode);  // 上面一层
				// The icon atlas loads asynchronously into the button's content sprite.
				Util.resMan.loadResource("prefabs/icons/" + compareInfo.iconFileName, compareInfo.iconFileName.Replace(".unity3d", string.Empty), typeof(UIAtlas), 0, Util.onUISpriteLoaded, new Util.UISpriteLoadedUserData(invBtns[invBtnsInx].contentSpr, compareInfo.iconSpriteName), "Icon");
			}

			// Slots after the last pet are cleared. A slot whose overall position is at or past
			// the pet capacity gets the lock sprite from the frame atlas, a 1-based slot number as
			// user data, and the buy-capacity click handler. With a capacity of 12 and page 1 of 8
			// buttons, slot index 4 is position 12, so it is locked with user data 13.
			for (int index = replaceCurrPetInvs.Count; index < invBtns.Length; index++)
			{
				MOLStorage.resetInventoryButton(invBtns[index]);
				if (startInx + index >= Util.gameMan.storage.capacities[(int)MOLStorage.SlotCapacityType.PET])
				{
					invBtns[index].contentSpr.atlas = invBtns[index].frameSpr.atlas;
					invBtns[index].contentSpr.spriteName = "ui_spr_suo";
					invBtns[index].UserData = startInx + index + 1;
					invBtns[index].clickCallbacks.Add(MOLStorage.onBtnInventoryClickedForBuyPetCapcity);
				}
				else
				{
					invBtns[index].contentSpr.atlas = null;
					invBtns[index].contentSpr.spriteName = null;
				}
			}

		}
		else
		{
			// When this page has no pets, every slot gets the same empty-or-locked treatment.
			for (int index = 0; index < invBtns.Length; index++)
			{
				MOLStorage.resetInventoryButton(invBtns[index]);
				if (startInx + index >= Util.gameMan.storage.capacities[(int)MOLStorage.SlotCapacityType.PET])
				{
					invBtns[index].contentSpr.atlas = invBtns[index].frameSpr.atlas;
					invBtns[index].contentSpr.spriteName = "ui_spr_suo";
					invBtns[index].UserData = startInx + index + 1;
					invBtns[index].clickCallbacks.Add(MOLStorage.onBtnInventoryClickedForBuyPetCapcity);
				}
				else
				{
					invBtns[index].contentSpr.atlas = null;
					invBtns[index].contentSpr.spriteName = null;
				}
			}
		}

	}

	protected override void initialize()
	{
		base.initialize();
		registerNetworkMessage();

		if (prevBtn == null)
			prevBtn = getChildControl<NGUIExtraButton>("btn_prevpage");
		prevBtn.clickCallbacks.Add(onBtnPrevClicked);
		if (nextBtn == null)
			nextBtn = getChildControl<NGUIExtraButton>("btn_nextpage");
		nextBtn.clickCallbacks.Add(onBtnNextClicked);
		if (pageLab == null)
			pageLab = getChildControl<UILabel>("lab_pageinfo");
	}
	#endregion

	#region Callback
	/// <summary>
	/// The page count is the pet maximum divided by the buttons per page, rounded down. The panel
	/// redraws only when clamping leaves a different page, so pressing previous on the first page
	/// does nothing.
	/// </summary>
	private void onBtnPrevClicked(NGUIExtraControl sender)
	{
		int oldPage = currentPage--;
		if (currentPage < 0)
		{
			currentPage = 0;
		}
		if (oldPage != currentPage)
		{
			refresh(invs);
			pageLab.text = string.Format("{0}/{1}", currentPage + 1, MOLStorage.MAX_VALUE[(int)MOLStorage.SlotCapacityType.PET] / invBtns.Length);
		}
	}

	private void onBtnNextClicked(NGUIExtraControl sender)
	{
		int oldPage = currentPage++;
		// Clamped to the last page, so pressing next on the last page does nothing.
		if (currentPage >= MOLStorage.MAX_VALUE[(int)MOLStorage.SlotCapacityType.PET] / invBtns.Length)
		{
			currentPage = MOLStorage.MAX_VALUE[(int)MOLStorage.SlotCapacityType.PET] / invBtns.Length - 1;
		}
		if (oldPage != currentPage)
		{
			refresh(invs);
			pageLab.text = string.Format("{0}/{1}", currentPage + 1, MOLStorage.MAX_VALUE[(int)MOLStorage.SlotCapacityType.PET] / invBtns.Length);
		}
	}

	#endregion

	#region Server Event Handler
	protected override void terminate()
	{
		unregisterNetworkMessage();
		base.terminate();
	}

	private void registerNetworkMessage()
	{
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_CAPACITY_NTF, this.onInventoryCapacityNotify, ThriftSerializerPool.getInstance().getSerializer<InventoryCapacityNotify>().deserialize);
	}

	private void unregisterNetworkMessage()
	{
		// Removal is skipped when the game manager or its message manager is already gone.
		if (Util.gameMan == null || Util.gameMan.msgMan == null)
		{
			return;
		}
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_CAPACITY_NTF, this.onInventoryCapacityNotify, ThriftSerializerPool.getInstance().getSerializer<InventoryCapacityNotify>().deserialize, true);
	}

	/// <summary>
	/// Redraws from the stored list when any capacity entry in the notice is for pet slots. A
	/// notice with no entries is logged as an error. The method always returns true.
	/// </summary>
	internal bool onInventoryCapacityNotify(byte majorId, int minorId, object msg)
	{
		InventoryCapacityNotify notice = msg as InventoryCapacityNotify;
		if (notice != null && notice.Capacities != null && notice.Capacities.Count > 0)
		{
			for (int index = 0, max = notice.Capacities.Count; index < max; index++)   // 袋子可能不止一个
			{
				if (notice.Capacities[index].SlotType == (int)MOLStorage.SlotCapacityType.PET) 
				{
					refresh(invs);
					break;
				}
			}
		}
		else
		{
			Debug.LogError("Receive an interrupted InventoryCapacityNotify message.");
		}

		return true;
	}
	#endregion
}

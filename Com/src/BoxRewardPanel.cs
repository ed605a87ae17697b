/*
 * Shows the contents of a loot entry as a list of icon buttons, with a title, a subtitle and an ok
 * button. setup fills the labels and stores the loot code, which starting then uses to build the
 * list, so setup must come before starting. The close button, ok button and closing are only
 * reported through events; the panel leaves it to listeners to act on them.
 */
using System;
using System.Collections.Generic;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using UnityEngine;

public sealed class BoxRewardPanel : NGUIExtraWidget
{
	public NGUIExtraIconButton itemTemplate;

	public NGUIExtraButton closeBtn;

	public NGUIExtraButton okBtn;

	public UILabel titleLab;

	public UILabel subtitleLab;

	private Int32 lootCode;

	/// <summary>
	/// Raised from closing, whatever made the panel close.
	/// </summary>
	public event Action<BoxRewardPanel> closeE;

	/// <summary>
	/// Raised by the close button only; the handler does not close the panel itself.
	/// </summary>
	public event Action<BoxRewardPanel> closeBtnE;

	public event Action<BoxRewardPanel> okBtnE;

	public void setup (String titleMsg, String subtitleMsg, String okMsg, Int32 lootCode)
	{
		this.titleLab.text = titleMsg;
		this.subtitleLab.text = subtitleMsg;
		this.okBtn.textLab.text = okMsg;
		this.lootCode = lootCode;
		return;
	}

	protected override void initialize ()
	{
		base.initialize ();
		if (this.itemTemplate == null) {
			this.itemTemplate = this.getChildControl<NGUIExtraIconButton> ("reward_template", 0, null, false);
		}
		if (this.closeBtn == null) {
			this.closeBtn = this.getChildControl<NGUIExtraButton> ("btn_close", 0, null, false);
		}
		this.closeBtn.clickCallbacks.Add (new NGUIExtraControl.ClickCallback (this.onBtnCloseClicked));
		if (this.okBtn == null) {
			this.okBtn = this.getChildControl<NGUIExtraButton> ("btn_ok", 0, null, false);
		}
		this.okBtn.clickCallbacks.Add (new NGUIExtraControl.ClickCallback (this.onBtnOkClicked));
		if (this.titleLab == null) {
			this.titleLab = this.getChildControl<UILabel> ("lab_title", 0, null, false);
		}
		if (this.subtitleLab == null) {
			this.subtitleLab = this.getChildControl<UILabel> ("lab_subtitle", 0, null, false);
		}
		return;
	}

	protected override void starting ()
	{
		base.starting ();
		List<InvLootConf.Info> infoById = MoeOfLegends.Util.confMan.invLootConf.getInfoById (this.lootCode);
		this.loadLootList (infoById);
		return;
	}

	internal override void closing ()
	{
		if (this.closeE != null) {
			this.closeE (this);
		}
		base.closing ();
		return;
	}

	protected override void terminate ()
	{
		base.terminate ();
		return;
	}

	private void loadLootList (List<InvLootConf.Info> invLootInfoList)
	{
		// Each loot entry gets one clone of the template, all placed at the template's position;
		// the UITable reposition after the loop lays them out.
		foreach (InvLootConf.Info info in invLootInfoList) {
			InvBaseConf.Info infoById = MoeOfLegends.Util.confMan.invBaseConf.getInfoById (info.invId);
			NGUIExtraIconButton nguiextraIconButton = UnityEngine.Object.Instantiate (this.itemTemplate) as NGUIExtraIconButton;
			nguiextraIconButton.CachedTr.parent = this.itemTemplate.CachedTr.parent;
			nguiextraIconButton.name = "inv_" + infoById.id;
			nguiextraIconButton.CachedTr.localPosition = this.itemTemplate.CachedTr.localPosition;
			nguiextraIconButton.CachedTr.localRotation = this.itemTemplate.CachedTr.localRotation;
			nguiextraIconButton.CachedTr.localScale = this.itemTemplate.CachedTr.localScale;
			// The boxed item id is what onBtnInventoryClicked reads back to build the tooltip.
			nguiextraIconButton.UserData = infoById.id;
			nguiextraIconButton.CachedGo.SetActive (true);
			nguiextraIconButton.txtLayers [0].text = infoById.name;
			// A count of 1 or less shows no number; a count of 3 shows "3".
			nguiextraIconButton.txtLayers [1].text = ((info.count <= 1L) ? String.Empty : info.count.ToString ());
			// For items of type 0, the required level goes in text layer 2 and overlay 0 is shown.
			if (infoById.type == 0) {
				nguiextraIconButton.txtLayers [2].text = infoById.requireLevel.ToString ();
				nguiextraIconButton.showOverlayer (0, true);
			}
			nguiextraIconButton.frameSpr.color = MOLStorage.getQualityColor ((MOLStorage.Quality)infoById.quality);
			nguiextraIconButton.showFrame (true);
			// The icon atlas loads through the resource manager under the file name minus
			// ".unity3d". The sprite is set on the button by the load callback.
			MoeOfLegends.Util.resMan.loadResource ("prefabs/icons/" + infoById.iconFileName, infoById.iconFileName.Replace (".unity3d", String.Empty), typeof(UIAtlas), 0, new ResourceMan.LoadingCallback (MoeOfLegends.Util.onUISpriteLoaded), new MoeOfLegends.Util.UISpriteLoadedUserData (nguiextraIconButton.contentSpr, infoById.iconSpriteName), "Icon", false, false);
			nguiextraIconButton.clickCallbacks.Add (new NGUIExtraControl.ClickCallback (this.onBtnInventoryClicked));
		}
		this.CachedTr.GetComponentInChildren<UITable> ().Reposition ();
		this.CachedTr.GetComponentInChildren<UIScrollView> ().ResetPosition ();
		return;
	}

	private void onBtnCloseClicked (NGUIExtraControl sender)
	{
		if (this.closeBtnE != null) {
			this.closeBtnE (this);
		}
		return;
	}

	private void onBtnOkClicked (NGUIExtraControl sender)
	{
		if (this.okBtnE != null) {
			this.okBtnE (this);
		}
		return;
	}

	public void onBtnInventoryClicked (NGUIExtraControl sender)
	{
		// The tip opens only when none of the first three tooltips is showing.
		if (!MoeOfLegends.Util.nguiExtraMan.uiTooltip.tooltips [0].CachedGo.activeSelf && !MoeOfLegends.Util.nguiExtraMan.uiTooltip.tooltips [1].CachedGo.activeSelf && !MoeOfLegends.Util.nguiExtraMan.uiTooltip.tooltips [2].CachedGo.activeSelf) {
			NGUIExtraIconButton nguiextraIconButton = sender as NGUIExtraIconButton;
			if (nguiextraIconButton != null && nguiextraIconButton.UserData != null) {
				// UserData may hold an InventoryInfo or a boxed int id; this panel stores only the
				// id, which takes the else branch.
				InventoryInfo inventoryInfo = nguiextraIconButton.UserData as InventoryInfo;
				if (inventoryInfo != null) {
					InvBaseConf.Info infoById = MoeOfLegends.Util.confMan.invBaseConf.getInfoById (inventoryInfo.InvCode);
					MOLStorage.setupInventoryTip (0, nguiextraIconButton.contentSpr.atlas, nguiextraIconButton.contentSpr.spriteName, inventoryInfo, infoById, null, null, null, null, null, null);
				} else {
					Int32 invId = (Int32)nguiextraIconButton.UserData;
					InvBaseConf.Info infoById = MoeOfLegends.Util.confMan.invBaseConf.getInfoById (invId);
					MOLStorage.setupInventoryTip (0, nguiextraIconButton.contentSpr.atlas, nguiextraIconButton.contentSpr.spriteName, infoById, null, null, null, null, null, null);
				}
				MoeOfLegends.Util.nguiExtraMan.uiTooltip.tooltips [0].showWithMouse (Vector2.zero, Vector2.zero, false);
			}
		}
		return;
	}
}

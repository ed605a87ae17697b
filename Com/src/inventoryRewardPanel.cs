/*
 * Shows a grid of reward icons for changed inventories and tokens, then flies them toward a target
 * when the player continues. addInventories and addTokens first count the entries they expect to
 * show. Each then starts a coroutine that spawns one icon from the template every 0.2 seconds, and
 * the token coroutine waits first so its icons follow the inventory ones. Both coroutines share
 * iconIndex for grid placement. Whichever one ends with iconIndex reaching numOfInvs + numOfTokens
 * schedules the continue button. Icons appear at near-zero scale and grow once onUISpriteLoaded
 * receives their atlas.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Fenbemex.ExMethod.IOSSafeLinq;
using MoeOfLegends;

public sealed class InventoryRewardPanel : NGUIExtraWidget
{
	public NGUIExtraIconButton itemTemplate;
	public NGUIExtraButton continueBtn;
	public UITweener alphaTweener;
	public Transform targetTr;

	/// <summary>
	/// Next grid slot, shared by both coroutines, so icons are numbered in the order they actually
	/// spawn.
	/// </summary>
	private int iconIndex;

	/// <summary>
	/// Expected icon totals, counted before spawning; the continue button waits until iconIndex
	/// reaches their sum.
	/// </summary>
	private int numOfInvs = 0;
	private int numOfTokens = 0;

	private readonly List<NGUIExtraIconButton> items = new List<NGUIExtraIconButton>();

	public void addInventories(List<InventoryInfo> inventories)
	{
		// A repeat call is ignored once anything has been counted, so inventories also cannot be
		// added after tokens.
		if (numOfInvs > 0 || numOfTokens > 0) return;
		for (int i=0,imax=inventories.Count;i<imax;i++)
		{
			InventoryInfo inv = inventories[i];
			if (inv.Op == InventoryOperation.DEL) continue;
			long count = 0;
			// The count comes from storage's last changed inventories matched by id, not from
			// InventoryInfo; entries with no match or a count below 1 are skipped, and the
			// coroutine repeats this filter.
			MOLStorage.ChangedInventory changedInv = Util.gameMan.storage.lastChangedInvs.FirstOrDefault(m => m.id.Compare(inv.Id));
			if (changedInv != null) count = changedInv.count;
			if (count < 1) continue;
			numOfInvs ++;
		}

		StartCoroutine(_addInventories(inventories));
	}

	private IEnumerator _addInventories(List<InventoryInfo> inventories)
	{
		for (int i=0,imax=inventories.Count;i<imax;i++)
		{
			InventoryInfo inv = inventories[i];
			if (inv.Op == InventoryOperation.DEL) continue;
			long count = 0;
			MOLStorage.ChangedInventory changedInv = Util.gameMan.storage.lastChangedInvs.FirstOrDefault(m => m.id.Compare(inv.Id));
			if (changedInv != null) count = changedInv.count;
			if (count < 1) continue;
			// Icons spawn 0.2 s apart; skipped entries cost no time.
			yield return new WaitForSeconds(0.2f);

			InvBaseConf.Info invBaseInfo = Util.confMan.invBaseConf.getInfoById(inv.InvCode);

			NGUIExtraIconButton item = Instantiate(itemTemplate) as NGUIExtraIconButton;
			item.CachedTr.parent = itemTemplate.CachedTr.parent;
			int index = iconIndex ++;
			item.name = "item_" + index;
			// Three columns, 130 units apart: index 4 gives x=1, y=1, one column right of and one
			// row below the template.
			int x = index % 3;
			int y = index / 3;
			item.CachedTr.localPosition = new Vector3(itemTemplate.CachedTr.localPosition.x + 130 * x, itemTemplate.CachedTr.localPosition.y - 130 * y, itemTemplate.CachedTr.localPosition.z);
			item.CachedTr.localRotation = itemTemplate.CachedTr.localRotation;
			// Starts nearly invisible; onUISpriteLoaded scales it up, by tween or directly, once
			// the atlas arrives.
			item.CachedTr.localScale = new Vector3(0.001f, 0.001f, 1);
			// For inventories UserData holds the InventoryInfo, but for tokens it holds an int
			// code; onBtnInventoryClicked tells the two apart by this type.
			item.UserData = inv as InventoryInfo;
			item.CachedGo.SetActive(true);

			item.txtLayers[0].text = invBaseInfo.name;
			// A count of exactly 1 shows no number.
			item.txtLayers[1].text = count > 1 ? count.ToString() : string.Empty;
			if (invBaseInfo.type == (int)MOLStorage.InventoryType.EQUIPMENT)
			{
				item.txtLayers[2].text = invBaseInfo.requireLevel.ToString();
				item.showOverlayer(0);
			}
			item.frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)invBaseInfo.quality);
			item.showFrame();

            // The bundle path keeps the .unity3d name, while the object name is that name without
            // the extension.
            Util.resMan.loadResource("prefabs/icons/" + invBaseInfo.iconFileName, invBaseInfo.iconFileName.Replace(".unity3d", string.Empty),
				typeof(UIAtlas), 0, onUISpriteLoaded, new UISpriteLoadedUserData(item, invBaseInfo), "Icon");

			item.clickCallbacks.Add(onBtnInventoryClicked);

			items.Add(item);
		}

		// If nothing qualified at all, 0 >= 0 still shows the button.
		if (iconIndex >= numOfInvs + numOfTokens) Invoke("showContinueButton", 0.5f);
	}

	public void addTokens(List<TokenInfo> tokens)
	{
		// Only the token count guards here, so tokens can follow inventories but cannot be added
		// twice.
		if (numOfTokens > 0) return;
		for (int i=0,imax=tokens.Count;i<imax;i++)
		{
			TokenInfo token = tokens[i];
			if (token.Value <= 0) continue;
			numOfTokens ++;
		}
		
		StartCoroutine(_addTokens(tokens));
	}

	private IEnumerator _addTokens(List<TokenInfo> tokens)
	{
		// Waits out the inventory icons' spacing so token icons come after them: 3 inventory icons
		// means 0.6 s.
		yield return new WaitForSeconds(0.2f * numOfInvs);

		for (int i=0,imax=tokens.Count;i<imax;i++)
		{
			TokenInfo token = tokens[i];
			if (token.Value <= 0) continue;
			yield return new WaitForSeconds(0.2f);

			// The token's item code is the token type added to a fixed base, looked up in the same
			// config as inventory codes.
			int invCode = 90009000 + token.Type;
			InvBaseConf.Info invBaseInfo = Util.confMan.invBaseConf.getInfoById(invCode);

			NGUIExtraIconButton item = Instantiate(itemTemplate) as NGUIExtraIconButton;
			item.CachedTr.parent = itemTemplate.CachedTr.parent;
			int index = iconIndex ++;
			item.name = "item_" + index;
			int x = index % 3;
			int y = index / 3;
			item.CachedTr.localPosition = new Vector3(itemTemplate.CachedTr.localPosition.x + 130 * x, itemTemplate.CachedTr.localPosition.y - 130 * y, itemTemplate.CachedTr.localPosition.z);
			item.CachedTr.localRotation = itemTemplate.CachedTr.localRotation;
			item.CachedTr.localScale = new Vector3(0.001f, 0.001f, 1);
			item.UserData = invCode;
			item.CachedGo.SetActive(true);

			item.txtLayers[0].text = invBaseInfo.name;
			// Unlike inventories, the value is shown even when it is 1.
			item.txtLayers[1].text = token.Value.ToString();
			if (invBaseInfo.type == (int)MOLStorage.InventoryType.EQUIPMENT)
			{
				item.txtLayers[2].text = invBaseInfo.requireLevel.ToString();
				item.showOverlayer(0);
			}
			item.frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)invBaseInfo.quality);
			item.showFrame();

            Util.resMan.loadResource("prefabs/icons/" + invBaseInfo.iconFileName, invBaseInfo.iconFileName.Replace(".unity3d", string.Empty),
				typeof(UIAtlas), 0, onUISpriteLoaded, new UISpriteLoadedUserData(item, invBaseInfo), "Icon");

			item.clickCallbacks.Add(onBtnInventoryClicked);

			items.Add(item);
		}

		if (iconIndex >= numOfInvs + numOfTokens) Invoke("showContinueButton", 0.5f);
	}

	protected override void initialize()
	{
		base.initialize();

		// Registers itself on the game manager; closing clears it again.
		Util.gameMan.invRewardPanel = this;

		if (itemTemplate == null)
			itemTemplate = getChildControl<NGUIExtraIconButton>("reward_template");
		if (continueBtn == null)
			continueBtn = getChildControl<NGUIExtraButton>("btn_continue");

		continueBtn.clickCallbacks.Add(onBtnContinueClicked);
		// Hidden until every expected icon has been placed.
		continueBtn.CachedGo.SetActive(false);
	}

	internal override void closing()
	{
		Util.gameMan.invRewardPanel = null;

		// Destruction is delayed past the fly-out tweens. With 5 icons, the last tween starts at
		// 0.8 s and ends at 1.1 s, and the object is destroyed at 1.3 s.
		Destroy(CachedGo, items.Count * 0.2f + 0.3f);
	}

	protected override void terminate()
	{
		base.terminate();
	}

	private void showContinueButton()
	{
		continueBtn.CachedGo.SetActive(true);
	}

	private void onBtnContinueClicked(NGUIExtraControl sender)
	{
		foreach (NGUIExtraIconButton item in items)
		{
			// The name label is hidden so only the icon flies away.
			item.txtLayers[0].cachedGameObject.SetActive(false);
			// Each icon moves toward targetTr while shrinking, delayed by its list position times
			// 0.2 s.
			GoTween tween = Go.to(item.CachedTr, 0.3f, new GoTweenConfig().position(targetTr.position).scale(0.001f)
				.setEaseType(GoEaseType.Linear).setDelay(items.IndexOf(item) * 0.2f));
			tween.play();
		}
		alphaTweener.PlayForward();
		continueBtn.CachedGo.SetActive(false);
		// The widget manager is asked to destroy the panel only after all tweens have been
		// started.
		Util.nguiExtraMan.destroyWidget(this);
	}

	public void onBtnInventoryClicked(NGUIExtraControl sender)
	{
		// Clicks are ignored while any of the first three tooltips is showing.
		if (Util.nguiExtraMan.uiTooltip.tooltips[0].CachedGo.activeSelf
			|| Util.nguiExtraMan.uiTooltip.tooltips[1].CachedGo.activeSelf
			|| Util.nguiExtraMan.uiTooltip.tooltips[2].CachedGo.activeSelf) return;

		NGUIExtraIconButton tooltipSrc = sender as NGUIExtraIconButton;
		if (tooltipSrc != null && tooltipSrc.UserData != null)
		{
			// An InventoryInfo gets a tip with its instance data; otherwise UserData is a token's
			// boxed int code.
			InventoryInfo inv = tooltipSrc.UserData as InventoryInfo;
			if (inv != null)
			{
				InvBaseConf.Info invBaseInfo = Util.confMan.invBaseConf.getInfoById(inv.InvCode);
				MOLStorage.setupInventoryTip(0, tooltipSrc.contentSpr.atlas, tooltipSrc.contentSpr.spriteName,
					inv, invBaseInfo, null, null, null, null, null, null);
			}
			else
			{
				int inv2 = (int)tooltipSrc.UserData;
				InvBaseConf.Info invBaseInfo = Util.confMan.invBaseConf.getInfoById(inv2);
				MOLStorage.setupInventoryTip(0, tooltipSrc.contentSpr.atlas, tooltipSrc.contentSpr.spriteName,
					invBaseInfo, null, null, null, null, null, null);
			}
			Util.nguiExtraMan.uiTooltip.tooltips[0].showWithMouse(Vector2.zero, Vector2.zero, false);
		}
	}

	/// <summary>
	/// Carries the button and its config through the asynchronous load, so the callback knows which
	/// icon to fill.
	/// </summary>
	public class UISpriteLoadedUserData
	{
		public NGUIExtraIconButton iconBtn;
		public InvBaseConf.Info invBaseInfo;

		public UISpriteLoadedUserData(NGUIExtraIconButton iconBtn, InvBaseConf.Info invBaseInfo)
		{
			this.iconBtn = iconBtn;
			this.invBaseInfo = invBaseInfo;
		}
	}

	private void onUISpriteLoaded(AssetBundle assetBundle, UnityEngine.Object asset, string url, string objectName,
		System.Type type, int version, System.Object userData, string resGroup, float progress, string error)
	{
		// The callback may report partial progress; only a finished load is handled.
		if (progress >= 1)
		{
			if (asset != null)
			{
				UISpriteLoadedUserData loadedUserData = userData as UISpriteLoadedUserData;
				// The button may have been destroyed before the load finished; Unity's object test
				// catches that.
				if (loadedUserData.iconBtn != null && loadedUserData.iconBtn.CachedGo)
				{
					UIAtlas uiAtlas = asset as UIAtlas;
					if (uiAtlas != null)
					{
						loadedUserData.iconBtn.contentSpr.atlas = uiAtlas;
						loadedUserData.iconBtn.contentSpr.spriteName = loadedUserData.invBaseInfo.iconSpriteName;

						UITweener tweener = loadedUserData.iconBtn.GetComponent<UITweener>();
						// Quality 4 and above also shows overlay layer 1, either after the grow
						// tween finishes or at once when there is no tweener.
						if (loadedUserData.invBaseInfo.quality >= 4)
						{
							if (tweener != null)
							{
								tweener.SetOnFinished(delegate
								{
									loadedUserData.iconBtn.showOverlayer(1);
								});
								tweener.PlayForward();
							}
							else
							{
								// Without a tweener the icon jumps straight to full scale.
								loadedUserData.iconBtn.CachedTr.localScale = Vector3.one;
								loadedUserData.iconBtn.showOverlayer(1);
							}
						}
						else
						{
							if (tweener != null)
								tweener.PlayForward();
							else
								loadedUserData.iconBtn.CachedTr.localScale = Vector3.one;
						}
					}
					else
						Debug.LogError("The asset isn't UIAtlas.");
				}
			}
			else
				Debug.LogError(string.Format("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
		}
	}
}

/*
 * Drives the resource patch screen shown at start-up. It downloads patch_info.txt from the patch
 * URL as JSON and compares the latest version it lists with the local resource version. A
 * three-state status then decides what the start button does: retry the fetch, start patching, or
 * move on to the login panel. While a Patcher exists, Update advances it every frame, maps its
 * download and install progress onto the width of the fill sprite, and after each finished patch
 * chains into the next one until the latest version is reached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Pathfinding.Serialization.JsonFx;

using MoeOfLegends;

public sealed class PatcherSubPanel : NGUIExtraSubWidget
{
	#region Constants
	/// <summary>
	/// Pixel widths of the progress fill at 0% and at 100%.
	/// </summary>
	private const int MIN_FILL = 30;
	private const int MAX_FILL = 504;
	#endregion

	#region Nested
	/// <summary>
	/// FETCHING_VERSION is the enum's default value, so after a failed fetch the start button acts
	/// as a retry.
	/// </summary>
	private enum Status
	{
		FETCHING_VERSION,
		WAITING_PATCH,
		PATCHED,
	}
	#endregion

	#region Properties
	#endregion

	#region Fields
	public UILabel verLab;
	public UILabel statusLab;
	public UISprite progressBGSpr;
	public UISprite progressFillSpr;
	public NGUIExtraButton startBtn;

	private Status status;
	private PatchInfo patchInfo;
	private List<PatchInfo.Patch> patches;
	private Patcher patcher;
	#endregion

	#region Overrides
	protected override void initialize()
	{
		base.initialize();

		if (verLab == null)
			verLab = getChildControl<UILabel>("lab_version");
		if (statusLab == null)
			statusLab = getChildControl<UILabel>("lab_status");
		if (progressBGSpr == null)
			progressBGSpr = getChildControl<UISprite>("spr_background");
		if (progressFillSpr == null)
			progressFillSpr = getChildControl<UISprite>("spr_fill");
		if (startBtn == null)
			startBtn = getChildControl<NGUIExtraButton>("btn_start");

		startBtn.clickCallbacks.Add(onBtnStartClicked);
	}

	protected override void starting()
	{
		base.starting();

		startFetchVersion();
	}
	#endregion

	#region Internal Methods
	internal void Update()
	{
		if (patcher != null)
		{
			float downloadProgress = 0;
			float installProgress = 0;

			Patcher.Status patcherStatus = patcher.update();
			switch (patcherStatus)
			{
				case Patcher.Status.DOWNLOAD_PATCH_PACKAGE:
					downloadProgress = patcher.DownloadProgress;
					break;
				case Patcher.Status.INSTALL_PATCH_PACKAGE:
					downloadProgress = 1.0f;
					installProgress = patcher.InstallProgress;
					break;
				// After a patch finishes, the resource version is compared again. If it is still
				// behind, the click handler runs at once so that startPatch picks the patches for
				// the new version, and the button stays disabled.
				case Patcher.Status.FINISHED:
					verLab.text = string.Format(Util._("Current Version: {0}({1})  Latest Version: {0}({2})"), GameMan.getVersion(), Util.gameMan.resVersion, patchInfo.lastVersion);
					if (Util.gameMan.resVersion >= patchInfo.lastVersion)
					{
						startBtn.Enable = true;
						startBtn.textLab.text = Util._("Start Game");
						status = Status.PATCHED;
					}
					else
					{
						startBtn.Enable = false;
						startBtn.textLab.text = Util._("Update");
						status = Status.WAITING_PATCH;
						onBtnStartClicked( startBtn );
					}
					break;
				// On error the button is enabled again, and the current status decides what a
				// press does.
				case Patcher.Status.ERROR:
					startBtn.Enable = true;
					break;
			}

			// The FINISHED branch can clear patcher through startPatch when no patch fits the new
			// version.
			if (patcher == null)
				return;

			// Progress
			float progress = (float)(patches.Count - patcher.NumOfRemainingPatches) / (float)patches.Count;
			progress += ((downloadProgress * 0.8f) + (installProgress * 0.2f)) / patches.Count;
			progressFillSpr.width = MIN_FILL + (int)((MAX_FILL - MIN_FILL) * progress);

			// Status
			statusLab.text = patcher.StatusMessage;
		}
	}
	#endregion

	#region Private Methods
	private void startFetchVersion()
	{
		verLab.text = string.Format(Util._("Current Version: {0}({1})  Latest Version: Fetching..."), GameMan.getVersion(), Util.gameMan.resVersion);
		statusLab.text = string.Empty;
		// The button stays disabled while the fetch runs; fetchLatestVersion enables it again or
		// moves on.
		startBtn.Enable = false;

		StartCoroutine(fetchLatestVersion());
	}

	private IEnumerator fetchLatestVersion()
	{
		WWW wwwPatchInfo = new WWW(Util.gameMan.patchURL + "patch_info.txt");
		yield return wwwPatchInfo;

		if (wwwPatchInfo.error != null)
		{
			// Network Error
			verLab.text = string.Format(Util._("Current Version: {0}({1})  Latest Version: [FF0000]UNKNOWN[-]"), GameMan.getVersion(), Util.gameMan.resVersion);
			statusLab.text = Util._("Can't get the version information.\nPlease check you network settings.");
			startBtn.textLab.text = Util._("Retry");
			startBtn.CachedGo.SetActive(true);
			startBtn.Enable = true;
		}
		else
		{
			JsonReaderSettings readerSettings = new JsonReaderSettings();
			JsonReader reader = new JsonReader(wwwPatchInfo.text, readerSettings);
			patchInfo = (PatchInfo)reader.Deserialize(typeof(PatchInfo));

			// When the resources are already current, the update prompt is skipped and the PATCHED
			// branch goes straight to login.
			if (Util.gameMan.resVersion >= patchInfo.lastVersion)
			{
				// No more patches.
				statusLab.text = string.Empty;

				verLab.text = string.Format(Util._("Current Version: {0}({1})  Latest Version: {0}({2})"), GameMan.getVersion(), Util.gameMan.resVersion, patchInfo.lastVersion);
				status = Status.PATCHED;

				onBtnStartClicked(startBtn);
			}
			else
			{
				// Show update hint
				statusLab.text = Util._("There is an new version need to update.");

				verLab.text = string.Format(Util._("Current Version: {0}({1})  Latest Version: {0}({2})"), GameMan.getVersion(), Util.gameMan.resVersion, patchInfo.lastVersion);
				progressBGSpr.cachedGameObject.SetActive(true);
				startBtn.CachedGo.SetActive(true);
				startBtn.textLab.text = Util._("Update");
				startBtn.Enable = true;
				status = Status.WAITING_PATCH;
			}
		}
	}

	private void startPatch()
	{
		patches = new List<PatchInfo.Patch>();
		// Only patches whose [from, to) range contains the current resource version are kept. When
		// there are none, the button is enabled again and the finished patcher is dropped.
		for (int i = 0; i < patchInfo.patches.Length; i++)
		{
			if (patchInfo.patches[i].from <= Util.gameMan.resVersion &&
				Util.gameMan.resVersion < patchInfo.patches[i].to)
				patches.Add(patchInfo.patches[i]);
		}
		if (patches.Count <= 0)
		{
			statusLab.text = Util._("There is no patch for your version.");
			startBtn.Enable = true;
			patcher = null;
			return;
		}

		// The button stays disabled while patching; Update enables it again on success or on
		// error.
		startBtn.Enable = false;

		// Patches are written under the app's persistent data folder.
		String patchDir = Application.persistentDataPath + "/Resources/";
		patcher = new Patcher(Util.gameMan.patchURL, patchDir, patches);
	}
	#endregion

	#region Callback
	private void onBtnStartClicked(NGUIExtraControl sender)
	{
		switch (status)
		{
			case Status.FETCHING_VERSION:
				startFetchVersion();
				break;
			case Status.WAITING_PATCH:
				startPatch();
				break;
			case Status.PATCHED:
				// Opens the login panel, then destroys the StartPanel that contains this
				// sub-panel.
				Util.nguiExtraMan.showWidget("UI/panel_login2", "panel_login2");

				Util.nguiExtraMan.destroyWidget(NGUITools.FindInParents<StartPanel>(CachedGo));
				break;
		}
	}
	#endregion
}

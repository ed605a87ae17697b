using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using MoeOfLegends;

/// <summary>
/// Applies resource patches one after the other: each patch zip is downloaded from url +
/// filename with WWW, then unpacked into dir by a PackageInstaller on a worker thread, after
/// which the game's resource version (Util.gameMan.resVersion) becomes the patch's "to" version.
/// It is driven by update(), called every frame, which reports the current step; FINISHED and
/// ERROR stay until a new Patcher is made.
/// </summary>
public class Patcher
{
	public enum Status
	{
		DOWNLOAD_PATCH_PACKAGE,
		INSTALL_PATCH_PACKAGE,
		FINISHED,
		ERROR,
	}

	private readonly string url;
	private readonly string dir;
	private readonly Queue<PatchInfo.Patch> remaining;

	private Status status;
	private PatchInfo.Patch current;
	private WWW download;
	private PackageInstaller installer;
	private int patchCount;

	public Patcher(string url, string dir, List<PatchInfo.Patch> patches)
	{
		this.url = url;
		this.dir = dir;
		remaining = new Queue<PatchInfo.Patch>(patches);
		patchCount = patches.Count;
		StatusMessage = string.Empty;
		startNextPatch();
	}

	/// <summary>
	/// Download progress of the current patch, 0 to 1.
	/// </summary>
	public float DownloadProgress
	{
		get
		{
			if (download != null)
			{
				return download.progress;
			}
			return status == Status.DOWNLOAD_PATCH_PACKAGE ? 0f : 1f;
		}
	}

	/// <summary>
	/// Unpack progress of the current patch, 0 to 1.
	/// </summary>
	public float InstallProgress
	{
		get
		{
			if (installer == null)
			{
				return status == Status.FINISHED ? 1f : 0f;
			}
			if (installer.isFinished)
			{
				return 1f;
			}
			int total = installer.totalCount;
			return total > 0 ? (float)installer.extractedCount / total : 0f;
		}
	}

	/// <summary>
	/// Patches not fully installed yet, the current one included.
	/// </summary>
	public int NumOfRemainingPatches
	{
		get { return remaining.Count + (current != null ? 1 : 0); }
	}

	public string StatusMessage { get; private set; }

	public Status update()
	{
		switch (status)
		{
			case Status.DOWNLOAD_PATCH_PACKAGE:
				if (download.isDone)
				{
					if (download.error != null)
					{
						fail(string.Format(Util._("Download patch \"{0}\" failed: {1}"), current.filename, download.error));
					}
					else
					{
						startInstall(download.bytes);
					}
				}
				break;

			case Status.INSTALL_PATCH_PACKAGE:
				if (installer.isFinished && installer.error != null)
				{
					fail(string.Format(Util._("Install patch \"{0}\" failed: {1}"), current.filename, installer.error));
				}
				else if (installer.isFinished)
				{
					// The resources now match the patch's target version.
					if (Util.gameMan != null && Util.gameMan.resVersion < current.to)
					{
						Util.gameMan.resVersion = current.to;
					}
					current = null;
					installer = null;
					startNextPatch();
				}
				else
				{
					StatusMessage = string.Format(Util._("Installing patch {0}/{1}: {2}"), patchNumber(), patchCount, installer.currentEntityName);
				}
				break;
		}
		return status;
	}

	private void startNextPatch()
	{
		if (remaining.Count == 0)
		{
			status = Status.FINISHED;
			StatusMessage = Util._("Update finished.");
			return;
		}
		current = remaining.Dequeue();
		installer = null;
		download = new WWW(url + current.filename);
		status = Status.DOWNLOAD_PATCH_PACKAGE;
		StatusMessage = string.Format(Util._("Downloading patch {0}/{1}..."), patchNumber(), patchCount);
	}

	private void startInstall(byte[] data)
	{
		download.Dispose();
		download = null;
		installer = new PackageInstaller(data, dir);
		status = Status.INSTALL_PATCH_PACKAGE;
		StatusMessage = string.Format(Util._("Installing patch {0}/{1}..."), patchNumber(), patchCount);

		PackageInstaller worker = installer;
		Thread thread = new Thread(() => worker.install());
		thread.IsBackground = true;
		thread.Start();
	}

	private void fail(string message)
	{
		Debug.LogError(message);
		if (download != null)
		{
			download.Dispose();
			download = null;
		}
		status = Status.ERROR;
		StatusMessage = message;
	}

	/// <summary>
	/// 1-based number of the current patch.
	/// </summary>
	private int patchNumber()
	{
		return patchCount - remaining.Count;
	}
}

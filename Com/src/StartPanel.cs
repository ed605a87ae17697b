/*
 * Start-up screen that checks on each fixed update whether the server list and the platform are
 * ready. Once they are, it reveals the patcher sub-panel in a published build, or in the editor or
 * with a "dev" publish id opens the login widget and destroys itself.
 */
using UnityEngine;

using Org.ValvoLix.Roc;

using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

public sealed class StartPanel : NGUIExtraWidget
{
	public UILabel initLab;
	public PatcherSubPanel patcherPanel;
	private float destroyDelayTime = 0;

	protected override void initialize()
	{
		base.initialize();

		if(initLab == null)
		{
			initLab = getChildControl<UILabel>("lab_initialize");
		}
		
		if(patcherPanel == null)
		{
			patcherPanel = getChildControl<PatcherSubPanel>("patcher");
		}
	}
	
	protected override void starting()
	{
		base.starting();
	}

	internal override void closing()
	{
		// With destroyDelayTime at 0, the GameObject is destroyed at the end of the current frame.
		Destroy(CachedGo, destroyDelayTime);
	}

	protected override void terminate()
	{
		base.terminate();
	}

	internal override void fixedUpdate()
	{
		if(Util.srvMan.serverInfoList != null && Platform.IsReady)
		{
			if(!Application.isEditor && Util.gameMan.publishId != "dev")
			{
				initLab.text = string.Empty;
				patcherPanel.CachedGo.SetActive(true);
			}
			else
			{
				Util.nguiExtraMan.showWidget("UI/panel_login2", "panel_login2");
				Util.nguiExtraMan.destroyWidget(this);
			}
		}
	}
}

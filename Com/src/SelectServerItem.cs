/*
 * One row of the server picker: setup stores a server entry and writes its name and status to the
 * label, while showFrame and hideFrame toggle the highlight that SelectServerPanel moves between
 * rows.
 */
using UnityEngine;
using MoeOfLegends;

public sealed class SelectServerItem : NGUIExtraSubWidget
{
	public UILabel nameLab;
	public UIButton uiButton;
	public GameObject selectedFrame;
	private ServerMan.ServerInfo _serverInfo;
	public ServerMan.ServerInfo serverInfo
	{
		get
		{
			return _serverInfo;
		}
		private set
		{
			_serverInfo = value;
		}
	}

	public void setup(ServerMan.ServerInfo serverInfo)
	{
		this.serverInfo = serverInfo;
		
		// Text reads as name then status in parentheses, e.g. name Alpha with status Busy shows
		// "Alpha (Busy)".
		nameLab.text = string.Format("{0} ({1})", this.serverInfo.name, this.serverInfo.status);	
	}

	public void showFrame()
	{
		selectedFrame.SetActive(true);
	}
	
	public void hideFrame()
	{
		selectedFrame.SetActive(false);
	}

	public string getItemName()
	{
		return serverInfo.name;
	}

	protected override void initialize()
	{
		base.initialize();
		
		if (nameLab == null)
		{
			nameLab = getChildControl<UILabel>("lab_text");
		}

		if (uiButton == null)
		{
			uiButton = GetComponent<UIButton>();
		}
	}

	protected override void terminate()
	{
		base.terminate();
	}
};

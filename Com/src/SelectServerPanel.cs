/*
 * Builds and drives the server picker. initialize clones the hidden template row for each entry in
 * Util.srvMan.serverInfoList, stacks the clones downward, highlights the row matching the last
 * saved server name and wires every row to onBtnServerClicked. A row click stores its server as
 * Util.srvMan.currentServerInfo, copies its text to the header label and moves the highlight. The
 * expand button plays a tween flow that resizes the background, moves the list control and changes
 * the clip region; expandTween and isExpanded are shared between that handler and the flow's
 * completion callback.
 */
using System.Collections.Generic;
using UnityEngine;
using MoeOfLegends;

public sealed class SelectServerPanel: NGUIExtraSubWidget
{
	public SelectServerItem itemSrvTemplate;
	public UIScrollView serversScrollView;
	public NGUIExtraButton serverListExpendBtn;
	public UILabel serverSelectedArrowLab;
	public UISprite serverListBGSpr;
	public Transform serverListTr;
	public UIPanel serverListPanel;
	public UILabel serverListModeLab;
	private GoTweenFlow expandTween;
	/// <summary>
	/// Vertical step between clones: row i sits at the template's y plus i times this, so row 2
	/// lands 130 units below the template.
	/// </summary>
	private int SERVER_ITEM_OFFSET_Y = -65;
	private bool isExpanded = true;

	private List<SelectServerItem> lsSelectServer = new List<SelectServerItem>();

	protected override void initialize()
	{
		base.initialize();

		// Needs at least one server entry, since index 0 is read before the loop; the loop
		// overwrites this text when a row matches the saved server.
		serverSelectedArrowLab.text = string.Format("{0} ({1})", Util.srvMan.serverInfoList[0].name, Util.srvMan.serverInfoList[0].status);

		int count = Util.srvMan.serverInfoList.Count;
		for(int i = 0; i < count; i++)
		{
			ServerMan.ServerInfo serverInfo = Util.srvMan.serverInfoList[i];
			
			SelectServerItem objServer = Instantiate(itemSrvTemplate) as SelectServerItem;
			objServer.CachedGo.name = "btn_server_" + i;
			objServer.CachedGo.SetActive(true);
			objServer.CachedTr.parent = itemSrvTemplate.CachedTr.parent;
			objServer.CachedTr.localPosition = new Vector3(itemSrvTemplate.CachedTr.localPosition.x,
			                                          itemSrvTemplate.CachedTr.localPosition.y + i * SERVER_ITEM_OFFSET_Y,
			                                          itemSrvTemplate.CachedTr.localPosition.z);
			// Assigning .parent keeps the world transform, so local scale and rotation are reset
			// afterwards to give an unscaled, unrotated child.
			objServer.CachedTr.localScale = Vector3.one;
			objServer.CachedTr.localRotation = Quaternion.identity;
			objServer.setup(serverInfo);
			objServer.hideFrame();

			// Each name match turns its frame on and sets the header, so with duplicate names
			// several rows are highlighted and the header shows the last one.
			if (Util.settingMan.lastServerName == serverInfo.name)
			{
				serverSelectedArrowLab.text = string.Format("{0} ({1})", serverInfo.name, serverInfo.status);
				objServer.showFrame();
			}

			objServer.uiButton.onClick.Add(new EventDelegate(onBtnServerClicked));
			lsSelectServer.Add(objServer);
		}

		itemSrvTemplate.CachedGo.SetActive(false);

		if (serverListExpendBtn == null)
		{
			serverListExpendBtn = getChildControl<NGUIExtraButton>("btn_expend");
			serverListExpendBtn.clickCallbacks.Add(onBtnExpandClicked);
		}

		if (serverListBGSpr == null)
		{
			serverListBGSpr = getChildControl<UISprite>("spr_serverlist_background");
		}

		if (serverListPanel == null)
		{
			serverListPanel = getChildControl<UIPanel>("sever_list_panel");
		}

		if (serverListTr == null)
		{
			serverListTr = getChildControl<Transform>("btn_serverlist_control");
		}
		
	}

	protected override void starting()
	{
		base.starting();
	}

	protected override void terminate()
	{
		base.terminate();
	}

	private void onBtnExpandClicked(NGUIExtraControl sender)
	{
		// Clicks during a running flow are ignored; the completion callback clears expandTween and
		// only then flips isExpanded, so the state changes when the animation ends.
		if (expandTween == null)
		{
			if (!isExpanded)
			{
				// Expanding: scrolling is enabled first, then three tweens start together at time
				// 0 with a 0.5 duration.
				serversScrollView.enabled = true;
				serverListModeLab.text = Util._("Retract List");

				expandTween = new GoTweenFlow(new GoTweenCollectionConfig()
				                              .onComplete(
					(tween) =>
				{
					expandTween = null;
					isExpanded = true;
				}
				                                          )
				                              );
				expandTween.autoRemoveOnComplete = true;
				
				GoTween iconExpandServerListBGTween = Go.to(serverListBGSpr, 0.5f, new GoTweenConfig()
				                                            .intProp("height", 520)
				                                            .setEaseType(GoEaseType.QuadInOut)
				                                            );
				
				GoTween iconExpandServerListTwTween = Go.to(serverListTr, 0.5f, new GoTweenConfig()
				                                            .localPosition(new Vector3(-47.0f, -526, 0))
				                                            .setEaseType(GoEaseType.QuadInOut)
				                                            );
				
				GoTween iconExpandServerListClipTween = Go.to(serverListPanel, 0.5f, new GoTweenConfig()
				                                              .vector4Prop("baseClipRegion", new Vector4(-4f, -4f, 210f, 360f))
				                                              .setEaseType(GoEaseType.QuadInOut)
				                                              );
				
				expandTween.insert(0f, iconExpandServerListBGTween);
				expandTween.insert(0f, iconExpandServerListTwTween);
				expandTween.insert(0f, iconExpandServerListClipTween);
				
				expandTween.playForward();
			}
			else
			{
				// Collapsing: the scroll is reset to its start and disabled before shrinking, so
				// the visible strip shows the top rows; the clip tween runs 0.4 against 0.5 for
				// the other two.
				serversScrollView.ResetPosition();
				serversScrollView.enabled = false;
				serverListModeLab.text = Util._("Expend List");
				
				expandTween = new GoTweenFlow(new GoTweenCollectionConfig()
				                              .onComplete(
					(tween) =>
				{
					expandTween = null;
					isExpanded = false;
				}
				                                          )
				                              );
				expandTween.autoRemoveOnComplete = true;
				
				GoTween iconExpandConnectButtonBGTween = Go.to(serverListBGSpr, 0.5f, new GoTweenConfig()
				                                               .intProp("height", 220)
				                                               .setEaseType(GoEaseType.QuadInOut)
				                                               );
				
				GoTween iconExpandConnectButtonTwTween = Go.to(serverListTr, 0.5f, new GoTweenConfig()
				                                               .localPosition(new Vector3(-47, -227, 0))
				                                               .setEaseType(GoEaseType.QuadInOut)
				                                               );
				
				GoTween iconExpandConnectButtonClipTween = Go.to(serverListPanel, 0.4f, new GoTweenConfig()
				                                                 .vector4Prop("baseClipRegion", new Vector4(-4f, 149f, 210f, 54f))
				                                                 .setEaseType(GoEaseType.QuadInOut)
				                                                 );
				
				expandTween.insert(0f, iconExpandConnectButtonBGTween);
				expandTween.insert(0f, iconExpandConnectButtonTwTween);
				expandTween.insert(0f, iconExpandConnectButtonClipTween);
				
				expandTween.playForward();
			}
		}
	}

	//服务器切换功能	
	private void onBtnServerClicked()
	{	
		// UIButton.current is the NGUI button whose onClick is running, which lets one shared
		// handler tell rows apart; a sender without SelectServerItem is ignored.
		SelectServerItem obj = UIButton.current.GetComponent<SelectServerItem>();
		if(obj!=null)
		{
			Util.srvMan.currentServerInfo = obj.serverInfo;
			serverSelectedArrowLab.text = string.Format("{0} ({1})", obj.serverInfo.name, obj.serverInfo.status);

			// Clearing every frame before showing the chosen one leaves exactly one row
			// highlighted.
			int count = lsSelectServer.Count;
			for(int i = 0; i < count; i++)
			{
				lsSelectServer[i].hideFrame(); 
			}	
			
			obj.showFrame();
		}

	}
};

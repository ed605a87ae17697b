/*
 * Shows the player's mail in a paged list, with a content view, attachment slots and buttons to
 * select, delete, page through and claim attachments. Each page is fetched from the game server
 * with a list request, and the response fills mailList, which refreshMailList maps index by index
 * onto the mail buttons before readMail shows the first mail. Attachments are found by id among
 * the items stored in the MAIL slot type; an item missing there has already been claimed. Claiming
 * sends one move request per remaining attachment, counts them in sendRequestCount, and redraws
 * only after the last successful move response. Network callbacks are registered in initialize and
 * removed in terminate, so the two must stay paired.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MoeOfLegends;
using Org.ValvoLix.Roc;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

using Fenbemex.ExMethod;
using Fenbemex.ExMethod.IOSSafeLinq;
using Fenbemex.ExMethod.Collection;

public sealed class MailPanel : NGUIExtraWidget
{
    /// <summary>
    /// Page size: it is sent as PageCount in every list request and divides TotalCount when
    /// totalPages is computed.
    /// </summary>
    public const int NUM_OF_MAILS_PER_PAGE = 5;

    public NGUIExtraButton closeBtn;
    public NGUIExtraButton selectAllBtn;
    public NGUIExtraButton delSelectedBtn;
    public NGUIExtraButton prevPageBtn;
    public NGUIExtraButton nextPageBtn;
    public NGUIExtraButton receiveBtn;
    public NGUIExtraIconButton[] mailBtns;
    public NGUIExtraIconButton[] attBtns;
    public UILabel pageInfoLab;
    public UILabel contentLab;
    public GameObject contentGo;
    public NGUIExtraTab titleTab;

    /// <summary>
    /// Mails of the current page as returned by the server; entry i is shown on mailBtns[i].
    /// </summary>
    private List<MailInfo> mailList;

    /// <summary>
    /// Move requests sent by onBtnReceiveClicked whose OK response has not arrived yet.
    /// </summary>
    private int sendRequestCount;
    
    /// <summary>
    /// Stays -1 until the first list response sets it, so the first request sends PageNum -1.
    /// </summary>
    private int currentPage = -1;
    private int totalPages = 1;

    /// <summary>
    /// Index of the mail shown in the content view; -1 after a delete so that no row counts as
    /// current.
    /// </summary>
    private int currIndex = -1;
    /// <summary>
    /// Mail whose attachments the receive button claims; cleared when readMail has nothing to show.
    /// </summary>
    private MailInfo lastReadMailInfo;

    public void setup()
    {

    }

    /// <summary>
    /// Selects tab 3, the index onBtnFunctionTabChanged takes no action for, and hides every mail
    /// row so none shows stale data before the first list response arrives.
    /// </summary>
    protected override void starting()
    {
        base.starting();
        this.titleTab.SelectedIndex = 3;
        for (int i=0, maxI=this.mailBtns.Length; i<maxI; ++i)
            this.mailBtns[i].CachedGo.SetActive(false);
        this.requireMailList();
    }

    internal override void closing()
    {
        base.closing();
    }

    internal override void pushing(bool isIn, float delay)
    {
        base.pushing(isIn, delay);
    }

    internal override void popping(bool isIn, float delay)
    {
        base.popping(isIn, delay);
    }

    /// <summary>
    /// Marks a mail operation as running, passing 5f to setDoing, so the paging handlers ignore
    /// clicks until onMailGetListResponse clears the mark.
    /// </summary>
    private void requireMailList()
    {
        MailGetListRequest msg = new MailGetListRequest();
        msg.PageCount = NUM_OF_MAILS_PER_PAGE;
        msg.PageNum = this.currentPage;
        msg.MailType = 1;
        Util.gameMan.msgMan.send(msg.MajorId, msg.MinorId, msg,
            ThriftSerializerPool.getInstance().getSerializer<MailGetListRequest>());

        Util.gameMan.setDoing(GameMan.DoingThing.MAIL_OPERATION, 5f);
    }
    /// <summary>
    /// With sendRequest true it also tells the server the mail was read; onInventoryMoveResponse
    /// passes false to redraw without sending that request again.
    /// </summary>
    private void readMail(int index, bool sendRequest = true)
    {

        // An empty list or an index past its end hides the content and clears lastReadMailInfo,
        // which makes the receive handler return at once.
        if (this.mailList == null || this.mailList.Count == 0 || index >= this.mailList.Count)
        {
            this.contentGo.SetActive(false);
            this.lastReadMailInfo = null;
        }
        else
        {
            NGUIExtraIconButton currBtn = this.mailBtns[Math.Min(this.mailBtns.Length, index)];
            Array.ForEach(this.mailBtns, (btn) => { btn.showOverlayer(0, false); });
            currBtn.showOverlayer(0, true);

            MailInfo mailInfo = this.mailList[index];
            this.contentLab.text = mailInfo.Content;

            // Clears every attachment slot first so icons and counts from the previously read mail
            // do not stay visible.
            this.attBtns.ForEach(
                m => 
                {
                    m.showBackground(false);
                    m.showFrame(false);
                    m.UserData = null;
                    m.txtLayers[0].text = string.Empty;
                    m.contentSpr.spriteName = null;

                    if (this.contentGo.activeInHierarchy)
                        m.CachedGo.SetActive(true);
                }
            );
            // Hidden here and shown again below only when at least one attachment is still waiting
            // in MAIL storage.
            this.receiveBtn.CachedGo.SetActive(false);

            bool effective = false;
            if (mailInfo.InvIds != null)
            {
                // Only as many attachments as there are slots are shown; with 7 ids and 4 slots,
                // ids 4 to 6 are skipped.
                for (int i=0, maxI=Mathf.Min(mailInfo.InvIds.Count, this.attBtns.Length); i<maxI; ++i)
                {
                    var hiddenBtn = this.attBtns[i];
                    PID attInvId = mailInfo.InvIds[i];
                    // A null result means this attachment is no longer in MAIL storage, so the
                    // slot stays empty.
                    InventoryInfo inv = Util.gameMan.storage.findInventory(MOLStorage.SlotType.MAIL, (input)=>{ return input.Id.Compare(attInvId); });
                    if (inv != null)
                    {
                        InvBaseConf.Info invInfo = Util.confMan.invBaseConf.getInfoById(inv.InvCode);
                        hiddenBtn.CachedGo.SetActive(true);
                        hiddenBtn.showContent(true);
                        effective = true;
                        hiddenBtn.showBackground(true);
                        hiddenBtn.frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)invInfo.quality);
                        // UserData holds the item so onBtnAttachmentClicked can forward it to
                        // MOLStorage.onBtnInventoryClicked.
                        hiddenBtn.UserData = inv;
                        hiddenBtn.txtLayers[0].text = inv.Count.ToString(F.HideOne);

                        // The atlas path is "prefabs/icons/" plus the file name, and the asset
                        // name is the same file name with ".unity3d" removed;
                        // Util.onUISpriteLoaded then sets the named sprite on the slot.
                        Util.resMan.loadResource("prefabs/icons/" + invInfo.iconFileName, invInfo.iconFileName.Replace(".unity3d", string.Empty), typeof(UIAtlas), 0, Util.onUISpriteLoaded, new Util.UISpriteLoadedUserData(hiddenBtn.contentSpr, invInfo.iconSpriteName), "Icon", false, false);

                        this.contentGo.SetActive(true);
                        this.receiveBtn.CachedGo.SetActive(true);
                    }
                    else
                    {
                        hiddenBtn.contentSpr.spriteName = null;
                        hiddenBtn.UserData = null;
                        hiddenBtn.txtLayers[0].text = string.Empty;
                    }
                }
            }
            
            // Frames and content are turned on for every shown slot only if at least one
            // attachment is still unclaimed.
            if (effective)
            {
                for (int i = 0; i < Mathf.Min(mailInfo.InvIds.Count, this.attBtns.Length); ++i)
                {
                    this.attBtns[i].showFrame(true);
                    this.attBtns[i].showContent(true);
                }
            }

            this.lastReadMailInfo = mailInfo;

            if (sendRequest)
            {
                MailReadRequest msg = new MailReadRequest();
                msg.MailId = mailInfo.MailId;
                Util.gameMan.msgMan.send(msg.MajorId, msg.MinorId, msg,
                    ThriftSerializerPool.getInstance().getSerializer<MailReadRequest>());
            }
        }

        // The parent of the attachment slots is shown only while some slot's content sprite object
        // is active.
        bool anyExist = attBtns.Any(m => m.contentSpr.gameObject.activeSelf);
        attBtns.FirstOrDefault().transform.parent.gameObject.SetActive(anyExist);
    }

    /// <summary>
    /// readMailFlag false redraws the rows without changing currIndex or reading a mail.
    /// </summary>
    private void refreshMailList(bool readMailFlag = true)
    {
        if (this.mailList != null)
        {
            for (int i=0, maxI=this.mailList.Count; i<maxI; ++i)
            {
                NGUIExtraIconButton currBtn = this.mailBtns[i];
                MailInfo mailInfo = this.mailList[i];
                currBtn.textLab.text = mailInfo.Title;
                // The frame sprite is shown for any mail that lists attachments, while showFrame
                // below depends on whether its first attachment is still in MAIL storage.
                currBtn.frameSpr.cachedGameObject.SetActive(mailInfo.InvIds != null && mailInfo.InvIds.Count > 0);
                currBtn.CachedGo.SetActive(true);
                currBtn.UserData = mailInfo;
                if (mailInfo.InvIds != null && mailInfo.InvIds.Count > 0)
                {
                    PID attInvId = mailInfo.InvIds[0];
                    InventoryInfo inv = Util.gameMan.storage.findInventory(MOLStorage.SlotType.MAIL, input=>input.Id.Compare(attInvId));
                    if (inv != null)
                    {
                        currBtn.showFrame(true);
                    }
                    else
                    {
                        currBtn.showFrame(false);
                    }
                }
                else
                {
                    currBtn.showFrame(false);
                }
            }
            // Rows past the end of the page are hidden and their UserData cleared; the select-all
            // and delete handlers treat a null UserData as an empty row.
            for (int i=this.mailList.Count, maxI=this.mailBtns.Length; i<maxI; ++i)
            {
                this.mailBtns[i].CachedGo.SetActive(false);
                this.mailBtns[i].UserData = null;
            }
        }
        else
        {
            for (int i=0, maxI=this.mailBtns.Length; i<maxI; ++i)
            {
                this.mailBtns[i].CachedGo.SetActive(false);
                this.mailBtns[i].UserData = null;
            }
        }

        if (readMailFlag)
        {
            this.contentGo.SetActive(true);
            // After a new page loads, the first mail is shown and a read request is sent for it.
            this.currIndex = 0;
            this.readMail(currIndex, true);
        }
    }

    private void refreshPageInfo()
    {
        // Shows, for example, "2/3" for the second of three pages.
        this.pageInfoLab.text = string.Format("{0}/{1}", this.currentPage, this.totalPages);
    }

    private void onBtnFunctionTabChanged(NGUIExtraControl oldTab, NGUIExtraControl newTab)
    {
        int tabIndex = this.titleTab.getTabIndex(newTab);
        switch (tabIndex)
        {
        case 0:
            Util.gameMan.mainPanel.chatPanel.openChatPanel(true);
            break;
        case 1:
            Util.nguiExtraMan.showWidgetWithLoading("UI/panel_settings", "panel_settings", null, "FunctionWidget", 0);
            break;
        case 2:
            Util.nguiExtraMan.showWidgetWithLoading("UI/panel_battle_report", "panel_battle_report", null, "FunctionWidget", 0);
            break;
        case 3:
            break;
        case 4:
            Util.nguiExtraMan.showWidget("UI/panel_gm", "panel_gm", "FunctionWidget", 0);
            break;
        }

        // The paging sound plays only when there was a previous tab.
        if (oldTab != null)
        {
            AudioClip audioClip = Resources.Load("Audio/paging", typeof(AudioClip)) as AudioClip;
            NGUITools.PlaySound(audioClip);
        }
    }
    private void onBtnCloseClicked(NGUIExtraControl sender)
    {
        // Any items still left in MAIL storage add a mail notice to the main panel before the
        // widget is destroyed.
        if (Util.gameMan.storage.getInventories(MOLStorage.SlotType.MAIL).Count > 0)
        {
            Util.gameMan.mainPanel.noticePanel.addMailNotice();
        }
        Util.nguiExtraMan.destroyWidget(this);
    }
    /// <summary>
    /// The button's UserData is a bool flag that starts as false. The label is set before the flag
    /// flips, so the first click shows "Cancel all", sets the flag to true and checks every filled
    /// row; the next click shows "Select All" and unchecks them.
    /// </summary>
    private void onBtnSelectAllClicked(NGUIExtraControl sender)
    {
        if (this.mailList == null) return;
        if (sender.UserData == null)
        {
            sender.UserData = false;
        }
        sender.transform
            .FindAllChild<UILabel>("lab_text")
            .text = (bool)sender.UserData ? Util._("Select All") : Util._("Cancel all");
        sender.UserData = (bool)sender.UserData ? false : true;

        int temp = this.currIndex;
        for (int i=0, maxI=Math.Min(this.mailBtns.Length,this.mailList.Count); i<maxI; ++i)
        {
            NGUIExtraIconButton currBtn = this.mailBtns[i];
            if (currBtn.UserData != null)
            {
                var toggle = currBtn.transform.FindAllChild<UIToggle>();
                toggle.value = (bool)sender.UserData;
            }
        }
        // Highlights the current mail again, or row 0 when currIndex is -1.
        this.onBtnMailToggleClicked(Math.Max(0, temp));
    }
    /// <summary>
    /// Collects the checked mails for deletion, leaving out mails whose attachments are still in
    /// MAIL storage.
    /// </summary>
    private void onBtnDeleteSelectedClicked(NGUIExtraControl sender)
    {
        MailDeleteRequest msg = new MailDeleteRequest();
        bool hasSelected = false;
        bool hasAttach = false;
        msg.MailIds = new List<PID>();
        for (int i=0, maxI=Mathf.Min(this.mailList.Count,this.mailBtns.Length); i<maxI; ++i)
        {
            NGUIExtraIconButton currBtn = this.mailBtns[i];
            MailInfo mailInfo = this.mailList[i];

            if (currBtn.UserData != null)
            {
                var toggle = currBtn.transform.FindAllChild<UIToggle>();

                if (toggle.value)
                {
                    if (mailInfo.InvIds != null && mailInfo.InvIds.Count>0)
                    {
                        // Reassigned for each checked mail that lists attachments, so after the
                        // loop it holds the result for the last such mail.
                        hasAttach = mailInfo.InvIds.Any(m => Util.gameMan.storage.findInventory(MOLStorage.SlotType.MAIL, (input) => { return input.Id.Compare(m); }) != null);
                        if (hasAttach)
                            continue;
                    }

                    hasSelected = true;
                    msg.MailIds.Add(mailInfo.MailId);
                }
            }
        }
        // When every checked mail was left out for its attachments, only the attachment notice is
        // shown and nothing is sent.
        if (hasAttach && !hasSelected)
        {
            Util.nguiExtraMan.uiNotice.showNotice(Util._("You have attachment in the mail"), Color.clear, Color.clear);
            return;
        }
        if (!hasSelected)
        {
            Util.nguiExtraMan.uiNotice.showNotice(Util._("please first select mail"), Color.clear, Color.clear);
        }
        // The request is sent only when it holds at least one mail id.
        if (msg.MailIds.Count > 0)
        {
            Util.gameMan.msgMan.send(msg.MajorId, msg.MinorId, msg, 
                ThriftSerializerPool.getInstance().getSerializer<MailDeleteRequest>());
        }

    }
    private void onBtnPrevPageClicked(NGUIExtraControl sender)
    {
        // Page numbers run from 1 to totalPages; the request also updates currentPage again from
        // the response.
        if (this.currentPage > 1)
        {
            if (Util.gameMan.isDoing(GameMan.DoingThing.MAIL_OPERATION)) return;

            --this.currentPage;
            this.requireMailList();
        }
    }
    private void onBtnNextPageClicked(NGUIExtraControl sender)
    {
        if (this.currentPage < this.totalPages)
        {
            if (Util.gameMan.isDoing(GameMan.DoingThing.MAIL_OPERATION)) return;
            ++this.currentPage;
            this.requireMailList();
        }

    }
    /// <summary>
    /// Moves every attachment of the last read mail that is still in MAIL storage to the player's
    /// slot type 17, if enough of those slots are free.
    /// </summary>
    private void onBtnReceiveClicked(NGUIExtraControl sender)
    {
        if (lastReadMailInfo == null || lastReadMailInfo.InvIds == null || lastReadMailInfo.InvIds.Count <= 0) return;

        bool hasAward = false;
        if (this.lastReadMailInfo.InvIds != null)
        {
            for (int i = 0, maxI = this.lastReadMailInfo.InvIds.Count; i < maxI; ++i)
            {
                PID invId = this.lastReadMailInfo.InvIds[i];
                if (invId != null)
                {
                    if(Util.gameMan.storage.findInventory(MOLStorage.SlotType.MAIL, (input) => { return input.Id.Compare(invId); })!=null)
                    {
                        hasAward = true;
                        break;
                    }
                }
            }
        }
        // The receive button stays visible only while some attachment is still unclaimed.
        this.receiveBtn.CachedGo.SetActive(hasAward);

		// if bag is capacity is not enough, then alert me.
		int count = 0;
        // Counts the attachments still in MAIL storage, matching ids by their ClockSeqAndNode and
        // Time fields.
        for (int i = 0, maxI = this.lastReadMailInfo.InvIds.Count; i < maxI; ++i)
		{
            PID attInvId = this.lastReadMailInfo.InvIds[i];
            InventoryInfo inv = Util.gameMan.storage.findInventory(MOLStorage.SlotType.MAIL, 
                (input) => { return input.Id.ClockSeqAndNode==attInvId.ClockSeqAndNode && input.Id.Time==attInvId.Time; });
			if (inv != null)
			{
				++count;	
			}
		}
		// Counts bag items whose SlotType is 17, to compare with the capacity stored for 17.
		long bagCount = Util.gameMan.storage.getInventoriesByFilter(MOLStorage.SlotType.BAG, 
		                                                           (input) => 
		{ 
			if(input.SlotType==17)
				return true;
			else
				return false;
		}).Count;
		// Example: a capacity of 30 with 28 items gives 2 free slots, so a mail with 3 unclaimed
		// attachments gets the bag full notice and no request is sent.
		long bagEmpty = Util.gameMan.storage.capacities[17] - bagCount;

		if(count > 0)
		{
			if(bagEmpty < count)
			{
				Util.nguiExtraMan.uiNotice.showNotice(Util._("Your bag is full"), Color.clear, Color.clear);
				return;
			}
		
			// One move request is sent per unclaimed attachment and each one adds to
			// sendRequestCount, which the move response handler counts back down.
			for(int i = 0, maxI = this.lastReadMailInfo.InvIds.Count; i<maxI; ++i)
			{
                PID attInvId = this.lastReadMailInfo.InvIds[i];
				InventoryInfo inv = Util.gameMan.storage.findInventory(MOLStorage.SlotType.MAIL, 
					(input) => { return input.Id.ClockSeqAndNode==attInvId.ClockSeqAndNode && input.Id.Time==attInvId.Time; });
				if (inv != null)
				{
					InventoryMoveRequest request = new InventoryMoveRequest();
					request.InvId = attInvId;
					request.IsHero = true;
					request.TargetUnitId = Util.gameMan.player.id;
					request.TargetSlot = 17;
					Util.gameMan.msgMan.send(request.MajorId, request.MinorId, request, 
						ThriftSerializerPool.getInstance().getSerializer<InventoryMoveRequest>());
					++sendRequestCount;
				}
			}
		}
    }

    /// <summary>
    /// Moves the highlight sprite to the given row; indexes past the rows are ignored, and nothing
    /// happens until doOnceAtEnd has set isInited.
    /// </summary>
    private void onBtnMailToggleClicked(int index)
    {
        if (mailBtns.Length <= index) return;
        if (!this.isInited)
            return;

        this.mailBtns.ForEach(m => m.transform.FindAllChild<UISprite>("spr_highlight").cachedGameObject.SetActive(false));
        mailBtns[index].transform.FindAllChild<UISprite>("spr_highlight").cachedGameObject.SetActive(true);
    }

    /// <summary>
    /// Clears the attachment slots, finds the clicked row and reads its mail; if the sender matches
    /// no row, currIndex keeps its value.
    /// </summary>
    private void onBtnMailClicked(NGUIExtraControl sender)
    {
        for(int i=0, maxI=this.attBtns.Length; i<maxI; ++i)
        {
            this.attBtns[i].showFrame(false);
            this.attBtns[i].showContent(false);
        }
        for(int i=0, maxI=this.mailBtns.Length; i<maxI; ++i)
        {
            if (this.mailBtns[i].Equals(sender))
                this.currIndex = i;
        }
        this.readMail(this.currIndex, true);
    }
    /// <summary>
    /// Only slots that readMail filled with an item react to clicks.
    /// </summary>
    private void onBtnAttachmentClicked(NGUIExtraControl sender)
    {
        if (sender.UserData != null)
        {
            MOLStorage.onBtnInventoryClicked(sender);
        }
    }

    /// <summary>
    /// Registers the four response callbacks and the tab change handler; terminate removes the
    /// callbacks again.
    /// </summary>
    protected override void initialize()
    {
        base.initialize();
        registerNetworkMessage();
        this.titleTab.onTabChangeE += this.onBtnFunctionTabChanged;
    }

    protected override void terminate()
    {
        unregisterNetworkMessage();
        base.terminate();
    }

    private void registerNetworkMessage()
    {
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.MAIL_GET_LIST_RES, this.onMailGetListResponse, ThriftSerializerPool.getInstance().getSerializer<MailGetListResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.MAIL_READ_RES, this.onMailReadResponse, ThriftSerializerPool.getInstance().getSerializer<MailReadResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.MAIL_DELETE_RES, this.onMailDeleteResponse, ThriftSerializerPool.getInstance().getSerializer<MailDeleteResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_MOVE_RES, this.onInventoryMoveResponse, ThriftSerializerPool.getInstance().getSerializer<InventoryMoveResponse>().deserialize);
    }

    private void unregisterNetworkMessage()
    {
        // Removing callbacks is skipped when the game manager or its message manager is already
        // gone.
        if (Util.gameMan == null || Util.gameMan.msgMan == null)
        {
            return;
        }
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.MAIL_GET_LIST_RES, this.onMailGetListResponse, ThriftSerializerPool.getInstance().getSerializer<MailGetListResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.MAIL_READ_RES, this.onMailReadResponse, ThriftSerializerPool.getInstance().getSerializer<MailReadResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.MAIL_DELETE_RES, this.onMailDeleteResponse, ThriftSerializerPool.getInstance().getSerializer<MailDeleteResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_MOVE_RES, this.onInventoryMoveResponse, ThriftSerializerPool.getInstance().getSerializer<InventoryMoveResponse>().deserialize, true);
    }

    /// <summary>
    /// Any non-null response clears the mail operation mark, even one with an error code, so paging
    /// works again.
    /// </summary>
    internal bool onMailGetListResponse(byte majorId, int minorId, object msg)
    {
        MailGetListResponse response = msg as MailGetListResponse;
        if (response != null)
        {
            Util.gameMan.clearDoing(GameMan.DoingThing.MAIL_OPERATION);
            if (response.ErrorCode == MailGetListErrorCode.OK)
            {
                this.mailList = response.MailList;
                this.currentPage = response.PageNum;
                // Example: TotalCount 12 gives ceil(12 / 5) = 3 pages, and TotalCount 0 still
                // gives 1 page.
                this.totalPages = Mathf.Max(1, Mathf.CeilToInt(response.TotalCount / (float)NUM_OF_MAILS_PER_PAGE));
                this.refreshMailList();
                this.refreshPageInfo();
            }
        }
        else
        {
            Debug.LogError("Receive an interrupted MailGetListResponse message.");
        }

        return true;
    }

    /// <summary>
    /// Checks only that the response could be read; each error code is accepted without any action.
    /// </summary>
    internal bool onMailReadResponse(byte majorId, int minorId, object msg)
    {
        MailReadResponse response = msg as MailReadResponse;
        if (response != null)
        {
            switch (response.ErrorCode)
            {
            case MailReadErrorCode.OK:
                {
                    break;
                }
            case MailReadErrorCode.INVALID_MAIL:
                {
                    break;
                }
            case MailReadErrorCode.INTERNAL_FAIL:
                {
                    break;
                }
            default:
                break;
            }
        }
        else
        {
            Debug.LogError("Receive an interrupted MailReadResponse message.");
        }

        return true;
    }

    internal bool onMailDeleteResponse(byte majorId, int minorId, object msg)
    {
        MailDeleteResponse response = msg as MailDeleteResponse;
        if (response != null)
        {
            switch (response.ErrorCode)
            {
            case MailDeleteErrorCode.OK:
                {
                    // On success the current page is fetched again, and currIndex is reset because
                    // the mail shown before may no longer exist.
                    currIndex = -1;
                    this.requireMailList();
                    break;
                }
            case MailDeleteErrorCode.HAVE_ATTACH:
                {
                    Util.nguiExtraMan.uiNotice.showNotice(Util._("You have attachment in the mail"), Color.clear, Color.clear);
                    break;
                }
            case MailDeleteErrorCode.INVALID_MAIL:
                {
                    break;
                }
            case MailDeleteErrorCode.INTERNAL_FAIL:
                {
                    break;
                }
            default:
                break;
            }
        }
        else
        {
            Debug.LogError("Receive an interrupted MailDeleteResponse message.");
        }
        return true;
    }

    internal bool onInventoryMoveResponse(byte majorId, int minorId, object msg)
    {
        InventoryMoveResponse response = msg as InventoryMoveResponse;
        if (response != null)
        {
            switch (response.ErrorCode)
            {
            case InventoryMoveErrorCode.OK:
                {
					// With three moves sent, the first two OK responses bring the count to 2 and 1
					// and return false; only the third redraws the slots, the list and the current
					// mail, without sending another read request.
					sendRequestCount--;
					if(sendRequestCount > 0)
					{
						return false;
					}
					for (int i = 0; i < this.attBtns.Length; ++i)
                    {
                        this.attBtns[i].contentSpr.atlas = null;
                        this.attBtns[i].contentSpr.spriteName = null;
                        this.attBtns[i].showFrame(false);
                        this.attBtns[i].UserData = null;
                    }
                    
                    refreshMailList(false);
                    readMail(currIndex, false);
                    
                    break;
                }
            default:
                break;
            }
        }
        else
        {
            Debug.LogError("Receive an interrupted InventoryMoveResponse message.");
        }
        return true;
    }

    /// <summary>
    /// Set only by doOnceAtEnd; until then onBtnMailToggleClicked does nothing.
    /// </summary>
    private bool isInited;
    private void doOnceAtEnd()
    {
        this.isInited = true;
    }
}

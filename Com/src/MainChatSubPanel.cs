/*
 * Shows the latest chat line on the main screen and keeps the chat history that the full chat
 * panel displays. initialize registers handlers for chat, inventory and new-mail notifications,
 * and terminate removes them. Each chat notification becomes an HTML line in a list capped at 40
 * entries. That list is pushed to an open ChatPanel and its newest entry is shown as the bar text,
 * while system messages instead go to a speaker widget. Mail notifications and starting re-add the
 * mail notice on the main panel's notice panel.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Fenbemex;
using Fenbemex.ExMethod.IOSSafeLinq;
using Fenbemex.ExMethod.Collection;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using MoeOfLegends;
using UnityEngine;


public sealed class MainChatSubPanel : NGUIExtraSubWidget {
    /// <summary>
    /// Cap on stored chat lines; onChatNotify trims the oldest entries beyond it.
    /// </summary>
    private const int MAX_CHAT_MESSAGE = 40;

    public UITweener panelTweener = null;
    public UIPanel panel = null;
    public NGUIExtraButton chatBtn = null;
    public NGUIHTML messageHtml = null;
    public TweenAlpha backgroundAlpha = null;
    public TweenAlpha chatAlpha = null;

    /// <summary>
    /// HTML-formatted chat lines, oldest first; this same list instance is passed to
    /// ChatPanel.setup and ChatPanel.refresh.
    /// </summary>
    private readonly List<string> chatMessage = new List<string>();
    /// <summary>
    /// Last system message wrapped in a font tag, handed to the chat panel together with the chat
    /// lines; null until the first system message arrives.
    /// </summary>
    private string latestAnnouncement = null;
    /// <summary>
    /// Set by openChatPanel; onChatNotify refreshes it only while it is non-null and its CachedGo
    /// is still alive.
    /// </summary>
    internal ChatPanel chatPanel = null;

    /// <summary>
    /// Plays the panel tween in reverse when entering the Fight2 scene and forward for every other
    /// scene; the old scene type and slot are not used.
    /// </summary>
    public void onSceneChanged(SceneMan.SceneType oldSceneType, SceneMan.SceneType newSceneType,int slot) {
        switch (newSceneType) {
            case SceneMan.SceneType.Fight2:
                this.panelTweener.PlayReverse();
                break;

            default:
                this.panelTweener.PlayForward();
                break;
        }
    }

    /// <summary>
    /// Shows the chat widget, loads it with the stored announcement and chat lines and keeps the
    /// reference for later refreshes. isFunctionWidget picks the "FunctionWidget" group string or
    /// null for showWidget; the chat button passes false.
    /// </summary>
    public ChatPanel openChatPanel(bool isFunctionWidget = true) {
        this.chatPanel = Util.nguiExtraMan.showWidget("UI/panel_chat", "panel_chat", isFunctionWidget ? "FunctionWidget" : null, 3) as ChatPanel;
        this.chatPanel.setup(this.latestAnnouncement, this.chatMessage);

        return this.chatPanel;
    }

    protected override void starting() {
        base.starting();

        // The predicate accepts any entry, so this only checks whether some MAIL slot inventory
        // exists.
        var inv = Util.gameMan.storage.findInventory(MOLStorage.SlotType.MAIL, m => true);
        if (inv != null) {
            // ToArray takes a snapshot so the matching buttons can be removed from noticeBtns
            // below without enumerating the list while it changes.
            var mailNoticeBtn = Util.gameMan.mainPanel.noticePanel.noticeBtns.Where(m => m.name == "btn_notice_MAIL").ToArray();
            // Every tween still playing on the notice panel is destroyed, then the old mail
            // buttons are removed and destroyed before a fresh mail notice is added.
            Util.gameMan.mainPanel.noticePanel.playingGoTweens.ForEach(m => { m.Value.destroy(); });
            mailNoticeBtn.ForEach(m => { Util.gameMan.mainPanel.noticePanel.noticeBtns.Remove(m); });
            mailNoticeBtn.DestroyAll();
            Util.gameMan.mainPanel.noticePanel.addMailNotice();
        }
    }

    private void onBtnChatClicked(NGUIExtraControl sender) {
        this.openChatPanel(false);
    }

    protected override void initialize() {
        base.initialize();
        registerNetworkMessage();
    }

    protected override void terminate() {
        // Mirrors initialize: the handlers are removed first, then base teardown runs.
        unregisterNetworkMessage();
        base.terminate();
    }

    private void registerNetworkMessage() {
        // Each handler is paired with the Thrift deserializer for its message type;
        // unregisterNetworkMessage passes the same handler and deserializer pairs to remove them.
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHAT_NTF, this.onChatNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<ChatNotify>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_NTF, this.onInventoryNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<InventoryNotify>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.MAIL_NEW_NTF, this.onMailNewNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<MailNewNotify>().deserialize);
    }

    private void unregisterNetworkMessage() {
        // Returns early when the game manager or its message manager is already gone, so terminate
        // can run during shutdown without a null dereference.
        if (Util.gameMan == null || Util.gameMan.msgMan == null) {
            return;
        }
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHAT_NTF, this.onChatNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<ChatNotify>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_NTF, this.onInventoryNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<InventoryNotify>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.MAIL_NEW_NTF, this.onMailNewNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<MailNewNotify>().deserialize, true);
    }

    /// <summary>
    /// Flashes the bar, routes the message by channel, trims the history, refreshes an open chat
    /// panel and updates the bar text. A message that is not a ChatNotify is only logged, and the
    /// method returns true in both cases.
    /// </summary>
    internal bool onChatNotify(byte majorId, int minorId, object msg) {
        ChatNotify _msg = msg as ChatNotify;
        if (_msg != null) {
            // The flash runs only when chat notices are enabled and only for world and private
            // messages; ResetToBeginning restarts both fades even if they are mid-play.
            if (Util.settingMan.enableChatNotice) {
                if (_msg.ChannelType == ChatChannelType.WORLD || _msg.ChannelType == ChatChannelType.PRIVATE) {
                    backgroundAlpha.ResetToBeginning();
                    chatAlpha.ResetToBeginning();
                    backgroundAlpha.PlayForward();
                    chatAlpha.PlayForward();
                }
            }
            
            switch (_msg.ChannelType) {
                case ChatChannelType.SYSTEM: { 
                    // System messages are not added to chatMessage; they become the announcement
                    // and are shown in a speaker widget, replacing any SpeakerPanel found in the
                    // scene.
                    this.latestAnnouncement = string.Format("<font color=#ffffff size=26>{0}</font>", _msg.Message);
                    SpeakerPanel speakerPanel = UnityEngine.Object.FindObjectOfType<SpeakerPanel>();
                    if (speakerPanel != null) {
                        Util.nguiExtraMan.destroyWidget(speakerPanel);
                    }
                    SpeakerPanel widget = Util.nguiExtraMan.showWidget("UI/panel_speaker", "panel_speaker", null, 0) as SpeakerPanel;

                    widget.addNewMessage(latestAnnouncement);
                    break;
                }

                case ChatChannelType.WORLD:
                    // Sender name and text are escaped before formatting, so markup typed by
                    // players appears as text; the sender name also forms a player| link. Util._
                    // is applied to the template first.
                    this.chatMessage.Add( string.Format(Util._("<font color=#43ff3e size=20>[W]</font><font color=#ffffff size=20><a href='player|{0}'><font color=#ff770d>{0}</font></a>&nbsp;say:&nbsp;{1}</font>"), escapeHtml(_msg.SenderRoleName), escapeHtml(_msg.Message)));
                    break;

                case ChatChannelType.PRIVATE:
                    // Same as the world line, but it also names the escaped receiver.
                    this.chatMessage.Add(string.Format(Util._("<font color=#73b8ff size=20>[P]</font><font color=#ffffff size=20><a href='player|{0}'><font color=#ff770d>{0}</font></a>&nbsp;say to&nbsp;<font color=#ffd629>{1}</font>:&nbsp;{2}</font>"), escapeHtml(_msg.SenderRoleName), escapeHtml(_msg.ReceiverRoleName), escapeHtml(_msg.Message)));
                    break;
            }

            // Drops the oldest lines from the front; with 41 lines after an append, RemoveRange(0,
            // 1) leaves the newest 40.
            if (this.chatMessage.Count > MAX_CHAT_MESSAGE) {
                this.chatMessage.RemoveRange(0, this.chatMessage.Count - MAX_CHAT_MESSAGE);
            }

            if (chatPanel != null && chatPanel.CachedGo) {
                this.chatPanel.refresh(this.latestAnnouncement, this.chatMessage);
            }

            // The bar shows only the newest chat line. After a system message it keeps the last
            // world or private line, or is cleared when there is none.
            if (this.chatMessage.Count > 0) {
                this.messageHtml.html = this.chatMessage[this.chatMessage.Count - 1];
            } else {
                this.messageHtml.html = string.Empty;
            }
        } else {
            Debug.LogError("Receive an interrupted ChatNotify message.");
        }

        return true;
    }

    /// <summary>
    /// Escapes the five HTML-significant characters, replacing &amp; first so the entities added by
    /// the later replacements are not escaped again. Null or empty text comes back unchanged;
    /// a&lt;b becomes a&amp;lt;b.
    /// </summary>
    private static string escapeHtml(string text) {
        if (string.IsNullOrEmpty(text)) { return text; }
        return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&#39;");
    }

    /// <summary>
    /// Re-adds the mail notice after any inventory change except a move, as long as some MAIL slot
    /// inventory exists.
    /// </summary>
    private bool onInventoryNotify(byte majorId, int minorId, object msg) {
        InventoryNotify _msg = (InventoryNotify)msg;
        if (_msg != null) {
            if (_msg.CauseType != InventoryCauseType.INV_MOVE) {
                if (Util.gameMan.storage.findInventory(MOLStorage.SlotType.MAIL, m => true) != null) {
                    Util.gameMan.mainPanel.noticePanel.addMailNotice();
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Adds the mail notice for each new-mail notification; returns false when the message is not a
    /// MailNewNotify.
    /// </summary>
    private bool onMailNewNotify(byte majorId, int minorId, object msg) {
        MailNewNotify _msg = msg as MailNewNotify;
        if (_msg == null) { return false; }

        Util.gameMan.mainPanel.noticePanel.addMailNotice();

        return true;
    }
}

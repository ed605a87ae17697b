/*
 * Runs the row of notice buttons on the main screen for treasure cards, friend and mail notices.
 * Each button is cloned from a hidden template and tagged with a NoticeData. A GoTween chain
 * pulses the button a few times, and the chain is kept in playingGoTweens so that every removal
 * path can end it before the button is destroyed. After each add or click the row is laid out
 * again. Scene changes slide the whole panel in or out, and entering a fight clears the
 * treasure-card buttons first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Fenbemex.ExMethod.IOSSafeLinq;
using Fenbemex.ExMethod.Collection;

using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

public sealed class MainNoticeSubPanel : NGUIExtraSubWidget
{
    /// <summary>
    /// Hidden prototype that addNoticeBtn clones. Its transform also finds the parent UIGrid, and
    /// friend and mail notices refuse to add anything while it is unset.
    /// </summary>
    public NGUIExtraIconButton noticeBtnTemplate;

    /// <summary>
    /// Live buttons in display order; this order is what the layout call uses to place them.
    /// </summary>
    public readonly List<NGUIExtraIconButton> noticeBtns = new List<NGUIExtraIconButton>();
    /// <summary>
    /// Running pulse chain per button; the chain's own complete handler removes the entry once it
    /// ends.
    /// </summary>
    public readonly Dictionary<NGUIExtraIconButton, AbstractGoTween> playingGoTweens = new Dictionary<NGUIExtraIconButton, AbstractGoTween>();

    public void onSceneChanged(SceneMan.SceneType oldSceneType, SceneMan.SceneType newSceneType, int slot)
    {
        switch (newSceneType)
        {
            case SceneMan.SceneType.MainCity:
                // The grid is found from the template because the clones share its parent, so
                // repositioning it lines up the whole row.
                UIGrid grid = NGUITools.FindInParents<UIGrid>(noticeBtnTemplate.CachedTr);
                grid.Reposition();

                panelTweener.PlayForward();
                break;
            case SceneMan.SceneType.Fight2:
                // Treasure-card buttons are removed while iterating. The --i keeps the next button
                // from being skipped: with [A(card), B], A is removed at i=0, i drops to -1, and
                // the loop's ++ brings it back to 0, which is now B.
                for (int i = 0; i < noticeBtns.Count; i++)
                {
                    NGUIExtraIconButton btn = noticeBtns[i];
                    NoticeData data = btn.UserData as NoticeData;
                    if (data != null)
                    {
                        switch (data.noticeType)
                        {
                            case NoticeType.TREASURE_CARD:
                                noticeBtns.Remove(btn);
                                --i;
                                AbstractGoTween goTween;
                                // TryGetValue leaves goTween null when no chain is stored, such as
                                // after it already finished, so the stop step is skipped.
                                playingGoTweens.TryGetValue(btn, out goTween);
                                if (goTween != null)
                                {
                                    goTween.complete();
                                    goTween.destroy();
                                }
                                UnityEngine.Object.Destroy(btn.CachedGo);
                                continue;
                        }
                    }
                }

                panelTweener.PlayReverse();
                break;
            default:
                panelTweener.PlayForward();
                break;
        }
    }

    public void addTreasureCardsNotice(int numOfTreasureCards, TreasureCardsType typeOfTreasureCards)
    {
        // Adds a notice only once the count reaches the loot maximum for that card type: a count
        // below MAX_LOOT_COUNT returns early. There is no check for an existing card button, so
        // each qualifying call adds another one.
        if (numOfTreasureCards < TreasureCardsPanel.MAX_LOOT_COUNT[(int)typeOfTreasureCards])
            return;
        addNoticeBtn(NoticeType.TREASURE_CARD.ToString(), "ui_spr_pai", new TreasureCardsNotice(numOfTreasureCards));
    }

    public void addFriendNotice()
    {
        if (noticeBtnTemplate != null)
        {
            // All returns true on an empty list, so the first friend notice is always added and
            // later ones only if none exists. The cast relies on every button's UserData being a
            // NoticeData, which holds for buttons made by addNoticeBtn.
            if (noticeBtns.All(m => (m.UserData as NoticeData).noticeType != NoticeType.FRIEND))
                addNoticeBtn(NoticeType.FRIEND.ToString(), "ui_spr_haoyou", new NoticeData(NoticeType.FRIEND));
        }
        else
        {
            Debug.LogError("You must set notice button template first.");
        }
    }

    public void addMailNotice()
    {
        if (noticeBtnTemplate != null)
        {
            if (noticeBtns.All(m => (m.UserData as NoticeData).noticeType != NoticeType.MAIL))
            {
                NGUIExtraIconButton noticeBtn = addNoticeBtn(NoticeType.MAIL.ToString(), "ui_spr_youjian", new NoticeData(NoticeType.MAIL));
                // The mail sprite needs its own size, so the icon child is resized after the clone
                // is made.
                UISprite sprIcon = noticeBtn.transform.FindAllChild<UISprite>("spr_icon");
                sprIcon.width = 48;
                sprIcon.height = 34;
            }
        }
    }

    public void clearMailNotice()
    {
        // Drops the buttons from the list, stops any running chain and destroys their GameObjects.
        foreach (var btn in noticeBtns.Where(m => { return m.UserData is NoticeData && (m.UserData as NoticeData).noticeType == NoticeType.MAIL; }).ToArray())
        {
            noticeBtns.Remove(btn);
            AbstractGoTween goTween;
            playingGoTweens.TryGetValue(btn, out goTween);
            if (goTween != null)
            {
                goTween.complete();
                goTween.destroy();
            }
            UnityEngine.Object.Destroy(btn.CachedGo);
        }
    }

    /// <summary>
    /// 此UI前缀为btn_notice_.
    /// </summary>
    private NGUIExtraIconButton addNoticeBtn(string nameSuffix, string sprName, object userData)
    {
            // Clones the template, copies its transform so the clone starts at the template's
            // place, and registers the shared click handler.
            NGUIExtraIconButton noticeBtn = UnityEngine.Object.Instantiate(noticeBtnTemplate) as NGUIExtraIconButton;
            noticeBtn.name = "btn_notice_" + nameSuffix;
            noticeBtn.CachedTr.Set(noticeBtnTemplate.CachedTr);
            noticeBtn.contentSpr.spriteName = sprName;
            noticeBtn.UserData = userData;
            noticeBtn.clickCallbacks.Add(onBtnNoticeClicked);

            noticeBtns.Add(noticeBtn);

        noticeBtn.CachedGo.SetActive(true);

        // Three rounds of a 3 s wait plus a 0.1 s tween on the transform. Each tween's onComplete
        // replays the button's own UITweener from the start, so the button pulses at about 3.1 s,
        // 6.2 s and 9.3 s.
        GoTweenChain chain = new GoTweenChain();
        chain.autoRemoveOnComplete = true;
        chain.setOnCompleteHandler(tween => {
            playingGoTweens.Remove(noticeBtn);
        });

        for (int i = 0; i < 3; i++)
        {
            chain.appendDelay(3.0f);
            GoTween goTween = Go.to(noticeBtn.CachedTr, 0.1f, new GoTweenConfig().setEaseType(GoEaseType.Linear).onComplete(unused =>
            {
                UITweener tween = noticeBtn.GetComponent<UITweener>();
                tween.ResetToBeginning();
                tween.PlayForward();
            }));
            chain.append(goTween);
        }
        chain.playForward();
        
        // Dictionary.Add throws on a duplicate key. Each call registers a freshly instantiated
        // button, so its key is new.
        playingGoTweens.Add(noticeBtn, chain);


        // Lays the buttons out again in list order now that the new one is appended.
        Fenbemex.ExMethod.Collection.CollectionEx.PositionGridHSort(noticeBtns, new Vector2(0.0f, 20.0f), 100.0f, 0.0f);

        // After the layout, each TweenPosition is rebased: it now starts from the button's new
        // place and keeps its configured target height, so its slide stays vertical in its new
        // column.
        for (int i = 0; i < noticeBtns.Count; i++)
        {
            TweenPosition tweenPos = noticeBtns[i].GetComponent<TweenPosition>();
            if (tweenPos != null)
            {
                tweenPos.from = noticeBtns[i].CachedTr.localPosition;
                tweenPos.to = new Vector3(noticeBtns[i].CachedTr.localPosition.x, tweenPos.to.y, noticeBtns[i].CachedTr.localPosition.z);
            }
        }

        return noticeBtn;
    }

    protected override void initialize()
    {
        base.initialize();

        // Looks the tweener up by child name only when the inspector did not assign it.
        if (panelTweener == null)
            panelTweener = this.getChildControl<UITweener>("panel");
    }

    protected override void starting()
    {
        base.starting();
    }

    protected override void terminate()
    {
        base.terminate();
    }

    void clearFriendTips()
    {
        // Removes every friend button, including the one that was just clicked, and stops its
        // pulse chain first.
        foreach (var btn in noticeBtns.Where(m => (m.UserData as NoticeData).noticeType == NoticeType.FRIEND).ToArray())
        {
            noticeBtns.Remove(btn);
            AbstractGoTween goTween;
            playingGoTweens.TryGetValue(btn, out goTween);
            if (goTween != null)
            {
                goTween.complete();
                goTween.destroy();
            }
            UnityEngine.Object.Destroy(btn.CachedGo);
        }
    }

    void onBtnNoticeClicked(NGUIExtraControl sender)
    {
        NGUIExtraIconButton btnNotice = sender as NGUIExtraIconButton;
        if (btnNotice != null)
        {
            NoticeData noticeData = btnNotice.UserData as NoticeData;
            if (noticeData != null)
            {
                switch (noticeData.noticeType)
                {
                    case NoticeType.TREASURE_CARD:
                        // Treasure and friend panels go through queueWidget, which is given a
                        // callback to show them. Mail opens the chat panel at once and selects its
                        // fourth tab.
                        Util.nguiExtraMan.queueWidget("panel_treasure_cards", () =>
                            {
                                Util.nguiExtraMan.showWidget("UI/panel_treasure_cards", "panel_treasure_cards", "FunctionWidget");
                            });
                        break;
                    case NoticeType.FRIEND:
                        Util.nguiExtraMan.queueWidget("panel_friend", () =>
                            {
                                FriendPanel friendPanel = Util.nguiExtraMan.showWidget("UI/panel_friend", "panel_friend", "FunctionWidget") as FriendPanel;
                                friendPanel.setup(1);
                            });
                        clearFriendTips();
                        break;
                    case NoticeType.MAIL:
                        {
                            ChatPanel chatPanel = Util.nguiExtraMan.showWidget("UI/panel_chat", "panel_chat", "FunctionWidget") as ChatPanel;
                            chatPanel.funcTab.SelectedIndex = 3;
                            break;
                        }
                    default:
                        break;
                }

                // Drops the clicked button and closes the gap in the row. The same layout
                // arguments as addNoticeBtn keep the spacing consistent.
                noticeBtns.Remove(btnNotice);
				AbstractGoTween goTween;
				playingGoTweens.TryGetValue(btnNotice, out goTween);
				if (goTween != null)
				{
					goTween.complete();
					goTween.destroy();
				}
                UnityEngine.Object.Destroy(btnNotice.CachedGo);
                Fenbemex.ExMethod.Collection.CollectionEx.PositionGridHSort(noticeBtns, new Vector2(0.0f, 20.0f), 100.0f, 0.0f);
            }
        }
    }

    #region Inner Types
    private enum NoticeType
    {
        TREASURE_CARD = 0,
        FRIEND = 1,
        MAIL = 2,
    }

    /// <summary>
    /// Tag stored in each button's UserData; clicks and the clear routines switch on noticeType.
    /// </summary>
    private class NoticeData
    {
        public NoticeType noticeType;

        public NoticeData(NoticeType noticeType)
        {
            this.noticeType = noticeType;
        }
    }

    /// <summary>
    /// Card notice that also records the count that triggered it.
    /// </summary>
    private sealed class TreasureCardsNotice : NoticeData
    {
        public int numOfTreasureCards;

        public TreasureCardsNotice(int numOfTreasureCards)
            : base(NoticeType.TREASURE_CARD)
        {
            this.numOfTreasureCards = numOfTreasureCards;
        }
    }

    #endregion

    #region Designer Code
    public UITweener panelTweener;
    #endregion
}

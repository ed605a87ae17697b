/*
 * Drives a paged mine map for the hero's ten-level bracket, with six buttons per page, and a strip
 * of the player's own mines with countdown labels. OnEnable loads the bracket's config list and
 * asks the server for the current page. onAreaMineListResponse passes the returned mines to
 * refresh, which binds each button to a MineUserData pairing server state with a config entry. A
 * page change plays a close animation whose callback requests the new page, and the response plays
 * an open animation ending in onAnimationOpenComplete, which resets selection, label and
 * navigation buttons. Per-mine server replies act on the slot in currSlotIdx, and fixedUpdate
 * counts timers down locally once a second.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using UnityEngine;

using MoeOfLegends;
using Org.ValvoLix.Roc;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

public class MineMapPanel : NGUIExtraWidget 
{
    /// <summary>
    /// Bundle stored in each mine button's UserData. A null mineConfInfo marks a button past the
    /// end of the page's config slice (see the tail loop in refresh), and onBtnMineClicked ignores
    /// such buttons.
    /// </summary>
    public class MineUserData
    {
        /// <summary>
        /// Server state for the slot; the response handlers below mutate its fields in place, for
        /// example clearing MineId on abandon, and fixedUpdate counts its RemainingTime down.
        /// </summary>
        public AreaMineInfo mineInfo;
        public AreaMineConf.Info mineConfInfo;
        public int slotIdx;
        public MineUserData(AreaMineInfo mineInfo, AreaMineConf.Info mineConfInfo, int slotIdx)
        {
            this.mineInfo = mineInfo;
            this.mineConfInfo = mineConfInfo;
            this.slotIdx = slotIdx;
        }
    }
    
    public NGUIExtraButton readMeBtn;

    public NGUIExtraButton gotoBtn;

    public NGUIExtraButton battleReportBtn;

    /// <summary>
    /// Visible only while the read-me button is held down (onReadMeBtnPress) and hidden again in
    /// OnDisable.
    /// </summary>
    public GameObject readMeGroupGo;

    public NGUIExtraButton closeBtn;

    public NGUIExtraButton prevBtn;

    public NGUIExtraButton nextBtn;

    public UILabel pageLab;

    /// <summary>
    /// Detail popup that onBtnMineClicked moves onto the clicked button's local position.
    /// </summary>
    public NGUIExtraComponent cmpMineInfo;

    public MineInfoPanel mineInfoPanel;

    public NGUIExtraButton backgroundBtn;

    public UILabel areaLevelLab;

    public UILabel areaNameLab;

    /// <summary>
    /// Fight markers, indexed in parallel with mineBtns, so both arrays need at least
    /// mineBtns.Length entries.
    /// </summary>
    public GameObject[] showInFight;

    /// <summary>
    /// Its Length is the page size used by pageCount and refresh; with six buttons, page p covers
    /// config entries 6p to 6p+5.
    /// </summary>
    public NGUIExtraIconButton[] mineBtns = new NGUIExtraIconButton[6];

    /// <summary>
    /// mineEffectClose and mineEffectOpen carry the page-transition animations; mineEffectBlock
    /// holds a collider that is enabled for the length of a transition.
    /// </summary>
    public GameObject mineEffectClose;

    public GameObject mineEffectOpen;

    public GameObject mineEffectBlock;

    public Animation batEffect;

    /// <summary>
    /// Played at a slot's position after a successful settle, sized by slot the same way refresh
    /// picks overlays.
    /// </summary>
    public ParticleSystem bigEffect;

    public ParticleSystem middleEffect;

    public ParticleSystem smallEffect;

    /// <summary>
    /// Parallel arrays for the owned-mine strip, indexed like lstMyMine; fixedUpdateTime writes
    /// three labels and remainTime and factor hold three entries, so each array needs three
    /// entries.
    /// </summary>
    public NGUIExtraButton[] myMinesBtns;
    public UILabel[] myMinesTimeLabs;
    public UISprite[] myMinesSprs;
    public TweenScale[] myMinesScale;

    /// <summary>
    /// Zero-based page index, also sent as GroupIdx in AreaMineListRequest, so a page and a server
    /// group are the same number.
    /// </summary>
    private int currentPage = 0;

    /// <summary>
    /// Config entries for the hero's bracket, loaded in OnEnable and reloaded in the goto dialog
    /// before clamping.
    /// </summary>
    private List<AreaMineConf.Info> mineInfoList;

    // Pages of mines, a last partial page included.
    private int pageCount { get { return (mineInfoList.Count + mineBtns.Length - 1) / mineBtns.Length; } }

    /// <summary>
    /// Group reported by the last successful list response; passed to mineInfoPanel and matched
    /// against notifications.
    /// </summary>
    private int groupIdx;

    //timer for fixedUpdate
    private TimerInMillis timer;
    /// <summary>
    /// Slot whose name text layer is hidden because the popup is open on it; -1 when none is
    /// selected.
    /// </summary>
    int lastSlotIdx = -1;

    /// <summary>
    /// Remaining milliseconds per strip entry, copied from Detail.RemainingTime in flashOwnerMine
    /// and counted down in fixedUpdateTime.
    /// </summary>
    private long[] remainTime = new long[3] {0L, 0L, 0L};
    /// <summary>
    /// Per strip entry: the VIP base output scale plus 0.5 for gold double and 0.5 for hidden, so a
    /// scale of 1.0 with both gives 2.0.
    /// </summary>
    private float[] factor = new float[3] { 0f, 0f, 0f };


    /// <summary>
    /// One localized name per ten-level bracket, indexed by level / 10 - 1; a level 37 hero gets
    /// index 2.
    /// </summary>
    private string[] mineNames = new string[7] { Util._("MINE_LV10_LV19"), Util._("MINE_LV20_LV29"), Util._("MINE_LV30_LV39"), Util._("MINE_LV40_LV49"), Util._("MINE_LV50_LV59"), Util._("MINE_LV60_LV69"), Util._("MINE_LV70_LV79") };

    /// <summary>
    /// The player's own mines sorted by remaining time; index i matches strip button i, whose
    /// UserData initialize sets to i.
    /// </summary>
    List<AreaMineInfo> lstMyMine = new List<AreaMineInfo>();

    /// <summary>
    /// Strip index of the owned mine last clicked; read again in onAnimationOpenComplete when the
    /// click needed a page change first.
    /// </summary>
    private int myMineIndex = -1;
    /// <summary>
    /// Given to mineInfoPanel as a callback: hides the popup, restores the selected slot's name
    /// layer, then re-syncs the fight markers. The markers are redone only when a slot was
    /// selected, and the cast assumes every button already holds a MineUserData, which refresh sets
    /// up for all six buttons.
    /// </summary>
    public void restSelectedMineLab()
    {
        cmpMineInfo.CachedGo.SetActive(false);
        if(lastSlotIdx != -1 )
        {
            mineBtns[lastSlotIdx].showTextlayer(0, true);
            lastSlotIdx = -1;
            for (int i = 0; i < mineBtns.Length; i++)
            {
                MineMapPanel.MineUserData tmpUserData = (MineMapPanel.MineUserData)(mineBtns[i].UserData);
                if (tmpUserData.mineInfo != null && tmpUserData.mineInfo.IsFighting)
                {
                    showInFight[i].gameObject.SetActive(true);
                }
                else
                {
                    showInFight[i].gameObject.SetActive(false);
                }
            }
        }
        
    }
    public void notShowInFight()
    {
        for (int i = 0; i < showInFight.Length; i++ )
        {
            showInFight[i].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// bIsloseFocus, read by checkMouseMove, disables swipe paging while true; these two setters
    /// are also passed as callbacks to mineInfoPanel.
    /// </summary>
    public void SetFocusLost()
    {
        bIsloseFocus = true;
    }
    public void SetFocusOn()
    {
        bIsloseFocus = false;
    }
    /// <summary>
    /// Pairs mines[i] with the i-th config entry of the current page by position, so mines must be
    /// in slot order and have at least as many entries as the slice. Example: 20 config entries on
    /// page 3 give startIdx 18 and count 2, so buttons 0 and 1 are filled and buttons 2 to 5 are
    /// hidden.
    /// </summary>
    public void refresh(List<AreaMineInfo> mines)
    {
        // Rebuilds the owned-mine strip from player.mines on every list response.
        flashOwnerMine();
        cmpMineInfo.CachedGo.SetActive(false);

        List<AreaMineConf.Info> tmpInfoList = null;

        int startIdx = currentPage * mineBtns.Length;

        // A page past the end leaves tmpInfoList null, and then no button is touched and the
        // buttons keep their previous bindings.
        if (startIdx < mineInfoList.Count)
        {
            int count = Mathf.Min(mineBtns.Length, mineInfoList.Count - startIdx);
            tmpInfoList = mineInfoList.GetRange(currentPage * mineBtns.Length, count);
        }


        if (tmpInfoList != null && tmpInfoList.Count > 0)
        {
            for (int i = 0, cnt = tmpInfoList.Count; i < cnt; ++i)
            {
                MineUserData userData = new MineUserData(mines[i], tmpInfoList[i], i);
                mineBtns[i].UserData = userData;

                mineBtns[i].CachedGo.SetActive(true);


                setMineHeroName(i, mines[i]);

                // On page 0, slots 0 and 1 get overlay 1, slot 2 gets overlay 0 and the rest
                // overlay 2; every other page uses overlay 2 throughout. The same split picks the
                // strip frame in flashOwnerMine and the settle effect size.
                if (currentPage == 0)
                {
                    if (i < 2)
                    {
                        setMineBtnOverlays(mineBtns[i], 1);
                    }
                    else if (i == 2)
                    {
                        setMineBtnOverlays(mineBtns[i], 0);
                    }
                    else
                    {
                        setMineBtnOverlays(mineBtns[i], 2);
                    }
                    
                    
                }
                else
                {
                    setMineBtnOverlays(mineBtns[i], 2);
                }

                MineMapPanel.MineUserData tmpUserData = (MineMapPanel.MineUserData)(mineBtns[i].UserData);
                if (tmpUserData.mineInfo.IsFighting)
                {
                    showInFight[i].gameObject.SetActive(true);
                }
                else
                {
                    showInFight[i].gameObject.SetActive(false);
                }
            }

            // Buttons beyond the slice get a MineUserData with null config, are hidden and have
            // their text cleared. The null config makes clicks on them do nothing, and the
            // MineUserData keeps the casts in restSelectedMineLab valid.
            for (int i = tmpInfoList.Count; i < mineBtns.Length; i++)
            {
                // Gives null unless the button still holds an AreaMineInfo, for example once a
                // MineUserData has been stored there.
                AreaMineInfo remianInfo = mineBtns[i].UserData as AreaMineInfo;
                MineUserData userData = new MineUserData(remianInfo, null, i);

                mineBtns[i].UserData = userData;

                mineBtns[i].CachedGo.SetActive(false);

                mineBtns[i].textLab.text = string.Empty;
            }
        }
    }

    protected override void starting()
    {
        base.starting();
    }

    internal override void closing()
    {
        base.closing();
    }
    /// <summary>
    /// Runs each time the panel is enabled. The bracket id is level / 10: level 37 gives id 3 and
    /// the label "Lv.30--Lv.39", and levels 1 to 9 show a lower bound of 1 in place of 0.
    /// </summary>
    internal void OnEnable()
    {
        mineInfoList = Util.confMan.areaMineConf.getInfoById(Util.gameMan.hero.level / 10);
        pageLab.text = string.Format("{0}/{1}", currentPage + 1, pageCount);
        int heroLv = Util.gameMan.hero.level;
        areaLevelLab.text = string.Format("Lv.{0}--Lv.{1}", heroLv / 10 * 10 == 0 ? 1 : heroLv / 10 * 10, heroLv / 10 * 10 + 9);
        areaNameLab.text = mineNames[(heroLv / 10) - 1];
        
        // At page 0 only prevBtn is changed and at the last page only nextBtn is;
        // onAnimationOpenComplete later sets both buttons explicitly.
        if (currentPage == 0)
        {
            prevBtn.Enable = false;
        }
        else if (currentPage+1 == pageCount)
        {
            nextBtn.Enable = false;
        }
        else
        {
            prevBtn.Enable = true;
            nextBtn.Enable = true;
        }

        // Hides any settle effect left active from an earlier visit.
        bigEffect.gameObject.SetActive(false);
        middleEffect.gameObject.SetActive(false);
        smallEffect.gameObject.SetActive(false);

        // bIsCallPage is cleared so that the list response for this first load skips the open
        // animation and calls onAnimationOpenComplete directly.
        sendAreaMineListRequest();
        bIsCallPage = false;
    }

    /// <summary>
    /// Keeps the read-me group from staying visible if the panel is disabled while the button is
    /// held.
    /// </summary>
    void OnDisable()
    {
        readMeGroupGo.SetActive(false);
    }

    /// <summary>
    /// Hides all strip buttons and resets their timers and factors, copies player.mines into
    /// lstMyMine sorted by remaining time, then shows one strip button per owned mine with a frame
    /// sprite chosen by location, its factor and its remaining time. Strip index i follows
    /// lstMyMine, so the owned-mine count must not exceed the strip size.
    /// </summary>
    void flashOwnerMine()
    {
        for (int i = 0, cnt = myMinesBtns.Length; i < cnt; ++i)
        {
            myMinesBtns[i].gameObject.SetActive(false);
            remainTime[i] = 0L;
            // Every entry starts from the same VIP base scale; only gold double and hidden raise
            // it.
            factor[i] = Util.confMan.playerVipConf.getInfoByVip(Util.gameMan.tokens.getVipLevel()).mineBaseOutputScale;
        }

        lstMyMine.Clear();
        if (Util.gameMan.player.mines.Count > 0)
        {
            foreach (var pair in Util.gameMan.player.mines)
            {
                lstMyMine.Add(pair.Value);
            }

            // Ascending by RemainingTime, so strip entry 0 is the owned mine with the least time
            // left.
            lstMyMine.Sort((AreaMineInfo a, AreaMineInfo b) =>
                {
                    if (a.Detail.RemainingTime < b.Detail.RemainingTime)
                        return -1;
                    else
                        return 1;
                });

            for (int i = 0; i < lstMyMine.Count; i++)
            {
                // Group 0 slots 0 and 1 get kuang2, slot 2 gets kuang1, and every other slot or
                // group gets kuang3; a mine at group 1 slot 0 therefore gets kuang3.
                if (lstMyMine[i].Detail.GroupIdx == 0)
                {
                    if (lstMyMine[i].Detail.SlotIdx < 2)
                    {
                        myMinesSprs[i].spriteName = "ui_spr_kuang2";
                        myMinesBtns[i].gameObject.SetActive(true);
                        if (lstMyMine[i].Detail.IsGoldDouble)
                        {
                            factor[i] += 0.5f;
                        }
                        if (lstMyMine[i].Detail.IsHidden)
                        {
                            factor[i] += 0.5f;
                        }
                        remainTime[i] = lstMyMine[i].Detail.RemainingTime;
                    }
                    else if (lstMyMine[i].Detail.SlotIdx == 2)
                    {
                        myMinesSprs[i].spriteName = "ui_spr_kuang1";
                        myMinesBtns[i].gameObject.SetActive(true);
                        if (lstMyMine[i].Detail.IsGoldDouble)
                        {
                            factor[i] += 0.5f;
                        }
                        if (lstMyMine[i].Detail.IsHidden)
                        {
                            factor[i] += 0.5f;
                        }
                        remainTime[i] = lstMyMine[i].Detail.RemainingTime;
                    }
                    else
                    {
                        myMinesSprs[i].spriteName = "ui_spr_kuang3";
                        myMinesBtns[i].gameObject.SetActive(true);
                        if (lstMyMine[i].Detail.IsGoldDouble)
                        {
                            factor[i] += 0.5f;
                        }
                        if (lstMyMine[i].Detail.IsHidden)
                        {
                            factor[i] += 0.5f;
                        }
                        remainTime[i] = lstMyMine[i].Detail.RemainingTime;
                    }
                }
                else
                {
                    myMinesSprs[i].spriteName = "ui_spr_kuang3";
                    myMinesBtns[i].gameObject.SetActive(true);
                    if (lstMyMine[i].Detail.IsGoldDouble)
                    {
                        factor[i] += 0.5f;
                    }
                    if (lstMyMine[i].Detail.IsHidden)
                    {
                        factor[i] += 0.5f;
                    }
                    remainTime[i] = lstMyMine[i].Detail.RemainingTime;
                }
            }
            
        }
    }

    /// <summary>
    /// A null MineId means the slot has no owner and is labelled "Empty Mine". Otherwise the
    /// owner's name goes in text layer 0, in [ff770d] when it equals the hero's roleName and in
    /// [ffd629] when it does not.
    /// </summary>
    void setMineHeroName(int slotIdx, AreaMineInfo mineInfo)
    {
        if (mineInfo.MineId != null)
        {
            mineBtns[slotIdx].txtLayers[0].text = string.Format(Util.gameMan.hero.roleName == mineInfo.Detail.OwnerRoleName ? "[ff770d]{0}[-]" : "[ffd629]{0}[-]", mineInfo.Detail.OwnerRoleName);
            if (mineInfo.IsFriendly)
            {

            }
            else
            {

                if ((mineInfo.Detail.OwnerPlayerId.Time == Util.gameMan.player.id.Time) &&
                                (mineInfo.Detail.OwnerPlayerId.ClockSeqAndNode == Util.gameMan.player.id.ClockSeqAndNode))
                {

                }
                else
                {

                }
            }
        }
        else
        {
           mineBtns[slotIdx].txtLayers[0].text = Util._("Empty Mine");
        }
    }
    /// <summary>
    /// Overlay 3 is shown only for an occupied mine whose owner id matches the player's id on both
    /// Time and ClockSeqAndNode and whose IsHidden is set; every other case turns it off.
    /// </summary>
    void setMineHideSpr(int slotIdx, AreaMineInfo mineInfo)
    {
        if (mineInfo.MineId != null)
        {
            if ((mineInfo.Detail.OwnerPlayerId.Time == Util.gameMan.player.id.Time) &&
                            (mineInfo.Detail.OwnerPlayerId.ClockSeqAndNode == Util.gameMan.player.id.ClockSeqAndNode))
            {
                if (mineInfo.Detail.IsHidden)
                {
                    mineBtns[slotIdx].showOverlayer(3, true); 
                }
                else
                {
                    mineBtns[slotIdx].showOverlayer(3, false);
                }

            }
            else
            {
                mineBtns[slotIdx].showOverlayer(3, false);
            }
        }
        else
        {
            mineBtns[slotIdx].showOverlayer(3, false);
        }
    }

    /// <summary>
    /// Overlay 4 is switched under the same conditions setMineHideSpr applies to overlay 3,
    /// including the IsHidden test.
    /// </summary>
    void setMineRaiseSpr(int slotIdx, AreaMineInfo mineInfo)
    {
        if (mineInfo.MineId != null)
        {
            if ((mineInfo.Detail.OwnerPlayerId.Time == Util.gameMan.player.id.Time) &&
                            (mineInfo.Detail.OwnerPlayerId.ClockSeqAndNode == Util.gameMan.player.id.ClockSeqAndNode))
            {
                if (mineInfo.Detail.IsHidden)
                {
                    mineBtns[slotIdx].showOverlayer(4, true);
                }
                else
                {
                    mineBtns[slotIdx].showOverlayer(4, false);
                }

            }
            else
            {
                mineBtns[slotIdx].showOverlayer(4, false);
            }
        }
        else
        {
            mineBtns[slotIdx].showOverlayer(4, false);
        }
    }

    /// <summary>
    /// Formats the value from before this tick, then subtracts the whole elapsed time and clamps at
    /// zero. Example: 3,725,000 ms gives tmpSec 3725, shown as 01:02:05. Entries at zero read
    /// "Exhausted" when the player owns any mine and "No Mine" otherwise.
    /// </summary>
    void fixedUpdateTime(long elapsedTime)
    {
        if (elapsedTime >= 1000)
        {
            for (int i = 0; i < 3; i++)
            {
                if (remainTime[i] > 0)
                {
                    long tmpSec = remainTime[i] / 1000;

                    long hour = tmpSec / 3600;
                    long min = (tmpSec % 3600) / 60;
                    long sec = tmpSec % 60;

                    myMinesTimeLabs[i].text = string.Format("[43ff3e]{0:00}:{1:00}:{2:00}[-]", hour, min, sec);

                    remainTime[i] -= elapsedTime;
                    if (remainTime[i] < 0)
                        remainTime[i] = 0;
                }
                else if(Util.gameMan.player.mines.Count > 0)
                {
                    myMinesTimeLabs[i].text = Util._("Exhausted");
                }
                else
                {
                    myMinesTimeLabs[i].text = Util._("No Mine");
                }
            }
        }
    }
    /// <summary>
    /// Does nothing while MINE_OPERATION is marked busy; otherwise it asks for group currentPage
    /// and marks the operation busy with a 5.0 argument. While that mark holds, paging, goto and
    /// owned-mine clicks also return early.
    /// </summary>
    private void sendAreaMineListRequest()
    {
        if (Util.gameMan.isDoing(GameMan.DoingThing.MINE_OPERATION))
        {
            return;
        }

        AreaMineListRequest rqst = new AreaMineListRequest();
        rqst.GroupIdx = currentPage;
        Util.gameMan.msgMan.send<AreaMineListRequest>((byte)rqst.MajorId, (int)rqst.MinorId, rqst, ThriftSerializerPool
                                                                                                                .getInstance()
                                                                                                                .getSerializer<AreaMineListRequest>(null));
        Util.gameMan.setDoing(GameMan.DoingThing.MINE_OPERATION, 5.0f);
    }

    /// <summary>
    /// Shows exactly one of overlays 0 to 2, the one equal to type; type 1 turns overlay 1 on and
    /// overlays 0 and 2 off.
    /// </summary>
    void setMineBtnOverlays(NGUIExtraIconButton btn, byte type = 2)
    {
        for(int i = 0; i < 3; i++)
        {
            if (i == type)
            {
                btn.showOverlayer(i, true);
            }
            else
            {
                btn.showOverlayer(i, false);
            }
        }
    }

    /// <summary>
    /// Swipe paging: a released drag whose horizontal distance is at least Screen.width / 3
    /// (integer division, 360 px on a 1080-wide screen) pages back when it moves right and forward
    /// when it moves left.
    /// </summary>
    internal override void fixedUpdate()
    {
        base.fixedUpdate();

        if(checkMouseMove())
        {
            if (mousePos2.x - mousePos1.x > 0)
            {
                if (System.Math.Abs(mousePos2.x - mousePos1.x) >= Screen.width  / 3)
                {
                    onBtnPrevClicked(null);
                }
            }
            else
            {
                if (System.Math.Abs(mousePos2.x - mousePos1.x) >= Screen.width / 3)
                {
                    onBtnNextClicked(null);
                }
            }

        }

        // The tick can exceed 1000 ms; the whole amount is subtracted from the timers before the
        // timer is reset.
        long elapsedTime = timer.getElapsedTime();

        //one second has passed
        if (elapsedTime >= 1000)
        {
            fixedUpdateTime(elapsedTime);

            //update timer
            timer.update();

            // Counts down each bound, occupied mine's RemainingTime locally, clamped at 0, and
            // while time remains adds the elapsed time to SettledTime up to a cap of 14,400,000,
            // in the same milliseconds as elapsedTime.
            for (int i = 0; i < mineBtns.Length; i++)
            {
                MineUserData userData = mineBtns[i].UserData as MineUserData;
                if (userData == null || userData.mineInfo == null || userData.mineInfo.MineId == null)
                {
                    continue;
                }

                long remainingTime = userData.mineInfo.Detail.RemainingTime - elapsedTime;
                if (remainingTime <= 0)
                {
                    remainingTime = 0L;
                }
                userData.mineInfo.Detail.RemainingTime = remainingTime;

                if (userData.mineInfo.Detail.RemainingTime > 0L)
                {
                    long settledTime = userData.mineInfo.Detail.SettledTime + elapsedTime;

                    if (settledTime >= 14400000L)
                    {
                        settledTime = 14400000L;
                    }

                    userData.mineInfo.Detail.SettledTime = settledTime;
                }
            }
        }
    }
    private void onReadMeBtnPress(NGUIExtraControl sender, bool isDown)
    {
        readMeGroupGo.SetActive(isDown);
    }

    /// <summary>
    /// Destroys the panel; terminate then removes the network callbacks.
    /// </summary>
    private void onBtnCloseClicked(NGUIExtraControl sender)
    {
        Util.nguiExtraMan.destroyWidget(this);
    }

    /// <summary>
    /// sender.UserData is the strip index set in initialize and is recorded before the busy check.
    /// If the mine's group is already shown, its popup opens at once. Otherwise currentPage jumps
    /// to that group and openMyMineInfo makes onAnimationOpenComplete open the popup once the new
    /// page has loaded.
    /// </summary>
    private void onMyMineClicked(NGUIExtraControl sender)
    {
        myMineIndex = (int)sender.UserData;

        if (Util.gameMan.isDoing(GameMan.DoingThing.MINE_OPERATION))
        {
            return;
        }
        
        cmpMineInfo.CachedGo.SetActive(false);
        if(lastSlotIdx != -1)
        {
            mineBtns[lastSlotIdx].showTextlayer(0, true);
            lastSlotIdx = -1;
        }


        if (currentPage == lstMyMine[myMineIndex].Detail.GroupIdx)
        {
            openMyMineInfo = false;
            // The mine's button is found by Detail.SlotIdx on the page, which equals
            // Detail.GroupIdx.
            onBtnMineClicked(mineBtns[lstMyMine[myMineIndex].Detail.SlotIdx]);
        }
        else
        {
            currentPage = lstMyMine[myMineIndex].Detail.GroupIdx;
            mineEffectClose.SetActive(true);
            mineEffectOpen.SetActive(false);
            
            // When the close animation finishes, onAnimationStart blocks input; when its open part
            // finishes, onAnimationCloseComplete requests the new page, whose response continues
            // the transition.
            mineEffectClose.GetComponent<AnimationFinishedDelegate>().onAnimCloseFinishedAct = onAnimationStart;
            mineEffectClose.GetComponent<AnimationFinishedDelegate>().onAnimOpenFinishedAct = onAnimationCloseComplete;
            openMyMineInfo = true;
        }
    }

    /// <summary>
    /// The slot number is read from the button's GameObject name starting at character 9, so button
    /// names must carry it there. currSlotIdx is set before the null-config check, so even an
    /// ignored click changes the slot the server response handlers act on. On a bound button it
    /// moves the popup over the button, hides its name layer and locks swipe paging.
    /// </summary>
    private void onBtnMineClicked(NGUIExtraControl sender)
    {
        currSlotIdx = System.Convert.ToInt16(sender.name.Substring(9));
        MineUserData userData = sender.UserData as MineUserData;
        if (userData.mineConfInfo == null)
            return;

        if(lastSlotIdx != -1)
        {
            mineBtns[lastSlotIdx].showTextlayer(0, true);
            lastSlotIdx = -1;
        }

        mineBtns[currSlotIdx].showTextlayer(0, false);

        cmpMineInfo.CachedTr.localPosition = new Vector3(sender.CachedTr.localPosition.x, sender.CachedTr.localPosition.y, sender.CachedTr.localPosition.z);
        cmpMineInfo.CachedGo.SetActive(true);
        SetFocusLost(); //forbidden drag mine page
        mineInfoPanel.refresh(userData.mineInfo, userData.mineConfInfo, groupIdx, restSelectedMineLab, SetFocusLost, SetFocusOn);
        lastSlotIdx = currSlotIdx;
    }

    /// <summary>
    /// Unlocks swipe paging and hides the popup; the selected slot's name layer stays hidden until
    /// another path resets lastSlotIdx.
    /// </summary>
    private void onBtnBackgroundClicked(NGUIExtraControl sender)
    {
        SetFocusOn();
        cmpMineInfo.CachedGo.SetActive(false);
    }

    /// <summary>
    /// Steps back one page, clamped at 0; at page 0 prePage and currentPage are both 0 after the
    /// clamp, so no animation starts.
    /// </summary>
    private void onBtnPrevClicked(NGUIExtraControl sender)
    {

        if (Util.gameMan.isDoing(GameMan.DoingThing.MINE_OPERATION))
        {
            return;
        }
        bIsloseFocus = true; //forbidden drag mine page
        bIsCallPage = true;
        
        // Post-decrement leaves the old page in prePage, which tells whether the page really
        // changed.
        int prePage = currentPage--;
        

        if (currentPage < 0)
        {
            currentPage = 0;
        }

        if(prePage != currentPage)
        {
            mineEffectClose.SetActive(true);
            mineEffectOpen.SetActive(false);

            mineEffectClose.GetComponent<AnimationFinishedDelegate>().onAnimCloseFinishedAct = onAnimationStart;
            mineEffectClose.GetComponent<AnimationFinishedDelegate>().onAnimOpenFinishedAct = onAnimationCloseComplete;
        }
    }

    private void onBtnNextClicked(NGUIExtraControl sender)
    {
        if (Util.gameMan.isDoing(GameMan.DoingThing.MINE_OPERATION))
        {
            return;
        }
        bIsloseFocus = true;//forbidden drag mine page
        bIsCallPage = true;
        // Post-increment keeps the old page in prePage, as in onBtnPrevClicked.
        int prePage = currentPage++;

        // Clamps to the last page, a partial one included; for example 20 entries over six
        // buttons stops at page index 3.
        if (currentPage >= pageCount)
        {
            currentPage = pageCount - 1;
        }

        if (prePage != currentPage)
        {
            mineEffectClose.SetActive(true);
            mineEffectOpen.SetActive(false);

            mineEffectClose.GetComponent<AnimationFinishedDelegate>().onAnimCloseFinishedAct = onAnimationStart;
            mineEffectClose.GetComponent<AnimationFinishedDelegate>().onAnimOpenFinishedAct = onAnimationCloseComplete;
        }
    }

    /// <summary>
    /// Opens a number board for a one-based page. finalNumber -1 means nothing was entered and
    /// keeps the board open. 0 or more than pageCount shows a notice, clears the input and keeps
    /// the board open. Example: with 4 pages on page index 1, entering 2 gives "already target
    /// page", and entering 4 sets currentPage to 3 and starts the close animation.
    /// </summary>
    private void onBtnMineGotoClicked(NGUIExtraControl sender)
    {
        Util.nguiExtraMan.uiNotice.showNumberBoard(string.Format(Util._("Target page number({0}/{1})"), 1, pageCount), (NGUIExtraNoticeNumber widget, NGUIExtraControl userData) =>
                {
                    NGUIExtraNoticeNumber intitext = widget;
                    widget.isAutoClose = true;
                    // A negative entry other than -1 becomes 0 here, passes the checks, and ends
                    // at page index 0 through the clamp below.
                    int targetPage = Math.Max(0, intitext.finalNumber);
                    int maxNumber = pageCount;
                                                        
                    if (intitext.finalNumber == -1)
                    {
                        Util.nguiExtraMan.uiNotice.showNotice(Util._("Please input number"), Color.clear, Color.clear);
                        widget.isAutoClose = false;
                        return;
                    }
                    else
                    {
                        if ((intitext.finalNumber == 0) || (targetPage > maxNumber))
                        {
                            Util.nguiExtraMan.uiNotice.showNotice(Util._("current page not found!"), Color.clear, Color.clear);
                            intitext.inputLab.text = string.Empty;
                            widget.isAutoClose = false;
                            return;
                        }
                        Debug.Log("currentPage: " +currentPage +" maxNum: " +maxNumber+ " page: " + targetPage);
                        if ((targetPage == currentPage + 1) 
                            || ((currentPage + 1 == maxNumber) && (targetPage == maxNumber))
                           )
                        {
                            Util.nguiExtraMan.uiNotice.showNotice(Util._("already target page"), Color.clear, Color.clear);
                            return;
                        }
                        if (Util.gameMan.isDoing(GameMan.DoingThing.MINE_OPERATION))
                        {
                            return;
                        }
                        bIsloseFocus = true; //forbidden drag mine page
                        bIsCallPage = true;

                        int prePage = currentPage;

                        currentPage = targetPage - 1;

                        if (currentPage < 0)
                        {
                            currentPage = 0;
                        }

                        // Reloading the list before the upper clamp makes pageCount match the
                        // hero's current level bracket.
                        mineInfoList = Util.confMan.areaMineConf.getInfoById(Util.gameMan.hero.level / 10);
                        if (currentPage >= pageCount)
                        {
                            currentPage = pageCount - 1;
                        }

                        if (prePage != currentPage)
                        {
                            mineEffectClose.SetActive(true);
                            mineEffectOpen.SetActive(false);

                            mineEffectClose.GetComponent<AnimationFinishedDelegate>().onAnimCloseFinishedAct = onAnimationStart;
                            mineEffectClose.GetComponent<AnimationFinishedDelegate>().onAnimOpenFinishedAct = onAnimationCloseComplete;
                        }
                    }
                }, null, null, null, true);
    }

    private void onBtnBattleReportClicked(NGUIExtraControl sender)
    {
        BattleReportPanel panel = Util.nguiExtraMan.showWidget("UI/panel_battle_report", "panel_battle_report") as BattleReportPanel;
        panel.setup(0, this, true);
    }

    /// <summary>
    /// Creates the tick timer, tags each strip button with its index for onMyMineClicked, and
    /// registers the network callbacks that terminate removes.
    /// </summary>
    protected override void initialize()
    {
        base.initialize();
        timer = new TimerInMillis();
        for (int i = 0; i < myMinesBtns.Length; i++)
        {
            myMinesBtns[i].UserData = i;
        }
        registerNetworkMessage();
    }

    protected override void terminate()
    {
        unregisterNetworkMessage();
        base.terminate();
    }

    /// <summary>
    /// Binds seven message ids to their handlers and deserializers; unregisterNetworkMessage
    /// removes the same seven pairs.
    /// </summary>
    private void registerNetworkMessage()
    {
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_MINE_LIST_RES, this.onAreaMineListResponse, ThriftSerializerPool.getInstance().getSerializer<AreaMineListResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_MINE_ATTACK_RES, this.onAreaMineAttackResponse, ThriftSerializerPool.getInstance().getSerializer<AreaMineAttackResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_MINE_NTF, this.onAreaMineNotify, ThriftSerializerPool.getInstance().getSerializer<AreaMineNotify>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_MINE_ABANDON_RES, this.onAreaMineAbandonResponse, ThriftSerializerPool.getInstance().getSerializer<AreaMineAbandonResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_MINE_SETTLE_RES, this.onAreaMineSettleResponse, ThriftSerializerPool.getInstance().getSerializer<AreaMineSettleResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_MINE_HIDE_RES, this.onAreaMineHideResponse, ThriftSerializerPool.getInstance().getSerializer<AreaMineHideResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_MINE_GOLD_DOUBLE_RES, this.onAreaMineGoldDoubleResponse, ThriftSerializerPool.getInstance().getSerializer<AreaMineGoldDoubleResponse>().deserialize);
    }

    private void unregisterNetworkMessage()
    {
        // Skips removal when the game manager or its message manager no longer exists.
        if (Util.gameMan == null || Util.gameMan.msgMan == null)
        {
            return;
        }
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_MINE_LIST_RES, this.onAreaMineListResponse, ThriftSerializerPool.getInstance().getSerializer<AreaMineListResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_MINE_ATTACK_RES, this.onAreaMineAttackResponse, ThriftSerializerPool.getInstance().getSerializer<AreaMineAttackResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_MINE_NTF, this.onAreaMineNotify, ThriftSerializerPool.getInstance().getSerializer<AreaMineNotify>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_MINE_ABANDON_RES, this.onAreaMineAbandonResponse, ThriftSerializerPool.getInstance().getSerializer<AreaMineAbandonResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_MINE_SETTLE_RES, this.onAreaMineSettleResponse, ThriftSerializerPool.getInstance().getSerializer<AreaMineSettleResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_MINE_HIDE_RES, this.onAreaMineHideResponse, ThriftSerializerPool.getInstance().getSerializer<AreaMineHideResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.AREA_MINE_GOLD_DOUBLE_RES, this.onAreaMineGoldDoubleResponse, ThriftSerializerPool.getInstance().getSerializer<AreaMineGoldDoubleResponse>().deserialize, true);
    }

    /// <summary>
    /// A nonzero ErrorCode changes nothing. On success the mines are shown, then either the open
    /// animation plays (a page change set bIsCallPage) and calls onAnimationOpenComplete when it
    /// finishes, or that method is called directly on a first load.
    /// </summary>
    private bool onAreaMineListResponse(byte majorId, int minorId, object msg)
    {
        
        AreaMineListResponse rspn = msg as AreaMineListResponse;
        if (rspn != null)
        {
            if (rspn.ErrorCode == 0)
            {
                groupIdx = rspn.GroupIdx;

                refresh(rspn.Mines);

                if (bIsCallPage)
                {
                    mineEffectOpen.SetActive(true);
                    mineEffectOpen.GetComponent<AnimationFinishedDelegate>().onAnimCloseFinishedAct = onAnimationOpenComplete;
                    mineEffectOpen.GetComponent<AnimationFinishedDelegate>().onAnimOpenFinishedAct = onAnimationEnd;
                }
                else
                {
                    onAnimationOpenComplete();
                }
            }
        }
        else
        {
            Debug.LogError("Receive corrupted AreaMineListResponse.");
        }

        return true;
    }

    /// <summary>
    /// On success clears the selection and hides the panel; hiding does not destroy it, so the
    /// callbacks stay registered.
    /// </summary>
    private bool onAreaMineAttackResponse(byte majorId, int minorId, object msg)
    {
        AreaMineAttackResponse rspn = msg as AreaMineAttackResponse;
        if (rspn != null)
        {
            if (rspn.ErrorCode == 0)
            {
                if (lastSlotIdx != -1)
                {
                    mineBtns[lastSlotIdx].showTextlayer(0, true);
                    lastSlotIdx = -1;
                }
                Util.nguiExtraMan.hideWidget(this);
            }
        }
        else
        {
            Debug.LogError("Receive corrupted AreaMineListResponse.");
        }

        return true;
    }

    /// <summary>
    /// Only an added mine in the slot currently selected on the group shown is applied, and only
    /// the first such entry. The details panel is refreshed with the mine data just stored.
    /// </summary>
    private bool onAreaMineNotify(byte majorId, int minorId, object msg)
    {
        AreaMineNotify rspn = msg as AreaMineNotify;
        if (rspn != null && rspn.Mines != null && rspn.Mines.Count > 0)
        {
            for (int i = 0, cnt = rspn.Mines.Count; i < cnt; ++i)
            {
                AreaMineInfo mInfo = rspn.Mines[i];

                if (mInfo.Op == AreaMineOperation.ADD)
                {
                    // Applies only when the added mine's group and slot match the shown group and
                    // the selected slot.
                    if (mInfo.Detail.GroupIdx == groupIdx && mInfo.Detail.SlotIdx == currSlotIdx)
                    {
                        setMineHeroName(currSlotIdx, mInfo);
                        MineUserData tmpUserData = mineBtns[currSlotIdx].UserData as MineUserData;
                        var info = mInfo;
                        // The new MineUserData keeps the button's existing config entry, so the
                        // server info and the config stay paired by slot.
                        var conf = tmpUserData.mineConfInfo;
                        mineBtns[currSlotIdx].UserData = new MineUserData(info, conf, currSlotIdx); 

                        mineInfoPanel.refresh(info, conf, groupIdx, restSelectedMineLab, SetFocusLost, SetFocusOn);


                        break;
                    }
                }
            }
        }
        else
        {
            Debug.LogError("Receive corrupted TokenNotify.");
        }

        return true;
    }

    /// <summary>
    /// Acts only on the selected slot and only if the response's MineId matches that slot's mine on
    /// both Time and ClockSeqAndNode. On a match the mine is marked empty, rebound, shown in the
    /// panel, relabelled "Empty Mine", and the strip is rebuilt.
    /// </summary>
    private bool onAreaMineAbandonResponse(byte majorId, int minorId, object msg)
    {
        AreaMineAbandonResponse rspn = msg as AreaMineAbandonResponse;
        if (rspn != null)
        {
            if (rspn.ErrorCode == 0)
            {
                MineUserData tmpUserData = mineBtns[currSlotIdx].UserData as MineUserData;

                AreaMineInfo mInfo = tmpUserData.mineInfo;
                AreaMineConf.Info conf = tmpUserData.mineConfInfo;

                if (rspn.MineId.Time == mInfo.MineId.Time && rspn.MineId.ClockSeqAndNode == mInfo.MineId.ClockSeqAndNode)
                {
                    mInfo.MineId = null;

                    mineBtns[currSlotIdx].UserData = new MineUserData(mInfo, conf, currSlotIdx);

                    mineInfoPanel.refresh(tmpUserData.mineInfo, tmpUserData.mineConfInfo, groupIdx, restSelectedMineLab, SetFocusLost, SetFocusOn);
                    setMineHeroName(currSlotIdx, mInfo);
                    flashOwnerMine();
                }
            }
        }
        else
        {
            Debug.LogError("Receive corrupted AreaMineAbandonResponse.");
        }

        return true;
    }

    /// <summary>
    /// For a matching mine, removal empties the slot and anything else resets SettledTime to 0
    /// while RemainingTime stays. The matching mine's effect follows the overlay split: page 0
    /// slots 0 and 1 play middle, slot 2 big, and all other slots small. Strip rebuild and list
    /// re-request run on success even without a match.
    /// </summary>
    private bool onAreaMineSettleResponse(byte majorId, int minorId, object msg)
    {
        AreaMineSettleResponse rspn = msg as AreaMineSettleResponse;
        if (rspn != null)
        {
            if (rspn.ErrorCode == 0)
            {
                MineUserData tmpUserData = mineBtns[currSlotIdx].UserData as MineUserData;

                AreaMineInfo mInfo = tmpUserData.mineInfo;
                AreaMineConf.Info conf = tmpUserData.mineConfInfo;

                if (rspn.MineId.Time == mInfo.MineId.Time && rspn.MineId.ClockSeqAndNode == mInfo.MineId.ClockSeqAndNode)
                {
                    if (rspn.IsRemoved)
                    {
                        mInfo.MineId = null;
                    }
                    else
                    {
                        mInfo.Detail.SettledTime = 0;
                        //ignore remainingTime
                    }

                    mineBtns[currSlotIdx].UserData = new MineUserData(mInfo, conf, currSlotIdx);
                    mineInfoPanel.refresh(tmpUserData.mineInfo, tmpUserData.mineConfInfo, groupIdx, restSelectedMineLab, SetFocusLost, SetFocusOn);

                    if (currentPage == 0)
                    {
                        if (currSlotIdx < 2)
                        {
                            middleEffect.gameObject.SetActive(true);
                            middleEffect.transform.localPosition = mineBtns[currSlotIdx].transform.localPosition;
                            middleEffect.Play();
                        }
                        else if (currSlotIdx == 2)
                        {
                            bigEffect.gameObject.SetActive(true);
                            bigEffect.transform.localPosition = mineBtns[currSlotIdx].transform.localPosition;
                            bigEffect.Play();
                        }
                        else
                        {
                            smallEffect.gameObject.SetActive(true);
                            smallEffect.transform.localPosition = mineBtns[currSlotIdx].transform.localPosition;
                            smallEffect.Play();
                        }
                    }
                    else
                    {
                        smallEffect.gameObject.SetActive(true);
                        smallEffect.transform.localPosition = mineBtns[currSlotIdx].transform.localPosition;
                        smallEffect.Play();
                    }
                }

                flashOwnerMine();

                sendAreaMineListRequest();
            }
        }
        else
        {
            Debug.LogError("Receive corrupted AreaMineAbandonResponse.");
        }

        return true;
    }

    /// <summary>
    /// On a matching success the mine is marked hidden and SettledTime is reset, so flashOwnerMine
    /// adds 0.5 to its factor. NO_MORE_GOLD_COINS is checked on its own and opens the recharge
    /// flow, with the RechargePanel set under this panel's GameObject.
    /// </summary>
    private bool onAreaMineHideResponse(byte majorId, int minorId, object msg)
    {
        AreaMineHideResponse rspn = msg as AreaMineHideResponse;
        if (rspn != null)
        {
            if (rspn.ErrorCode == 0)
            {
                MineUserData tmpUserData = mineBtns[currSlotIdx].UserData as MineUserData;

                AreaMineInfo mInfo = tmpUserData.mineInfo;
                AreaMineConf.Info conf = tmpUserData.mineConfInfo;

                if (rspn.MineId.Time == mInfo.MineId.Time && rspn.MineId.ClockSeqAndNode == mInfo.MineId.ClockSeqAndNode)
                {
                    mInfo.Detail.IsHidden = true;
                    mInfo.Detail.SettledTime = 0;
                    mineBtns[currSlotIdx].UserData = new MineUserData(mInfo, conf, currSlotIdx);
                    flashOwnerMine();
                    mineInfoPanel.refresh(tmpUserData.mineInfo, tmpUserData.mineConfInfo, groupIdx, restSelectedMineLab, SetFocusLost, SetFocusOn);
                }
            }

            if (rspn.ErrorCode == AreaMineHideErrorCode.NO_MORE_GOLD_COINS)
            {
                Util.gameMan.tokens.onNoMoreGoldCoins((w) =>
                {
                    (w as RechargePanel).setParent(gameObject);
                });
            }
        }
        else
        {
            Debug.LogError("Receive corrupted AreaMineAbandonResponse.");
        }

        return true;
    }

    /// <summary>
    /// Same flow as onAreaMineHideResponse, but sets IsGoldDouble, which also adds 0.5 to the strip
    /// factor.
    /// </summary>
    private bool onAreaMineGoldDoubleResponse(byte majorId, int minorId, object msg)
    {
        AreaMineGoldDoubleResponse rspn = msg as AreaMineGoldDoubleResponse;
        if (rspn != null)
        {
            if (rspn.ErrorCode == 0)
            {
                MineUserData tmpUserData = mineBtns[currSlotIdx].UserData as MineUserData;

                AreaMineInfo mInfo = tmpUserData.mineInfo;
                AreaMineConf.Info conf = tmpUserData.mineConfInfo;

                if (rspn.MineId.Time == mInfo.MineId.Time && rspn.MineId.ClockSeqAndNode == mInfo.MineId.ClockSeqAndNode)
                {
                    mInfo.Detail.IsGoldDouble = true;
                    mInfo.Detail.SettledTime = 0;
                    mineBtns[currSlotIdx].UserData = new MineUserData(mInfo, conf, currSlotIdx);
                    flashOwnerMine();
                    mineInfoPanel.refresh(tmpUserData.mineInfo, tmpUserData.mineConfInfo, groupIdx, restSelectedMineLab, SetFocusLost, SetFocusOn);
                }
            }

            if (rspn.ErrorCode == AreaMineGoldDoubleErrorCode.NO_MORE_GOLD_COINS)
            {
                Util.gameMan.tokens.onNoMoreGoldCoins((w) =>
                {
                    (w as RechargePanel).setParent(gameObject);
                });
            }
        }
        else
        {
            Debug.LogError("Receive corrupted AreaMineAbandonResponse.");
        }

        return true;
    }

    /// <summary>
    /// Slot last clicked in onBtnMineClicked; every per-mine response handler and onAreaMineNotify
    /// act on this slot.
    /// </summary>
    int currSlotIdx;

    /// <summary>
    /// Runs when the close animation finishes: the blocking collider takes input and swipe paging
    /// is locked for the rest of the transition.
    /// </summary>
    void onAnimationStart()
    {
        mineEffectBlock.GetComponentInChildren<BoxCollider>().enabled = true;
        bIsloseFocus = true; //forbidden drag mine page
    }

    void onAnimationEnd()
    {

    }

    /// <summary>
    /// Second stage of a page change: requests the new page, whose list response starts the open
    /// animation.
    /// </summary>
    void onAnimationCloseComplete()
    {
        sendAreaMineListRequest();
    }


    /// <summary>
    /// Last stage of a transition and of a first load: releases the block, unlocks swipe, clears
    /// any selection and updates the page label and navigation. With 4 pages, page 0 gives prev off
    /// and next on, page 3 gives prev on and next off, and pages 1 and 2 enable both.
    /// </summary>
    void onAnimationOpenComplete()
    {
 
        mineEffectBlock.GetComponentInChildren<BoxCollider>().enabled = false;

        mineEffectClose.SetActive(false);

        bIsloseFocus = false;

        if (lastSlotIdx != -1)
        {
            mineBtns[lastSlotIdx].showTextlayer(0, true);
            lastSlotIdx = -1;
        }
        cmpMineInfo.CachedGo.SetActive(false);
        pageLab.text = string.Format("{0}/{1}", currentPage + 1, pageCount);
        batEffect.PlayQueued("anim_yingkuang_bianfu");

        if (currentPage == 0)
        {
            prevBtn.Enable = false;
            nextBtn.Enable = true;
        }
        else if (currentPage + 1 == pageCount)
        {
            prevBtn.Enable = true;
            nextBtn.Enable = false;
        }
        else
        {
            prevBtn.Enable = true;
            nextBtn.Enable = true;
        }

        // Opens the owned mine requested by onMyMineClicked now that its page is bound.
        if (openMyMineInfo)
        {
            openMyMineInfo = false;
            onBtnMineClicked(mineBtns[lstMyMine[myMineIndex].Detail.SlotIdx]);
        }
    }

    bool openMyMineInfo = false;
    /// <summary>
    /// True from the frame the press is recorded until the release frame.
    /// </summary>
    bool bInitMouse = false;
    bool bIsloseFocus = false;//mouse is moved or losefocus and prohibit mouse click
    bool bIsCallPage = false; //have clicked button of page
    /// <summary>
    /// Records the press position on the first frame button 0 is held and the release position on
    /// the first frame it is up, returning true once per completed drag. While locked it drops any
    /// drag in progress, so a drag begun before locking cannot page afterwards.
    /// </summary>
    bool checkMouseMove()
    {
        if (!bIsloseFocus)
        {

            if (Input.GetMouseButton(0))
            {
                if (!bInitMouse)
                {
                    mousePos1.x = Input.mousePosition.x;
                    mousePos1.y = Input.mousePosition.y;

                    bInitMouse = true;
                }
            }
            else
            {
                if (bInitMouse)
                {
                    mousePos2.x = Input.mousePosition.x;
                    mousePos2.y = Input.mousePosition.y;
                    bInitMouse = false;

                    return true;
                }
            }
            return false;
        }
        else
        {
            bInitMouse = false;
            return false;
        }

    }
    /// <summary>
    /// Press and release positions; fixedUpdate compares only their x values.
    /// </summary>
    Vector3 mousePos1 = Vector3.zero;
    Vector3 mousePos2 = Vector3.zero;
}

/*
 * Shows the player's six formation slots for a fight against a mob party and lets the player
 * rearrange them by drag and drop. Pets whose PIDs are in disableArr are drawn as empty slots and
 * do not count as usable. setup stores that list and links slot buttons to slot data, and starting
 * redraws everything through refresh from Util.gameMan.player.formationSlots. A drop sends a
 * FightChangeFormationRequest2 and marks FORMATION_CHANGE as in progress, and a response with
 * error code 0 triggers another refresh.
 */
using System;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using GNU.Gettext;
using Fenbemex.ExMethod.IOSSafeLinq;
using MoeOfLegends;
using Org.ValvoLix.Roc;
using UnityEngine;

using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class FriendQuickFormation : FriendQuickFormationBase {

    public UITexture loadingTex;

    /// <summary>
    /// PIDs of pets that may not be used in this fight; null means none, and
    /// GetGroupSkillSubPanelInitArg replaces null with an empty array.
    /// </summary>
    PID[] disableArr;

    public void setup(
        MobPartyConf.Info mobPartyInfo, PID[] disableArr, GameObject parent = null) 
    {
        base.setup(parent);

        // Must be set before refresh runs, and starting calls refresh.
        this.disableArr = disableArr;

        initSelfFormationUserdata();
        initEnemy(mobPartyInfo);
    }

    public void refresh() {
        var formationArr = Util.gameMan.player.formationSlots; 
        // Six slots are assumed. A slot counts as filled only when it holds a unit that is not in
        // disableArr, so a disabled pet is drawn exactly like an empty slot.
        for (int i=0; i<6; ++i) {
            if (formationArr[i].UnitId != null &&
                (disableArr == null || disableArr.All(m => !OtherExMethod.Compare(m, formationArr[i].UnitId))))
            {
                setSlotColor(i, false);
                var invInfo = OtherExMethod.findPetFromPID(Util.gameMan.storage, formationArr[i].UnitId);
                var mobPetInfo = Util.confMan.mobHeroConf.getInfoById(invInfo.InvCode);
                setSlotSpr(i, false, mobPetInfo.clazz, invInfo.InvCode);
				setSlotAvatar(i, false, mobPetInfo.clazz, invInfo.InvCode);
                //选中分类
                setSlotTargetType(selfAvatarTrs[i].parent, (int)Util.gameMan.hero.clazz);
            }
            else {
                setSlotSpr(i, false, 0, 0, true);
                setSlotColor(i, true);
				setSlotAvatar(i, false, 0, 0, true);
                setSlotTargetType(selfAvatarTrs[i].parent, -1, true);
            }
        }
        // Links the buttons to the current slot objects again after redrawing, so later drags
        // carry fresh slot data.
        initSelfFormationUserdata();
        refreshPetType(disableArr);
        //隐藏分类背景
        setSlotTargetTypeIcon(disableArr);
    }

    protected override void initialize() {
        base.initialize();

        // A texture assigned in the Inspector is kept; otherwise it is found by the child name
        // "spr_loading".
        if (loadingTex == null) {
            loadingTex = this.getChildControl<UITexture>("spr_loading");
        }
    }

    protected override void starting() {
        base.starting();

        refresh();
    }

    internal override void closing() {
        base.closing();
    }

    protected override void terminate() {
        base.terminate();
    }

    protected override System.Func<GroupSkillTipSubPanel.FormationSlot[]> GetGroupSkillSubPanelInitArg()
    {
        // The delegate runs later, so it reads the formation as it stands when the tooltip panel
        // asks, not when this method is called.
        return delegate
        {
            GroupSkillTipSubPanel.FormationSlot[] slots = new GroupSkillTipSubPanel.FormationSlot[6];
            FightFormationSlot[] formation = Util.gameMan.player.formationSlots;

            // Replacing null with an empty array lets Any run below; refresh then treats the empty
            // array the same as null.
            if (disableArr == null)
                disableArr = new PID[0];

            for (int i = 0; i < selfAvatarTrs.Length; i++)
            {
                // Empty or disabled slots get invCode -1 and no avatar, so the skill tip can skip
                // them.
                if (formation[i].UnitId == null || disableArr.Any(m => OtherExMethod.Compare(m, formation[i].UnitId)))
                {
                    // 这一个坑位为空或者怪物已经挂了
                    slots[i].invCode = -1;
                }
                else
                {
                    slots[i].avatar = selfAvatarTrs[i];
                    slots[i].invCode = OtherExMethod.findPetFromPID(Util.gameMan.storage, formation[i].UnitId).InvCode;
                }
            }

            return slots;
        };
    }

    protected override void onStarWarBtnClicked(NGUIExtraControl sender) {
        // True when any filled slot holds a disabled pet. For example, with disableArr {A} and A
        // in slot 2, the base handler runs instead of the pre-battle dialogue.
        bool badFormation = disableArr != null &&
            Util.gameMan.player.formationSlots.Any(
                m => m.UnitId != null &&
                    disableArr.Any(m2 => OtherExMethod.Compare(m2, m.UnitId)));
        
        if (!badFormation) {
            // The second callback reopens the formation view, so the player can edit the formation
            // instead of fighting.
            MOLPlayer.battleBeforeTipFormationDialogue(
                onStarFightBtnClicked,
                () => this.onFormationBtnClicked(null));
        }
        else {
            base.onStarWarBtnClicked(sender);
        }
    }

    internal override void fixedUpdate() {
        base.fixedUpdate();

        // 进度超过1，隐藏
        if (Util.resMan.getGroupProgress("Small") >= 1) {
            loadingTex.gameObject.SetActive(false);
        }
    }

    //for tooltip userdata from newbie formation
    void initSelfFormationUserdata() {
        FightFormationSlot[] formationArr = Util.gameMan.player.formationSlots;
        for (int i=0; i<selfSlotBtnArr.Length; ++i) {
            // Buttons are indexed by each slot's SlotIndex rather than by i, so a button matches
            // its slot even when the array order differs.
            selfSlotBtnArr[formationArr[i].SlotIndex].UserData = formationArr[i];
        }
    }

    protected override void onFriendIconBtnDragged(NGUIExtraControl sender, Vector2 delta) {
        NGUIExtraIconButton iconBtn = sender as NGUIExtraIconButton;

        // Dragging is ignored while a change is pending, and also for buttons not bound to a slot
        // or bound to an empty slot.
        if (Util.gameMan.isDoing(GameMan.DoingThing.FORMATION_CHANGE)) {
            return;
        }
        if (!(iconBtn.UserData is FightFormationSlot)) {
            return;
        }
        if ((iconBtn.UserData as FightFormationSlot).UnitId == null) {
            return;
        }

        // A drag starts only if the cursor is not already carrying something. Releasing it outside
        // a slot calls onSlotBtnEmptyDrop.
        if (iconBtn != null && Util.nguiExtraMan.uiTooltip.cursor.UserData == null) {
            Util.nguiExtraMan.uiTooltip.cursor.setup(
                iconBtn.contentSpr.atlas,
                iconBtn.contentSpr.spriteName,
                iconBtn.UserData,
                true,
                onSlotBtnEmptyDrop);
        }
    }

    protected override void onSlotBtnEmptyDrop(object userData) {
        Util.nguiExtraMan.uiNotice.showNotice(Util._("Can only adjust the station, not drop!"), Color.clear, Color.clear);
    }

    protected override void onSlotBtnDrop(NGUIExtraControl sender, GameObject gameObj) {
        NGUIExtraIconButton iconBtn = sender as NGUIExtraIconButton;

        InventoryInfo  invInfo =
            Util.nguiExtraMan.uiTooltip.cursor.UserData as InventoryInfo;
        FightFormationSlot slot =
            Util.nguiExtraMan.uiTooltip.cursor.UserData as FightFormationSlot;
        // The cursor is cleared before any check, so a rejected drop still ends the drag.
        Util.nguiExtraMan.uiTooltip.cursor.clear();

        if (Util.gameMan.isDoing(GameMan.DoingThing.FORMATION_CHANGE)) {
            return;
        }
        if (invInfo == null && slot == null) {
            return;
        }
        if (iconBtn == null) {
            return;
        }
        // An inventory pet that is already in the main formation cannot be added a second time.
        if (invInfo != null &&
                Util.gameMan.player.isPetInFormation(invInfo.Id, (int)MOLPlayer.FormationType.MAIN))
        {
            Util.nguiExtraMan.uiNotice.showNotice(Util._("Pet is already in formation"), Color.clear, Color.clear);
            return;
        }

        FightFormationSlot targetSlot = (FightFormationSlot) iconBtn.UserData;
        // Dropping a slot's pet back onto the same pet does nothing.
        if (targetSlot != null && targetSlot.UnitId != null
            && slot != null && OtherExMethod.Compare(targetSlot.UnitId, slot.UnitId)) {
            return;
        }

        FightChangeFormationRequest2 req = new FightChangeFormationRequest2();
        // The target slot comes from the button under the drop. The unit comes from the dragged
        // inventory item or from the dragged slot.
        req.SlotIndex = (iconBtn.UserData as FightFormationSlot).SlotIndex;
        req.FormationType = (int)MOLPlayer.FormationType.MAIN;
        if (invInfo != null) {
            req.UnitId = invInfo.Id;
        }
        else if (slot != null) {
            req.UnitId = slot.UnitId;
        }

        // Condition 1 is true when the target slot is occupied and its pet has the same type as
        // the incoming pet but a different quality. That case counts as a swap and is allowed.
        bool combineFormationCondition1 = false;
        bool combineFormationCondition2 = false;
        if (Util.gameMan.player.formationSlots[req.SlotIndex].UnitId != null) {
            PID sourceSlotId = Util.gameMan.player.formationSlots[req.SlotIndex].UnitId;
            var sourceInvInfo = Util.gameMan.storage.findInventory(MOLStorage.SlotType.PET, m => OtherExMethod.Compare(m.Id, sourceSlotId));
            var targetInvInfo = Util.gameMan.storage.findInventory(MOLStorage.SlotType.PET, m => OtherExMethod.Compare(m.Id, req.UnitId));
            combineFormationCondition1 = sourceInvInfo != null && targetInvInfo != null &&
                    MOLStorage.getPetType(sourceInvInfo.InvCode) == MOLStorage.getPetType(targetInvInfo.InvCode) &&
                    MOLStorage.getPetQuality(sourceInvInfo.InvCode) != MOLStorage.getPetQuality(targetInvInfo.InvCode);
        }
        // Condition 2 is true when another filled slot, one not holding the incoming unit, has a
        // pet of the same type. The current occupant of the target slot is included in this check.
        if (
            Util.gameMan.player.formationSlots.Where(
                    m => m.UnitId != null && !OtherExMethod.Compare(m.UnitId, req.UnitId))
                .Any(m =>
                    {
                        var invInfo2 = Util.gameMan.storage.findInventory(
                            MOLStorage.SlotType.PET, m2 => OtherExMethod.Compare(m2.Id, m.UnitId));
                        var invInfo3 = Util.gameMan.storage.findInventory(
                            MOLStorage.SlotType.PET, m2 => OtherExMethod.Compare(m2.Id, req.UnitId));
                        return invInfo2 != null && invInfo3 != null &&
                            MOLStorage.getPetType(invInfo2.InvCode) == MOLStorage.getPetType(invInfo3.InvCode);
                    })
        ) {
            combineFormationCondition2 = true;
        }
        // For example, if the target holds type X quality 2 and an X of quality 3 is dropped on
        // it, condition 1 excuses the match and the drop is allowed. If an X is dropped into an
        // empty slot while another slot holds an X, only condition 2 is true and the drop is
        // rejected.
        if (!combineFormationCondition1 && combineFormationCondition2) {
            Util.nguiExtraMan.uiNotice.showNotice(Util._("Can not put same type pet in formation"), Color.clear, Color.clear);
            req = null;
            return;
        }

        Util.gameMan.msgMan.send((byte) req.MajorId, (int) req.MinorId, req,
            ThriftSerializerPool.getInstance().getSerializer<FightChangeFormationRequest2>(null));
        // Marking the change as in progress makes the drag and drop handlers ignore input until it
        // is cleared.
        Util.gameMan.setDoing(GameMan.DoingThing.FORMATION_CHANGE, 5.0f);
    }

    internal override bool onFightChangeFormationResponse2(byte majorId, int minorId, System.Object msg) {
        FightChangeFormationResponse2 rsp = msg as FightChangeFormationResponse2;
        if (rsp != null) {
            // Only a success code redraws the slots. Every path returns true, including the
            // failure path.
            if ((int) rsp.ErrorCode == 0) {
                refresh();
            }
        }
        else {
            Debug.LogError("Receive an interrupted FightChangeFormationResponse2 message.");
            return true;
        }

        return true;
    }

    internal override bool onFightFormationNotify(byte majorId, int minorId, System.Object msg) {
        FightFormationNotify msg2 = msg as FightFormationNotify;
        // Apart from the type check, the notify message gets no handling here.
        if (msg2 != null) {
        }
        else {
            Debug.LogError ("Receive an interrupted FightFormationNotify message.");
            return true;
        }

        return true;
    }
}

/*
 * Shows the bag equipment that fits an empty equipment slot of the unit selected in an
 * EquipmentSubPanel, and equips the chosen item on click. setup hooks into that panel's empty-slot
 * callback. Clicking an empty slot opens the list, and clicking the same slot again closes it. The
 * selected unit's class, level and id come from the hero or from a matching pet. An inventory-move
 * reply hides the list, and a successful synthesis reply rebuilds it for the same slot.
 */
using System;
using System.Collections.Generic;

using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

public sealed class QuickEquipSubPanel : NGUIExtraSubWidget
{
    public NGUIExtraIconButton[] iconBtns;

    /// <summary>
    /// Owner to equip chosen items on: the player's id for the main role, or the pet inventory's
    /// id.
    /// </summary>
    public PID currSelectedPID;
    public MOLHero.Clazz currSelectedClazz;
    public int currSelectedLevel;

    public bool panelIsOpened = false;

    EquipmentSubPanel equipPanel;
    NGUIExtraButton exitBtn;

    /// <summary>
    /// Slot type and index of the empty slot whose list is open; -1 for both means no slot is
    /// selected.
    /// </summary>
    public int currSelectionSlotType;
    public int currSelectionSlotIndex;

    /// <summary>
    /// Must run before any empty slot is clicked, since it installs the click handler on equipPanel
    /// and starts in the hidden, unselected state.
    /// </summary>
    public void setup(EquipmentSubPanel equipPanel)
    {
        this.equipPanel = equipPanel;
        equipPanel.onEmptyEquipIconBtnClickCallback = this.onEmptyEquipIconBtnClicked;
        reset();
    }

    /// <summary>
    /// Hides the list and clears the selected slot. When an equip panel is attached, it also
    /// reloads the selected unit's class, level and id.
    /// </summary>
    public void reset()
    {
        currSelectionSlotType = -1;
        currSelectionSlotIndex = -1;

        this.gameObject.SetActive(false);
        if (equipPanel != null)
            getCurrSelectedInfo();
    }

    protected override void starting()
    {
        base.starting();
    }

    /// <summary>
    /// First clears every button. It then keeps bag equipment whose slot type matches, whose class
    /// mask has the unit's class bit and whose required level is at most the unit's level. Class 2
    /// tests bit 1 &lt;&lt; 2 = 4, so a mask of 6 passes.
    /// </summary>
    private void refreshFitEquip(MOLStorage.SlotType slotType)
    {
        Array.ForEach(iconBtns, delegate(NGUIExtraIconButton m)
        {
            MOLStorage.resetInventoryButton(m);
            m.contentSpr.atlas = null;
            m.transform.FindAllChild("require_lv").SetActive(false);
        });

        var allInvs = Util.gameMan.storage.getInventories(MOLStorage.SlotType.BAG);
        List<InventoryInfo> fitInvs = new List<InventoryInfo>();

        foreach (var item in allInvs)
        {
            InvBaseConf.Info baseInfo = Util.confMan.invBaseConf.getInfoById(item.Value.InvCode);
            if (baseInfo.type == (int)MOLStorage.InventoryType.EQUIPMENT)
            {
                InvEquipConf.Info equipInfo = Util.confMan.invEquipConf.getInfoById(item.Value.InvCode);
                if (equipInfo.slotType == (int)slotType)
                {
                    if ((baseInfo.requireClazzMask & (1 << (int)currSelectedClazz)) != 0 && baseInfo.requireLevel <= currSelectedLevel)
                        fitInvs.Add(item.Value);
                }
            }
        }

        // Orders by required level, then quality, then config id, all highest first, and then by
        // star, highest first. With equal level, quality and id, stars 3 and 1 compare as 1 - 3 =
        // -2, so the 3-star item comes first.
        fitInvs.Sort(delegate(InventoryInfo invL, InventoryInfo invR)
        {
            InvBaseConf.Info infoL = Util.confMan.invBaseConf.getInfoById(invL.InvCode);
            InvBaseConf.Info infoR = Util.confMan.invBaseConf.getInfoById(invR.InvCode);
            if (infoL.requireLevel == infoR.requireLevel)
            {
                if (infoL.quality == infoR.quality)
                {
                    if (infoL.id == infoR.id)
                        return (int)(invR.Star - invL.Star);
                    return infoR.id - infoL.id;
                }
                return infoR.quality - infoL.quality;
            }
            return infoR.requireLevel - infoL.requireLevel;
        });

        // Keeps only as many items as there are buttons. Buttons past the item count stay in the
        // cleared state from the start of this method.
        if (fitInvs.Count > iconBtns.Length)
            fitInvs.RemoveRange(iconBtns.Length, fitInvs.Count - iconBtns.Length);

        for (uint i = 0; i < fitInvs.Count; i++)
        {
            var inv = fitInvs[(int)i];
            InvBaseConf.Info baseInfo = Util.confMan.invBaseConf.getInfoById(inv.InvCode);

            MOLStorage.setupEquippedInvButton(iconBtns[i], inv, baseInfo, delegate
                                              {
                                              });
            iconBtns[i].transform.FindAllChild("require_lv").SetActive(true);
            iconBtns[i].transform.FindAllChild<UILabel>("lab_require_lv").text = inv.toInvBaseInfo().requireLevel.ToString();

            iconBtns[i].txtLayers[0].text = (inv.Star > 0) ? string.Format("+{0}", inv.Star) : string.Empty;
            iconBtns[i].txtLayers[1].text = inv.toInvBaseInfo().name;

            // Old click handlers are removed first so each button calls onEquipBtnClick only once.
            // UserData carries the item to equip.
            iconBtns[i].clickCallbacks.Clear();
            iconBtns[i].clickCallbacks.Add(new NGUIExtraControl.ClickCallback(onEquipBtnClick));
            iconBtns[i].UserData = inv;
            Util.resMan.loadResource("prefabs/icons/" + baseInfo.iconFileName,
                                     baseInfo.iconFileName.Replace(".unity3d", string.Empty),
                                     typeof(UIAtlas), 0,
                                     Util.onUISpriteLoaded, new Util.UISpriteLoadedUserData(iconBtns[i].contentSpr, baseInfo.iconSpriteName), "Icon");
        }
    }

    /// <summary>
    /// Returns without changes when the equip panel has no unit, so earlier values stay in place.
    /// </summary>
    private void getCurrSelectedInfo()
    {
        if (equipPanel.unitId == null)
            return;

        if (equipPanel.isMainRole)
        {
            currSelectedClazz = Util.gameMan.hero.clazz;
            currSelectedPID = Util.gameMan.player.id;
            currSelectedLevel = Util.gameMan.hero.level;
        }
        else
        {
            // A pet is matched by both the Time and ClockSeqAndNode parts of its id. If none
            // matches, the previous selection values are kept.
            InventoryInfo invInfo = Util.gameMan.storage.findInventory(MOLStorage.SlotType.PET,
                                                                       delegate(InventoryInfo inv)
                                             {
                                                 return inv.Id.Time == equipPanel.unitId.Time && inv.Id.ClockSeqAndNode == equipPanel.unitId.ClockSeqAndNode;
                                             });
            if (invInfo != null)
            {
                InvBaseConf.Info baseInfo = Util.confMan.invBaseConf.getInfoById(invInfo.InvCode);
                currSelectedPID = invInfo.Id;
                MobHeroConf.Info mobHeroConfInfo = Util.confMan.mobHeroConf.getInfoById(baseInfo.id);
                currSelectedClazz = (MOLHero.Clazz)mobHeroConfInfo.clazz;
                currSelectedLevel = MOLStorage.getPetLevel(invInfo.InvCode);
            }
        }
    }

    /// <summary>
    /// Occupied slots are ignored. Clicking the slot already selected closes the list, and any
    /// other empty slot opens the list for that slot.
    /// </summary>
    private void onEmptyEquipIconBtnClicked(int slotType, int slotIndex)
    {
        if (equipPanel.slotBtns[slotType][slotIndex].UserData != null)
            return;

        if (currSelectionSlotType == slotType && currSelectionSlotIndex == slotIndex)
        {
            reset();
            panelIsOpened = false;
        }
        else
        {
            currSelectionSlotType = slotType;
            currSelectionSlotIndex = slotIndex;
            this.gameObject.SetActive(true);
            refreshFitEquip((MOLStorage.SlotType)slotType);
            panelIsOpened = true;
        }
    }

    /// <summary>
    /// Ignores the click while the first tooltip is showing. Otherwise it equips the item stored in
    /// the button's UserData on currSelectedPID.
    /// </summary>
    void onEquipBtnClick(NGUIExtraControl sender)
    {
        if (Util.nguiExtraMan.uiTooltip.tooltips[0].CachedGo.activeSelf)
            return;
        var btn = sender as NGUIExtraIconButton;
        if (btn == null)
            return;
        var info = btn.UserData as InventoryInfo;
        MOLStorage.equipInventory(info, currSelectedPID);
    }

    /// <summary>
    /// Hides the list and clears the selected slot.
    /// </summary>
    void onExitBtnClicked(NGUIExtraControl sender)
    {
        reset();
    }
    
    protected override void initialize()
    {
        base.initialize();
        registerNetworkMessage();
    }

    protected override void terminate()
    {
        unregisterNetworkMessage();
        base.terminate();
    }

    /// <summary>
    /// Registered in initialize and removed in terminate; removal is skipped if the game or message
    /// manager is already gone.
    /// </summary>
    private void registerNetworkMessage()
    {
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_MOVE_RES, this.onInventoryMoveResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<InventoryMoveResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_SYNTHESIS_RES, this.onInventorySynthesisResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<InventorySynthesisResponse>().deserialize);
    }

    private void unregisterNetworkMessage()
    {
        if (Util.gameMan == null || Util.gameMan.msgMan == null)
        {
            return;
        }
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_MOVE_RES, this.onInventoryMoveResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<InventoryMoveResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_SYNTHESIS_RES, this.onInventorySynthesisResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<InventorySynthesisResponse>().deserialize, true);
    }

    /// <summary>
    /// Any inventory-move reply, whatever its outcome, hides the list and clears the selection.
    /// </summary>
    bool onInventoryMoveResponse(byte majorId, int minorId, object msg)
    {
        this.reset();
        return true;
    }

    /// <summary>
    /// 合成消息响应
    /// </summary>
    bool onInventorySynthesisResponse(byte majorId, int minorId, object msg)
    {
        // On OK, the list is rebuilt for the slot type still selected, so item changes from the
        // synthesis show at once.
        InventorySynthesisResponse resp = msg as InventorySynthesisResponse;
        if (resp.ErrorCode == InventorySynthesisErrorCode.OK)
        {
            refreshFitEquip((MOLStorage.SlotType)currSelectionSlotType);
        }

        return true;
    }
}

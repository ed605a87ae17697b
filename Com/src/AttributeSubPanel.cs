/*
 * Compares a unit's current attributes with its next-level attributes, and shows the hero's level
 * and experience. setup stores whether this is the hero and which unit, runs initialize to find
 * the labels and register for inventory notices, then calls refresh. When a notice reports an item
 * equipped on this unit, refresh runs again. terminate removes the notice callback.
 */
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using MoeOfLegends;
using System;
using UnityEngine;

/// <summary>
/// 整个面板控链
/// </summary>
public sealed class AttributeSubPanel : NGUIExtraSubWidget
{
	/// <summary>
	/// Child node names in attribute slot order 0 to 6. Each name holds the three value labels for
	/// its row.
	/// </summary>
	private readonly string[] ATTRIBUTE_NODE_NAMES = {"phy_atk", "phy_def", "mag_atk", "mag_def", "crit", "parry", "hp"};
	#region	子类控件对象
	//属性
	[Serializable]
	public class AttributeItem
	{
		public UILabel currLab;
		public UILabel nextLab;
		public UILabel addLab;
	}
	/// <summary>
	/// initialize writes into each entry's fields, so all seven entries must already exist before
	/// it runs.
	/// </summary>
	public AttributeItem[] attrLabs = new AttributeItem[7];
	//等级经验值
	public UILabel expLab;
	public UILabel levelLab;
	public UISlider expSld;
	#endregion

	private bool isHero;
	private PID unitId;

	#region 继承接口
	public void setup(bool isHero, PID unitId)
	{
		this.isHero = isHero;
		this.unitId = unitId;

		// initialize is called here so the labels are resolved before refresh writes to them.
		this.initialize();

		this.refresh();
	}
	#endregion

	protected override void initialize()
	{
		base.initialize();
		registerNetworkMessage();

        // The bound 6 matches the seven node names and the seven entries of attrLabs.
        for (int i = 0; i <= 6; i++)
        {
            Transform bone = Util.getChildBone(this.CachedTr, this.ATTRIBUTE_NODE_NAMES[i]);
            if (this.attrLabs[i].currLab == null)
            {
                this.attrLabs[i].currLab = this.getChildControl<UILabel>("lab_attr_value", 0, bone);
            }
            if (this.attrLabs[i].nextLab == null)
            {
                this.attrLabs[i].nextLab = this.getChildControl<UILabel>("lab_attr_next_value", 0, bone);
            }
            if (this.attrLabs[i].addLab == null)
            {
                this.attrLabs[i].addLab = this.getChildControl<UILabel>("lab_attr_next_add", 0, bone);
            }
        }

        if (this.expLab == null)
        {
            this.expLab = this.getChildControl<UILabel>("lab_exp");
        }
        if (this.levelLab == null)
        {
            this.levelLab = this.getChildControl<UILabel>("lab_level");
        }
        if (this.expSld == null)
        {
            this.expSld = this.getChildControl<UISlider>("sld_exp");
        }
    }

	private void refresh()
    {
        // This maps attribute slots to display rows: each slot goes to the row of the same index,
        // in ATTRIBUTE_NODE_NAMES order, so slot 6 (HP) goes to row 6 ("hp" position).
        int[] indeciesMap = { 0, 1, 2, 3, 4, 5, 6 };
        if (this.isHero)
        {
            int[] mob_currAttributes = new int[30];
            int[] mob_nextAttributes = new int[30];
            // Current and next-level values come from the same hero at level and level + 1. The
            // "+" text is their difference, for example 120 − 100 shows "+20".
            Util.gameMan.hero.fetchAttributes(Util.gameMan.hero.level, ref mob_currAttributes);
            Util.gameMan.hero.fetchAttributes(Util.gameMan.hero.level + 1, ref mob_nextAttributes);

            for (int i = 0; i <= 6; i++)
            {
                attrLabs[indeciesMap[i]].currLab.text = mob_currAttributes[i].ToString();
                attrLabs[indeciesMap[i]].nextLab.text = mob_nextAttributes[i].ToString();
                attrLabs[indeciesMap[i]].addLab.text = "+" + (mob_nextAttributes[i] - mob_currAttributes[i]).ToString();
            }
        }
        else
        {
            // A pet matches only when both parts of its Id equal unitId. A missing pet leaves
            // petInfo null, and the next line would then fail.
            InventoryInfo petInfo = Util.gameMan.storage.findInventory(MOLStorage.SlotType.PET, (inv) =>
            {
                return inv.Id.Time == this.unitId.Time && inv.Id.ClockSeqAndNode == this.unitId.ClockSeqAndNode;
            });

            int[] currPetAttributes = new int[30];
            MOLStorage.fetchPetBaseAttributes(petInfo.InvCode, ref currPetAttributes);
            int[] nextPetAttributes = new int[30];
            // The next values are read as the base attributes of InvCode + 1.
            MOLStorage.fetchPetBaseAttributes(petInfo.InvCode + 1, ref nextPetAttributes);

            for(int i = 0; i <= 6; i++)
            {
                this.attrLabs[indeciesMap[i]].currLab.text = currPetAttributes[i].ToString();
                this.attrLabs[indeciesMap[i]].nextLab.text = string.Format("{0}", nextPetAttributes[i]);
                this.attrLabs[indeciesMap[i]].addLab.text = string.Format("+{0}", nextPetAttributes[i] - currPetAttributes[i]);
            }
        }

        // Level and experience always come from the hero, even when this panel shows a pet.
        MobLevelupConf.Info levelupInfo = Util.confMan.mobLevelupConf.getInfoByLevel(Util.gameMan.hero.level);
        //等级和经验
        this.expLab.text = string.Format("{0}/{1}", Util.gameMan.tokens.values[6], levelupInfo.requireEXP);
        // Guards against dividing by zero. For example, 30 of 120 sets the slider to 0.25, and a
        // requirement of 0 sets it to 0.
        if (levelupInfo.requireEXP > 0)
        {
            this.expSld.value = (float)Util.gameMan.tokens.values[6] / (float)levelupInfo.requireEXP;
        }
        else
        {
            this.expSld.value = 0;
        }

        this.levelLab.text = string.Format("Lv.{0}", Util.gameMan.hero.level.ToString());
    }

	protected override void terminate()
	{
		unregisterNetworkMessage();
		base.terminate();
	}

	private void registerNetworkMessage()
	{
		// The deserializer passed here must match the one used on removal, which is why both calls
		// build it the same way.
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_NTF, this.onInventoryNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<InventoryNotify>().deserialize);
	}

	private void unregisterNetworkMessage()
	{
		// Skips removal if the game manager or message manager is already gone during teardown.
		if (Util.gameMan == null || Util.gameMan.msgMan == null)
		{
			return;
		}
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_NTF, this.onInventoryNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<InventoryNotify>().deserialize, true);
	}

	internal bool onInventoryNotify(byte majorId, int minorId, object msg)
	{
		InventoryNotify inventoryNotify = msg as InventoryNotify;
        // A message that is missing, of another type, or empty falls to the error log.
        if (inventoryNotify != null && inventoryNotify.Inventories != null && inventoryNotify.Inventories.Count > 0)
        {
            for (int i = 0, c = inventoryNotify.Inventories.Count; i < c; i++)
            {
                // Only entries with slot type 0 to 16 are checked.
                if (0 <= inventoryNotify.Inventories[i].SlotType && inventoryNotify.Inventories[i].SlotType < 17)
                {
                    InventoryInfo inv = inventoryNotify.Inventories[i];
                    // Refreshes once on the first item equipped on this unit, and break stops
                    // further redundant refreshes.
                    if(inv.EquippedId.Time == this.unitId.Time && inv.EquippedId.ClockSeqAndNode == this.unitId.ClockSeqAndNode)
                    {
                        this.refresh();
                        break;
                    }
                }
            }
        }
        else
        {
            Debug.LogError("Receive an interrupted onInventoryNotify message.");
        }
        // Returns true in every case, including the error path.
        return true;
	}
}

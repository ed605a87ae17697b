using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Org.ValvoLix.Roc;
using MoeOfLegends;

/// <summary>
/// The inventories of the player (hero equipment, bag, mail attachments and pets), kept from the
/// server's inventory messages, and the static helpers every inventory screen shares: qualities
/// and their colours, the pet inventory code, attributes and combat scores, tooltips, icon buttons
/// and the inventory requests.
/// </summary>
public class MOLStorage {
    // A plain object, not a component: GameMan creates it with "new MOLStorage()"; reached as gameMan.storage.

    /// <summary>
    /// The slot an inventory sits in (InventoryInfo.SlotType). The values below MAX are the
    /// equipment slots of a hero or a pet (InvEquipConf.Info.slotType, 0 to 16: 14 is the wings and
    /// 15 the body); the others are the bag, the mail attachments and the pets.
    /// </summary>
    public enum SlotType {
        /// <summary>
        /// Number of equipment slots: a slot type below it is an equipment slot.
        /// </summary>
        MAX = 17,
        BAG = 17,
        /// <summary>
        /// The bag, under the name the bag panel uses.
        /// </summary>
        INVENTORY = 17,
        MAIL = 19,
        PET = 20,
    }

    /// <summary>
    /// Item quality, the value of InvBaseConf.Info.quality and of the pet code's quality digit.
    /// The callers use three naming families; each name of one rank has the same value.
    /// </summary>
    public enum Quality {
        POOR = 0,
        COMMON = 1,
        WHITE = 1,
        QUALITY_WHITE = 1,
        UNCOMMON = 2,
        QUALITY_GREEN = 2,
        RARE = 3,
        QUALITY_BLUE = 3,
        EPIC = 4,
        PURPLE = 4,
        QUALITY_PURPLE = 4,
        LEGENDARY = 5,
        QUALITY_ORANGE = 5,
        QUALITY_RED = 6,
        QUALITY_GOLDEN = 7,
    }

    /// <summary>
    /// Item category, the value of InvBaseConf.Info.type.
    /// </summary>
    public enum InventoryType {
        EQUIPMENT = 0,
        GEM = 1,
        MATERIAL = 2,
        CONSUMABLE = 3,
        GIFT_BAG = 4,
        PET = 6,
    }

    public const int INVENTORY_TYPE_EQUIP = (int)InventoryType.EQUIPMENT;

    /// <summary>
    /// Shop tabs, sent as ShopListGoodsRequest.ShopType and matched with InvShopConf categories.
    /// </summary>
    public enum ShopType {
        RECOMMEND = 0,
        HONOR_0 = 1,
        HONOR_1 = 2,
        HONOR_2 = 3,
        HONOR_3 = 4,
        RUIN_0 = 5,
        RUIN_1 = 6,
        RUIN_2 = 7,
        RUIN_3 = 8,
        TIME_LIMITED_0 = 9,
        TIME_LIMITED_1 = 10,
        TIME_LIMITED_2 = 11,
        SACRED_0 = 12,
        PANDORA_0 = 13,
    }

    /// <summary>
    /// Indices of capacities (and of MAX_VALUE) for the slots whose capacity can be bought.
    /// </summary>
    public enum SlotCapacityType {
        BAG = (int)SlotType.BAG,
        PET = (int)SlotType.PET,
    }

    /// <summary>
    /// Tooltip indices into nguiExtraMan.uiTooltip.tooltips for setupInventoryTip's first argument.
    /// </summary>
    public static class TooltipFrontSpriteType {
        public const int NONE = 0;
    }

    /// <summary>
    /// How much of one inventory the last inventory notify added (positive) or took (negative).
    /// </summary>
    public class ChangedInventory {
        public PID id;
        public long count;

        public ChangedInventory(PID id, long count) {
            this.id = id;
            this.count = count;
        }
    }

    /// <summary>
    /// Number of slot types, so that every SlotType value indexes the per-slot tables.
    /// </summary>
    public const int NUM_OF_SLOT_TYPES = (int)SlotType.PET + 1;

    /// <summary>
    /// Upper limit of each slot type's capacity, indexed by SlotType value: an equipment slot holds
    /// one item per unit, the bag and the pets can be bought up to their limit.
    /// </summary>
    public static readonly int[] MAX_VALUE = new int[NUM_OF_SLOT_TYPES] {
        1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, // equipment slots 0 - 16
        100,    // BAG = 17
        0,      // 18
        100,    // MAIL = 19
        48,     // PET = 20
    };

    // Pet inventory codes are 7QTTTLLL: 70000000 + quality * 1000000 + petType * 1000 + level.
    // For example 75012070 is a quality 5 pet of type 12 at level 70.
    public const int PET_INV_CODE_BASE = 70000000;
    public const int PET_INV_CODE_QUALITY_STEP = 1000000;
    public const int PET_INV_CODE_TYPE_STEP = 1000;

    /// <summary>
    /// Exclusive (pet) equipment has codes 15xxxxxx, with the pet type in the same digits as a pet
    /// code (code / 1000 % 1000).
    /// </summary>
    public const int EXCLUSIVE_EQUIP_CODE_GROUP = 15;

    /// <summary>
    /// The stone consumed to punch a gem slot (InventoryPunchRequest.DiamantineId).
    /// </summary>
    public const int DIAMANTINE_INV_CODE = 13000001;

    /// <summary>
    /// Synthesis formula class (InvFormulaConf.Info.clazz) of the "other" category, whose only
    /// group is the lucky stones; classes 1 and 6 make equipment and exclusive equipment.
    /// </summary>
    public const int FORMULA_CLAZZ_EQUIPMENT = 1;
    public const int FORMULA_CLAZZ_LUCK_STONE = 3;
    public const int FORMULA_CLAZZ_EXCLUSIVE_EQUIPMENT = 6;

    /// <summary>
    /// Gem slot values in InventoryInfo.GemInvCodes besides a gem code: a punched empty slot and an
    /// unpunched one.
    /// </summary>
    public const int GEM_SLOT_EMPTY = -1;
    public const int GEM_SLOT_LOCKED = 0;

    /// <summary>
    /// Skill points a pet earns per level; its learned skill levels spend them.
    /// </summary>
    public const int PET_SKILL_POINTS_PER_LEVEL = 1;

    /// <summary>
    /// Bag slots offered when an operation finds the bag full: one row of the bag panel.
    /// </summary>
    public const int BAG_SLOTS_PER_PURCHASE = 4;

    private const string TOOLTIP_HIGHLIGHT_COLOR = "ffee92";
    private const string TOOLTIP_ATTRIBUTE_COLOR = "2dff4b";
    private const string TOOLTIP_DISABLED_COLOR = "b4b4b4";
    private const string TOOLTIP_WARNING_COLOR = "f65d42";
    private const string TOOLTIP_NORMAL_COLOR = "ffffff";

    /// <summary>
    /// BBCode colour of each quality, indexed by Quality value.
    /// </summary>
    private static readonly string[] QUALITY_COLOR_CODES = {
        "9d9d9d",   // POOR
        "ffffff",   // COMMON, WHITE
        "43ff3e",   // UNCOMMON, GREEN
        "52a7ff",   // RARE, BLUE
        "d55cff",   // EPIC, PURPLE
        "ff8245",   // LEGENDARY, ORANGE
        "f65d42",   // RED
        "fcdb42",   // GOLDEN
    };

    /// <summary>
    /// Message ids of the quality names, indexed by Quality value.
    /// </summary>
    private static readonly string[] QUALITY_NAMES = {
        "Poor", "Common", "Uncommon", "Rare", "Epic", "Legendary", "Artifact", "Artifact",
    };

    /// <summary>
    /// Message ids of the equipment slot names, indexed by equipment slot type.
    /// </summary>
    private static readonly string[] EQUIP_SLOT_NAMES = {
        "Head", "Neck", "Shoulder", "Chest", "Waist", "Legs", "Feet", "Wrists", "Hands",
        "Finger", "Trinket", "Off Hand", "Man Hand", "Artifact", "Wings", "Dress", "Rune",
    };

    // ------------------------------------------------------------------------------------------
    // Instance: the inventories kept from the server's messages.
    // ------------------------------------------------------------------------------------------

    /// <summary>
    /// One map per slot type, indexed by SlotType value and keyed by inventory id.
    /// </summary>
    private readonly Dictionary<PID, InventoryInfo>[] inventories = new Dictionary<PID, InventoryInfo>[NUM_OF_SLOT_TYPES];

    /// <summary>
    /// Bought capacity per slot type, indexed by SlotType (SlotCapacityType) value.
    /// </summary>
    public readonly int[] capacities = new int[NUM_OF_SLOT_TYPES];

    /// <summary>
    /// The count changes of the latest inventory notify. Reward panels take their entry out once
    /// they have shown it; the next notify starts a new list.
    /// </summary>
    public readonly List<ChangedInventory> lastChangedInvs = new List<ChangedInventory>();

    /// <summary>
    /// Bag inventories gained since entering the game, until they leave the bag.
    /// </summary>
    public readonly Dictionary<PID, InventoryInfo> newInvs = new Dictionary<PID, InventoryInfo>(new PIDEqualityComparer());

    public MOLStorage() {
        for (int i = 0; i < NUM_OF_SLOT_TYPES; ++i) {
            inventories[i] = new Dictionary<PID, InventoryInfo>(new PIDEqualityComparer());
        }
    }

    /// <summary>
    /// The live map of one slot type; an unknown slot type gives an empty map.
    /// </summary>
    public Dictionary<PID, InventoryInfo> getInventories(SlotType slotType) {
        int index = (int)slotType;
        if (index < 0 || index >= NUM_OF_SLOT_TYPES) {
            Debug.LogError(Util._("UNKNOWN STORAGE SLOT TYPE") + " " + index);
            return new Dictionary<PID, InventoryInfo>(new PIDEqualityComparer());
        }
        return inventories[index];
    }

    public List<InventoryInfo> getInventoriesByFilter(SlotType slotType, Predicate<InventoryInfo> filter) {
        List<InventoryInfo> results = new List<InventoryInfo>();
        foreach (InventoryInfo inv in getInventories(slotType).Values) {
            if (filter == null || filter(inv)) {
                results.Add(inv);
            }
        }
        return results;
    }

    /// <summary>
    /// The first inventory of the slot type that matches, or null.
    /// </summary>
    public InventoryInfo findInventory(SlotType slotType, Predicate<InventoryInfo> match) {
        foreach (InventoryInfo inv in getInventories(slotType).Values) {
            if (match == null || match(inv)) {
                return inv;
            }
        }
        return null;
    }

    /// <summary>
    /// The first matching inventory of any slot type, equipment slots first, or null.
    /// </summary>
    public InventoryInfo findInventoryFromAllSlots(Predicate<InventoryInfo> match) {
        for (int i = 0; i < NUM_OF_SLOT_TYPES; ++i) {
            foreach (InventoryInfo inv in inventories[i].Values) {
                if (match == null || match(inv)) {
                    return inv;
                }
            }
        }
        return null;
    }

    public InventoryInfo findPetFromPID(PID petId) {
        if (petId == null) {
            return null;
        }
        InventoryInfo pet;
        inventories[(int)SlotType.PET].TryGetValue(petId, out pet);
        return pet;
    }

    /// <summary>
    /// What the hero (the player) wears in one equipment slot; empty for a slot type that is not an
    /// equipment slot.
    /// </summary>
    public List<InventoryInfo> getEquippedInventoriesFromHero(int slot) {
        return getEquippedInventories(slot, Util.gameMan.player.id);
    }

    /// <summary>
    /// What the pet wears in one equipment slot.
    /// </summary>
    public List<InventoryInfo> getEquippedInventoriesFromPet(int slot, PID petId) {
        return getEquippedInventories(slot, petId);
    }

    /// <summary>
    /// The body resource (MobResourceConf id) a pet shows: the body item it wears, otherwise its own
    /// model from MobHeroConf.
    /// </summary>
    public int getBodyResIdFromPet(InventoryInfo pet) {
        List<InventoryInfo> bodies = getEquippedInventories(BODY_SLOT, pet.Id);
        if (bodies.Count > 0) {
            return bodies[0].InvCode;
        }
        return Util.confMan.mobHeroConf.getInfoById(pet.InvCode).resId;
    }

    /// <summary>
    /// How many of the four stages between the pet's quality and the next one its stars have
    /// passed (0 below RARE), and the stars the next quality requires.
    /// </summary>
    public int getPetExpSegementInfo(InventoryInfo pet, out long upgradeRequireStar) {
        return calcPetExpSegement(pet, out upgradeRequireStar);
    }

    /// <summary>
    /// True when one of the equipment's gem slots holds a gem.
    /// </summary>
    public bool isEquipmentHasGem(InventoryInfo equipment) {
        if (equipment == null || equipment.GemInvCodes == null) {
            return false;
        }
        for (int i = 0, iCnt = equipment.GemInvCodes.Count; i < iCnt; ++i) {
            if (equipment.GemInvCodes[i] > 0) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when the pet wears anything.
    /// </summary>
    public bool isPetHasEquipment(PID petId) {
        for (int slot = 0; slot < (int)SlotType.MAX; ++slot) {
            foreach (InventoryInfo inv in inventories[slot].Values) {
                if (isSamePID(inv.EquippedId, petId)) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// A pet group is active when every member (and the pet whose group it is) has a pet of its
    /// type, of RARE quality or better, in the main formation.
    /// </summary>
    public bool isPetGroupActive(List<InvBaseConf.Info> members, int petCode) {
        if (members == null || members.Count == 0) {
            return false;
        }
        if (!isPetTypeInFormation(getPetType(petCode))) {
            return false;
        }
        for (int i = 0, iCnt = members.Count; i < iCnt; ++i) {
            if (!isPetTypeInFormation(getPetType(members[i].id))) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Offers to buy a row of bag slots when an action finds the bag full, or asks to clean it up
    /// when the bag already has its maximum.
    /// </summary>
    public void onNoMoreBagCapacity() {
        int capacity = capacities[(int)SlotCapacityType.BAG];
        int count = Mathf.Min(BAG_SLOTS_PER_PURCHASE, MAX_VALUE[(int)SlotCapacityType.BAG] - capacity);
        if (count <= 0) {
            onOperationNoMoreBagCapacity();
            return;
        }
        long price = calcSlotCapacityPrice(InventoryBuySlotType.SLOT_TYPE_BAG, capacity, capacity + count);
        Util.nguiExtraMan.uiNotice.showPrompt(
            string.Format(Util._("bag is full, is use {0} price buy {1} slots?"), price, count),
            false, true, Color.clear, Color.clear,
            delegate {
                buySlotCapacity(InventoryBuySlotType.SLOT_TYPE_BAG, count, price);
            });
    }

    /// <summary>
    /// Tells that the bag has no room for what an operation would give.
    /// </summary>
    public void onOperationNoMoreBagCapacity() {
        Util.nguiExtraMan.uiNotice.showNotice(Util._("Your bag is full of inventory~Please clean up~"), Color.clear, Color.clear);
    }

    /// <summary>
    /// Plays the pet's own dialogue (the third '|' field of its description, in the
    /// PetDialoguePanel format) in the pet dialogue panel.
    /// </summary>
    public void showPetDialogue(int petInvCode, bool useLight) {
        InvBaseConf.Info petInfo;
        if (!Util.confMan.invBaseConf.getUniqueIdMap().TryGetValue(petInvCode, out petInfo) || petInfo.desc == null) {
            return;
        }
        string[] descs = petInfo.desc.Split('|');
        if (descs.Length < 3 || string.IsNullOrEmpty(descs[2])) {
            return;
        }
        string dialogue = descs[2];
        Util.nguiExtraMan.queueWidget("panel_pet_dialogue", delegate {
            PetDialoguePanel panel = Util.nguiExtraMan.showWidget("UI/panel_pet_dialogue", "panel_pet_dialogue", "DialogueWidget") as PetDialoguePanel;
            if (panel != null) {
                panel.setup(dialogue, useLight);
            }
        });
    }

    // ------------------------------------------------------------------------------------------
    // Message handlers.
    // ------------------------------------------------------------------------------------------

    internal void registerNetworkMessage() {
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_NTF, this.onInventoryNotify, ThriftSerializerPool.getInstance().getSerializer<InventoryNotify>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_CAPACITY_NTF, this.onInventoryCapacityNotify, ThriftSerializerPool.getInstance().getSerializer<InventoryCapacityNotify>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_MOVE_RES, this.onInventoryMoveResponse, ThriftSerializerPool.getInstance().getSerializer<InventoryMoveResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_SELL_RES, this.onInventorySellResponse, ThriftSerializerPool.getInstance().getSerializer<InventorySellResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_USE_RES, this.onInventoryUseResponse, ThriftSerializerPool.getInstance().getSerializer<InventoryUseResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_BUY_SLOT_CAPACITY_RES, this.onInventoryBuySlotCapacityResponse, ThriftSerializerPool.getInstance().getSerializer<InventoryBuySlotCapacityResponse>().deserialize);
    }

    internal void unregisterNetworkMessage() {
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_NTF, this.onInventoryNotify, ThriftSerializerPool.getInstance().getSerializer<InventoryNotify>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_CAPACITY_NTF, this.onInventoryCapacityNotify, ThriftSerializerPool.getInstance().getSerializer<InventoryCapacityNotify>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_MOVE_RES, this.onInventoryMoveResponse, ThriftSerializerPool.getInstance().getSerializer<InventoryMoveResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_SELL_RES, this.onInventorySellResponse, ThriftSerializerPool.getInstance().getSerializer<InventorySellResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_USE_RES, this.onInventoryUseResponse, ThriftSerializerPool.getInstance().getSerializer<InventoryUseResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_BUY_SLOT_CAPACITY_RES, this.onInventoryBuySlotCapacityResponse, ThriftSerializerPool.getInstance().getSerializer<InventoryBuySlotCapacityResponse>().deserialize, true);
    }

    internal bool onInventoryNotify(byte majorId, int minorId, object msg) {
        InventoryNotify msgObj = msg as InventoryNotify;
        if (msgObj != null && msgObj.Inventories != null) {
            // Only the changes of this notify are kept, as MOLTokens does with its tokens.
            lastChangedInvs.Clear();
            for (int i = 0, iCnt = msgObj.Inventories.Count; i < iCnt; ++i) {
                InventoryInfo inv = msgObj.Inventories[i];
                // A move or a count change comes as one entry with the new slot, so the old record
                // is taken out of whatever slot it was in first.
                InventoryInfo oldInv = removeInventory(inv.Id);
                long oldCount = oldInv != null ? oldInv.Count : 0;
                long newCount = 0;
                switch (inv.Op) {
                case InventoryOperation.ADD:
                case InventoryOperation.MODIFY:
                    if (inv.SlotType < 0 || inv.SlotType >= NUM_OF_SLOT_TYPES) {
                        Debug.LogError(Util._("UNKNOWN STORAGE SLOT TYPE") + " " + inv.SlotType);
                        newInvs.Remove(inv.Id);
                        continue;
                    }
                    inventories[inv.SlotType][inv.Id] = inv;
                    newCount = inv.Count;
                    if (inv.SlotType == (int)SlotType.BAG) {
                        // What entering the game lists is not new. Anything else that arrives in
                        // the bag, or grows there, is marked new until it leaves the bag.
                        bool isGained = oldInv == null || oldInv.SlotType != (int)SlotType.BAG || newCount > oldCount;
                        if (msgObj.CauseType != InventoryCauseType.ENTER_GAME && isGained) {
                            newInvs[inv.Id] = inv;
                        } else if (newInvs.ContainsKey(inv.Id)) {
                            newInvs[inv.Id] = inv;
                        }
                    } else {
                        newInvs.Remove(inv.Id);
                    }
                    break;
                case InventoryOperation.DEL:
                    newInvs.Remove(inv.Id);
                    break;
                }
                if (newCount != oldCount) {
                    lastChangedInvs.Add(new ChangedInventory(inv.Id, newCount - oldCount));
                }
            }
        } else {
            Debug.LogError("Receive an interrupted InventoryNotify message.");
        }
        return true;
    }

    internal bool onInventoryCapacityNotify(byte majorId, int minorId, object msg) {
        InventoryCapacityNotify msgObj = msg as InventoryCapacityNotify;
        if (msgObj != null && msgObj.Capacities != null) {
            for (int i = 0, iCnt = msgObj.Capacities.Count; i < iCnt; ++i) {
                var capacityInfo = msgObj.Capacities[i];
                if (capacityInfo.SlotType >= 0 && capacityInfo.SlotType < NUM_OF_SLOT_TYPES) {
                    capacities[capacityInfo.SlotType] = capacityInfo.Capacity;
                } else {
                    Debug.LogError(Util._("UNKNOWN STORAGE SLOT TYPE") + " " + capacityInfo.SlotType);
                }
            }
        } else {
            Debug.LogError("Receive an interrupted InventoryCapacityNotify message.");
        }
        return true;
    }

    /// <summary>
    /// Ends the move lock of equipInventory and takeOffInventory and explains a refusal; the panels
    /// refresh from the inventory notify.
    /// </summary>
    internal bool onInventoryMoveResponse(byte majorId, int minorId, object msg) {
        InventoryMoveResponse msgRsp = msg as InventoryMoveResponse;
        if (msgRsp != null) {
            Util.gameMan.clearDoing(GameMan.DoingThing.INVENTORY_MOVE);
            switch (msgRsp.ErrorCode) {
            case InventoryMoveErrorCode.OK:
                break;
            case InventoryMoveErrorCode.INVALID_INVENTORY:
                showNotice(Util._("Invalid inventory"));
                break;
            case InventoryMoveErrorCode.INVALID_SOURCE_SLOT:
                showNotice(Util._("Invalid source slot"));
                break;
            case InventoryMoveErrorCode.INVALID_TARGET_SLOT:
                showNotice(Util._("Invalid target slot"));
                break;
            case InventoryMoveErrorCode.INVALID_TARGET_UNIT:
                showNotice(Util._("Invalid target unit"));
                break;
            case InventoryMoveErrorCode.SLOT_IS_FULL:
                showNotice(Util._("The slot is full"));
                break;
            case InventoryMoveErrorCode.INVALID_CLASS:
                showNotice(Util._("Invalid class"));
                break;
            case InventoryMoveErrorCode.NEED_HIGHER_HERO_LEVEL:
                showNotice(Util._("Need higher hero level"));
                break;
            default:
                Debug.LogError("InventoryMoveResponse ErrorCode: " + msgRsp.ErrorCode);
                break;
            }
        } else {
            Debug.LogError("Receive corrupted InventoryMoveResponse.");
        }
        return true;
    }

    internal bool onInventorySellResponse(byte majorId, int minorId, object msg) {
        InventorySellResponse msgRsp = msg as InventorySellResponse;
        if (msgRsp != null) {
            Util.gameMan.clearDoing(GameMan.DoingThing.INVENTORY_SELL);
            switch (msgRsp.ErrorCode) {
            case InventorySellErrorCode.OK:
                break;
            case InventorySellErrorCode.INVALID_INVENTORY:
                showNotice(Util._("Invalid inventory"));
                break;
            case InventorySellErrorCode.CAN_NOT_SELL:
                showNotice(Util._("The inventory can't sell"));
                break;
            case InventorySellErrorCode.HAS_GEM:
                showNotice(Util._("There is a gem in the inventory"));
                break;
            case InventorySellErrorCode.MUST_IN_BAG:
                showNotice(Util._("The inventory isn't in the bag or deploy"));
                break;
            default:
                Debug.LogError("InventorySellResponse ErrorCode: " + msgRsp.ErrorCode);
                break;
            }
        } else {
            Debug.LogError("Receive corrupted InventorySellResponse.");
        }
        return true;
    }

    /// <summary>
    /// Using an inventory runs under the move lock, as the bag buttons check it.
    /// </summary>
    internal bool onInventoryUseResponse(byte majorId, int minorId, object msg) {
        InventoryUseResponse msgRsp = msg as InventoryUseResponse;
        if (msgRsp != null) {
            Util.gameMan.clearDoing(GameMan.DoingThing.INVENTORY_MOVE);
            switch (msgRsp.ErrorCode) {
            case InventoryUseErrorCode.OK:
                break;
            case InventoryUseErrorCode.INVALID_INVENTORY:
                showNotice(Util._("Invalid inventory"));
                break;
            case InventoryUseErrorCode.BAG_IS_FULL:
                onNoMoreBagCapacity();
                break;
            case InventoryUseErrorCode.INVALID_CLASS:
                showNotice(Util._("Invalid clazz"));
                break;
            case InventoryUseErrorCode.NEED_HIGHER_HERO_LEVEL:
                showNotice(Util._("Need higher hero level"));
                break;
            case InventoryUseErrorCode.NO_INVENTORY:
                showNotice(Util._("Not enough inventory"));
                break;
            case InventoryUseErrorCode.PET_IS_FULL:
                showNotice(Util._("Pet is full"));
                break;
            default:
                Debug.LogError("InventoryUseResponse ErrorCode: " + msgRsp.ErrorCode);
                break;
            }
        } else {
            Debug.LogError("Receive corrupted InventoryUseResponse.");
        }
        return true;
    }

    internal bool onInventoryBuySlotCapacityResponse(byte majorId, int minorId, object msg) {
        InventoryBuySlotCapacityResponse msgRsp = msg as InventoryBuySlotCapacityResponse;
        if (msgRsp != null) {
            switch (msgRsp.ErrorCode) {
            case InventoryBuySlotCapacityErrorCode.OK:
                showNotice(Util._("Buy slot capacity succeed"));
                break;
            case InventoryBuySlotCapacityErrorCode.NO_MORE_GOLD_COINS:
                Util.gameMan.tokens.onNoMoreGoldCoins();
                break;
            case InventoryBuySlotCapacityErrorCode.INVALID_SLOT_TYPE:
                showNotice(Util._("Invalid slot type"));
                break;
            default:
                Debug.LogError("InventoryBuySlotCapacityResponse ErrorCode: " + msgRsp.ErrorCode);
                break;
            }
        } else {
            Debug.LogError("Receive corrupted InventoryBuySlotCapacityResponse.");
        }
        return true;
    }

    // ------------------------------------------------------------------------------------------
    // Instance internals.
    // ------------------------------------------------------------------------------------------

    private const int BODY_SLOT = 15;

    private List<InventoryInfo> getEquippedInventories(int slot, PID unitId) {
        List<InventoryInfo> results = new List<InventoryInfo>();
        if (slot < 0 || slot >= (int)SlotType.MAX || unitId == null) {
            return results;
        }
        foreach (InventoryInfo inv in inventories[slot].Values) {
            if (isSamePID(inv.EquippedId, unitId)) {
                results.Add(inv);
            }
        }
        return results;
    }

    /// <summary>
    /// Takes the inventory out of whichever slot holds it and returns the old record, or null.
    /// </summary>
    private InventoryInfo removeInventory(PID id) {
        for (int i = 0; i < NUM_OF_SLOT_TYPES; ++i) {
            InventoryInfo oldInv;
            if (inventories[i].TryGetValue(id, out oldInv)) {
                inventories[i].Remove(id);
                return oldInv;
            }
        }
        return null;
    }

    private static bool isPetTypeInFormation(int petType) {
        FightFormationSlot[] slots = Util.gameMan.player.formationSlots;
        for (int i = 0; i < slots.Length; ++i) {
            if (slots[i] == null || slots[i].UnitId == null) {
                continue;
            }
            InventoryInfo pet = Util.gameMan.storage.findPetFromPID(slots[i].UnitId);
            if (pet != null && getPetType(pet.InvCode) == petType && getPetQuality(pet.InvCode) >= (int)Quality.RARE) {
                return true;
            }
        }
        return false;
    }

    // ------------------------------------------------------------------------------------------
    // Quality.
    // ------------------------------------------------------------------------------------------

    public static string getQualityColorCode(Quality quality) {
        int index = Mathf.Clamp((int)quality, 0, QUALITY_COLOR_CODES.Length - 1);
        return QUALITY_COLOR_CODES[index];
    }

    public static Color getQualityColor(Quality quality) {
        string code = getQualityColorCode(quality);
        return new Color(Convert.ToInt32(code.Substring(0, 2), 16) / 255f,
                         Convert.ToInt32(code.Substring(2, 2), 16) / 255f,
                         Convert.ToInt32(code.Substring(4, 2), 16) / 255f,
                         1f);
    }

    public static string getQualityName(Quality quality) {
        int index = Mathf.Clamp((int)quality, 0, QUALITY_NAMES.Length - 1);
        return Util._(QUALITY_NAMES[index]);
    }

    // ------------------------------------------------------------------------------------------
    // Pet codes.
    // ------------------------------------------------------------------------------------------

    public static int getPetType(int invCode) {
        return invCode / PET_INV_CODE_TYPE_STEP % 1000;
    }

    public static int getPetLevel(int invCode) {
        return invCode % PET_INV_CODE_TYPE_STEP;
    }

    public static int getPetQuality(int invCode) {
        return invCode / PET_INV_CODE_QUALITY_STEP % 10;
    }

    public static int getPetInvCode(int petType, int quality, int level) {
        return PET_INV_CODE_BASE + quality * PET_INV_CODE_QUALITY_STEP + petType * PET_INV_CODE_TYPE_STEP + level;
    }

    /// <summary>
    /// The same pet at a quality higher by count (one by default).
    /// </summary>
    public static int addPetInvCodeQuality(int invCode, int count = 1) {
        return invCode + count * PET_INV_CODE_QUALITY_STEP;
    }

    /// <summary>
    /// The item row of the pet at a quality higher by count; the pet's own row when that quality
    /// does not exist.
    /// </summary>
    public static InvBaseConf.Info addPetInvCodeQualityToInvBaseInfo(int invCode, int count) {
        InvBaseConf.Info info;
        if (Util.confMan.invBaseConf.getUniqueIdMap().TryGetValue(addPetInvCodeQuality(invCode, count), out info)) {
            return info;
        }
        return Util.confMan.invBaseConf.getInfoById(invCode);
    }

    public static bool isExclusiveEquip(int invCode) {
        return invCode / 1000000 == EXCLUSIVE_EQUIP_CODE_GROUP;
    }

    /// <summary>
    /// The item code of the pet an exclusive equipment belongs to (its quality 1, level 1 row,
    /// which carries the pet's name).
    /// </summary>
    public static int getExclusiveEquipPetId(int invCode) {
        return getPetInvCode(getPetType(invCode), 1, 1);
    }

    /// <summary>
    /// Lucky stones are what the "other" synthesis class makes, and the stone each such formula
    /// starts from.
    /// </summary>
    public static bool isLuckStone(int invCode) {
        foreach (InvFormulaConf.Info formula in Util.confMan.invFormulaConf.getUniqueIdMap().Values) {
            if (formula.clazz != FORMULA_CLAZZ_LUCK_STONE) {
                continue;
            }
            if (formula.finalInvCode == invCode) {
                return true;
            }
            if (formula.mtrlInvCode1 == invCode && isInventoryType(invCode, InventoryType.MATERIAL)) {
                return true;
            }
        }
        return false;
    }

    public static bool isDiamantine(int invCode) {
        return invCode == DIAMANTINE_INV_CODE;
    }

    /// <summary>
    /// A smithy scroll is a material that an equipment formula takes as its first or second
    /// material, which is how the synthesis list finds the formula from it.
    /// </summary>
    public static bool isSmithyScroll(int invCode) {
        if (!isInventoryType(invCode, InventoryType.MATERIAL)) {
            return false;
        }
        foreach (InvFormulaConf.Info formula in Util.confMan.invFormulaConf.getUniqueIdMap().Values) {
            if (formula.clazz != FORMULA_CLAZZ_EQUIPMENT && formula.clazz != FORMULA_CLAZZ_EXCLUSIVE_EQUIPMENT) {
                continue;
            }
            if (formula.mtrlInvCode1 == invCode || formula.mtrlInvCode2 == invCode) {
                return true;
            }
        }
        return false;
    }

    public static bool equipIsMaxLv(InventoryInfo inv) {
        InvEquipConf.Info equipInfo;
        if (!Util.confMan.invEquipConf.getUniqueIdMap().TryGetValue(inv.InvCode, out equipInfo)) {
            return true;
        }
        return inv.Star >= equipInfo.maxStrengthenLevel;
    }

    private static bool isInventoryType(int invCode, InventoryType type) {
        InvBaseConf.Info info;
        return Util.confMan.invBaseConf.getUniqueIdMap().TryGetValue(invCode, out info) && info.type == (int)type;
    }

    // ------------------------------------------------------------------------------------------
    // Attributes and combat score. The arrays are indexed by MOLHero.AttributeType and are added
    // into, as MOLHero.fetchAttributes does, so they must start at zero.
    // ------------------------------------------------------------------------------------------

    /// <summary>
    /// The level-based attributes of a pet (or any mob hero) code from MobHeroConf; a code without
    /// a row, such as the level after the last, adds nothing.
    /// </summary>
    public static void fetchPetBaseAttributes(int invCode, ref int[] attributes) {
        MobHeroConf.Info heroInfo;
        if (Util.confMan.mobHeroConf.getUniqueIdMap().TryGetValue(invCode, out heroInfo)) {
            addMobHeroAttributes(heroInfo, attributes);
        }
    }

    /// <summary>
    /// A pet's base attributes plus what it wears.
    /// </summary>
    public static void fetchPetAttributes(InventoryInfo pet, ref int[] attributes) {
        fetchPetBaseAttributes(pet.InvCode, ref attributes);
        for (int slot = 0; slot < (int)SlotType.MAX; ++slot) {
            List<InventoryInfo> results = Util.gameMan.storage.getEquippedInventoriesFromPet(slot, pet.Id);
            for (int j = 0, jCnt = results.Count; j < jCnt; ++j) {
                InventoryInfo invInfo = results[j];
                InvBaseConf.Info invBaseInfo;
                InvEquipConf.Info equipInfo;
                if (Util.confMan.invBaseConf.getUniqueIdMap().TryGetValue(invInfo.InvCode, out invBaseInfo)
                    && Util.confMan.invEquipConf.getUniqueIdMap().TryGetValue(invInfo.InvCode, out equipInfo)) {
                    getEquipTotalAttributes(invInfo, invBaseInfo, equipInfo, 0, ref attributes);
                }
            }
        }
    }

    public static void getEquipBaseAttributes(InvEquipConf.Info equipInfo, ref int[] attributes) {
        addAttribute(attributes, equipInfo.attrType1, equipInfo.attrValue1);
        addAttribute(attributes, equipInfo.attrType2, equipInfo.attrValue2);
        addAttribute(attributes, equipInfo.attrType3, equipInfo.attrValue3);
        addAttribute(attributes, equipInfo.attrType4, equipInfo.attrValue4);
    }

    /// <summary>
    /// The attributes of the gems set in the equipment.
    /// </summary>
    public static void getEquipGemAttributes(InventoryInfo inv, ref int[] attributes) {
        if (inv.GemInvCodes == null) {
            return;
        }
        for (int i = 0, iCnt = inv.GemInvCodes.Count; i < iCnt; ++i) {
            InvGemConf.Info gemInfo;
            if (inv.GemInvCodes[i] > 0 && Util.confMan.invGemConf.getUniqueIdMap().TryGetValue(inv.GemInvCodes[i], out gemInfo)) {
                addAttribute(attributes, gemInfo.attrType1, gemInfo.attrValue1);
                addAttribute(attributes, gemInfo.attrType2, gemInfo.attrValue2);
            }
        }
    }

    /// <summary>
    /// The bonus strengthening gives the equipment at the given star: each attribute of the
    /// equipment times the kernel of that star in InvStrengthenAttributeConf (keyed by quality,
    /// slot, attribute index and required level / 10). Stars past the table use its last kernel.
    /// </summary>
    public static void getEquipStrengthenAttributes(InventoryInfo inv, InvBaseConf.Info baseInfo, InvEquipConf.Info equipInfo, int star, ref int[] attributes) {
        if (star <= 0) {
            return;
        }
        int[] attrTypes = { equipInfo.attrType1, equipInfo.attrType2, equipInfo.attrType3, equipInfo.attrType4 };
        int[] attrValues = { equipInfo.attrValue1, equipInfo.attrValue2, equipInfo.attrValue3, equipInfo.attrValue4 };
        for (int attrIndex = 0; attrIndex < attrTypes.Length; ++attrIndex) {
            if (attrTypes[attrIndex] < 0) {
                continue;
            }
            InvStrengthenAttributeConf.Info strengthenInfo;
            InvStrengthenAttributeConf.JoinKey key = new InvStrengthenAttributeConf.JoinKey(
                baseInfo.quality, equipInfo.slotType, attrIndex, baseInfo.requireLevel / 10);
            if (Util.confMan.invStrengthenAttributeConf.getJoinMap().TryGetValue(key, out strengthenInfo)) {
                addAttribute(attributes, attrTypes[attrIndex], Mathf.FloorToInt(attrValues[attrIndex] * getStrengthenKernel(strengthenInfo, star)));
            }
        }
    }

    /// <summary>
    /// Base, strengthening (at the equipment's star plus addStar) and gems together.
    /// </summary>
    public static void getEquipTotalAttributes(InventoryInfo inv, InvBaseConf.Info baseInfo, InvEquipConf.Info equipInfo, int addStar, ref int[] attributes) {
        getEquipBaseAttributes(equipInfo, ref attributes);
        getEquipStrengthenAttributes(inv, baseInfo, equipInfo, (int)inv.Star + addStar, ref attributes);
        getEquipGemAttributes(inv, ref attributes);
    }

    /// <summary>
    /// A pet's combat score: its attributes with its equipment, plus the share of the next
    /// quality's gain its passed star stages give (a quarter per stage), weighted as the hero's.
    /// </summary>
    public static int calcPetCombatScore(InventoryInfo pet) {
        if (pet == null) {
            return 0;
        }
        int[] attributes = new int[(int)MOLHero.AttributeType.MAX];
        fetchPetAttributes(pet, ref attributes);
        addPetSegmentAttributes(pet, attributes);
        return MOLHero.calcAttributeCombatScore(attributes);
    }

    /// <summary>
    /// The hero's combat score plus that of every pet in the formation of that type
    /// (MOLPlayer.FormationType).
    /// </summary>
    public static int calcPetTotalCombatScore(int formationType = (int)MOLPlayer.FormationType.MAIN) {
        int total = Util.gameMan.hero.getCombatScore();
        FightFormationSlot[] slots = formationType == (int)MOLPlayer.FormationType.MAIN
            ? Util.gameMan.player.formationSlots : Util.gameMan.player.arenaFormationSlots;
        for (int i = 0; i < slots.Length; ++i) {
            if (slots[i] != null && slots[i].UnitId != null) {
                total += calcPetCombatScore(Util.gameMan.storage.findPetFromPID(slots[i].UnitId));
            }
        }
        return total;
    }

    public static int calcMobHeroCombatScore(int heroId) {
        int[] attributes = new int[(int)MOLHero.AttributeType.MAX];
        fetchPetBaseAttributes(heroId, ref attributes);
        return MOLHero.calcAttributeCombatScore(attributes);
    }

    /// <summary>
    /// The combat score an item row gives by itself: a pet's base attributes, or an equipment's
    /// base attributes; other items give 0.
    /// </summary>
    public static float calcInventoryCombatScore(InvBaseConf.Info info) {
        int[] attributes = new int[(int)MOLHero.AttributeType.MAX];
        if (info.type == (int)InventoryType.PET) {
            fetchPetBaseAttributes(info.id, ref attributes);
        } else if (info.type == (int)InventoryType.EQUIPMENT) {
            InvEquipConf.Info equipInfo;
            if (Util.confMan.invEquipConf.getUniqueIdMap().TryGetValue(info.id, out equipInfo)) {
                getEquipBaseAttributes(equipInfo, ref attributes);
            }
        }
        return MOLHero.calcAttributeCombatScore(attributes);
    }

    /// <summary>
    /// The silver spent strengthening the equipment to its star: the cumulative price of that star
    /// for its quality (InvStrengthenPriceConf), scaled by the slot's price kernel.
    /// </summary>
    public static int calcStrengthenTotalCost(InventoryInfo inv) {
        InvBaseConf.Info baseInfo;
        InvEquipConf.Info equipInfo;
        if (inv.Star <= 0
            || !Util.confMan.invBaseConf.getUniqueIdMap().TryGetValue(inv.InvCode, out baseInfo)
            || !Util.confMan.invEquipConf.getUniqueIdMap().TryGetValue(inv.InvCode, out equipInfo)) {
            return 0;
        }
        long price = getStrengthenPrice(baseInfo, (int)inv.Star);
        if (price <= 0) {
            return 0;
        }
        return Mathf.CeilToInt(getStrengthenPriceKernel(baseInfo, equipInfo) * price);
    }

    /// <summary>
    /// Skill points the pet has left: one per level earned, less the price of every skill level
    /// learned above the level each skill starts at (1 for the normal and special skills).
    /// </summary>
    public static int getPetRemainingSkillPoint(InventoryInfo pet) {
        if (pet == null) {
            return 0;
        }
        long points = getPetLevel(pet.InvCode) * PET_SKILL_POINTS_PER_LEVEL;
        MobHeroConf.Info heroInfo;
        if (pet.SkillLvList == null || !Util.confMan.mobHeroConf.getUniqueIdMap().TryGetValue(pet.InvCode, out heroInfo)) {
            return (int)points;
        }
        int[] skillIds = { heroInfo.normalSkillId, heroInfo.specialSkillId, heroInfo.passiveSkillId, heroInfo.leaderSkillId };
        for (int slot = 0; slot < skillIds.Length && slot < pet.SkillLvList.Count; ++slot) {
            if (skillIds[slot] == 0) {
                continue;
            }
            int minLevel = slot <= 1 ? 1 : 0;
            for (int lv = pet.SkillLvList[slot]; lv > minLevel; --lv) {
                SkillLearnConf.Info learnInfo;
                if (Util.confMan.skillLearnConf.getJoinMap().TryGetValue(new SkillLearnConf.JoinKey(skillIds[slot], lv), out learnInfo)) {
                    points -= learnInfo.price;
                }
            }
        }
        return (int)points;
    }

    // ------------------------------------------------------------------------------------------
    // Red-dot hints.
    // ------------------------------------------------------------------------------------------

    /// <summary>
    /// A pet of the main formation can level up now: below the hero's level, with a price row, the
    /// silver for it and the training cooldown not tired.
    /// </summary>
    public static bool isShowPetLevelupTip() {
        if (Util.gameMan.cooldowns.isTired(CooldownType.PET_TRAIN)) {
            return false;
        }
        foreach (InventoryInfo pet in getFormationPets()) {
            int level = getPetLevel(pet.InvCode);
            if (level >= Util.gameMan.hero.level) {
                continue;
            }
            PetLevelupPriceConf.Info priceInfo;
            if (Util.confMan.petLevelupPriceConf.getJoinMap().TryGetValue(new PetLevelupPriceConf.JoinKey(level, getPetQuality(pet.InvCode)), out priceInfo)
                && Util.gameMan.tokens.values[(int)MOLTokens.TokenType.SILVER_COIN] >= priceInfo.costSilver) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A pet of the main formation has skill points left and a skill it can learn now: unlocked
    /// by its quality, below the skill's last level, level requirement met and silver enough.
    /// </summary>
    public static bool isShowPetSkillTip() {
        foreach (InventoryInfo pet in getFormationPets()) {
            if (getPetRemainingSkillPoint(pet) <= 0 || pet.SkillLvList == null) {
                continue;
            }
            MobHeroConf.Info heroInfo;
            if (!Util.confMan.mobHeroConf.getUniqueIdMap().TryGetValue(pet.InvCode, out heroInfo)) {
                continue;
            }
            int quality = getPetQuality(pet.InvCode);
            int[] skillIds = { heroInfo.normalSkillId, heroInfo.specialSkillId, heroInfo.passiveSkillId, heroInfo.leaderSkillId };
            for (int slot = 0; slot < skillIds.Length && slot < pet.SkillLvList.Count; ++slot) {
                // The passive skill opens at RARE and the leader skill at EPIC.
                if (skillIds[slot] == 0 || (slot == 2 && quality < (int)Quality.RARE) || (slot == 3 && quality < (int)Quality.EPIC)) {
                    continue;
                }
                SkillLearnConf.Info nextInfo;
                if (Util.confMan.skillLearnConf.getJoinMap().TryGetValue(new SkillLearnConf.JoinKey(skillIds[slot], pet.SkillLvList[slot] + 1), out nextInfo)
                    && nextInfo.requireLevel <= getPetLevel(pet.InvCode)
                    && Util.gameMan.tokens.values[(int)MOLTokens.TokenType.SILVER_COIN] >= nextInfo.priceSilverCoins) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Equipment the hero wears (RARE or better) has an empty punched gem slot and the bag holds a
    /// gem of a colour not yet set in it.
    /// </summary>
    public static bool isShowSettingTip() {
        List<InventoryInfo> gems = Util.gameMan.storage.getInventoriesByFilter(SlotType.BAG,
            (InventoryInfo inv) => isInventoryType(inv.InvCode, InventoryType.GEM));
        if (gems.Count == 0) {
            return false;
        }
        foreach (InventoryInfo equipment in getHeroEquipments()) {
            InvBaseConf.Info baseInfo = Util.confMan.invBaseConf.getInfoById(equipment.InvCode);
            if (baseInfo.quality < (int)Quality.RARE || equipment.GemInvCodes == null || !equipment.GemInvCodes.Contains(GEM_SLOT_EMPTY)) {
                continue;
            }
            List<int> setColors = new List<int>();
            for (int i = 0, iCnt = equipment.GemInvCodes.Count; i < iCnt; ++i) {
                InvGemConf.Info setGemInfo;
                if (equipment.GemInvCodes[i] > 0 && Util.confMan.invGemConf.getUniqueIdMap().TryGetValue(equipment.GemInvCodes[i], out setGemInfo)) {
                    setColors.Add(setGemInfo.color);
                }
            }
            for (int i = 0, iCnt = gems.Count; i < iCnt; ++i) {
                InvGemConf.Info gemInfo;
                if (Util.confMan.invGemConf.getUniqueIdMap().TryGetValue(gems[i].InvCode, out gemInfo) && !setColors.Contains(gemInfo.color)) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Equipment the hero wears (RARE or better, below its last star) can be strengthened with the
    /// silver the player has.
    /// </summary>
    public static bool isShowStrengthenTip() {
        long silver = Util.gameMan.tokens.values[(int)MOLTokens.TokenType.SILVER_COIN];
        foreach (InventoryInfo equipment in getHeroEquipments()) {
            InvBaseConf.Info baseInfo = Util.confMan.invBaseConf.getInfoById(equipment.InvCode);
            InvEquipConf.Info equipInfo;
            if (baseInfo.quality < (int)Quality.RARE
                || !Util.confMan.invEquipConf.getUniqueIdMap().TryGetValue(equipment.InvCode, out equipInfo)
                || equipment.Star >= equipInfo.maxStrengthenLevel) {
                continue;
            }
            long nextPrice = getStrengthenPrice(baseInfo, (int)equipment.Star + 1);
            if (nextPrice < 0) {
                continue;
            }
            long currPrice = Math.Max(0L, getStrengthenPrice(baseInfo, (int)equipment.Star));
            int cost = Mathf.CeilToInt(getStrengthenPriceKernel(baseInfo, equipInfo) * (nextPrice - currPrice));
            if (silver >= cost) {
                return true;
            }
        }
        return false;
    }

    private static List<InventoryInfo> getFormationPets() {
        List<InventoryInfo> pets = new List<InventoryInfo>();
        FightFormationSlot[] slots = Util.gameMan.player.formationSlots;
        for (int i = 0; i < slots.Length; ++i) {
            if (slots[i] != null && slots[i].UnitId != null) {
                InventoryInfo pet = Util.gameMan.storage.findPetFromPID(slots[i].UnitId);
                if (pet != null) {
                    pets.Add(pet);
                }
            }
        }
        return pets;
    }

    private static List<InventoryInfo> getHeroEquipments() {
        List<InventoryInfo> equipments = new List<InventoryInfo>();
        for (int slot = 0; slot < (int)SlotType.MAX; ++slot) {
            equipments.AddRange(Util.gameMan.storage.getEquippedInventoriesFromHero(slot));
        }
        return equipments;
    }

    // ------------------------------------------------------------------------------------------
    // Tooltips. They fill nguiExtraMan.uiTooltip.tooltips[rank]; the caller shows it.
    // ------------------------------------------------------------------------------------------

    /// <summary>
    /// The tooltip of an inventory the player has: its title, what it is and does, and up to two
    /// buttons (the right one first, as NGUIExtraTooltipItem.setButtons takes them).
    /// </summary>
    public static void setupInventoryTip(int rank, UIAtlas atlas, string spriteName, InventoryInfo inventoryInfo, InvBaseConf.Info invBaseInfo = null,
        string rightText = null, NGUIExtraTooltipItem.ButtonCallback rightCB = null, object rightUserData = null,
        string leftText = null, NGUIExtraTooltipItem.ButtonCallback leftCB = null, object leftUserData = null) {
        if (invBaseInfo == null) {
            invBaseInfo = Util.confMan.invBaseConf.getInfoById(inventoryInfo.InvCode);
        }
        fillTooltip(rank, atlas, spriteName, inventoryInfo, invBaseInfo, rightText, rightCB, rightUserData, leftText, leftCB, leftUserData);
    }

    /// <summary>
    /// The tooltip of an item row alone (a reward, a shop good, a material to get).
    /// </summary>
    public static void setupInventoryTip(int rank, UIAtlas atlas, string spriteName, InvBaseConf.Info inventoryInfo,
        string rightText = null, NGUIExtraTooltipItem.ButtonCallback rightCB = null, object rightUserData = null,
        string leftText = null, NGUIExtraTooltipItem.ButtonCallback leftCB = null, object leftUserData = null) {
        fillTooltip(rank, atlas, spriteName, null, inventoryInfo, rightText, rightCB, rightUserData, leftText, leftCB, leftUserData);
    }

    private static void fillTooltip(int rank, UIAtlas atlas, string spriteName, InventoryInfo inv, InvBaseConf.Info baseInfo,
        string rightText, NGUIExtraTooltipItem.ButtonCallback rightCB, object rightUserData,
        string leftText, NGUIExtraTooltipItem.ButtonCallback leftCB, object leftUserData) {
        NGUIExtraTooltipItem tip = Util.nguiExtraMan.uiTooltip.tooltips[rank];
        // setButtons adds to the callbacks until the item hides, so an open item is cleared first.
        if (tip.CachedGo.activeSelf) {
            tip.hide();
        }

        string title = string.Format("[{0}]{1}[-]", getQualityColorCode((Quality)baseInfo.quality), baseInfo.name);
        string cs = string.Empty;
        StringBuilder text = new StringBuilder();
        switch ((InventoryType)baseInfo.type) {
        case InventoryType.EQUIPMENT:
            if (inv != null && inv.Star > 0) {
                title += string.Format(" +{0}", inv.Star);
            }
            cs = appendEquipmentText(text, inv, baseInfo);
            break;
        case InventoryType.PET:
            cs = appendPetText(text, inv, baseInfo);
            if (inv != null) {
                long requireStar;
                int segment = calcPetExpSegement(inv, out requireStar);
                if (segment > 0) {
                    title += string.Format(" +{0}", segment);
                }
            }
            break;
        case InventoryType.GEM:
            appendGemText(text, baseInfo);
            break;
        case InventoryType.GIFT_BAG:
            appendGiftbagText(text, baseInfo);
            break;
        default:
            appendLine(text, baseInfo.desc);
            break;
        }
        if (inv != null && inv.Count > 1) {
            appendLine(text, string.Format("{0}: {1}", Util._("Own"), inv.Count));
        }
        if (baseInfo.canSell != 0 && baseInfo.sellBasePrice > 0) {
            appendLine(text, string.Format(Util._("Price: {0}"), baseInfo.sellBasePrice));
        }

        tip.setTitle(atlas, spriteName, title, cs)
            .setText(text.ToString())
            .setButtons(rightText, rightCB, rightUserData, leftText, leftCB, leftUserData);
    }

    /// <summary>
    /// Slot, required level, stars, attributes (with strengthening), gem slots, set and
    /// description; returns the combat score text.
    /// </summary>
    private static string appendEquipmentText(StringBuilder text, InventoryInfo inv, InvBaseConf.Info baseInfo) {
        InvEquipConf.Info equipInfo;
        if (!Util.confMan.invEquipConf.getUniqueIdMap().TryGetValue(baseInfo.id, out equipInfo)) {
            appendLine(text, baseInfo.desc);
            return string.Empty;
        }
        if (equipInfo.slotType >= 0 && equipInfo.slotType < EQUIP_SLOT_NAMES.Length) {
            appendLine(text, string.Format(Util._("Equip Type: [{0}]{1}[-]"), TOOLTIP_HIGHLIGHT_COLOR, Util._(EQUIP_SLOT_NAMES[equipInfo.slotType])));
        }
        appendLine(text, string.Format(Util._("Req Lv: [{0}]{1}[-]"),
            baseInfo.requireLevel > Util.gameMan.hero.level ? TOOLTIP_WARNING_COLOR : TOOLTIP_NORMAL_COLOR, baseInfo.requireLevel));
        if (inv != null) {
            appendLine(text, string.Format(Util._("Strengthen Star: [ffee92]{0}/{1}[-]"), inv.Star, equipInfo.maxStrengthenLevel));
        } else {
            appendLine(text, string.Format(Util._("Max Strengthen Star: {0}"), equipInfo.maxStrengthenLevel));
        }

        int[] attributes = new int[(int)MOLHero.AttributeType.MAX];
        getEquipBaseAttributes(equipInfo, ref attributes);
        if (inv != null) {
            getEquipStrengthenAttributes(inv, baseInfo, equipInfo, (int)inv.Star, ref attributes);
        }
        appendAttributes(text, attributes);
        int[] scoreAttributes = (int[])attributes.Clone();

        if (inv != null && inv.GemInvCodes != null) {
            for (int i = 0; i < equipInfo.numOfGemSlot && i < inv.GemInvCodes.Count; ++i) {
                int gemCode = inv.GemInvCodes[i];
                InvBaseConf.Info gemBaseInfo;
                InvGemConf.Info gemInfo;
                if (gemCode > 0 && Util.confMan.invBaseConf.getUniqueIdMap().TryGetValue(gemCode, out gemBaseInfo)
                    && Util.confMan.invGemConf.getUniqueIdMap().TryGetValue(gemCode, out gemInfo)) {
                    string gemName = string.Format("[{0}]{1}[-]", getQualityColorCode((Quality)gemBaseInfo.quality), gemBaseInfo.name);
                    appendGemAttribute(text, gemName, gemInfo.attrType1, gemInfo.attrValue1);
                    appendGemAttribute(text, gemName, gemInfo.attrType2, gemInfo.attrValue2);
                    addAttribute(scoreAttributes, gemInfo.attrType1, gemInfo.attrValue1);
                    addAttribute(scoreAttributes, gemInfo.attrType2, gemInfo.attrValue2);
                } else if (gemCode == GEM_SLOT_LOCKED) {
                    appendLine(text, string.Format("[{0}]{1}[-]", TOOLTIP_DISABLED_COLOR, Util._("Slot is locked")));
                } else {
                    appendLine(text, Util._("[b4b4b4]No Gem[-]"));
                }
            }
        }

        appendSetText(text, inv, equipInfo);
        appendLine(text, baseInfo.desc);
        return string.Format(Util._("CS: {0}"), MOLHero.calcAttributeCombatScore(scoreAttributes));
    }

    /// <summary>
    /// The set's name with how many of its pieces the wearer (the hero for an unworn item) has on,
    /// and each set bonus, lit once enough pieces are worn.
    /// </summary>
    private static void appendSetText(StringBuilder text, InventoryInfo inv, InvEquipConf.Info equipInfo) {
        InvSetConf.Info setInfo;
        if (equipInfo.setId <= 0 || !Util.confMan.invSetConf.getUniqueIdMap().TryGetValue(equipInfo.setId, out setInfo)) {
            return;
        }
        List<InvEquipConf.Info> pieces;
        if (!Util.confMan.invEquipConf.getMultiSetIdMap().TryGetValue(equipInfo.setId, out pieces)) {
            pieces = new List<InvEquipConf.Info>();
        }
        PID wearerId = inv != null && inv.EquippedId != null && inv.SlotType < (int)SlotType.MAX ? inv.EquippedId : Util.gameMan.player.id;
        int wornCount = 0;
        for (int i = 0, iCnt = pieces.Count; i < iCnt; ++i) {
            int slot = pieces[i].slotType;
            if (slot < 0 || slot >= (int)SlotType.MAX) {
                continue;
            }
            List<InventoryInfo> worn = Util.gameMan.storage.getEquippedInventories(slot, wearerId);
            for (int j = 0, jCnt = worn.Count; j < jCnt; ++j) {
                if (worn[j].InvCode == pieces[i].id) {
                    ++wornCount;
                    break;
                }
            }
        }
        appendLine(text, string.Format(Util._("Set: {0}[ffee92]({1}/{2})[-]"), setInfo.name, wornCount, pieces.Count));
        appendSetTrigger(text, wornCount, setInfo.trigger1Count, setInfo.trigger1Desc);
        appendSetTrigger(text, wornCount, setInfo.trigger2Count, setInfo.trigger2Desc);
        appendSetTrigger(text, wornCount, setInfo.trigger3Count, setInfo.trigger3Desc);
        appendSetTrigger(text, wornCount, setInfo.trigger4Count, setInfo.trigger4Desc);
    }

    private static void appendSetTrigger(StringBuilder text, int wornCount, int triggerCount, string desc) {
        if (triggerCount <= 0 || string.IsNullOrEmpty(desc)) {
            return;
        }
        appendLine(text, string.Format("[{0}]({1}) {2}[-]", wornCount >= triggerCount ? TOOLTIP_ATTRIBUTE_COLOR : TOOLTIP_DISABLED_COLOR, triggerCount, desc));
    }

    /// <summary>
    /// Class, level, attributes and the main description of a pet; returns the combat score text.
    /// </summary>
    private static string appendPetText(StringBuilder text, InventoryInfo inv, InvBaseConf.Info baseInfo) {
        MobHeroConf.Info heroInfo;
        if (Util.confMan.mobHeroConf.getUniqueIdMap().TryGetValue(baseInfo.id, out heroInfo)) {
            appendLine(text, string.Format(Util._("Pet Class: [{0}]{1}[-]"), TOOLTIP_HIGHLIGHT_COLOR, MOLHero.getPetClazzName(heroInfo.clazz)));
        }
        appendLine(text, string.Format(Util._("Lv. [EEDF60]{0}[-]"), getPetLevel(baseInfo.id)));
        int[] attributes = new int[(int)MOLHero.AttributeType.MAX];
        if (inv != null) {
            fetchPetAttributes(inv, ref attributes);
            addPetSegmentAttributes(inv, attributes);
        } else {
            fetchPetBaseAttributes(baseInfo.id, ref attributes);
        }
        appendAttributes(text, attributes);
        if (!string.IsNullOrEmpty(baseInfo.desc)) {
            appendLine(text, baseInfo.desc.Split('|')[0]);
        }
        return string.Format(Util._("CS: {0}"), MOLHero.calcAttributeCombatScore(attributes));
    }

    private static void appendGemText(StringBuilder text, InvBaseConf.Info baseInfo) {
        InvGemConf.Info gemInfo;
        if (Util.confMan.invGemConf.getUniqueIdMap().TryGetValue(baseInfo.id, out gemInfo)) {
            int[] attributes = new int[(int)MOLHero.AttributeType.MAX];
            addAttribute(attributes, gemInfo.attrType1, gemInfo.attrValue1);
            addAttribute(attributes, gemInfo.attrType2, gemInfo.attrValue2);
            appendAttributes(text, attributes);
        }
        appendLine(text, baseInfo.desc);
    }

    /// <summary>
    /// What the gift bag holds: its fixed items, then the random ones it may give.
    /// </summary>
    private static void appendGiftbagText(StringBuilder text, InvBaseConf.Info baseInfo) {
        appendLine(text, baseInfo.desc);
        InvGiftbagConf.Info giftbagInfo;
        if (!Util.confMan.invGiftbagConf.getUniqueIdMap().TryGetValue(baseInfo.id, out giftbagInfo)) {
            return;
        }
        appendLine(text, Util._("Open the gift bag will get inventory"));
        appendLootItems(text, giftbagInfo.solidLootId);
        if (giftbagInfo.randomLootId > 0 && giftbagInfo.randomLootCount > 0) {
            appendLine(text, string.Format(Util._("Can random get {0} items"), giftbagInfo.randomLootCount));
            appendLine(text, Util._("Have a chance to get:"));
            appendLootItems(text, giftbagInfo.randomLootId);
        }
    }

    private static void appendLootItems(StringBuilder text, int lootId) {
        List<InvLootConf.Info> loots;
        if (lootId <= 0 || !Util.confMan.invLootConf.getMultiIdMap().TryGetValue(lootId, out loots)) {
            return;
        }
        for (int i = 0, iCnt = loots.Count; i < iCnt; ++i) {
            InvBaseConf.Info itemInfo;
            if (Util.confMan.invBaseConf.getUniqueIdMap().TryGetValue(loots[i].invId, out itemInfo)) {
                appendLine(text, string.Format("[{0}]{1}[-] x{2}", getQualityColorCode((Quality)itemInfo.quality), itemInfo.name, loots[i].count));
            }
        }
    }

    private static void appendAttributes(StringBuilder text, int[] attributes) {
        for (int i = 0; i < attributes.Length; ++i) {
            if (attributes[i] != 0) {
                appendLine(text, string.Format(Util._("{0}: [2dff4b]+{1}[-]"), MOLHero.getAttributeName((MOLHero.AttributeType)i), attributes[i]));
            }
        }
    }

    private static void appendGemAttribute(StringBuilder text, string gemName, int attrType, int attrValue) {
        if (attrType >= 0 && attrValue != 0) {
            appendLine(text, string.Format(Util._("{0} {1}: [2dff4b]+{2}[-]"), gemName, MOLHero.getAttributeName((MOLHero.AttributeType)attrType), attrValue));
        }
    }

    private static void appendLine(StringBuilder text, string line) {
        if (string.IsNullOrEmpty(line)) {
            return;
        }
        if (text.Length > 0) {
            text.Append('\n');
        }
        text.Append(line);
    }

    // ------------------------------------------------------------------------------------------
    // Icon buttons.
    // ------------------------------------------------------------------------------------------

    /// <summary>
    /// Empties an icon button for reuse: no inventory, no icon, no texts or overlays, no handlers.
    /// </summary>
    public static void resetInventoryButton(NGUIExtraIconButton btn) {
        btn.UserData = null;
        btn.clickCallbacks.Clear();
        btn.dragCallbacks.Clear();
        btn.dropCallbacks.Clear();
        if (btn.contentSpr != null) {
            btn.contentSpr.atlas = null;
            btn.contentSpr.spriteName = null;
        }
        if (btn.frameSpr != null) {
            btn.frameSpr.color = Color.white;
        }
        for (int i = 0; i < btn.txtLayers.Length; ++i) {
            if (btn.txtLayers[i] != null) {
                btn.txtLayers[i].text = string.Empty;
            }
        }
        for (int i = 0; i < btn.overLayers.Length; ++i) {
            btn.showOverlayer(i, false);
        }
    }

    /// <summary>
    /// Shows an inventory on an icon button: its quality frame, its stars or count, the inventory
    /// as UserData and the click handler (the inventory tooltip by default). A draggable button
    /// picks the inventory up on the cursor. The caller loads the icon.
    /// </summary>
    public static void setupInvButton(NGUIExtraIconButton btn, InventoryInfo inv, InvBaseConf.Info invBaseInfo, NGUIExtraControl.ClickCallback clickCB, bool isDraggable = false) {
        setupButton(btn, inv, invBaseInfo);
        btn.clickCallbacks.Clear();
        btn.clickCallbacks.Add(clickCB != null ? clickCB : onBtnInventoryClicked);
        if (isDraggable) {
            btn.dragCallbacks.Clear();
            btn.dragCallbacks.Add(onBtnInventoryDragged);
        }
    }

    /// <summary>
    /// Shows a worn inventory on an equipment slot button: clicked it shows its tooltip, dragged it
    /// runs the slot's drag handler.
    /// </summary>
    public static void setupEquippedInvButton(NGUIExtraIconButton btn, InventoryInfo inv, InvBaseConf.Info invBaseInfo, NGUIExtraControl.DragCallback dragCB) {
        setupButton(btn, inv, invBaseInfo);
        btn.clickCallbacks.Clear();
        btn.clickCallbacks.Add(onBtnInventoryClicked);
        btn.dragCallbacks.Clear();
        if (dragCB != null) {
            btn.dragCallbacks.Add(dragCB);
        }
    }

    /// <summary>
    /// Shows a pet on an icon button of the pet bag; the caller writes its level and loads the
    /// icon.
    /// </summary>
    public static void setupPetButton(NGUIExtraIconButton btn, InventoryInfo inv, InvBaseConf.Info compareInfo = null,
        NGUIExtraControl.DragCallback dragCB = null, NGUIExtraControl.ClickCallback clickCB = null) {
        if (compareInfo == null) {
            compareInfo = Util.confMan.invBaseConf.getInfoById(inv.InvCode);
        }
        btn.UserData = inv;
        btn.showFrame(true);
        btn.showContent(true);
        if (btn.frameSpr != null) {
            btn.frameSpr.color = getQualityColor((Quality)compareInfo.quality);
        }
        btn.clickCallbacks.Clear();
        btn.clickCallbacks.Add(clickCB != null ? clickCB : onBtnInventoryClicked);
        btn.dragCallbacks.Clear();
        if (dragCB != null) {
            btn.dragCallbacks.Add(dragCB);
        }
    }

    private static void setupButton(NGUIExtraIconButton btn, InventoryInfo inv, InvBaseConf.Info invBaseInfo) {
        if (invBaseInfo == null) {
            invBaseInfo = Util.confMan.invBaseConf.getInfoById(inv.InvCode);
        }
        btn.UserData = inv;
        btn.showFrame(true);
        btn.showContent(true);
        if (btn.frameSpr != null) {
            btn.frameSpr.color = getQualityColor((Quality)invBaseInfo.quality);
        }
        if (btn.txtLayers.Length > 0 && btn.txtLayers[0] != null) {
            // Equipment shows its stars, stacks their count.
            if (invBaseInfo.type == (int)InventoryType.EQUIPMENT) {
                btn.txtLayers[0].text = inv.Star > 0 ? string.Format("+{0}", inv.Star) : string.Empty;
            } else {
                btn.txtLayers[0].text = inv.Count > 1 ? inv.Count.ToString() : string.Empty;
            }
            btn.showTextlayer(0, true);
        }
    }

    // ------------------------------------------------------------------------------------------
    // Shared click handlers.
    // ------------------------------------------------------------------------------------------

    /// <summary>
    /// Shows tooltip 0 at the mouse for what the button holds: an InventoryInfo, an item row, an
    /// item code, or a (code, count) pair. Ignored while tooltip 0 is open.
    /// </summary>
    public static void onBtnInventoryClicked(NGUIExtraControl sender) {
        NGUIExtraTooltip uiTooltip = Util.nguiExtraMan.uiTooltip;
        if (sender == null || sender.UserData == null || uiTooltip.tooltips[0].CachedGo.activeSelf) {
            return;
        }
        NGUIExtraIconButton btn = sender as NGUIExtraIconButton;
        UIAtlas atlas = btn != null && btn.contentSpr != null ? btn.contentSpr.atlas : null;
        string spriteName = btn != null && btn.contentSpr != null ? btn.contentSpr.spriteName : string.Empty;

        object userData = sender.UserData;
        InventoryInfo inv = userData as InventoryInfo;
        if (inv != null) {
            setupInventoryTip(0, atlas, spriteName, inv);
        } else {
            InvBaseConf.Info baseInfo = userData as InvBaseConf.Info;
            int invCode = 0;
            if (userData is int) {
                invCode = (int)userData;
            } else if (userData is Tuple<int, int>) {
                invCode = ((Tuple<int, int>)userData).Item1;
            }
            if (baseInfo == null && invCode > 0) {
                Util.confMan.invBaseConf.getUniqueIdMap().TryGetValue(invCode, out baseInfo);
            }
            if (baseInfo == null) {
                return;
            }
            setupInventoryTip(0, atlas, spriteName, baseInfo);
        }
        uiTooltip.tooltips[0].showWithMouse(Vector2.zero, Vector2.zero, false);
    }

    /// <summary>
    /// A locked bag slot: its UserData is the bag size buying up to it would give.
    /// </summary>
    public static void onBtnInventoryClickedForBuyBagCapcity(NGUIExtraControl sender) {
        promptBuySlotCapacity(InventoryBuySlotType.SLOT_TYPE_BAG, SlotCapacityType.BAG, sender.UserData);
    }

    /// <summary>
    /// A locked pet slot: its UserData is the pet capacity buying up to it would give.
    /// </summary>
    public static void onBtnInventoryClickedForBuyPetCapcity(NGUIExtraControl sender) {
        promptBuySlotCapacity(InventoryBuySlotType.SLOT_TYPE_ARMY, SlotCapacityType.PET, sender.UserData);
    }

    private static void onBtnInventoryDragged(NGUIExtraControl sender, Vector2 delta) {
        NGUIExtraIconButton btn = sender as NGUIExtraIconButton;
        NGUIExtraCursor cursor = Util.nguiExtraMan.uiTooltip.cursor;
        if (btn != null && btn.UserData != null && cursor.UserData == null) {
            cursor.setup(btn.contentSpr.atlas, btn.contentSpr.spriteName, btn.UserData, true);
        }
    }

    private static void promptBuySlotCapacity(InventoryBuySlotType buySlotType, SlotCapacityType capacityType, object userData) {
        if (!(userData is int)) {
            return;
        }
        int capacity = Util.gameMan.storage.capacities[(int)capacityType];
        int target = Mathf.Min((int)userData, MAX_VALUE[(int)capacityType]);
        int count = target - capacity;
        if (count <= 0) {
            return;
        }
        long price = calcSlotCapacityPrice(buySlotType, capacity, target);
        Util.nguiExtraMan.uiNotice.showPrompt(
            string.Format(Util._("Spend {0} gold coins to buy {1} bag slots."), price, count),
            false, true, Color.clear, Color.clear,
            delegate {
                buySlotCapacity(buySlotType, count, price);
            });
    }

    /// <summary>
    /// Gold for the slots from index "from" up to (not including) "to", from InvSlotPriceConf.
    /// </summary>
    private static long calcSlotCapacityPrice(InventoryBuySlotType buySlotType, int from, int to) {
        long price = 0;
        for (int slotIndex = from; slotIndex < to; ++slotIndex) {
            InvSlotPriceConf.Info priceInfo;
            if (Util.confMan.invSlotPriceConf.getJoinMap().TryGetValue(new InvSlotPriceConf.JoinKey((int)buySlotType, slotIndex), out priceInfo)) {
                price += priceInfo.price;
            }
        }
        return price;
    }

    private static void buySlotCapacity(InventoryBuySlotType buySlotType, int count, long price) {
        if (Util.gameMan.tokens.values[(int)MOLTokens.TokenType.GOLD_COIN] < price) {
            Util.gameMan.tokens.onNoMoreGoldCoins();
            return;
        }
        InventoryBuySlotCapacityRequest msgReq = new InventoryBuySlotCapacityRequest();
        msgReq.SlotType = buySlotType;
        msgReq.Count = count;
        Util.gameMan.msgMan.send((byte)msgReq.MajorId, (int)msgReq.MinorId, msgReq,
            ThriftSerializerPool.getInstance().getSerializer<InventoryBuySlotCapacityRequest>());
    }

    // ------------------------------------------------------------------------------------------
    // Inventory requests. Each sets its lock; the response handlers above clear it.
    // ------------------------------------------------------------------------------------------

    /// <summary>
    /// Puts an equipment on the hero (unitId is the player's id) or on a pet, into its slot.
    /// </summary>
    public static void equipInventory(InventoryInfo inv, PID unitId) {
        InvBaseConf.Info baseInfo = Util.confMan.invBaseConf.getInfoById(inv.InvCode);
        InvEquipConf.Info equipInfo;
        if (!Util.confMan.invEquipConf.getUniqueIdMap().TryGetValue(inv.InvCode, out equipInfo)) {
            showNotice(Util._("Invalid inventory"));
            return;
        }
        bool isHero = unitId == null || isSamePID(unitId, Util.gameMan.player.id);
        int unitLevel = Util.gameMan.hero.level;
        if (!isHero) {
            InventoryInfo pet = Util.gameMan.storage.findPetFromPID(unitId);
            if (pet == null) {
                showNotice(Util._("Invalid target unit"));
                return;
            }
            unitLevel = getPetLevel(pet.InvCode);
        }
        if (baseInfo.requireLevel > unitLevel) {
            showNotice(Util._("Need higher hero level"));
            return;
        }
        InventoryMoveRequest msgReq = new InventoryMoveRequest();
        msgReq.InvId = inv.Id;
        msgReq.IsHero = isHero;
        msgReq.TargetUnitId = isHero ? Util.gameMan.player.id : unitId;
        msgReq.TargetSlot = equipInfo.slotType;
        Util.gameMan.msgMan.send((byte)msgReq.MajorId, (int)msgReq.MinorId, msgReq,
            ThriftSerializerPool.getInstance().getSerializer<InventoryMoveRequest>());
        Util.gameMan.setDoing(GameMan.DoingThing.INVENTORY_MOVE, 5);
    }

    /// <summary>
    /// Moves a worn equipment back to the bag. checkBag first makes sure the bag has room; callers
    /// that checked for several pieces at once pass false.
    /// </summary>
    public static void takeOffInventory(InventoryInfo inv, bool checkBag = true) {
        MOLStorage storage = Util.gameMan.storage;
        if (checkBag && storage.getInventories(SlotType.BAG).Count >= storage.capacities[(int)SlotType.BAG]) {
            storage.onNoMoreBagCapacity();
            return;
        }
        InventoryMoveRequest msgReq = new InventoryMoveRequest();
        msgReq.InvId = inv.Id;
        msgReq.IsHero = true;
        msgReq.TargetUnitId = Util.gameMan.player.id;
        msgReq.TargetSlot = (int)SlotType.BAG;
        Util.gameMan.msgMan.send((byte)msgReq.MajorId, (int)msgReq.MinorId, msgReq,
            ThriftSerializerPool.getInstance().getSerializer<InventoryMoveRequest>());
        Util.gameMan.setDoing(GameMan.DoingThing.INVENTORY_MOVE, 5);
    }

    /// <summary>
    /// Uses one of a consumable, gift bag or pet card in the bag.
    /// </summary>
    public static void useInventory(InventoryInfo inv) {
        InvBaseConf.Info baseInfo = Util.confMan.invBaseConf.getInfoById(inv.InvCode);
        if (baseInfo.requireLevel > Util.gameMan.hero.level) {
            showNotice(Util._("Need higher hero level"));
            return;
        }
        InventoryUseRequest msgReq = new InventoryUseRequest();
        msgReq.InvId = inv.Id;
        msgReq.Count = 1;
        Util.gameMan.msgMan.send((byte)msgReq.MajorId, (int)msgReq.MinorId, msgReq,
            ThriftSerializerPool.getInstance().getSerializer<InventoryUseRequest>());
        Util.gameMan.setDoing(GameMan.DoingThing.INVENTORY_MOVE, 5);
    }

    /// <summary>
    /// Sells count of the inventory after the player confirms. confirmText replaces the usual
    /// question (a count of 0 asks the server to take the strengthening back).
    /// </summary>
    public static void sellInventory(InventoryInfo inv, int count, string confirmText = null) {
        InvBaseConf.Info baseInfo = Util.confMan.invBaseConf.getInfoById(inv.InvCode);
        if (count > 0 && baseInfo.canSell == 0) {
            showNotice(Util._("The inventory can't sell"));
            return;
        }
        if (confirmText == null) {
            confirmText = Util.gameMan.storage.isEquipmentHasGem(inv)
                ? Util._("Are you sure want to sell this inventory?(Gem)")
                : Util._("Are you sure want to sell this inventory?");
            confirmText = string.Format("{0}\n[{1}]{2}[-] x{3}\n{4}", confirmText,
                getQualityColorCode((Quality)baseInfo.quality), baseInfo.name, count,
                string.Format(Util._("Price: {0}"), baseInfo.sellBasePrice * count));
        }
        Util.nguiExtraMan.uiNotice.showPrompt(confirmText, false, true, Color.clear, Color.clear,
            delegate {
                if (Util.gameMan.isDoing(GameMan.DoingThing.INVENTORY_SELL)) {
                    return;
                }
                InventorySellRequest msgReq = new InventorySellRequest();
                msgReq.InvId = inv.Id;
                msgReq.Count = count;
                Util.gameMan.msgMan.send((byte)msgReq.MajorId, (int)msgReq.MinorId, msgReq,
                    ThriftSerializerPool.getInstance().getSerializer<InventorySellRequest>());
                Util.gameMan.setDoing(GameMan.DoingThing.INVENTORY_SELL, 5);
            });
    }

    // ------------------------------------------------------------------------------------------
    // Static internals.
    // ------------------------------------------------------------------------------------------

    private static void showNotice(string notice) {
        Util.nguiExtraMan.uiNotice.showNotice(notice, Color.clear, Color.clear);
    }

    private static bool isSamePID(PID l, PID r) {
        return l != null && r != null && l.Time == r.Time && l.ClockSeqAndNode == r.ClockSeqAndNode;
    }

    private static void addAttribute(int[] attributes, int attrType, int value) {
        if (attrType >= 0 && attrType < attributes.Length) {
            attributes[attrType] += value;
        }
    }

    private static void addMobHeroAttributes(MobHeroConf.Info heroInfo, int[] attributes) {
        addAttribute(attributes, (int)MOLHero.AttributeType.PHYSICAL_DAMAGE, heroInfo.physicalDamage);
        addAttribute(attributes, (int)MOLHero.AttributeType.PHYSICAL_DEFENSE, heroInfo.physicalDefense);
        addAttribute(attributes, (int)MOLHero.AttributeType.MAGICAL_DAMAGE, heroInfo.magicalDamage);
        addAttribute(attributes, (int)MOLHero.AttributeType.MAGICAL_DEFENSE, heroInfo.magicalDefense);
        addAttribute(attributes, (int)MOLHero.AttributeType.CRIT_RATING, heroInfo.critRating);
        addAttribute(attributes, (int)MOLHero.AttributeType.PARRY_RATING, heroInfo.parryRating);
        addAttribute(attributes, (int)MOLHero.AttributeType.HP, (int)heroInfo.HP);
    }

    /// <summary>
    /// Adds a quarter of the gain of the next quality's base attributes per star stage passed.
    /// </summary>
    private static void addPetSegmentAttributes(InventoryInfo pet, int[] attributes) {
        long requireStar;
        int segment = calcPetExpSegement(pet, out requireStar);
        if (segment <= 0 || !Util.confMan.mobHeroConf.getUniqueIdMap().ContainsKey(addPetInvCodeQuality(pet.InvCode))) {
            return;
        }
        int[] lowQualityAttrs = new int[attributes.Length];
        int[] highQualityAttrs = new int[attributes.Length];
        fetchPetBaseAttributes(pet.InvCode, ref lowQualityAttrs);
        fetchPetBaseAttributes(addPetInvCodeQuality(pet.InvCode), ref highQualityAttrs);
        for (int i = 0; i < attributes.Length; ++i) {
            attributes[i] += (highQualityAttrs[i] - lowQualityAttrs[i]) / 4 * segment;
        }
    }

    /// <summary>
    /// A pet's stars run from the cost of its quality (PetUpgradeConf row of its type and quality)
    /// to the cost of the next; the four equal stages between count as passed once the stars are
    /// above them. Below RARE a pet has no stages.
    /// </summary>
    private static int calcPetExpSegement(InventoryInfo pet, out long upgradeRequireStar) {
        upgradeRequireStar = 0;
        if (pet == null) {
            return 0;
        }
        int petType = getPetType(pet.InvCode);
        int quality = getPetQuality(pet.InvCode);
        Dictionary<PetUpgradeConf.JoinKey, PetUpgradeConf.Info> upgradeMap = Util.confMan.petUpgradeConf.getJoinMap();
        PetUpgradeConf.Info currInfo;
        PetUpgradeConf.Info nextInfo;
        long currStar = upgradeMap.TryGetValue(new PetUpgradeConf.JoinKey(petType, quality), out currInfo) ? currInfo.costStars : 0;
        if (!upgradeMap.TryGetValue(new PetUpgradeConf.JoinKey(petType, quality + 1), out nextInfo)) {
            upgradeRequireStar = currStar;
            return 0;
        }
        upgradeRequireStar = nextInfo.costStars;
        if (quality < (int)Quality.RARE) {
            return 0;
        }
        int segment = 0;
        for (int i = 1; i <= 4; ++i) {
            double threshold = currStar + (upgradeRequireStar - currStar) / 4.0 * i;
            if (threshold < pet.Star) {
                segment = i;
            }
        }
        return segment;
    }

    private static float getStrengthenKernel(InvStrengthenAttributeConf.Info info, int star) {
        switch (Mathf.Clamp(star, 0, 10)) {
        case 0: return info.kernel0;
        case 1: return info.kernel1;
        case 2: return info.kernel2;
        case 3: return info.kernel3;
        case 4: return info.kernel4;
        case 5: return info.kernel5;
        case 6: return info.kernel6;
        case 7: return info.kernel7;
        case 8: return info.kernel8;
        case 9: return info.kernel9;
        default: return info.kernel10;
        }
    }

    /// <summary>
    /// The slot's price kernel (first attribute row), 1 when the table has none, as the strengthen
    /// panel prices it.
    /// </summary>
    private static float getStrengthenPriceKernel(InvBaseConf.Info baseInfo, InvEquipConf.Info equipInfo) {
        InvStrengthenAttributeConf.Info info;
        if (Util.confMan.invStrengthenAttributeConf.getJoinMap().TryGetValue(
                new InvStrengthenAttributeConf.JoinKey(baseInfo.quality, equipInfo.slotType, 0, baseInfo.requireLevel / 10), out info)) {
            return info.priceKernel;
        }
        return 1f;
    }

    /// <summary>
    /// The cumulative silver price of a star for the item's quality (price1 to price6), or -1 when
    /// the table has no row.
    /// </summary>
    private static long getStrengthenPrice(InvBaseConf.Info baseInfo, int star) {
        InvStrengthenPriceConf.Info info;
        if (!Util.confMan.invStrengthenPriceConf.getJoinMap().TryGetValue(
                new InvStrengthenPriceConf.JoinKey(baseInfo.requireLevel / 10, star), out info)) {
            return -1;
        }
        switch (baseInfo.quality) {
        case 1: return info.price1;
        case 2: return info.price2;
        case 3: return info.price3;
        case 4: return info.price4;
        case 5: return info.price5;
        case 6: return info.price6;
        default: return -1;
        }
    }
}

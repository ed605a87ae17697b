/*
 * Checks how MOLStorage turns inventory notifies into its slot lists, equipment lookups and change
 * records. Each test builds a fresh engine loop with the scene, config and game managers, steps it
 * once and then sets the player id to HERO_ID. It feeds notifies straight into the storage's
 * private handler through reflection, in the order a session would send them. Entering the game
 * sets the starting counts, and later notifies are checked for moves, count deltas and the newInvs
 * set.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using MoeOfLegends;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// MOLStorage keeps the inventories from the server's inventory notifies: each one in the slot
    /// the notify names, moved out of its old slot, with the count changes and new bag items noted.
    /// </summary>
    public class StorageTests : IDisposable
    {
        /// <summary>
        /// HERO_ID becomes the player's id in the constructor, so inventories whose EquippedId
        /// equals it count as worn by the hero; PET_ID matches no inventory id and is used only as
        /// an EquippedId.
        /// </summary>
        private static readonly PID HERO_ID = new PID { Time = 1000, ClockSeqAndNode = 1 };
        private static readonly PID PET_ID = new PID { Time = 2000, ClockSeqAndNode = 2 };

        private readonly GameMan gameMan;
        private readonly MOLStorage storage;

        /// <summary>
        /// xUnit builds a new instance for every test, so each test starts from a reset loop and an
        /// empty storage.
        /// </summary>
        public StorageTests()
        {
            EngineLoop.Reset();
            new GameObject("scene_man").AddComponent<SceneMan>();
            new GameObject("conf_man").AddComponent<ConfMan>();
            gameMan = new GameObject("game_man").AddComponent<GameMan>();
            gameMan.lang = "en_US";
            // The step runs before player.id is set and before the storage is read, because the
            // test then uses gameMan.player and gameMan.storage.
            EngineLoop.Step();
            gameMan.player.id = HERO_ID;
            storage = gameMan.storage;
        }

        /// <summary>
        /// Resets the loop again so the managers created here do not carry into the next test.
        /// </summary>
        public void Dispose()
        {
            EngineLoop.Reset();
        }

        [Fact]
        public void notifyFillsTheSlotsAndTheHeroWearsOnlyWhatIsEquippedOnHim()
        {
            notify(InventoryCauseType.ENTER_GAME,
                inventory(10, 11000001, 1, 0, HERO_ID),                                 // helmet on the hero
                inventory(11, 11200001, 1, 12, PET_ID),                                 // sword on the pet
                inventory(12, 11200002, 1, (int)MOLStorage.SlotType.BAG, null),         // sword in the bag
                inventory(13, 30000001, 5, (int)MOLStorage.SlotType.BAG, null),         // potions in the bag
                inventory(14, 71025001, 1, (int)MOLStorage.SlotType.PET, null));        // the pet

            // Only ids 12 and 13 have the BAG slot type; the worn items and the pet are kept out
            // of the bag list.
            Assert.Equal(2, storage.getInventories(MOLStorage.SlotType.BAG).Count);
            // 11200002 / 100000 gives 112 and 30000001 / 100000 gives 300, so only id 12 passes.
            List<InventoryInfo> swords = storage.getInventoriesByFilter(MOLStorage.SlotType.BAG, inv => inv.InvCode / 100000 == 112);
            Assert.Single(swords);
            Assert.Equal(12L, swords[0].Id.Time);
            // A new PID with equal fields finds the pet, so lookup compares values rather than
            // references.
            Assert.Equal(14L, storage.findPetFromPID(new PID { Time = 14, ClockSeqAndNode = 14 }).Id.Time);

            List<InventoryInfo> heroHead = storage.getEquippedInventoriesFromHero(0);
            Assert.Single(heroHead);
            Assert.Equal(11000001, heroHead[0].InvCode);
            // Slot 12 holds a sword, but its EquippedId is PET_ID, so the hero gets nothing there.
            Assert.Empty(storage.getEquippedInventoriesFromHero(12));
            Assert.Equal(11200001, storage.getEquippedInventoriesFromPet(12, PET_ID)[0].InvCode);
            Assert.True(storage.isPetHasEquipment(PET_ID));

            // What entering the game lists is not new.
            Assert.Empty(storage.newInvs);
        }

        [Fact]
        public void equippingMovesTheItemOutOfTheBagAndCountChangesAreRecorded()
        {
            // This starting notify sets the potions' count to 2, and the later deltas are measured
            // from it.
            notify(InventoryCauseType.ENTER_GAME,
                inventory(12, 11200002, 1, (int)MOLStorage.SlotType.BAG, null),
                inventory(13, 30000001, 2, (int)MOLStorage.SlotType.BAG, null));

            notify(InventoryCauseType.INV_MOVE,
                inventory(12, 11200002, 1, 12, HERO_ID, InventoryOperation.MODIFY),
                inventory(13, 30000001, 5, (int)MOLStorage.SlotType.BAG, null, InventoryOperation.MODIFY));

            // After the MODIFY to slot 12, the sword no longer shows up in the bag.
            Assert.Null(storage.findInventory(MOLStorage.SlotType.BAG, inv => inv.InvCode == 11200002));
            Assert.Equal(11200002, storage.getEquippedInventoriesFromHero(12)[0].InvCode);
            // The move changes no count; the potions grew by 3 and are new.
            MOLStorage.ChangedInventory changed = Assert.Single(storage.lastChangedInvs);
            Assert.Equal(13L, changed.id.Time);
            // The count goes from 2 to 5, so the recorded change is 5 - 2 = 3.
            Assert.Equal(3L, changed.count);
            Assert.True(storage.newInvs.ContainsKey(new PID { Time = 13, ClockSeqAndNode = 13 }));

            notify(InventoryCauseType.INV_USE,
                inventory(13, 30000001, 5, (int)MOLStorage.SlotType.BAG, null, InventoryOperation.DEL));

            Assert.Empty(storage.getInventories(MOLStorage.SlotType.BAG));
            // Deleting the stack of 5 is recorded as -5, and the id leaves newInvs.
            Assert.Equal(-5L, Assert.Single(storage.lastChangedInvs).count);
            Assert.Empty(storage.newInvs);
        }

        /// <summary>
        /// Time and ClockSeqAndNode both take the id, so tests can rebuild an equal PID from one
        /// number; the list fields are set to empty lists rather than left null.
        /// </summary>
        private static InventoryInfo inventory(long id, int invCode, long count, int slotType, PID equippedId,
            InventoryOperation op = InventoryOperation.ADD)
        {
            return new InventoryInfo
            {
                Id = new PID { Time = id, ClockSeqAndNode = id },
                InvCode = invCode,
                Count = count,
                Op = op,
                SlotType = slotType,
                EquippedId = equippedId,
                GemInvCodes = new List<int>(),
                RandStar = new List<int>(),
                SkillLvList = new List<int>(),
            };
        }

        /// <summary>
        /// Hands the notify to the storage's handler as the message dispatcher does.
        /// </summary>
        private void notify(InventoryCauseType cause, params InventoryInfo[] inventories)
        {
            // The MajorId and MinorId come from the message itself, in the same form the handler
            // takes them from the dispatcher.
            InventoryNotify msg = new InventoryNotify { CauseType = cause, Inventories = new List<InventoryInfo>(inventories) };
            MethodInfo handler = typeof(MOLStorage).GetMethod("onInventoryNotify", BindingFlags.Instance | BindingFlags.NonPublic);
            // GetMethod returns null when the name is not found, and Invoke then throws; the
            // handler's true return is asserted as well.
            Assert.True((bool)handler.Invoke(storage, new object[] { (byte)msg.MajorId, (int)msg.MinorId, msg }));
        }
    }
}

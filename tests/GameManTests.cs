/*
 * Builds SceneMan, ConfMan and GameMan on bare GameObjects and steps the engine loop once. The
 * tests then check GameMan's timed doing locks, and its function unlock checks against a table
 * loaded from a ScriptableObject. Each test starts and ends with EngineLoop.Reset, so objects from
 * one test don't carry into the next.
 */
using System;
using MoeOfLegends;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class GameManTests : IDisposable
    {
        private readonly GameMan gameMan;

        public GameManTests()
        {
            EngineLoop.Reset();
            new GameObject("scene_man").AddComponent<SceneMan>();
            new GameObject("conf_man").AddComponent<ConfMan>();
            GameObject go = new GameObject("game_man");
            gameMan = go.AddComponent<GameMan>();
            // No table is registered under this name, so I18n stays untranslated for other tests.
            gameMan.lang = "en_US";
            // One step runs the new components' first frame before a test calls into GameMan.
            EngineLoop.Step();
        }

        public void Dispose()
        {
            EngineLoop.Reset();
        }

        [Fact]
        public void doingLockFreesItselfAfterItsTimeOutAndClearDoingFreesItAtOnce()
        {
            gameMan.setDoing(GameMan.DoingThing.PET_TRAIN, 5f);
            Assert.True(gameMan.isDoing(GameMan.DoingThing.PET_TRAIN));
            Assert.False(gameMan.isDoing(GameMan.DoingThing.CLEAR_CD));

            // At 4.5 s of the 5 s time-out the lock still holds. One more second passes the
            // time-out and frees it.
            EngineLoop.Run(4.5f);
            Assert.True(gameMan.isDoing(GameMan.DoingThing.PET_TRAIN));

            EngineLoop.Run(1f);
            Assert.False(gameMan.isDoing(GameMan.DoingThing.PET_TRAIN));

            gameMan.setDoing(GameMan.DoingThing.CLEAR_CD, 5f);
            // Clearing ends the lock at once, with no time run in between.
            gameMan.clearDoing(GameMan.DoingThing.CLEAR_CD);
            Assert.False(gameMan.isDoing(GameMan.DoingThing.CLEAR_CD));
        }

        [Fact]
        public void functionUnlocksWhenTheHeroReachesTheLevelOfTheUnlockTable()
        {
            PlayerFuncUnlockAsset asset = ScriptableObject.CreateInstance<PlayerFuncUnlockAsset>();
            // The table has one row: function 32 needs role level 10. It is loaded into
            // Util.confMan's unlock table.
            asset.setInfoList(new[] { new PlayerFuncUnlockConf.Info { funcId = 32, requireRoleLevel = 10 } });
            Util.confMan.playerFuncUnlockConf.loadFromAsset(asset);

            gameMan.hero.level = 9;
            int unlockLevel;
            // At level 9 the check fails but still reports the required level 10 through its out
            // parameter. isAlchemyGoldCoinUnlocked is expected to follow the same row.
            Assert.False(GameMan.isFuncUnlock(32, out unlockLevel));
            Assert.Equal(10, unlockLevel);
            Assert.False(gameMan.isAlchemyGoldCoinUnlocked());
            Assert.Equal(10, GameMan.getFuncUnlockLevel(32));

            gameMan.hero.level = 10;
            Assert.True(GameMan.isFuncUnlock(32));
            Assert.True(gameMan.isAlchemyGoldCoinUnlocked());
        }
    }
}

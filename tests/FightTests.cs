using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using MoeOfLegends;
using Org.ValvoLix.Roc;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Battle playback: FightScene2 built from a FightBeginNotify2 with one red and one blue
    /// unit. The fight classes run the rounds; the units' FSM is the project's replacement of the
    /// FSM asset (Scenes/Fight2/unit).
    /// </summary>
    public class FightTests : IDisposable
    {
        /// <summary>
        /// These codes link the notify, the hero rows, the mob resource and the skill rows: each
        /// hero row points at MOB_RES and at both skills, and each skill row points at SKILL_RES.
        /// </summary>
        private const int RED_HERO = 91000001;
        private const int BLUE_HERO = 91000002;
        private const int MOB_RES = 92000001;
        private const int NORMAL_SKILL = 93000010;   // ends in 0: a normal attack, shown without a name
        private const int SPECIAL_SKILL = 93000021;  // costs 100 MP, never affordable here
        private const int SKILL_RES = 94000001;

        /// <summary>
        /// A fresh GUID suffix gives each test instance its own bundle directory, which Dispose
        /// removes.
        /// </summary>
        private readonly string resDir = Path.Combine(Path.GetTempPath(), "fight_tests_" + Guid.NewGuid().ToString("N"));

        [Fact]
        public void twoUnitFightPlaysItsRoundsToTheEndAndSendsTheEndRequestOnce()
        {
            // The configuration, bundles and panels the scene reads must exist before the push, so
            // the world is booted first.
            bootFightWorld();

            Util.sceneMan.push(SceneMan.SceneType.Fight2, twoUnitNotify());
            // The cast uses as, so scene is null if the first current scene is not a FightScene2.
            FightScene2 scene = Util.sceneMan.CurrentScenes[0].scene as FightScene2;

            // The wave loads and waits for the player; the fight bar's continue button begins it.
            Assert.True(runUntil(() => scene.State == FightScene2.FightState.PAUSING, 30f), "the wave never got ready");
            // This stands in for the fight bar's continue button; the budgets given to runUntil
            // are simulated seconds, not wall time.
            scene.beginFight();
            Assert.True(runUntil(() => scene.State == FightScene2.FightState.FINISHED, 120f), "the fight never finished");

            // Red acts first each round; 250 HP against 90..109 damage a hit falls on red's third.
            Assert.Equal(0L, scene.BlueTeam[0, 0].HP);
            // Worked numbers: two hits do at most 2 × 109 = 218 < 250, and three do at least 3 ×
            // 90 = 270 ≥ 250, so blue falls in round 3. Red takes at most two hits, 218 of its
            // 1000 HP.
            Assert.True(scene.RedTeam[0, 0].HP > 0);
            Assert.Equal(3, scene.RoundMan.CurrentRound);

            // The win panel reports the end again when its effect has played: still one request.
            scene.sendEndRequest(true);
            // End requests are found among the queued outgoing blocks by their minor id.
            List<MessageMan.MessageBlock> endRequests = Util.gameMan.msgMan.OuputMessageDeque
                .Where(b => b.msgPackage.minorId == (int)GameServerMinorId.FIGHT_END_REQ2).ToList();
            Assert.Single(endRequests);
            // The package is unpacked with the pooled Thrift deserializer, and IsWin being true
            // means red won.
            Assert.True(Util.gameMan.msgMan.unpack<FightEndRequest2>(endRequests[0].msgPackage,
                ThriftSerializerPool.getInstance().getSerializer<FightEndRequest2>().deserialize).IsWin);
        }

        public void Dispose()
        {
            EngineLoop.Reset();
            // DirectoryNotFoundException derives from IOException, so a directory that was never
            // written is ignored as well.
            try { Directory.Delete(resDir, true); } catch (IOException) { }
        }

        private static FightBeginNotify2 twoUnitNotify()
        {
            FightInfo2 info = new FightInfo2();
            // ARENA also selects the sceneResourceConf row written under
            // DEFAULT_FIGHT_RESOURCE_ID.
            info.FightReason = FightReason2.ARENA;   // no class advantage, no party, the default fight scene
            info.MobPartyCode = 0;
            // Both sides deal 100 physical damage; red has 1000 HP and blue 250, with classes 0
            // and 1.
            info.RedWaves = new List<FightWave2> { wave(fighter(RED_HERO, 0, 1000, 100)) };
            info.BlueWaves = new List<FightWave2> { wave(fighter(BLUE_HERO, 1, 250, 100)) };
            FightBeginNotify2 notify = new FightBeginNotify2();
            notify.Info = info;
            return notify;
        }

        private static FightWave2 wave(Fighter2 fighter)
        {
            FightWave2 w = new FightWave2();
            w.Fighters = new List<Fighter2> { fighter };
            return w;
        }

        /// <summary>
        /// The attribute list is AttributeType.MAX zeros with only PHYSICAL_DAMAGE and HP set. MP
        /// starts at 0 of 100, so the special skill's 100 MP cost is never met.
        /// </summary>
        private static Fighter2 fighter(int heroCode, int clazz, long hp, long physicalDamage)
        {
            FighterAppearance2 appearance = new FighterAppearance2();
            appearance.HeroCode = heroCode;
            appearance.Clazz = clazz;
            appearance.Level = 1;
            appearance.HP = hp;
            appearance.MaxHP = hp;
            appearance.MP = 0;
            appearance.MaxMP = 100;
            List<long> attributes = Enumerable.Repeat(0L, (int)MOLHero.AttributeType.MAX).ToList();
            attributes[(int)MOLHero.AttributeType.PHYSICAL_DAMAGE] = physicalDamage;
            attributes[(int)MOLHero.AttributeType.HP] = hp;
            Fighter2 f = new Fighter2();
            f.Attributes = attributes;
            f.Buffs = new List<FighterBuff2>();
            f.Appearance = appearance;
            // Slot 0 on both sides matches the red_slot_0 and blue_slot_0 children of the dummy
            // bundle.
            f.SlotIndex = 0;
            f.NormalSkillLv = 1;
            f.SpecialSkillLv = 1;
            f.PassiveSkillLv = 0;
            return f;
        }

        /// <summary>
        /// Steps one frame at a time and adds FrameLength to the simulated time spent. The
        /// condition is checked once more at the end, so a state reached on the last frame still
        /// counts. If it already holds, no frame is stepped.
        /// </summary>
        private static bool runUntil(Func<bool> condition, float seconds)
        {
            for (float t = 0f; t < seconds && !condition(); t += EngineLoop.FrameLength) {
                EngineLoop.Step();
            }
            return condition();
        }

        /// <summary>
        /// The first scene, the persistent fight panels as after entering the game, the
        /// configuration rows of the two heroes and the fight scene, and the asset bundles they load
        /// (stand-in bundle files on a file:// resource server).
        /// </summary>
        private void bootFightWorld()
        {
            // The reset and the new NGUIExtraMan come before FirstScene.build, so no singleton
            // from an earlier test survives.
            EngineLoop.Reset();
            Util.nguiExtraMan = new NGUIExtraMan();
            Player.FirstScene.build(new string[0]);
            EngineLoop.RealTime = false;   // no network here: the simulated clock runs free
            // As after entering the game: the player has an id (the fighters are not the player's
            // own units, so the fight bar shows none) and the fight panels are shown.
            Util.gameMan.player.id = new PID { Time = 1L, ClockSeqAndNode = 1L };
            Util.settingMan.enableFightAuto = false;
            Util.settingMan.enableFightForward = false;

            loadConfs();
            writeBundles();
            Util.resMan.ResourceServerList.Clear();
            Util.resMan.ResourceServerList.Add("file:///" + resDir.Replace('\\', '/').TrimEnd('/') + "/");

            Util.nguiExtraMan.showWidget("UI/panel_fight_bar", "panel_fight_bar");
            Util.nguiExtraMan.showWidget("UI/panel_nameboard", "panel_nameboard");
            Util.nguiExtraMan.showWidget("UI/panel_numboard", "panel_numboard");
            // The shown panels get one frame before the fight scene is pushed.
            EngineLoop.Step();

        }

        /// <summary>
        /// Each table is fed a JSON array of rows.
        /// </summary>
        private static void loadConfs()
        {
            ConfMan conf = Util.confMan;
            conf.mobHeroConf.loadFromJson("[" +
                hero(RED_HERO, 0) + "," + hero(BLUE_HERO, 1) + "]");
            // The three bundle names here match the files that writeBundles creates under
            // characters, animations and fx.
            conf.mobResourceConf.loadFromJson("[{\"id\":" + MOB_RES + ",\"filename\":\"fight_test_mob.unity3d\",\"objectName\":\"fight_test_mob\"," +
                "\"animFilename\":\"fight_test_mob_anim.unity3d\",\"fxFilename\":\"fight_test_fx.unity3d\"}]");
            // The normal skill costs nothing; the special skill's -100 is its MP cost.
            conf.skillActionConf.loadFromJson("[" + skill(NORMAL_SKILL, 0) + "," + skill(SPECIAL_SKILL, -100) + "]");
            // Direct attacks with empty FX names and no shock time keep the skill animation to the
            // attack clip.
            conf.skillResourceConf.loadFromJson("[{\"id\":" + SKILL_RES + ",\"type\":" + (int)FightUnitSkillMan.AttackType.DIRECT +
                ",\"attackAnim\":\"attack\",\"handFX\":\"\",\"castFX\":\"\",\"throwFX\":\"\",\"hitFX\":\"\",\"shockTime\":0,\"isHideScene\":0}]");
            conf.sceneResourceConf.loadFromJson("[{\"id\":" + FightScene2.DEFAULT_FIGHT_RESOURCE_ID + ",\"sceneFilename\":\"fight_test.unity3d\"," +
                "\"doodadsFilename\":\"fight_test_doodads.unity3d\",\"envFilename\":\"fight_test_env.unity3d\"," +
                "\"dummyFilename\":\"fight_test_dummy.unity3d\",\"bgmFilename\":\"fight_test_bgm.unity3d\"}]");
        }

        /// <summary>
        /// Both rows share the same resource, skills, 100 physical damage and 250 HP; only the id,
        /// name and class differ.
        /// </summary>
        private static string hero(int id, int clazz)
        {
            return "{\"id\":" + id + ",\"name\":\"hero" + id + "\",\"clazz\":" + clazz + ",\"type\":1,\"level\":1,\"initMP\":0," +
                "\"resId\":" + MOB_RES + ",\"normalSkillId\":" + NORMAL_SKILL + ",\"specialSkillId\":" + SPECIAL_SKILL + "," +
                "\"physicalDamage\":100,\"HP\":250,\"iconFilename\":\"\",\"iconSpriteName\":\"\"}";
        }

        /// <summary>
        /// One effect: always, the first living enemy of the front row, physical damage at 100%.
        /// The other four effects are switched off with a trigger of -1.
        /// </summary>
        private static string skill(int id, int changeMP)
        {
            // effect1Param1 10000 is the 100% damage rate; every other effect slot is turned off
            // with trigger -1.
            return "{\"id\":" + id + ",\"level\":1,\"resId\":" + SKILL_RES + ",\"name\":\"skill" + id + "\",\"desc\":\"\"," +
                "\"iconFileName\":\"\",\"iconSpriteName\":\"\",\"changeMP\":" + changeMP + ",\"stopWorldTimeMillis\":0," +
                "\"trigger1Cond\":0,\"effect1Target\":" + (int)FightEffect.TargetType.NEW_FRONT_SINGLE + ",\"effect1Type\":0," +
                "\"effect1Param1\":10000,\"effect1Param2\":0,\"effect1Param3\":1,\"effect1Param4\":0," +
                "\"trigger2Cond\":-1,\"trigger3Cond\":-1,\"trigger4Cond\":-1,\"trigger5Cond\":-1}";
        }

        private void writeBundles()
        {
            // The {0} slots are filled with string.Replace because string.Format would throw on
            // the JSON's literal braces.
            string plain = "{\"name\":\"{0}\",\"type\":\"GameObject\",\"layout\":{\"name\":\"{0}\"}}";
            writeBundle("prefabs/scenes/fight_test_terrain.unity3d", "[" + plain.Replace("{0}", "fight_test_terrain") + "]");
            writeBundle("prefabs/scenes/fight_test_doodads.unity3d", "[" + plain.Replace("{0}", "fight_test_doodads") + "]");
            writeBundle("prefabs/scenes/fight_test_env.unity3d", "[" + plain.Replace("{0}", "fight_test_env") + "]");
            writeBundle("prefabs/scenes/fight_test_bgm.unity3d", "[" + plain.Replace("{0}", "fight_test_bgm") + "]");
            // The dummy layout places the red and blue slots and centers at x = -10 and x = 10,
            // turned 90 and -90 degrees so the units face each other.
            writeBundle("prefabs/scenes/fight_test_dummy.unity3d",
                "[{\"name\":\"fight_test_dummy\",\"type\":\"GameObject\",\"layout\":{\"name\":\"fight_test_dummy\",\"children\":[" +
                "{\"name\":\"red_slot_0\",\"localPosition\":[-10,0,0],\"localEulerAngles\":[0,90,0]}," +
                "{\"name\":\"blue_slot_0\",\"localPosition\":[10,0,0],\"localEulerAngles\":[0,-90,0]}," +
                "{\"name\":\"red_center\",\"localPosition\":[-10,0,0]},{\"name\":\"blue_center\",\"localPosition\":[10,0,0]}," +
                "{\"name\":\"center\"}]}}]");
            // The mob prefab is built with Animation, CharacterController and MOLMob, plus
            // children for the name board and the hit point.
            writeBundle("prefabs/characters/fight_test_mob.unity3d",
                "[{\"name\":\"fight_test_mob\",\"type\":\"MOLMob\",\"layout\":{\"name\":\"fight_test_mob\"," +
                "\"components\":[\"Animation\",\"CharacterController\",\"MOLMob\"]," +
                "\"children\":[{\"name\":\"name\",\"localPosition\":[0,3,0]},{\"name\":\"hit\",\"localPosition\":[0,1,0]}," +
                "{\"name\":\"left_hand\"},{\"name\":\"right_hand\"}]}}]");
            // The clip named attack matches the attackAnim of the skill resource row; the lengths
            // are in seconds.
            writeBundle("prefabs/animations/fight_test_mob_anim.unity3d",
                "[{\"name\":\"idle2\",\"type\":\"AnimationClip\",\"fields\":{\"length\":1}}," +
                "{\"name\":\"wound\",\"type\":\"AnimationClip\",\"fields\":{\"length\":0.5}}," +
                "{\"name\":\"attack\",\"type\":\"AnimationClip\",\"fields\":{\"length\":0.8}}]");
            // The three effect bundles share one empty object.
            string fx = "[" + plain.Replace("{0}", "fx_empty") + "]";
            writeBundle("prefabs/fx/buff_fx.unity3d", fx);
            writeBundle("prefabs/fx/common_fx.unity3d", fx);
            writeBundle("prefabs/fx/fight_test_fx.unity3d", fx);
            // The fight UI effect bundle holds three named objects in one array.
            writeBundle("prefabs/fx/ui_fight_fx.unity3d", "[" + plain.Replace("{0}", "fx_zhandoukaishi") + "," +
                plain.Replace("{0}", "fx_zhandoushengli") + "," + plain.Replace("{0}", "fx_zhandoushibai") + "]");
        }

        private void writeBundle(string path, string json)
        {
            // CreateDirectory builds any missing parents, and WriteAllText replaces an existing
            // file.
            string file = Path.Combine(resDir, path);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, json);
        }
    }
}

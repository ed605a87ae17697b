using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Org.ValvoLix.Roc;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    /// <summary>
    /// A server message reaches every owner registered for its id, once each and in the order they
    /// registered: the managers for the life of GameMan, a panel for its own life.
    /// </summary>
    public class MessageTests : IDisposable
    {
        private const int PHYSICAL_POWER = (int)MOLTokens.TokenType.PHYSICAL_POWER;

        private readonly GameMan gameMan;

        public MessageTests()
        {
            EngineLoop.Reset();
            new GameObject("scene_man").AddComponent<SceneMan>();
            new GameObject("conf_man").AddComponent<ConfMan>();
            gameMan = new GameObject("game_man").AddComponent<GameMan>();
            gameMan.lang = "en_US";
            EngineLoop.Step();
        }

        public void Dispose()
        {
            EngineLoop.Reset();
        }

        [Fact]
        public void tokenNotifyRunsTheManagerAndTheOpenPanelOnceAndOnlyTheManagerOnceThePanelIsDestroyed()
        {
            ChallengeNormalPanel panel = openPanel();
            Assert.Equal(1, handlersOf(gameMan.tokens, GameServerMinorId.TOKEN_NTF));
            Assert.Equal(1, handlersOf(panel, GameServerMinorId.TOKEN_NTF));

            receive(staminaNotify(120));
            // MOLTokens ran once: it noted the whole change (a second run would note 0).
            Assert.Equal(120L, gameMan.tokens.values[PHYSICAL_POWER]);
            Assert.Single(gameMan.tokens.lastChangedTokens);
            Assert.Equal(120L, gameMan.tokens.lastChangedTokens[0].Value);
            // The panel ran after it, so its label shows the value the manager has just stored.
            Assert.Equal("120/200", panel.physicalPowerLab.text);

            UILabel closedLab = panel.physicalPowerLab;
            Object.Destroy(panel.gameObject);
            EngineLoop.Step();
            gameMan.msgMan.update();
            Assert.Equal(0, handlersOf(panel, GameServerMinorId.TOKEN_NTF));
            Assert.Equal(1, handlersOf(gameMan.tokens, GameServerMinorId.TOKEN_NTF));

            receive(staminaNotify(80));
            Assert.Equal(80L, gameMan.tokens.values[PHYSICAL_POWER]);
            Assert.Equal(-40L, gameMan.tokens.lastChangedTokens[0].Value);
            Assert.Equal("120/200", closedLab.text);

            // Opened again, the panel is registered once more, and only the new one.
            ChallengeNormalPanel reopened = openPanel();
            Assert.Equal(1, handlersOf(reopened, GameServerMinorId.TOKEN_NTF));
            receive(staminaNotify(90));
            Assert.Equal(10L, gameMan.tokens.lastChangedTokens[0].Value);
            Assert.Equal("90/200", reopened.physicalPowerLab.text);
            Assert.Equal("120/200", closedLab.text);
        }

        [Fact]
        public void everyOwnerOfThePlayerEnterGameResponseIsRegisteredOnceManagersFirst()
        {
            List<object> owners = ownersOf(GameServerMinorId.PLAYER_ENTER_GAME_RES);
            Assert.Equal(new object[] { gameMan.player, gameMan.quest, gameMan.guide }, owners.ToArray());

            // The storage comes before the other inventory handlers, which read what it stored.
            Assert.Same(gameMan.storage, ownersOf(GameServerMinorId.INVENTORY_NTF)[0]);
        }

        /// <summary>
        /// The panel as the widget manager would open it, with the two views its token handler
        /// fills; the label lives outside the panel so it can be read after the panel is gone.
        /// </summary>
        private static ChallengeNormalPanel openPanel()
        {
            GameObject go = new GameObject("panel_challenge_normal");
            ChallengeNormalPanel panel = go.AddComponent<ChallengeNormalPanel>();
            panel.physicalPowerLab = new GameObject("lab_physical_power").AddComponent<UILabel>();
            panel.physicalPowerSdr = new GameObject("sld_physical_power").AddComponent<UISlider>();
            return panel;
        }

        private static TokenNotify staminaNotify(long value)
        {
            TokenNotify notify = new TokenNotify();
            notify.CauseType = TokenCauseType.ENTER_GAME;
            notify.Tokens = new List<TokenInfo> { new TokenInfo { Type = PHYSICAL_POWER, Value = value } };
            return notify;
        }

        /// <summary>
        /// Hands the message to MessageMan as the dispatcher does: the package read from the wire
        /// bytes, received, then released to the pool.
        /// </summary>
        private void receive(TokenNotify notify)
        {
            MessageMan msgMan = gameMan.msgMan;
            MessagePackage package = msgMan.pack((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_NTF, notify,
                ThriftSerializerPool.getInstance().getSerializer<TokenNotify>());
            MemoryStream wire = new MemoryStream();
            msgMan.build(package, ref wire);
            msgMan.msgPackagePool.release(package);
            wire.Seek(0, SeekOrigin.Begin);
            MessagePackage received = msgMan.parse(ref wire);
            Assert.True(msgMan.receive(received));
            msgMan.msgPackagePool.release(received);
        }

        private int handlersOf(object owner, GameServerMinorId minorId)
        {
            return ownersOf(minorId).FindAll(o => ReferenceEquals(o, owner)).Count;
        }

        /// <summary>
        /// The owners of the handlers registered for the id, in the order MessageMan calls them.
        /// </summary>
        private List<object> ownersOf(GameServerMinorId minorId)
        {
            FieldInfo field = typeof(MessageMan).GetField("msgTable", BindingFlags.NonPublic | BindingFlags.Instance);
            var table = (Dictionary<KeyValuePair<byte, int>, List<KeyValuePair<MessageMan.MessageCallback, MessageMan.MessageDecodeCallback>>>)field.GetValue(gameMan.msgMan);
            List<object> owners = new List<object>();
            List<KeyValuePair<MessageMan.MessageCallback, MessageMan.MessageDecodeCallback>> handlers;
            if (table.TryGetValue(new KeyValuePair<byte, int>((byte)GameServerMajorId.MOL, (int)minorId), out handlers)) {
                foreach (KeyValuePair<MessageMan.MessageCallback, MessageMan.MessageDecodeCallback> handler in handlers) {
                    owners.Add(handler.Key.Target);
                }
            }
            return owners;
        }
    }
}

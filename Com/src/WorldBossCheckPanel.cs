/*
 * Checks the world boss state when the panel opens. starting sends an empty WorldBossInfoRequest,
 * and the reply reaches onWorldBossInfoResponse through the callback that initialize registers and
 * terminate removes. A reply that reports the boss dead or the fight ended shows a notice and
 * requests that boss's reward. Any other valid reply opens the boss fight panel.
 */
using UnityEngine;
using Org.ValvoLix.Roc;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using MoeOfLegends;


public sealed class WorldBossCheckPanel : NGUIExtraWidget
{	
            
	
    #region mole.widgets.function.SetBossParty

		// Methods

        protected override void initialize()
        {
            base.initialize();
            registerNetworkMessage();
        }

        protected override void starting()
        {
            base.starting();
            WorldBossInfoRequest req = new WorldBossInfoRequest();
            // The request sets no fields; only its major and minor ids route it, and the answer
            // comes back through the registered callback.
            Util.gameMan.msgMan.send(req.MajorId, req.MinorId, req, ThriftSerializerPool.getInstance().getSerializer<WorldBossInfoRequest>(null));
        }

        protected override void terminate()
        {
            unregisterNetworkMessage();
            base.terminate();
        }

        private void registerNetworkMessage()
        {
            Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.WORLD_BOSS_INFO_RES, this.onWorldBossInfoResponse, ThriftSerializerPool.getInstance().getSerializer<WorldBossInfoResponse>().deserialize);
        }

        private void unregisterNetworkMessage()
        {
            // If the game manager or its message manager is null, there is nothing to remove the
            // callback from, so this returns quietly.
            if (Util.gameMan == null || Util.gameMan.msgMan == null)
            {
                return;
            }
            Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.WORLD_BOSS_INFO_RES, this.onWorldBossInfoResponse, ThriftSerializerPool.getInstance().getSerializer<WorldBossInfoResponse>().deserialize, true);
        }

        private bool onWorldBossInfoResponse(byte majorId, int minorId, object msg)
        {
            // This panel is destroyed on any valid reply, before showing the next step.
            WorldBossInfoResponse res = msg as WorldBossInfoResponse;
            if (res != null)
            {
                Util.nguiExtraMan.destroyWidget(this);
                // && binds tighter than ||: the boss counts as dead on success with HP at or below
                // zero, or whenever the fight has ended; then its reward is requested, otherwise
                // the boss fight screen opens.
                if(res.ErrorCode == WorldBossInfoErrorCode.OK && res.RemainingHP <= 0 || 
                    res.ErrorCode == WorldBossInfoErrorCode.IS_ENDED)
                {
                    Util.nguiExtraMan.uiNotice.showNotice(Util._("The world boss is dead"), Color.clear, Color.clear);
                    WorldBossGetRewardRequest req = new WorldBossGetRewardRequest();
                    // The reward request reuses the reply's boss code, so the reward belongs to
                    // the boss that was just checked.
                    req.WorldBossCode = res.WorldBossCode;
                    Util.gameMan.msgMan.send((byte)req.MajorId, (int)req.MinorId, req, ThriftSerializerPool.getInstance().getSerializer<WorldBossGetRewardRequest>(null));
                }
                else
                {
                    // For example, ErrorCode OK with RemainingHP 500, or any error code other than
                    // IS_ENDED, lands here.
                    Util.nguiExtraMan.showWidgetWithLoading("UI/panel_worldboss2", "panel_worldboss2", null, "FunctionWidget");
                }
            }
            else
            {
                // The panel is not destroyed in this case, so it stays open and nothing further is
                // sent.
                Debug.LogError("Receive corrupted WorldBossInfoResponse.");
            }
            // Returns true even for a bad message.
            return true;
        }

    #endregion
	
} //class WorldBossCheckPanel

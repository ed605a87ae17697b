/*
 * Toggles a single fight mask object. showFightMask and hideFightMask set it directly, and a
 * FIGHT_BEGIN_NTF2 message from the game server also hides it. The message callback is added in
 * initialize and removed in terminate, so it is tied to the widget's lifetime.
 */
using UnityEngine;
using Fenbemex.ExMethod.IOSSafeLinq;
using Fenbemex.ExMethod.Collection;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

/// <summary>
/// Holds the battle mask object; a FightBeginNotify2 hides it once the fight actually starts.
/// </summary>
public sealed class MaskPanel : NGUIExtraWidget
{
    /// <summary>
    /// Within this class, the mask is switched on only here; the notify handler only ever turns it
    /// off.
    /// </summary>
    public void showFightMask()
    {
        fightMaskGo.SetActive(true);
    }

    public void hideFightMask()
    {
        fightMaskGo.SetActive(false);
    }

    #region Protected
    protected override void starting()
    {

        base.starting();
    }

    internal override void closing()
    {
        base.closing();
    }

    #endregion

    #region Game Event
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

    private void registerNetworkMessage()
    {
        // Registers under the MOL major id and the FIGHT_BEGIN_NTF2 minor id, with the
        // FightBeginNotify2 Thrift serializer deserializing the payload.
        MoeOfLegends.Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FIGHT_BEGIN_NTF2, this.onFightBeginNotify2, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<FightBeginNotify2>().deserialize);
    }

    private void unregisterNetworkMessage()
    {
        // Unregistering is skipped when the game manager or its message manager no longer exists.
        if (MoeOfLegends.Util.gameMan == null || MoeOfLegends.Util.gameMan.msgMan == null)
        {
            return;
        }
        MoeOfLegends.Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FIGHT_BEGIN_NTF2, this.onFightBeginNotify2, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<FightBeginNotify2>().deserialize, true);
    }

    internal bool onFightBeginNotify2(byte majorId, int minorId, object msg)
    {
        // The as-cast yields null for a missing or differently typed message, which sends it to
        // the error branch.
        FightBeginNotify2 fightBeginNotify = msg as FightBeginNotify2;
        if (fightBeginNotify != null)
        {
            fightMaskGo.SetActive(false);
        }
        else
        {
            // A malformed message is logged and leaves the mask as it was; true is returned either
            // way.
            Debug.LogError("Receive an interrupted FightBeginNotify2 message.");
        }

        return true;
    }
    #endregion

    #region Designer Code
    public GameObject fightMaskGo;
    #endregion
}

using Org.ValvoLix.Roc;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using u = MoeOfLegends.Util;

/// <summary>
/// The town's network handlers: registered while the town is entered (enter), removed when it is
/// left (leave).
/// </summary>
public sealed partial class MainScene {
	private void registerNetworkMessage() {
		toggleNetworkMessage(true);
	}

	private void unregisterNetworkMessage() {
		toggleNetworkMessage(false);
	}

	private void toggleNetworkMessage(bool isRegister) {
		byte majorId = (byte)GameServerMajorId.MOL;
		int minorId = (int)GameServerMinorId.PLAYER_GET_ONLINE_ROLE_LIST_RES;
		MessageMan.MessageDecodeCallback decoder = ThriftSerializerPool.getInstance().getSerializer<PlayerGetOnlineRoleListResponse>().deserialize;
		if (isRegister) {
			u.gameMan.msgMan.addMessageCallback(majorId, minorId, onPlayerGetOnlineRoleListResponse, decoder);
		} else {
			u.gameMan.msgMan.removeMessageCallback(majorId, minorId, onPlayerGetOnlineRoleListResponse, decoder, true);
		}
	}
}

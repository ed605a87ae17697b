using UnityEngine;
using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

/// <summary>
/// The player's cooldowns (pet training, the single arena...), kept from the server's
/// CooldownNotify and counted down locally between notifies.
/// </summary>
public class MOLCooldowns : MonoBehaviour {

	/// <summary>
	/// Number of cooldown slots; a cooldown type is an index below it (PET_TRAIN is 1, the single
	/// arena 5).
	/// </summary>
	public const int MAX = 16;

	/// <summary>
	/// Remaining milliseconds of each cooldown, indexed by cooldown type; 0 when it has run out.
	/// </summary>
	public readonly long[] values = new long[MAX];

	private TimerInMillis timer;

	public long getCooldown(int type) {
		if (type < 0 || type >= MAX) {
			return 0L;
		}
		return values[type] > 0L ? values[type] : 0L;
	}

	public long getCooldown(CooldownType type) {
		return getCooldown((int)type);
	}

	/// <summary>
	/// The remaining time as "mm:ss", or "hh:mm:ss" from one hour on.
	/// </summary>
	public string getCooldownString(int type) {
		long remaining = getCooldown(type);
		long hours = remaining / (3600 * 1000L);
		long minutes = remaining / (60 * 1000L) % 60;
		long seconds = remaining / 1000L % 60;
		if (hours > 0) {
			return string.Format("{0:00}:{1:00}:{2:00}", hours, minutes, seconds);
		}
		return string.Format("{0:00}:{1:00}", minutes, seconds);
	}

	public string getCooldownString(CooldownType type) {
		return getCooldownString((int)type);
	}

	/// <summary>
	/// A cooldown that piles up (pet training adds to it each time) makes the player tired once it
	/// reaches the limit of his VIP level (PlayerVipConf, in minutes); a tired player must wait or
	/// pay to clear it. Any other cooldown tires as long as it runs.
	/// </summary>
	public bool isTired(int type) {
		long remaining = getCooldown(type);
		if (remaining <= 0L) {
			return false;
		}
		float limitMinutes = getTiredLimitMinutes(type);
		if (limitMinutes <= 0f) {
			return true;
		}
		return remaining >= (long)(limitMinutes * 60f * 1000f);
	}

	public bool isTired(CooldownType type) {
		return isTired((int)type);
	}

	private float getTiredLimitMinutes(int type) {
		if (Util.confMan == null || Util.gameMan == null || Util.gameMan.tokens == null) {
			return 0f;
		}
		int vipLevel = Util.gameMan.tokens.getVipLevel();
		if (!Util.confMan.playerVipConf.getUniqueVipMap().ContainsKey(vipLevel)) {
			return 0f;
		}
		PlayerVipConf.Info vipInfo = Util.confMan.playerVipConf.getInfoByVip(vipLevel);
		switch (type) {
		case (int)CooldownType.PET_TRAIN:
			return vipInfo.petLevelupCooldown;
		default:
			return 0f;
		}
	}

	void Start() {
		timer = new TimerInMillis();
	}

	void FixedUpdate() {
		long timePassed = timer.getElapsedTime();
		if (timePassed > 0) {
			for (int i = 0; i < MAX; i++) {
				if (values[i] > 0L) {
					values[i] = values[i] > timePassed ? values[i] - timePassed : 0L;
				}
			}
			timer.update();
		}
	}

	internal void registerNetworkMessage() {
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.COOLDOWN_NTF, this.onCooldownNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<CooldownNotify>().deserialize);
	}

	internal void unregisterNetworkMessage() {
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.COOLDOWN_NTF, this.onCooldownNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<CooldownNotify>().deserialize, true);
	}

	internal bool onCooldownNotify(byte majorId, int minorId, object msg) {
		CooldownNotify msgObj = msg as CooldownNotify;
		if (msgObj != null && msgObj.Cooldowns != null) {
			for (int i = 0, count = msgObj.Cooldowns.Count; i < count; i++) {
				CooldownInfo info = msgObj.Cooldowns[i];
				int type = (int)info.Type;
				if (type < 0 || type >= MAX) {
					Debug.LogError("Receive an unknown cooldown type: " + type);
					continue;
				}
				values[type] = info.RemainingTime > 0L ? info.RemainingTime : 0L;
				// A cooldown notified as over answers a clear request.
				if (values[type] == 0L) {
					Util.gameMan.clearDoing(GameMan.DoingThing.CLEAR_CD);
				}
			}
		} else {
			Debug.LogError("Receive an interrupted CooldownNotify message.");
		}
		return true;
	}
}

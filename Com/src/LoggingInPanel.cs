/*
 * Runs the login sequence once setup has supplied the username and login data. Starting the panel
 * loads configuration from a resource path, then logs in to the current server and asks for the
 * role list. The reply either opens role creation or enters the game with the first role, and the
 * network handlers registered in initialize carry out these last two steps. Each failure shows a
 * red status, reveals the back button and sets isFinished, which stops the animated status text.
 */
using System;

using UnityEngine;

using Object = UnityEngine.Object;

using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Org.ValvoLix.Roc;

public sealed class LoggingInPanel : NGUIExtraWidget {
	
	public NGUIExtraButton backBtn;
	public NGUIExtraButton updateBtn;
	public UILabel statusLab;
	
	private string username;
	private string loginData;
	
	private bool isFinished = false;
	
	public void setup(string username, string loginData) {
		this.username = username;
		this.loginData = loginData;	
	}
	
	protected override void starting() {
		base.starting();
		pushed(true);
	}
	
	internal override void closing() {
		base.closing();
	}
	
	internal override void fixedUpdate() {
		base.fixedUpdate();
		if (!isFinished) {
			// The dots cycle from one to six and change each second: at 13.7 seconds, 13 % 6 + 1
			// gives two dots.
			int dots = (int)Time.realtimeSinceStartup % 6 + 1;
			string s_dots = string.Empty.PadLeft(dots, '.');
			statusLab.text = Util._("Logging in") + s_dots;
		}
	}
	
	protected override void pushed(bool isIn) {
		base.pushed(isIn);
		// The server's resource URL is used, except on PC and Android, which read from Resources
		// under the persistent data path.
		string modelPath = Util.srvMan.currentServerInfo.resURL;
		if (Util.settingMan.platform == SettingMan.Platform.PC) {
			modelPath = "file:///" + Application.persistentDataPath + "/Resources/";
		} else if (Util.settingMan.platform == SettingMan.Platform.ANDROID) {
			modelPath = "file:///" + Application.persistentDataPath + "/Resources/";
		}
		
		if (isIn) {
			StartCoroutine(

				Util.confMan.initialize(modelPath, delegate() {
					if(Util.confMan.IsInitialized ){
						
						Util.resMan.addResourceServer(modelPath);
						
						Util.gameMan.login(Util.srvMan.currentServerInfo.id, Util.srvMan.currentServerInfo.host, Util.srvMan.currentServerInfo.port, username, loginData, Util.srvMan.currentServerInfo.zone, delegate(bool result, string msg) {
							// The login message is shown in both cases, white on success and red
							// on failure.
							statusLab.text = msg;
							statusLab.color = result ? Color.white : Color.red;
							if (result) {
								// Last server and user are saved only after a successful
								// login; the login data is not kept.
								Util.settingMan.lastServerName = Util.srvMan.currentServerInfo.name;
								Util.settingMan.lastUsername = username;
								Util.settingMan.lastPassword = loginData;
								
								// The role list request carries the server id as its zone and a
								// fixed client version; the reply arrives in
								// onPlayerGetRoleListResponse.
								PlayerGetRoleListRequest request = new PlayerGetRoleListRequest();
								request.ZoneId = Util.srvMan.currentServerInfo.id;
							
								request.ClientVersion = 16843778L;
								Util.gameMan.msgMan.send((byte)request.MajorId, (int)request.MinorId, request, ThriftSerializerPool.getInstance().getSerializer<PlayerGetRoleListRequest>(null));
							} else {
								backBtn.CachedGo.SetActive(true);
							}
							isFinished = true;
						});
					}else{
						statusLab.text = Util._("Load configure failed.");
						statusLab.color = Color.red;
						backBtn.CachedGo.SetActive(true);
						isFinished = true;
					}
				})
			);
		}
	}
	
	private void onBtnBackClicked(NGUIExtraControl sender) {
		// Stops the game message dispatcher, returns to the login panel and destroys this one.
		Util.gameMan.gameMsgDispatcher.stop();
		Util.nguiExtraMan.showWidget("UI/panel_login2", "panel_login2");
		Util.nguiExtraMan.destroyWidget(this);
		backBtn.CachedGo.SetActive(false);
	}
	
	private void onBtnUpdateClicked(NGUIExtraControl sender) {
		Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
	}
	
	protected override void initialize() {
		base.initialize();
		// Handlers are registered here and removed in terminate, so responses reach this panel
		// only while it exists.
		registerNetworkMessage();
	}

	protected override void terminate() {
		unregisterNetworkMessage();
		base.terminate();
	}

	private void registerNetworkMessage() {
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_GET_ROLE_LIST_RES, this.onPlayerGetRoleListResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerGetRoleListResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_ENTER_GAME_RES, this.onPlayerEnterGameResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerEnterGameResponse>().deserialize);
	}

	private void unregisterNetworkMessage() {
		// Removal is skipped when the game manager or its message manager is gone.
		if (Util.gameMan == null || Util.gameMan.msgMan == null) {
			return;
		}
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_GET_ROLE_LIST_RES, this.onPlayerGetRoleListResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerGetRoleListResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_ENTER_GAME_RES, this.onPlayerEnterGameResponse, ThriftSerializerPool.getInstance().getSerializer<PlayerEnterGameResponse>().deserialize, true);
	}

	internal bool onPlayerGetRoleListResponse(byte majorId, int minorId, object msg) {
		PlayerGetRoleListResponse response = msg as PlayerGetRoleListResponse;
		if (response != null) {
			switch (response.ErrorCode) {
				case PlayerGetRoleListErrorCode.OK:
					// A successful reply with no roles sends the player to role creation;
					// otherwise the first listed role enters the game, and that reply goes to
					// onPlayerEnterGameResponse.
					if (response.PlayerList == null || response.PlayerList.Count == 0) {
						Util.nguiExtraMan.showWidget("UI/panel_create_role2", "panel_create_role2");
						Util.nguiExtraMan.destroyWidget(this);
					} else {
						statusLab.text = Util._("Entering the game world...");
						PlayerEnterGameRequest request = new PlayerEnterGameRequest();
						
						// The player id is copied field by field from the first role's id.
						request.PlayerId = new Com.BradeRio.MoeOfLegends.GameServer.Protocol.PID();
						request.PlayerId.Time = response.PlayerList[0].Id.Time;
						request.PlayerId.ClockSeqAndNode = response.PlayerList[0].Id.ClockSeqAndNode;
						Util.gameMan.msgMan.send((byte)request.MajorId, (int)request.MinorId, request, ThriftSerializerPool.getInstance().getSerializer<PlayerEnterGameRequest>(null));
					}
					break;
				// An outdated client also gets the update button; both error branches return
				// false, while every other path returns true.
				case PlayerGetRoleListErrorCode.INVALID_CLIENT_VERSION:
					statusLab.text = Util._("Your client version to too old, please go to update.");
					statusLab.color = Color.red;
					isFinished = true;
					backBtn.CachedGo.SetActive(true);
					updateBtn.CachedGo.SetActive(true);
					return false;
				default:
					statusLab.text = Util._("Get role lsit failed.");
					statusLab.color = Color.red;
					isFinished = true;
					// Only this branch also re-enables the back button's UIButton.
					backBtn.uiButton.isEnabled = true;
					backBtn.CachedGo.SetActive(true);
					return false;
			}
		} else {
			Debug.LogError("Receive an interrupted PlayerGetRoleListResponse message.");
		}
		return true;
	}
	
	internal bool onPlayerEnterGameResponse(byte majorId, int minorId, object msg) {
		PlayerEnterGameResponse response = msg as PlayerEnterGameResponse;
		if (response != null) {
			switch (response.ErrorCode) {
				// Success closes this panel; any other error code shows a failure message and the
				// back button.
				case PlayerEnterGameErrorCode.OK:
					
					Util.nguiExtraMan.destroyWidget(this);
					break;
				default:
					statusLab.text = Util._("Enter game failed.");
					statusLab.color = Color.red;
					isFinished = true;
					backBtn.CachedGo.SetActive(true);
					break;
			}
		} else {
			Debug.LogError("Receive an interrupted PlayerEnterGameResponse message.");
		}
		return true;
	}
}

using System;
using System.Collections.Generic;
using UnityEngine;
using MoeOfLegends;
using Org.ValvoLix.Roc;

/// <summary>
/// Root of the running game. It registers itself as Util.gameMan in Awake, holds the per-domain
/// managers (added as components to its own GameObject), the persistent panels that register
/// themselves here, and the Roc message dispatcher with its MessageMan. It signs in and out, runs
/// the request locks and answers the function-unlock rules.
/// </summary>
public sealed class GameMan : MonoBehaviour
{
    #region Inner types
    /// <summary>
    /// Requests that must not be sent twice while the first one is still unanswered.
    /// </summary>
    public enum DoingThing
    {
        ACHIEVEMENT_GET_REWARD,
        ACHIEVEMENT_INFO,
        ACTIVITY_GET_REWARD,
        ALCHEMY_OPERATION,
        CHALLENGE_GET_STAR_REWARD,
        CHALLENGE_STAR_REWARD,
        CHALLENGE_TEAM,
        CHECK_IN,
        CLEAR_CD,
        CREATE_ROLE,
        EXCHANGE_GIFTBAG,
        FORMATION_CHANGE,
        FRIEND_OPERATION,
        FRIEND_SUGGEST,
        INVENTORY_MOVE,
        INVENTORY_PUNCH,
        INVENTORY_SELL,
        INVENTORY_SETTING,
        INVENTORY_STRENGTHEN,
        INVENTORY_SYNTHESIS,
        MAIL_OPERATION,
        MINE_OPERATION,
        MONTH_CARD_OPERATION,
        MOP_UP,
        PET_LOTTERY,
        PET_TRAIN,
        PET_UPGRADE,
        PLAYER_WORSHIP,
        QUEST_OPERATION,
        ROB_OPERATION,
        RUIN_OPERATION,
        SEND_FLOWER,
        SHOP_OPERATION,
        SINGLE_ARENA_OPERATION,
        SKILL_LEARN,
        SKILL_OPERATION,
        TOKEN_GET_PHYSICAL_POWER,
        TREASURE_CARDS_LOOT,
        WORLD_BOSS_OPERATION,
    }

    /// <summary>
    /// Function ids of the unlock table (player_func_unlock) that the code names. Most callers pass
    /// the raw id instead.
    /// </summary>
    public static class FuncId
    {
        public const int PET = 4;               // pet button
        public const int STRENGTH = 5;          // pet level-up
        public const int PARAMETER = 6;         // pet attribute shuffle
        public const int SMITHY1 = 9;           // smithy button
        public const int SMITHY2 = 11;          // smithy strengthen
        public const int SETTING = 13;          // smithy gem setting
        public const int SEND_FLOWER = 31;      // flower leaderboard tab
        public const int ALCHEMY_GOLD_COIN = 32;
        public const int ROB = 35;
        public const int MINE = 36;
        public const int ALCHEMY_HONOR = 40;
    }

    /// <summary>
    /// Town functions that open with a quest; the values are their function ids, the single arena and
    /// the ruin sharing theirs with the protocol's FunctionCode.
    /// </summary>
    public enum QuestUnlockType
    {
        SingleArena = (int)Com.BradeRio.MoeOfLegends.GameServer.Protocol.FunctionCode.PVP_ARENA,
        Ruin = (int)Com.BradeRio.MoeOfLegends.GameServer.Protocol.FunctionCode.RUIN,
        ShootWild = 3,
    }
    #endregion

    #region Inspector fields
    public string lang = "enUS";
    public string publishId = "dev";
    public string patchURL = string.Empty;
    public UICamera uiCamera;
    #endregion

    /// <summary>
    /// The installed resources' patch version, kept across starts.
    /// </summary>
    public int resVersion {
        get { return PlayerPrefs.GetInt("res_version", 0); }
        set { PlayerPrefs.SetInt("res_version", value); }
    }

    #region Managers
    public MOLTokens tokens;
    public MOLPlayer player;
    public MOLHero hero;
    public MOLQuest quest;
    public MOLFriend friend;
    public MOLGuide guide;
    public MOLLeaderboard leaderboard;
    public MOLCooldowns cooldowns;
    public MOLStorage storage;
    #endregion

    #region Persistent panels (they assign themselves)
    public MainPanel mainPanel;
    public LoadingPanel loadingPanel;
    public FightBarPanel fightBarPanel;
    public NumboardPanel numboardPanel;
    public MaskPanel maskPanel;
    public GuidePanel guidePanel;
    public InventoryRewardPanel invRewardPanel;
    public NameboardPanel nameboardPanel;
    public InventoryNoticePanel invNoticePanel;
    #endregion

    #region Network
    public MessageDispatcher gameMsgDispatcher;

    public MessageMan msgMan {
        get { return gameMsgDispatcher != null ? gameMsgDispatcher.msgMan : null; }
    }
    #endregion

    /// <summary>
    /// Sent in PlayerGetRoleListRequest.ClientVersion; one byte per part of the version, 1.1.1.2.
    /// </summary>
    private const long CLIENT_VERSION = 16843778L;

    /// <summary>
    /// Seconds to wait for the Roc LoginResponse before the login counts as failed.
    /// </summary>
    private const float LOGIN_TIME_OUT = 10f;

    public static readonly Color INVENTORY_ATTRIBUTE_ADVANCE_COLOR = new Color(0x43 / 255f, 0xff / 255f, 0x3e / 255f, 1f);

    private const string LOGIN_WIDGET_NAME = "panel_login2";

    /// <summary>
    /// Unscaled time (Time.realtimeSinceStartup) at which each lock frees itself.
    /// </summary>
    private readonly Dictionary<DoingThing, float> doingExpireTimes = new Dictionary<DoingThing, float>();

    private Action<bool, string> loginCallback = null;
    private float loginDeadline = 0f;
    private string serverId = string.Empty;

    #region Public methods
    public static string getVersion() {
        return string.Format("{0}.{1}.{2}.{3}", (CLIENT_VERSION >> 24) & 0xff, (CLIENT_VERSION >> 16) & 0xff, (CLIENT_VERSION >> 8) & 0xff, CLIENT_VERSION & 0xff);
    }

    /// <summary>
    /// The colour as the six hex digits NGUI reads inside "[...]" in a label's text.
    /// </summary>
    public static string getColorSymbolForUILabel(Color color) {
        Color32 c = color;
        return string.Format("{0:x2}{1:x2}{2:x2}", c.r, c.g, c.b);
    }

    /// <summary>
    /// Connects to the game server and sends the Roc login. The callback runs once: with false when
    /// the connection fails, the server refuses the login or no answer comes within LOGIN_TIME_OUT,
    /// and with true once the LoginResponse has given the session.
    /// </summary>
    public void login(string serverId, string host, ushort port, string username, string data, string zone, Action<bool, string> callback) {
        this.serverId = serverId;
        this.loginCallback = callback;

        // A new session numbers from scratch; blocks left unacknowledged by an old one are dropped.
        resetMessageMan();
        gameMsgDispatcher.hostname = host;
        gameMsgDispatcher.port = port;
        gameMsgDispatcher.userId = string.Empty;
        gameMsgDispatcher.sessionId = string.Empty;

        Debug.Log(string.Format("Login to server {0} at {1}:{2}, zone {3}.", serverId, host, port, zone));
        object result = gameMsgDispatcher.login(host, port, username, data, zone);
        // The socket dispatcher answers false when it could not connect; otherwise the answer is
        // the LoginResponse, which arrives through onLoginResponse.
        if (result == null || (result is bool && !(bool)result)) {
            finishLogin(false, Util._("Connect to the game server failed."));
            return;
        }
        loginDeadline = Time.realtimeSinceStartup + LOGIN_TIME_OUT;
    }

    /// <summary>
    /// Ends the session: the dispatcher stops, every request lock, the managers' state and the
    /// session's widgets are dropped, and the login screen is shown again.
    /// </summary>
    public void logout() {
        loginCallback = null;
        if (gameMsgDispatcher != null) {
            gameMsgDispatcher.stop();
        }
        resetMessageMan();
        doingExpireTimes.Clear();

        // Scenes first, so their leave() still finds the managers and panels.
        if (Util.sceneMan != null) {
            Util.sceneMan.reset();
        }
        closeSessionWidgets();

        toggleNetworkMessages(false);
        destroyManagers();
        createManagers();
        toggleNetworkMessages(true);
        // A fresh SettingMan, as a new start has: the old one keeps this player's guide and FAQ progress.
        SettingMan settings = Util.settingMan;
        settings.gameObject.AddComponent<SettingMan>().platform = settings.platform;
        Destroy(settings);

        // The login screen may already be up (the platform account can log off there).
        if (GameObject.Find("/UI Root (2D)/" + LOGIN_WIDGET_NAME) == null) {
            Util.nguiExtraMan.showWidget("UI/" + LOGIN_WIDGET_NAME, LOGIN_WIDGET_NAME);
        }
    }

    public bool isDoing(DoingThing thing) {
        float expireTime;
        if (doingExpireTimes.TryGetValue(thing, out expireTime)) {
            if (Time.realtimeSinceStartup < expireTime) {
                return true;
            }
            doingExpireTimes.Remove(thing);
        }
        return false;
    }

    /// <summary>
    /// Locks the thing for the given seconds of unscaled time, or until clearDoing. Setting it again
    /// renews the time-out.
    /// </summary>
    public void setDoing(DoingThing thing, float seconds) {
        doingExpireTimes[thing] = Time.realtimeSinceStartup + seconds;
    }

    public void clearDoing(DoingThing thing) {
        doingExpireTimes.Remove(thing);
    }

    public bool isSingleArenaUnlocked() {
        return isFuncUnlock((int)QuestUnlockType.SingleArena);
    }

    public bool isRuinUnlocked() {
        return isFuncUnlock((int)QuestUnlockType.Ruin);
    }

    public bool isShotWildUnlocked() {
        return isFuncUnlock((int)QuestUnlockType.ShootWild);
    }

    public bool isRobUnlocked() {
        return isFuncUnlock(FuncId.ROB);
    }

    public bool isMineUnlocked() {
        return isFuncUnlock(FuncId.MINE);
    }

    public bool isAlchemyGoldCoinUnlocked() {
        return isFuncUnlock(FuncId.ALCHEMY_GOLD_COIN);
    }

    public bool isAlchemyHonorUnlocked() {
        return isFuncUnlock(FuncId.ALCHEMY_HONOR);
    }

    /// <summary>
    /// A function is unlocked when the hero has reached its requireRoleLevel and, if it names a
    /// requireQuestId, that main quest is done (the lowest open main quest is past it). A function
    /// without a row in the table is always unlocked.
    /// </summary>
    public static bool isFuncUnlock(int funcId) {
        int unlockLevel;
        return isFuncUnlock(funcId, out unlockLevel);
    }

    public static bool isFuncUnlock(int funcId, out int unlockLevel) {
        PlayerFuncUnlockConf.Info info = getFuncUnlockInfo(funcId);
        if (info == null) {
            unlockLevel = 0;
            return true;
        }
        unlockLevel = info.requireRoleLevel;
        return isLevelReached(info) && isQuestCompleted(info);
    }

    public static int getFuncUnlockLevel(int funcId) {
        PlayerFuncUnlockConf.Info info = getFuncUnlockInfo(funcId);
        return info != null ? info.requireRoleLevel : 0;
    }

    /// <summary>
    /// The reason the function is still locked: the role level it needs, else the quest it needs.
    /// </summary>
    public static string getNotUnlockTipTxt(int funcId, string funcName) {
        PlayerFuncUnlockConf.Info info = getFuncUnlockInfo(funcId);
        if (info == null) {
            return string.Empty;
        }
        if (isLevelReached(info) && !isQuestCompleted(info)) {
            string questName = info.requireQuestId.ToString();
            if (Util.confMan.questBaseConf.getUniqueIdMap().ContainsKey(info.requireQuestId)) {
                questName = Util.confMan.questBaseConf.getInfoById(info.requireQuestId).name;
            }
            return string.Format(Util._("require complete quest\"{0}\""), questName);
        }
        return string.Format(Util._("Unlock {0} require role lv.{1}"), funcName, info.requireRoleLevel);
    }

    /// <summary>
    /// Shows each object whose function is unlocked and hides the others; ids and objects pair by
    /// position.
    /// </summary>
    public static void funcUnlockDetection(int[] funcIds, GameObject[] gos) {
        for (int i = 0, cnt = Math.Min(funcIds.Length, gos.Length); i < cnt; ++i) {
            if (gos[i] != null) {
                gos[i].SetActive(isFuncUnlock(funcIds[i]));
            }
        }
    }

    public void onSceneChanged(SceneMan.SceneType oldSceneType, SceneMan.SceneType newSceneType, int slot) {
        if (mainPanel != null && mainPanel) {
            mainPanel.onSceneChanged(oldSceneType, newSceneType, slot);
        }
    }

    /// <summary>
    /// Ends the fight whose closing dialogue has been played: the fight scene poses the winners at
    /// dummyTr, opens the result panel and reports the result.
    /// </summary>
    public void finishFight(bool isEnemyOver, Transform dummyTr) {
        FightScene2 fightScene = null;
        foreach (SceneMan.SceneDef sceneDef in Util.sceneMan.CurrentScenes) {
            if (sceneDef != null && sceneDef.scene is FightScene2) {
                fightScene = sceneDef.scene as FightScene2;
            }
        }
        if (fightScene != null) {
            fightScene.finishFight(isEnemyOver, dummyTr);
        } else {
            Debug.LogError("Finish fight without a fight scene.");
        }
    }
    #endregion

    #region from MonoBehaviour
    internal void Awake() {
        Util.gameMan = this;

        // Before the first scene's views wake, so that their _("...") texts are translated.
        setupLanguage();
        createManagers();

        if (gameMsgDispatcher == null) {
            GameObject dispatcherGo = new GameObject("game_msg_dispatcher");
            gameMsgDispatcher = dispatcherGo.AddComponent<SocketMessageDispatcher>();
        }
        // A dispatcher placed in the scene may not have woken yet; it keeps a MessageMan it finds.
        if (gameMsgDispatcher.msgMan == null) {
            gameMsgDispatcher.msgMan = new MessageMan();
            gameMsgDispatcher.msgMan.Dispatcher = gameMsgDispatcher;
        }
        gameMsgDispatcher.errorReceiver = this.gameObject;
        toggleNetworkMessages(true);
    }

    internal void Start() {
        setupNGUIExtraMan();
    }

    internal void Update() {
        if (loginCallback != null && Time.realtimeSinceStartup >= loginDeadline) {
            gameMsgDispatcher.stop();
            finishLogin(false, Util._("Connect to the game server failed."));
        }
    }

    internal void OnDestroy() {
        // The dispatcher may have gone first when the scene closes; its handler table goes with it.
        if (msgMan != null) {
            toggleNetworkMessages(false);
        }
        if (Util.gameMan == this) {
            Util.gameMan = null;
        }
    }
    #endregion

    #region Dispatcher messages (sent by SendMessage to errorReceiver)
    /// <summary>
    /// The dispatcher gave up reconnecting: the session is over.
    /// </summary>
    private void onNetworkFault(string info) {
        Debug.LogWarning("Network fault: " + info);
        if (Util.nguiExtraMan.uiNotice != null) {
            Util.nguiExtraMan.uiNotice.showPrompt(Util._("Your connection is broken."), false, false, Color.clear, Color.clear, delegate(object userData) {
                logout();
            });
        } else {
            logout();
        }
    }
    #endregion

    #region Network messages
    /// <summary>
    /// Registers (or removes) the handlers GameMan and its managers answer. Removal is immediate, so
    /// a removal followed by a registration of the same handler keeps it.
    /// </summary>
    private void toggleNetworkMessages(bool isRegister) {
        switch (gameMsgDispatcher.messageType) {
        case MessageDispatcher.MessageType.THRIFT:
            toggleMessage(isRegister, (byte)Org.ValvoLix.Roc.Protocol.Thrift.MajorId.ROC, (int)Org.ValvoLix.Roc.Protocol.Thrift.RocMinorId.LOGIN_RES, onLoginResponse,
                ThriftSerializerPool.getInstance().getSerializer<Org.ValvoLix.Roc.Protocol.Thrift.LoginResponse>().deserialize);
            break;
        case MessageDispatcher.MessageType.PROTOBUF:
            toggleMessage(isRegister, (byte)org.valvolix.roc.protocol.protobuf.MajorId.MAJOR_ID_ROC, (int)org.valvolix.roc.protocol.protobuf.RocMinorId.MINOR_ID_ROC_LOGIN_RES, onLoginResponse,
                ProtobufSerializerPool.getInstance().getSerializer<org.valvolix.roc.protocol.protobuf.LoginResponse>().deserialize);
            break;
        }
        // The managers' game messages. The storage goes first: the other handlers of an inventory
        // notify read the storage it has updated.
        if (isRegister) {
            storage.registerNetworkMessage();
            tokens.registerNetworkMessage();
            player.registerNetworkMessage();
            hero.registerNetworkMessage();
            quest.registerNetworkMessage();
            friend.registerNetworkMessage();
            guide.registerNetworkMessage();
            leaderboard.registerNetworkMessage();
            cooldowns.registerNetworkMessage();
            FightScene2.registerNetworkMessage();
        } else {
            storage.unregisterNetworkMessage();
            tokens.unregisterNetworkMessage();
            player.unregisterNetworkMessage();
            hero.unregisterNetworkMessage();
            quest.unregisterNetworkMessage();
            friend.unregisterNetworkMessage();
            guide.unregisterNetworkMessage();
            leaderboard.unregisterNetworkMessage();
            cooldowns.unregisterNetworkMessage();
            FightScene2.unregisterNetworkMessage();
        }
    }

    private void toggleMessage(bool isRegister, byte majorId, int minorId, MessageMan.MessageCallback callback, MessageMan.MessageDecodeCallback decodeCallback) {
        if (isRegister) {
            msgMan.addMessageCallback(majorId, minorId, callback, decodeCallback);
        } else {
            msgMan.removeMessageCallback(majorId, minorId, callback, decodeCallback, true);
        }
    }

    private bool onLoginResponse(byte majorId, int minorId, object msg) {
        bool isOk;
        string userId;
        string sessionId;
        var thriftResponse = msg as Org.ValvoLix.Roc.Protocol.Thrift.LoginResponse;
        var protobufResponse = msg as org.valvolix.roc.protocol.protobuf.LoginResponse;
        if (thriftResponse != null) {
            isOk = thriftResponse.ErrorCode == Org.ValvoLix.Roc.Protocol.Thrift.LoginErrorCode.OK;
            userId = thriftResponse.UserId;
            sessionId = thriftResponse.SessionId;
        } else if (protobufResponse != null) {
            isOk = protobufResponse.errorCode == org.valvolix.roc.protocol.protobuf.LoginResponse.ErrorCode.Success;
            userId = protobufResponse.userId;
            sessionId = protobufResponse.sessionId;
        } else {
            Debug.LogError("Receive an interrupted LoginResponse message.");
            return true;
        }

        if (loginCallback == null) {
            // No login is waiting (it timed out or was abandoned).
            return true;
        }
        if (isOk) {
            // Game messages carry this session from now on.
            gameMsgDispatcher.userId = userId;
            gameMsgDispatcher.sessionId = sessionId;
            gameMsgDispatcher.start();
            finishLogin(true, Util._("Login succeed."));
        } else {
            gameMsgDispatcher.stop();
            finishLogin(false, Util._("Login failed. Please check your username and password."));
        }
        return true;
    }
    #endregion

    #region Private methods
    private void finishLogin(bool result, string msg) {
        Action<bool, string> callback = loginCallback;
        loginCallback = null;
        Debug.Log(string.Format("Login to server {0}: {1}", serverId, msg));
        if (callback != null) {
            callback(result, msg);
        }
    }

    /// <summary>
    /// Forgets the sequence state of the last session: queued blocks and the last server number.
    /// The handler table stays.
    /// </summary>
    private void resetMessageMan() {
        MessageMan man = msgMan;
        if (man == null) {
            return;
        }
        foreach (MessageMan.MessageBlock block in man.OuputMessageDeque) {
            man.msgPackagePool.release(block.msgPackage);
        }
        man.OuputMessageDeque.Clear();
        man.setInputMagicNumber(-1);
    }

    private void createManagers() {
        tokens = gameObject.AddComponent<MOLTokens>();
        tokens.nomoregodsStr = Util._("Dear~Your gold coins is not enough~Come on recharge~");
        player = gameObject.AddComponent<MOLPlayer>();
        hero = gameObject.AddComponent<MOLHero>();
        quest = gameObject.AddComponent<MOLQuest>();
        friend = gameObject.AddComponent<MOLFriend>();
        guide = gameObject.AddComponent<MOLGuide>();
        guide.isGuideActivated = true;
        leaderboard = gameObject.AddComponent<MOLLeaderboard>();
        cooldowns = gameObject.AddComponent<MOLCooldowns>();
        storage = new MOLStorage();
    }

    private void destroyManagers() {
        Destroy(tokens);
        Destroy(player);
        Destroy(hero);
        Destroy(quest);
        Destroy(friend);
        Destroy(guide);
        Destroy(leaderboard);
        Destroy(cooldowns);
        storage = null;
    }

    /// <summary>
    /// Closes what the session opened: every widget under the 2D and 3D UI roots except the ones
    /// the scene keeps (notice, tooltip, limit, loading and mask panels, the background and the login
    /// screen itself), and forgets the panels that registered here.
    /// </summary>
    private void closeSessionWidgets() {
        NGUIExtraMan nguiExtraMan = Util.nguiExtraMan;
        List<NGUIExtraWidget> sessionWidgets = new List<NGUIExtraWidget>();
        bool hasPushedWidgets = false;
        bool hasPushedWidgets3D = false;
        UIRoot[] roots = { nguiExtraMan.uiRoot, nguiExtraMan.uiRoot3D };
        for (int i = 0; i < roots.Length; ++i) {
            if (roots[i] == null) {
                continue;
            }
            foreach (Transform child in roots[i].transform) {
                NGUIExtraWidget widget = child.GetComponent<NGUIExtraWidget>();
                if (widget == null || isSceneWidget(widget)) {
                    continue;
                }
                // Pushed widgets are closed by popping their stack, the others one by one.
                if (i == 0 && nguiExtraMan.isWidgetInStack(widget.name)) {
                    hasPushedWidgets = true;
                } else if (i == 1 && nguiExtraMan.isWidget3DInStack(widget.name)) {
                    hasPushedWidgets3D = true;
                } else {
                    sessionWidgets.Add(widget);
                }
            }
        }
        if (hasPushedWidgets) {
            nguiExtraMan.popAllWidgets();
        }
        if (hasPushedWidgets3D) {
            nguiExtraMan.popAllWidgets3D();
        }
        foreach (NGUIExtraWidget widget in sessionWidgets) {
            nguiExtraMan.destroyWidget(widget);
        }
        mainPanel = null;
        fightBarPanel = null;
        nameboardPanel = null;
        numboardPanel = null;
        invNoticePanel = null;
        guidePanel = null;
        invRewardPanel = null;
    }

    private bool isSceneWidget(NGUIExtraWidget widget) {
        NGUIExtraMan nguiExtraMan = Util.nguiExtraMan;
        return widget == nguiExtraMan.uiNotice || widget == nguiExtraMan.uiTooltip || widget == nguiExtraMan.uiLimit
            || widget == loadingPanel || widget == maskPanel
            || widget.name == "panel_background" || widget.name == LOGIN_WIDGET_NAME;
    }

    /// <summary>
    /// Registers the three translation tables and switches I18n to the configured language.
    /// </summary>
    private void setupLanguage() {
        if (!I18n.Lang2Translator.ContainsKey("th_TH")) {
            I18n.Lang2Translator.Add("th_TH", new l10n_th_th());
        }
        if (!I18n.Lang2Translator.ContainsKey("ko_KR")) {
            I18n.Lang2Translator.Add("ko_KR", new l10n_ko_ko());
        }
        if (!I18n.Lang2Translator.ContainsKey("zh_CN")) {
            I18n.Lang2Translator.Add("zh_CN", new l10n_zh_CN_zh_CN());
        }
        // Any other language keeps the untranslated (English) texts.
        if (I18n.Lang2Translator.ContainsKey(lang)) {
            I18n.lang = lang;
        }
        Util.nguiExtraMan.initialize(lang);
    }

    /// <summary>
    /// Gives NGUIExtraMan the UI cameras and the notice, tooltip and limit widgets of the scene.
    /// </summary>
    private void setupNGUIExtraMan() {
        NGUIExtraMan nguiExtraMan = Util.nguiExtraMan;
        foreach (UICamera camera in FindObjectsOfType(typeof(UICamera))) {
            if (camera.gameObject.layer == Util.NGUI_LAYER && uiCamera == null) {
                uiCamera = camera;
            } else if (camera.gameObject.layer == Util.NGUI2_LAYER && nguiExtraMan.uiCamera3D == null) {
                nguiExtraMan.uiCamera3D = camera;
            }
        }
        if (nguiExtraMan.uiCamera == null && uiCamera != null) {
            nguiExtraMan.uiCamera = uiCamera;
        }
        if (nguiExtraMan.uiNotice == null) {
            nguiExtraMan.uiNotice = FindObjectOfType(typeof(NGUIExtraNotice)) as NGUIExtraNotice;
        }
        if (nguiExtraMan.uiTooltip == null) {
            nguiExtraMan.uiTooltip = FindObjectOfType(typeof(NGUIExtraTooltip)) as NGUIExtraTooltip;
            nguiExtraMan.uiTooltip.setup(nguiExtraMan.uiCamera, nguiExtraMan.uiRoot, 0);
        }
        if (nguiExtraMan.uiLimit == null) {
            nguiExtraMan.uiLimit = FindObjectOfType(typeof(NGUIExtraLimit)) as NGUIExtraLimit;
        }
        if (maskPanel == null) {
            maskPanel = FindObjectOfType(typeof(MaskPanel)) as MaskPanel;
        }
    }

    private static PlayerFuncUnlockConf.Info getFuncUnlockInfo(int funcId) {
        if (Util.confMan == null) {
            return null;
        }
        PlayerFuncUnlockConf.Info info;
        Util.confMan.playerFuncUnlockConf.getUniqueFuncIdMap().TryGetValue(funcId, out info);
        return info;
    }

    private static bool isLevelReached(PlayerFuncUnlockConf.Info info) {
        int level = (Util.gameMan != null && Util.gameMan.hero != null) ? Util.gameMan.hero.level : 0;
        return level >= info.requireRoleLevel;
    }

    /// <summary>
    /// Main quests are done in id order, so a quest is completed once the lowest open main quest
    /// has a higher id (the same rule MOLGuide uses for its quest bounds).
    /// </summary>
    private static bool isQuestCompleted(PlayerFuncUnlockConf.Info info) {
        if (info.requireQuestId == 0) {
            return true;
        }
        if (Util.gameMan == null || Util.gameMan.quest == null) {
            return false;
        }
        return info.requireQuestId < Util.gameMan.quest.minMainQuestCode();
    }
    #endregion
}

/*
 * Keeps the client's copy of the player's quests, achievements and activities, and answers UI
 * questions about them. Server messages are routed by registerNetworkMessage to the handlers at
 * the end of the class. Those handlers fill the quests, achievements and activities collections,
 * and they recompute some counters on the client from the hero level and the pet storage. The
 * query methods scan these collections against the quest config to find claimable rewards or the
 * lowest-coded quest. getReward and traceQuest act on a player's choice: one sends a request, the
 * other walks to an NPC or opens the panel where a condition can be worked on. Requests set a
 * pending flag on GameMan, and the matching response handlers clear it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using UnityEngine;
using Object = UnityEngine.Object;
using MoeOfLegends;

/// <summary>
/// All player state sits in instance fields, so the instance whose handlers are registered is the
/// one the UI must read. registerNetworkMessage and unregisterNetworkMessage list the same fourteen
/// message ids and handlers, so any handler added to one list needs a matching entry in the other.
/// </summary>
public class MOLQuest : MonoBehaviour
{
    /// <summary>
    /// Values are matched against the condType numbers in the achievement config. The first
    /// fourteen members take 0 through 13 by implicit numbering, and the last five are pinned to 51
    /// through 55. Only HAVE_QUALITY_HERO and SUMMONER_LEVEL get counters computed on the client in
    /// this class.
    /// </summary>
    public enum AchievementConditionType
    {
        HAVE_QUALITY_HERO = 0, // 装备英雄品质，参数1表示品质(紫、金、红、以上), 参数2表示职业(0未知  1猎手 2破坏 3魔法  999代表随意)
        /// <summary>
        /// Numbered implicitly as 1. Inserting a member above it would shift every value up to
        /// SHOOT_WILD, and config numbers would then map to the wrong members.
        /// </summary>
        PET_LEVELUP,           // 英雄升级，参数1表示英雄等级
        INVENTORY_SYNTHESIS,   // 合成，参数表示acc
        INVENTORY_STRENGTHEN,  // 强化，参数表示acc
        CHALLENGE_TEAM,        // 挑战，参数表示队伍id
        CHARPTER_GET_STAR,     // 章节得星，参数1表示章节id, 参数2表示星星数
        SILVER_COINS_FROM_ROB, // 抢夺银币, 参数1表示银币数
        SILVER_COINS_FROM_MINE,// 矿工银币, 参数1表示银币数
        SINGLE_ARENA_WIN,      // 竞技场，参数1表示胜利次数
        RUIN_COINS_FROM_RUIN,  // 服饰遗迹完成, 参数1表示获取场景战币数
        WANTED_QUEST_FINISH,   // 悬赏任务完成, 参数1表示任务数
        /// <summary>
        /// Value 11. Its counter is overwritten with the local hero level on enter-game, on
        /// achievement notifications and on both hero notifications.
        /// </summary>
        SUMMONER_LEVEL,        // 召唤师等级，参数1表示召唤师等级
        WORLD_BOSS_FINISH,     // 征服世界BOSS，参数1表示BOSS数
        SHOOT_WILD,            // 射击荒野，参数1次数
        /// <summary>
        /// Values 14 through 50 have no member. A config number in that gap casts to an unnamed
        /// value that matches no case in the switches below.
        /// </summary>
        FIRST_RECHARGE = 51,   // 累计充值，因为累计充值到一定额度的时候增加了一些引导任务，为了将引导任务的ID单独区分开
        FIVE_STAR = 52,        // 五星好评
        BIND_DATA = 53,        // 绑定手机
        INVITATION = 54,       // 邀请有礼
        LOGIN = 55,            // 登录游戏
    }

    /// <summary>
    /// Compared, as an int, with the type field of quest config entries in the reward checks and in
    /// the lowest-code scans.
    /// </summary>
    public enum QuestType
    {
        MAIN   = 1,
        DAILY  = 2,
        WANTED = 3,
    }

    /// <summary>
    /// Every value is given explicitly, so reordering members does not change the numbers that
    /// config condType values map to. traceQuest has a case for every member except
    /// INVENTORY_SETTING, AREA_ROB_REFRESH and TECHNOLOGY_LEVELUP.
    /// </summary>
    public enum ConditionType
    {
        CHALLENGE_TEAM         = 0,
        INVENTORY_STRENGTHEN   = 1,
        INVENTORY_SETTING      = 2,
        INVENTORY_REFINEMENT   = 3,
        INVENTORY_DISJOINT     = 4,
        INVENTORY_SYNTHESIS    = 5,
        AREA_MINE_ATTACK       = 6,
        AREA_MINE_HIDE         = 7,
        AREA_MINE_DOUBLE       = 8,
        AREA_ROB_ATTACK        = 9,
        AREA_ROB_REFRESH       = 10,
        TOKEN_ALCHEMY          = 11,
        WORLD_BOSS_ENTER       = 12,
        RUIN_FIGHT             = 13,
        ARENA_SINGLE_FIGHT     = 14,
        PET_LEVELUP            = 15,
        PET_UPGRADE            = 16,
        CHALLENGE_MOP_UP       = 17,
        ARENA_SINGLE_WIN_COMBO = 18,
        TECHNOLOGY_LEVELUP     = 19,
        INVENTORY_BUY          = 20,
        FRIEND_KISS            = 21,
        CHECK_IN               = 22,
        ACCEPT_WANTED_QUEST    = 23,
        /// <summary>
        /// Quests with this condition get their Counter replaced on the client. onQuestNotify uses
        /// the hero level, and both hero notification handlers use the level carried in the
        /// message.
        /// </summary>
        ROLE_LEVEL             = 24,
        WORSHIP                = 25,
        ARENA_SINGLE_INFO      = 26,
        SHOOT_WILD             = 27,
    }

    /// <summary>
    /// These four settings are static and not readonly, so a write from anywhere changes the value
    /// for every instance.
    /// </summary>
    public static int   WANTED_QUEST_NUMBER        = 4;   // 每次刷新悬赏任务数量
    public static int   WANTED_QUEST_MAX_FINISH_COUNT = 10;  // 每天最多可以完成的悬赏任务数
    public static int   WANTED_QUEST_REFRESH_PRICE    = 5;   // 悬赏任务刷新价格(元宝)
    public static int   FREE_REFRESH_COUNT            = 2;   // 免费刷新次数

    /// <summary>
    /// Indexed by quality. Index 0 gives a multiplier of 0.
    /// </summary>
    public static readonly float[] QUALITY_KERNELS    = { 0.0f, 0.66f, 0.8f, 1f, 1.2f, 1.33f, 1.5f };  // 品质对应的倍数

    public bool fiveStars                  = false;                 // 是否评价
    public bool cellPhoneBind              = false;                 // 是否绑定手机
    public bool facebookInvitation         = false;                 // Facebook是否邀请好友
    /// <summary>
    /// Set to true when an achievement pop-up is shown in onQuestAchievementNotify. No method in
    /// this class sets it back to false.
    /// </summary>
    public bool isAchievementCompleted     = false;              // 是否有成就完成
    /// <summary>
    /// Set by onActivityConditionNotify and reset by every OK onActivityInfoResponse. It therefore
    /// records whether any condition notification has arrived since the last activity refresh.
    /// </summary>
    public bool isActivityConditionCompleted = false;            // 是否有活动条件完成

    /// <summary>
    /// Keys are compared with PIDEqualityComparer, so two PID values with equal content find the
    /// same quest.
    /// </summary>
    public readonly Dictionary<PID, QuestInfo> quests = 
        new Dictionary<PID, QuestInfo>(new PIDEqualityComparer());

    public int acceptWantedQuality = -1;
    /// <summary>
    /// Keyed by AchievementCode with the default int comparer. onPlayerEnterGameResponse creates an
    /// entry for every configured achievement, and notifications replace entries with the received
    /// objects. A reference kept to an older entry stops receiving counter updates once a
    /// notification replaces it.
    /// </summary>
    public readonly Dictionary<int, QuestAchievementInfo> achievements = 
        new Dictionary<int, QuestAchievementInfo>();
    /// <summary>
    /// Replaced by reference when an OK activity info response carries a list. Reward responses
    /// change conditions inside it in place.
    /// </summary>
    public List<ActivityInfo> activities = new List<ActivityInfo>();
    /// <summary>
    /// Controls whether the achievement completion pop-up is shown.
    /// </summary>
    public bool isPushComplete             = true;

    // 当前角色是否有可以提示的日常任务

    public bool canGetDailyQuestReward()
    {       
        // Same test as canGetQuestReward with QuestType.DAILY. Any single match returns true, so
        // the dictionary's enumeration order does not change the result, and an empty dictionary
        // gives false.
        foreach (var q in quests.Values) {
            // Assumes every quest code has a config entry, because info is read without a null
            // check.
            var info = Util.confMan.questBaseConf.getInfoById(q.QuestCode);
            // A daily quest can be claimed once its counter reaches condCount. Counters above the
            // target also qualify.
            if(info.type == (int)QuestType.DAILY && q.Counter >= info.condCount)
                return true;
        }
        return false;
    }

    /// <summary>
    /// questType is compared with the config type as a raw int. Example: a quest with Counter 5 and
    /// condCount 3 qualifies, while Counter 2 does not. A type number that no config entry uses
    /// always gives false.
    /// </summary>
    public bool canGetQuestReward(int questType)
    {
        foreach(var q in quests.Values) {
            var info = Util.confMan.questBaseConf.getInfoById(q.QuestCode);
            if(info.type == questType && q.Counter >= info.condCount)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the id of the config entry found for each quest rather than the quest's own
    /// QuestCode field. Example: main quests whose entries have ids 1005 and 1002 give 1002.
    /// </summary>
    public int minMainQuestCode()
    {
        // Returns int.MaxValue when there is no main quest.
        int result = int.MaxValue;
        foreach (var q in quests.Values) {
            var info = Util.confMan.questBaseConf.getInfoById(q.QuestCode);
            if (info.type == (int)QuestType.MAIN && result > info.id){
                result = info.id;
            }
        }
        return result;
    }

    /// <summary>
    /// Same scan as minMainQuestCode, but it returns the QuestInfo object instead of the id.
    /// Because resultCode starts at int.MaxValue and the test is strict, an entry whose id is
    /// exactly int.MaxValue is never selected.
    /// </summary>
    public QuestInfo minMainQuest()
    {
        // Returns null when there is no main quest. When several quests share the same lowest
        // code, the first one found is kept.
        QuestInfo result = null;
        int resultCode = int.MaxValue;
        foreach (var q in quests.Values) {
            var info = Util.confMan.questBaseConf.getInfoById(q.QuestCode);
            if (info.type == (int)QuestType.MAIN && resultCode > info.id){
                resultCode = info.id;
                result = q;
            }
        }
        return result;
    }

    /// <summary>
    /// Mirror of minMainQuestCode filtered on QuestType.WANTED. Example: wanted entries with ids
    /// 3007 and 3004 give 3004.
    /// </summary>
    public int minWantedQuestCode()
    {
        // Returns int.MaxValue when there is no wanted quest.
        int result = int.MaxValue;
        foreach (var q in quests.Values) {
            var info = Util.confMan.questBaseConf.getInfoById(q.QuestCode);
            if (info.type == (int)QuestType.WANTED && result > info.id) {
                result = info.id;
            }
        }
        return result;
    }

    // 最小的悬赏任务, 如果没有则返回式null

    public QuestInfo minWantedQuest()
    {
        // Strict comparison keeps the first quest met among equal ids, and which quest comes first
        // follows the dictionary's enumeration order.
        QuestInfo result = null;
        int resultCode = int.MaxValue;
        foreach (var q in quests.Values) {
            var info = Util.confMan.questBaseConf.getInfoById(q.QuestCode);
            if (info.type == (int)QuestType.WANTED && resultCode > info.id){
                resultCode = info.id;
                result = q;
            }
        }
        return result;        
    }

    /// <summary>
    /// Asks for a finished quest's reward (answered by QuestGetRewardResponse); nothing is sent
    /// while the last quest operation still waits for its answer.
    /// </summary>
    public void getReward(int questCode)
    {
        // While the flag is set, the request is dropped without any notice, so a repeated tap does
        // nothing.
        if (Util.gameMan.isDoing(GameMan.DoingThing.QUEST_OPERATION))
            return;
        QuestGetRewardRequest req = new QuestGetRewardRequest();
        req.QuestCode = questCode;
        // MajorId and MinorId from the request choose the route, and the body is written with the
        // pooled serializer for QuestGetRewardRequest.
        Util.gameMan.msgMan.send(req.MajorId, req.MinorId, req, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<QuestGetRewardRequest>());
        // The flag is set only after the send. onQuestGetRewardResponse clears it for any decoded
        // response, and the wanted-quest response handlers clear the same flag.
        Util.gameMan.setDoing(GameMan.DoingThing.QUEST_OPERATION, 5f);
    }

    /// <summary>
    /// Sends the player to where a quest condition can be worked on. condType is cast to
    /// ConditionType, and values with no case do nothing. Nothing happens outside the main city
    /// except the notice.
    /// </summary>
    public void traceQuest(int condType, int condParam1, int condParam2, QuestType questType = QuestType.MAIN)
    {
        // Only the first entry of the current scene types is checked. Any scene other than the
        // main city shows the same notice and skips the whole switch.
        if(Util.sceneMan.CurrentSceneTypes[0] != SceneMan.SceneType.MainCity)
        {
            Util.nguiExtraMan.uiNotice.showNotice(Util._("You are in fight"), Color.clear, Color.clear);
            return;
        }
        // The int is cast without a range check. Numbers with no case fall through the switch and
        // nothing happens.
        switch((ConditionType)condType) {
        case ConditionType.CHALLENGE_TEAM:
        case ConditionType.CHALLENGE_MOP_UP:
            // challengeTeamInfo stays null and bCanGo stays false when condParam1 is negative,
            // because neither branch below runs, so the locked notice is shown.
            ChallengeTeamConf.Info challengeTeamInfo = null;
            bool bCanGo = false;
            // A positive condParam1 is used directly as a party id. Only wanted quests go on to
            // check whether the chapter is open, and every other quest type may go straight there.
            if(condParam1 > 0){
                challengeTeamInfo = Util.confMan.challengeTeamConf.getInfoByPartyId(condParam1);
                if(questType == QuestType.WANTED)
                {
                    // Assumes getInfoByPartyId found the party and that the chapter has at least
                    // one team, because index 0 is read directly.
                    List<ChallengeTeamConf.Info> challTeams = Util.confMan.challengeTeamConf.getInfoByChapterId(challengeTeamInfo.chapterId);
                    ChallengeExploitInfo challengeExploitInfo = null;
                    // Only the first team of the chapter is checked. The target may be entered if
                    // it is that first team, or if the first team already has at least one star.
                    Util.gameMan.player.challengeExploits.TryGetValue(challTeams[0].partyId, out challengeExploitInfo);
                    if(challTeams[0].partyId == condParam1 || (null != challengeExploitInfo && challengeExploitInfo.Star > 0))
                        bCanGo = true;
                } 
                else
                    bCanGo = true;
            } else if(condParam1 == 0){
                // With no party given, condParam2 of 1 selects the party with the literal id
                // below. Any other value picks the highest party the player has a record for
                // within that group.
                if(condParam2 == 1){
                    challengeTeamInfo = Util.confMan.challengeTeamConf.getInfoByPartyId(11000105);
                    bCanGo = true;
                } else {
                    int maxPartyId = 0;
                    foreach(KeyValuePair<int, ChallengeExploitInfo> pair in Util.gameMan.player.challengeExploits) {
                        // Integer division keeps only the digits above the lowest seven. For
                        // example, key 23000010 / 10000000 = 2. The highest matching key among the
                        // player's records is chosen.
                        if( pair.Key / 10000000 == condParam2 && pair.Key > maxPartyId)
                            maxPartyId = pair.Key;
                    }
                    // No record matches the requested group, so the map opens without a target and
                    // the switch is left before setup can use a null info.
                    if(maxPartyId == 0) {
                        Util.nguiExtraMan.showWidget("UI/panel_challenge_map", "panel_challenge_map", "FunctionWidget");
                        break;
                    } else {
                        // Example: records 21000003 and 23000010 both divide to group 2, so
                        // 23000010 is chosen and its chapter opens with that party selected.
                        challengeTeamInfo = Util.confMan.challengeTeamConf.getInfoByPartyId(maxPartyId);
                        bCanGo = true;
                    }
                }
            }

            // Reached with bCanGo false when condParam1 is negative, or when a wanted quest's
            // chapter still has its first team unplayed and unstarred.
            if(!bCanGo){
                Util.nguiExtraMan.uiNotice.showNotice(Util._( "The chapter is locked") , Color.clear, Color.clear);
            }
            else if(Util.sceneMan.CurrentSceneTypes[0] == SceneMan.SceneType.MainCity) {
                // The scene object at index 0 is cast to MainScene so that gotoNPC can be called
                // on it.
                MainScene mainScene = Util.sceneMan.CurrentScenes[0].scene as MainScene;
                // The panel is only built after the character reaches NPC 0, so challengeTeamInfo
                // is captured and read later in the callback.
                mainScene.gotoNPC(0, () => {
                    ChallengeMapPanel panel = Util.nguiExtraMan.showWidget("UI/panel_challenge_map", "panel_challenge_map", "FunctionWidget") as ChallengeMapPanel;
                    // A positive condParam1 names the exact party. Otherwise the party comes from
                    // the info chosen above.
                    panel.setup(challengeTeamInfo.chapterId, condParam1 > 0 ? condParam1 : challengeTeamInfo.partyId);
                });
            } else {
                // Same panel setup as the callback above, but run at once without walking to an
                // NPC.
                ChallengeMapPanel panel = Util.nguiExtraMan.showWidget("UI/panel_challenge_map", "panel_challenge_map", "FunctionWidget") as ChallengeMapPanel;
                panel.setup(challengeTeamInfo.chapterId, condParam1 > 0 ? condParam1 : challengeTeamInfo.partyId);
            }
            break;
        case ConditionType.INVENTORY_STRENGTHEN:
            // The loading variant hands the created widget to the callback, so setup runs only
            // once the widget exists. The tip-get button flag is cleared after setup.
            Util.nguiExtraMan.showWidgetWithLoading("UI/panel_smithy2", "panel_smithy2", (w) => {
                var p = w as SmithyPanel2;
                p.setup((int)SmithyPanel2.MenuType.STRENGTHEN, true, null);
                p.displayTipGetBtn = false;
            });
            break;
        case ConditionType.INVENTORY_SYNTHESIS:
            Util.nguiExtraMan.showWidgetWithLoading("UI/panel_smithy2", "panel_smithy2", (w) => {
                var p = w as SmithyPanel2;
                p.setup((int)SmithyPanel2.MenuType.SYNTHESIS, true, null);
                p.displayTipGetBtn = false;
            });
            break;
        case ConditionType.INVENTORY_REFINEMENT:
            // Refinement and disjoint use the synchronous showWidget and call setup at once on the
            // returned widget. Unlike the strengthen and synthesis cases, displayTipGetBtn is left
            // unchanged.
            SmithyPanel2 refinementTemplate = Util.nguiExtraMan.showWidget("UI/panel_smithy2", "panel_smithy2", "FunctionWidget") as SmithyPanel2;
            refinementTemplate.setup((int)SmithyPanel2.MenuType.REFINEMENT, true, null);
            break;
        case ConditionType.INVENTORY_DISJOINT:
            SmithyPanel2 disjointTemplate = Util.nguiExtraMan.showWidget("UI/panel_smithy2", "panel_smithy2", "FunctionWidget") as SmithyPanel2;
            disjointTemplate.setup((int)SmithyPanel2.MenuType.FENJIE, true, null);
            break;
        // The three mine conditions behave the same way: gotoNPC(1) in the main city, and the mine
        // map panel in any other scene.
        case ConditionType.AREA_MINE_ATTACK:
            if(Util.sceneMan.CurrentSceneTypes[0] == SceneMan.SceneType.MainCity) {
                MainScene mainScene = Util.sceneMan.CurrentScenes[0].scene as MainScene;
                mainScene.gotoNPC(1);
            } else 
                Util.nguiExtraMan.showWidget("UI/panel_mine_map", "panel_mine_map", "FunctionWidget");
            break;
        case ConditionType.AREA_MINE_HIDE:
            if(Util.sceneMan.CurrentSceneTypes[0] == SceneMan.SceneType.MainCity) {
                MainScene mainScene = Util.sceneMan.CurrentScenes[0].scene as MainScene;
                mainScene.gotoNPC(1);
            } else 
                Util.nguiExtraMan.showWidget("UI/panel_mine_map", "panel_mine_map", "FunctionWidget");
            break;
        case ConditionType.AREA_MINE_DOUBLE:
            if(Util.sceneMan.CurrentSceneTypes[0] == SceneMan.SceneType.MainCity) {
                MainScene mainScene = Util.sceneMan.CurrentScenes[0].scene as MainScene;
                mainScene.gotoNPC(1);
            } else 
                Util.nguiExtraMan.showWidget("UI/panel_mine_map", "panel_mine_map", "FunctionWidget");
            break;
        // Robbing uses NPC 2 in the main city and the rob panel elsewhere.
        case ConditionType.AREA_ROB_ATTACK:
            if(Util.sceneMan.CurrentSceneTypes[0] == SceneMan.SceneType.MainCity) {
                MainScene mainScene = Util.sceneMan.CurrentScenes[0].scene as MainScene;
                mainScene.gotoNPC(2);
            } else 
                Util.nguiExtraMan.showWidget("UI/panel_rob", "panel_rob", "FunctionWidget");
            break;
        // These cases open their panel directly, whatever the scene, with no NPC walk and no setup
        // call.
        case ConditionType.TOKEN_ALCHEMY:
            Util.nguiExtraMan.showWidget("UI/panel_alchemy", "panel_alchemy", "FunctionWidget");
            break;
        case ConditionType.ACCEPT_WANTED_QUEST:
            Util.nguiExtraMan.showWidget("UI/panel_quest_wanted", "panel_quest_wanted", "FunctionWidget");
            break;
        case ConditionType.WORLD_BOSS_ENTER:
            // When checkWorldBoss passes but no configured window covers the current server time,
            // the loop ends without showing anything and no notice appears.
            if(MOLHero.checkWorldBoss())
            {
                // Copies the config map's values into a list so they can be indexed. The order in
                // which windows are tried follows the map's enumeration.
                List<SceneWorldBossConf.Info> infos = new List<SceneWorldBossConf.Info>(Util.confMan.sceneWorldBossConf.getUniqueIdMap().Values);
                for (int i = 0, icnt = infos.Count; i < icnt; ++i)
                {
                    // The window opens five minutes before the configured start and closes at the
                    // configured end, counted from today's start in milliseconds. For example,
                    // beginMins 720 and endMins 780 accept server times from 715 to 780 minutes
                    // past today's start, with both ends included.
                    long beginMins = Util.getTodayBeginForUnixTime() + (infos[i].beginMins - 5) * 60L * 1000L;
                    long endMins = Util.getTodayBeginForUnixTime() + infos[i].endMins * 60L * 1000L;// 因为结束带有包含性
                    // Both bounds are inclusive, so a time exactly equal to the end still opens
                    // the check panel. The loop stops at the first matching entry, so at most one
                    // panel is shown.
                    if(Util.gameMan.player.ServerTimeWithOffset >= beginMins && endMins >= Util.gameMan.player.ServerTimeWithOffset)
                    {
                        Util.nguiExtraMan.showWidget("UI/panel_worldboss_check", "panel_worldboss_check");
                        break;
                    }
                }
            }
            else 
            {
                Util.nguiExtraMan.uiNotice.showNotice(Util._("There is no world boos available now"), Color.clear, Color.clear);
            }
            break;
        // ARENA_SINGLE_FIGHT and ARENA_SINGLE_INFO both lead to NPC 4, while
        // ARENA_SINGLE_WIN_COMBO opens the arena panel directly without walking.
        case ConditionType.ARENA_SINGLE_FIGHT:
            if(Util.sceneMan.CurrentSceneTypes[0] == SceneMan.SceneType.MainCity) {
                MainScene mainScene = Util.sceneMan.CurrentScenes[0].scene as MainScene;
                mainScene.gotoNPC(4);
            } else 
                Util.nguiExtraMan.showWidget("UI/panel_single_arena", "panel_single_arena", "FunctionWidget");
            break;
        case ConditionType.RUIN_FIGHT:
            if(Util.sceneMan.CurrentSceneTypes[0] == SceneMan.SceneType.MainCity) {
                MainScene mainScene = Util.sceneMan.CurrentScenes[0].scene as MainScene;
                mainScene.gotoNPC(5);
            } else 
                Util.nguiExtraMan.showWidget("UI/panel_ruin", "panel_ruin", "FunctionWidget");
            break;
        case ConditionType.ARENA_SINGLE_WIN_COMBO:
            Util.nguiExtraMan.showWidget("UI/panel_single_arena", "panel_single_arena", "FunctionWidget");
            break;
        case ConditionType.INVENTORY_BUY:
            Util.nguiExtraMan.showWidget("UI/panel_shop", "panel_shop", "FunctionWidget");
            break;
        case ConditionType.FRIEND_KISS:
            Util.nguiExtraMan.showWidget("UI/panel_friend", "panel_friend", "FunctionWidget");
            break;
        case ConditionType.CHECK_IN:
            Util.nguiExtraMan.showWidget("UI/panel_daily", "panel_daily", "FunctionWidget");
            break;
        // Role level quests open the challenge map with no chapter or party chosen, because setup
        // is not called.
        case ConditionType.ROLE_LEVEL:
            Util.nguiExtraMan.showWidget("UI/panel_challenge_map", "panel_challenge_map", "FunctionWidget");
            break;
        case ConditionType.ARENA_SINGLE_INFO:
            if(Util.sceneMan.CurrentSceneTypes[0] == SceneMan.SceneType.MainCity) {
                MainScene mainScene = Util.sceneMan.CurrentScenes[0].scene as MainScene;
                mainScene.gotoNPC(4);
            } else 
                Util.nguiExtraMan.showWidget("UI/panel_single_arena", "panel_single_arena", "FunctionWidget");
            break;
        // Worship has only a main-city branch, so in any other scene this case does nothing.
        case ConditionType.WORSHIP:
            if(Util.sceneMan.CurrentSceneTypes[0] == SceneMan.SceneType.MainCity) {
                MainScene mainScene = Util.sceneMan.CurrentScenes[0].scene as MainScene;
                mainScene.gotoNPC(6);
            }
            break;
        case ConditionType.PET_LEVELUP:
        	// Pet level up passes 0 as the first setup argument, and PET_UPGRADE below passes 1 to
        	// the same panel.
        	Util.nguiExtraMan.showWidgetWithLoading("UI/panel_pet2", "panel_pet", (c) => {
            	(c as PetPanel2).setup(0, true, null);
        	});
            break;
        case ConditionType.PET_UPGRADE:
            Util.nguiExtraMan.showWidgetWithLoading("UI/panel_pet2", "panel_pet", (c) => {
                (c as PetPanel2).setup(1, true, null);
            });
            break;
        // NPC 3 in the main city. Elsewhere the shoot panel loads asynchronously with no setup
        // callback.
        case ConditionType.SHOOT_WILD:
            if(Util.sceneMan.CurrentSceneTypes[0] == SceneMan.SceneType.MainCity) {
                MainScene mainScene = Util.sceneMan.CurrentScenes[0].scene as MainScene;
                mainScene.gotoNPC(3);
            } else {
                Util.nguiExtraMan.showWidgetWithLoading("UI/panel_shoot_wild", "panel_shoot_wild");
            }
            break;
        }
    }

    /// <summary>
    /// Static, so it reads no instance state. It judges one condition from the condition's own
    /// counters, except the summoner level case, which reads the global hero.
    /// </summary>
    public static bool isActivityConditionSuccess(ActivityConditionInfo condition)
    {
        // A condition that has already been rewarded never counts as met again.
        if (condition.RewardedTime > 0)
            return false;
        bool checkPercept = false;
        // Condition types without a case always return false.
        switch ((DynamicActivityPanelItem.ConditionType)condition.CondType)
        {
            // 领取10 绑定数据 领取20 视频 等参数条件其实区分过于细致，并且不通用，
            // 现在通过 小类中的 Conditions的个数 与 领取条件 来判定即可
            case DynamicActivityPanelItem.ConditionType.RECHARGE_SUM: // 累计充值，参数传入当前金额
            case DynamicActivityPanelItem.ConditionType.DRAW_PET_GOLD_COINS: // 抽取，参数传入当前值
                // Example: CurrCondCount 100 against CondCount 100 passes, and 99 fails.
                checkPercept = condition.CurrCondCount >= condition.CondCount;
                break;
            // For rank conditions a smaller number is better, so a rank at or below CondCount
            // passes. A rank of 0 or below means unranked and always fails.
            case DynamicActivityPanelItem.ConditionType.SINGLE_ARENA_RANK:  // 排名，参数低中再前
                if (condition.CurrCondCount > 0)
                {
                    // Example: CondCount 10 accepts ranks 1 through 10, and rank 11 fails.
                    checkPercept = condition.CurrCondCount <= condition.CondCount;
                }
                break;
            case DynamicActivityPanelItem.ConditionType.SUMMONER_LEVEL:
                // CurrCondCount is ignored here. The live hero level is compared instead, so the
                // result changes as soon as the hero levels up, without waiting for a new
                // notification.
                checkPercept = Util.gameMan.hero.level >= condition.CondCount;
                break;
        }
        return checkPercept;
    }

    /// <summary>
    /// A sub-activity is claimable when its reward window is open, it still has rewards, and every
    /// condition passes. Example: begin 1000 and end 2000 accept serverTime 1000 through 2000, both
    /// ends included. All returns true for an empty Conditions list, so a sub-activity with rewards
    /// and no conditions counts as claimable.
    /// </summary>
    public static bool subActivityDetection(SubActivityInfo subActivityInfo)
    {
        // 判断 时间段
        if (subActivityInfo.RewardBeginTime == 0 || subActivityInfo.RewardEndTime == 0 || (Util.gameMan.player.serverTime >= subActivityInfo.RewardBeginTime && Util.gameMan.player.serverTime <= subActivityInfo.RewardEndTime))
        {
            // A RewardCount of 0 or below gives false even when every condition is met.
            if (subActivityInfo.RewardCount > 0)
            {
                // 判断 条件
                return subActivityInfo.Conditions.All(cond =>
                {
                    // All stops at the first failing condition, so later conditions are not
                    // evaluated.
                    if (false == isActivityConditionSuccess(cond))
                        return false;
                    return true;
                });
            }
        }
        return false;
    }

    /// <summary>
    /// Returns at the first claimable sub-activity found in any open activity. An empty activities
    /// list, or activities that are all outside their windows, gives false.
    /// </summary>
    public bool canGetActivityReward()
    {
        // 双重循环
        for (int i = 0; i < activities.Count; i++)
        {
            // Uses the same open-window rule as subActivityDetection: a begin or end time of 0
            // means always open.
            if (activities[i].BeginTime == 0 || activities[i].EndTime == 0 || (Util.gameMan.player.serverTime >= activities[i].BeginTime && Util.gameMan.player.serverTime <= activities[i].EndTime))
            {
                for (int j = 0; j < activities[i].SubActivities.Count; j++)
                {
                    var subActivity = activities[i].SubActivities[j];
                    if (subActivityDetection(subActivity))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    private void showQuestChangedPanel(List<QuestInfo> changedQuestInfoList)
    {
    }

    /// <summary>
    /// Each entry pairs a major and minor id with a handler and with the deserialize method of that
    /// message type's serializer. Every handler casts msg with as and logs when the cast gives
    /// null.
    /// </summary>
    internal void registerNetworkMessage()
    {
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_ENTER_GAME_RES, this.onPlayerEnterGameResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<PlayerEnterGameResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_NTF, this.onQuestNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<QuestNotify>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_ACHIEVEMENT_NTF, this.onQuestAchievementNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<QuestAchievementNotify>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.ACTIVITY_INFO_RES, this.onActivityInfoResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<ActivityInfoResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.ACTIVITY_NTF, this.onActivityConditionNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<ActivityConditionNotify>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.HERO_INFO_NTF, this.onHeroInfoNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<HeroInfoNotify>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.HERO_NTF, this.onHeroNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<HeroNotify>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_NTF, this.onInventoryNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<InventoryNotify>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_WANTED_INFO_RES, this.onQuestWantedInfoResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<QuestWantedInfoResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_WANTED_ACCEPT_RES, this.onQuestWantedAcceptResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<QuestWantedAcceptResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_WANTED_ABANDON_RES, this.onQuestWantedAbandonResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<QuestWantedAbandonResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_GET_REWARD_RES, this.onQuestGetRewardResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<QuestGetRewardResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_ACHIEVEMENT_GET_REWARD_RES, this.onQuestAchievementGetRewardResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<QuestAchievementGetRewardResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.ACTIVITY_GET_REWARD_RES, this.onActivityGetRewardResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<ActivityGetRewardResponse>().deserialize);
    }

    /// <summary>
    /// Mirrors registerNetworkMessage line for line, passing an extra true to each removal.
    /// </summary>
    internal void unregisterNetworkMessage()
    {
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PLAYER_ENTER_GAME_RES, this.onPlayerEnterGameResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<PlayerEnterGameResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_NTF, this.onQuestNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<QuestNotify>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_ACHIEVEMENT_NTF, this.onQuestAchievementNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<QuestAchievementNotify>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.ACTIVITY_INFO_RES, this.onActivityInfoResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<ActivityInfoResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.ACTIVITY_NTF, this.onActivityConditionNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<ActivityConditionNotify>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.HERO_INFO_NTF, this.onHeroInfoNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<HeroInfoNotify>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.HERO_NTF, this.onHeroNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<HeroNotify>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_NTF, this.onInventoryNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<InventoryNotify>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_WANTED_INFO_RES, this.onQuestWantedInfoResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<QuestWantedInfoResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_WANTED_ACCEPT_RES, this.onQuestWantedAcceptResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<QuestWantedAcceptResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_WANTED_ABANDON_RES, this.onQuestWantedAbandonResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<QuestWantedAbandonResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_GET_REWARD_RES, this.onQuestGetRewardResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<QuestGetRewardResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_ACHIEVEMENT_GET_REWARD_RES, this.onQuestAchievementGetRewardResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<QuestAchievementGetRewardResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.ACTIVITY_GET_REWARD_RES, this.onActivityGetRewardResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<ActivityGetRewardResponse>().deserialize, true);
    }

    /// <summary>
    /// On OK, it makes sure achievements holds an entry for every configured code. It then computes
    /// quality-hero and summoner-level counters from the pet storage and hero level as they are at
    /// that moment. Other error codes do nothing, and quests are not touched here; they are added
    /// only by onQuestNotify.
    /// </summary>
    internal bool onPlayerEnterGameResponse(
        System.Byte majorId,
        System.Int32 minorId,
        System.Object msg)
    {   
        PlayerEnterGameResponse resp = msg as PlayerEnterGameResponse;
        if (null != resp) {
            switch (resp.ErrorCode) {
            case PlayerEnterGameErrorCode.OK:
                QuestAchievementInfo achInfo;
                List<InventoryInfo> inventories;
                foreach (var questAchInfo in Util.confMan.questAchievementConf.getUniqueIdMap().Values)
                {
                    // Makes sure every configured achievement has an entry, creating an empty one
                    // when the server has not sent it yet, so later notifications and level
                    // updates can find it.
                    if(achievements.ContainsKey(questAchInfo.id))
                        achInfo = achievements[questAchInfo.id];
                    else
                    {
                        achInfo = new QuestAchievementInfo();
                        achInfo.AchievementCode = questAchInfo.id;
                        achievements[questAchInfo.id] = achInfo;
                    }
                    
                    // Condition types other than the two below keep whatever Counter the entry
                    // already had, which is the default for a newly created entry.
                    switch((AchievementConditionType)questAchInfo.condType)
                    {
                        case AchievementConditionType.HAVE_QUALITY_HERO:
                            // The existence check only logs. getInfoById is still called for a
                            // missing code.
                            inventories = Util.gameMan.storage.getInventoriesByFilter(MOLStorage.SlotType.PET, invPet => {
                                if (!Util.confMan.mobHeroConf.getUniqueIdMap().ContainsKey(invPet.InvCode))
                                {
                                    Debug.Log("Not find key : " + invPet.InvCode);
                                }
                                var petConf = Util.confMan.mobHeroConf.getInfoById(invPet.InvCode);
                                    // condParam2 of 999 accepts any class. Any other value must
                                    // equal the pet's clazz.
                                    return MOLStorage.getPetQuality(invPet.InvCode) == questAchInfo.condParam1 && 
                                    (questAchInfo.condParam2 == 999 || questAchInfo.condParam2 == petConf.clazz);
                                });
                            // Example: condParam1 5 and condParam2 999 with pets of quality 5, 5
                            // and 4 gives Counter 2.
                            achInfo.Counter = inventories.Count;
                            break;
                        case AchievementConditionType.SUMMONER_LEVEL:
                            achInfo.Counter = Util.gameMan.hero.level;
                            break;
                    }
                }
                break;
            }
        } else {
            Debug.LogError("Receive an interrupted PlayerEnterGameResponse message.");
        }
        // Handlers return true for every message, including malformed ones, and only log the
        // problem.
        return true;
    }

    /// <summary>
    /// Applies a batch of quest changes in list order. ADD inserts, MODIFY replaces the stored
    /// object and shows progress, and DEL removes by QuestId. A null or empty list is logged as an
    /// error.
    /// </summary>
    internal bool onQuestNotify(
        System.Byte majorId, 
        System.Int32 minorId, 
        System.Object msg)
    {
        QuestNotify notify = msg as QuestNotify;
        if (null != notify && null != notify.Quests && notify.Quests.Count > 0) {
            for (int i = 0, icnt = notify.Quests.Count; i < icnt; ++i) {
                // Each item carries its own Op, so one message can mix additions, changes and
                // removals.
                QuestInfo q = notify.Quests[i];
                // A quest code of 0 or below skips the config lookup, but the operation below is
                // still applied.
                if (q.QuestCode > 0) {
                    var conf = Util.confMan.questBaseConf.getInfoById(q.QuestCode);
                    switch ((ConditionType)conf.condType) {
                    case ConditionType.ROLE_LEVEL:
                        // ROLE_LEVEL counters always follow the local hero level, whatever value
                        // the server sent.
                        q.Counter = Util.gameMan.hero.level;
                        break;
                    }
                }
                // Op values other than ADD, MODIFY and DEL are skipped without a log.
                switch (q.Op) {
                case QuestOperation.ADD:
                    // Dictionary.Add throws if the QuestId is already present, so an ADD for a
                    // known quest stops processing the rest of the message.
                    quests.Add(q.QuestId, q);
                    break;
                case QuestOperation.MODIFY:
                    // Indexer assignment inserts when the id is not yet known, so MODIFY does not
                    // throw for a new id.
                    quests[q.QuestId] = q;
                    var info = Util.confMan.questBaseConf.getInfoById(q.QuestCode);
                    // The completion panel shows only on exact equality with condCount. A counter
                    // that goes past the target shows the progress notice instead.
                    if(q.Counter == info.condCount) {
                        AchievementCompletePanel panel = Util.nguiExtraMan.showWidget("UI/panel_quest_complete", "panel_quest_complete") as AchievementCompletePanel;
                        panel.setup(info.name);
                    }
                    else {
                        // Example: a counter of 3 with condCount 5 shows the config condition
                        // description followed by (3/5).
                        string str = string.Format("{0}({1}/{2})", info.condDesc, q.Counter, info.condCount);
                        Util.nguiExtraMan.uiNotice.showNotice(str, Color.clear, Color.clear);
                    }
                    break;
                case QuestOperation.DEL:
                    // Remove returns false for an unknown id without throwing, so a DEL for a
                    // missing quest is harmless.
                    quests.Remove(q.QuestId);
                    break;
                }
            }
            showQuestChangedPanel(notify.Quests);
        } else {
            Debug.LogError("Receive an interrupted QuestNotify message.");
        }
        return true;
    }

    /// <summary>
    /// Runs two passes over the message. The first stores every achievement after recomputing
    /// client-side counters, and the second shows at most one completion pop-up. A null or empty
    /// list is logged as an error.
    /// </summary>
    internal bool onQuestAchievementNotify(
                System.Byte majorId, 
                System.Int32 minorId, 
                System.Object msg)
    {
        QuestAchievementNotify notify = msg as QuestAchievementNotify;
        if (null != notify && null != notify.Achievements && notify.Achievements.Count > 0) {
            for (int i = 0, icnt = notify.Achievements.Count; i < icnt; ++i) {
                QuestAchievementInfo q = notify.Achievements[i];
                var questAchInfo = Util.confMan.questAchievementConf.getInfoById(q.AchievementCode);
                switch((AchievementConditionType)questAchInfo.condType)
                {
                    case AchievementConditionType.HAVE_QUALITY_HERO:
                        // Same pet filter as onPlayerEnterGameResponse. The count covers every pet
                        // in storage, not only pets related to this message.
                        var inventories = Util.gameMan.storage.getInventoriesByFilter(MOLStorage.SlotType.PET, invPet => {
                                var petConf = Util.confMan.mobHeroConf.getInfoById(invPet.InvCode);
                                return MOLStorage.getPetQuality(invPet.InvCode) == questAchInfo.condParam1 && 
                                    (questAchInfo.condParam2 == 999 || questAchInfo.condParam2 == petConf.clazz);
                            });
                        q.Counter = inventories.Count;
                        break;
                    case AchievementConditionType.SUMMONER_LEVEL:
                        q.Counter = Util.gameMan.hero.level;
                        break;
                }
                // Counters are recomputed on the client before storing, so for these two condition
                // types the server value is replaced.
                achievements[q.AchievementCode] = q;
            }

            for (int i = 0, icnt = notify.Achievements.Count; i < icnt; ++i)
            {
                // Only the first finished, unrewarded achievement in this message gets a pop-up,
                // and only while isPushComplete is set. Codes whose value divided by 10000000 is 2
                // never get a pop-up.
                if (notify.Achievements[i].AchievementCode/10000000 != 2 && notify.Achievements[i].FinishTime != 0 && isPushComplete && notify.Achievements[i].RewardTime == 0)
                {
                    var confMap =  Util.confMan.questAchievementConf.getUniqueIdMap();
                    var questAchInfo = confMap[notify.Achievements[i].AchievementCode];
                    AchievementCompletePanel panel = Util.nguiExtraMan.showWidget("UI/panel_achievement_complete", "panel_achievement_complete") as AchievementCompletePanel;
                    panel.setup(questAchInfo.desc);
                    // Set only when a pop-up is shown. With isPushComplete false, or with no
                    // eligible entry, the flag keeps its earlier value.
                    isAchievementCompleted = true;
                    break;
                }
            }
        } else {
            Debug.LogError("Receive an interrupted QuestAchievementNotify message.");
        }
        return true;
    }

    internal bool onActivityInfoResponse(
        System.Byte majorId,
        System.Int32 minorId,
        System.Object msg)
    {
        // Error codes other than OK leave both the flag and the list unchanged, and they are not
        // logged.
        ActivityInfoResponse resp = msg as ActivityInfoResponse;
        if (null != resp)
        {
            if(resp.ErrorCode == ActivityInfoErrorCode.OK)
            {
                // The completed flag is reset on every successful refresh. It is set again only by
                // onActivityConditionNotify.
                isActivityConditionCompleted = false;
                // A null activity list in an OK response keeps the previous list instead of
                // clearing it.
                this.activities = resp.Activities == null ? this.activities : resp.Activities;
            }
        }
        else
        {
            Debug.LogError("Receive an interrupted ActivityInfoResponse message.");
        }
        return true;
    }

    /// <summary>
    /// The received conditions are not read or merged into activities. Only the flag records that a
    /// change arrived, and the next activity info response brings the data.
    /// </summary>
    internal bool onActivityConditionNotify(
        System.Byte majorId, 
        System.Int32 minorId, 
        System.Object msg)
    {
        ActivityConditionNotify notify = msg as ActivityConditionNotify;
        if (null != notify && null != notify.Conditions && notify.Conditions.Count > 0) {
            // 固定一个字段
            isActivityConditionCompleted = true;
        } else {
            Debug.LogError("Receive an interrupted ActivityConditionNotify message.");
        }
        return true;
    }

    internal bool onHeroInfoNotify(
                System.Byte majorId,
                System.Int32 minorId,
                System.Object msg)
    {
        // The stored QuestInfo and achievement objects are changed in place, so anything holding
        // them sees the new counters without the dictionaries being replaced.
        HeroInfoNotify notify = msg as HeroInfoNotify;
        if (null != notify)
        {
            // quest协议
            foreach (var q in this.quests.Values)
            {
                QuestBaseConf.Info info = Util.confMan.questBaseConf.getInfoById(q.QuestCode);
                switch ((MOLQuest.ConditionType)info.condType)
                {
                    case MOLQuest.ConditionType.ROLE_LEVEL:
                        // Quest ROLE_LEVEL counters take the level from the message, while
                        // achievement SUMMONER_LEVEL counters below read the local hero level.
                        q.Counter = notify.Level;
                        break;
                }
            }

            // main
            foreach (var achievementInfo in achievements.Values)
            {
                var questAchInfo = Util.confMan.questAchievementConf.getInfoById(achievementInfo.AchievementCode);
                switch ((MOLQuest.AchievementConditionType)questAchInfo.condType)
                {
                    case MOLQuest.AchievementConditionType.SUMMONER_LEVEL:
                        achievementInfo.Counter = Util.gameMan.hero.level;
                        break;
                }
            }
        }
        else
        {
            Debug.LogError("Receive an interrupted HeroInfoNotify message.");
        }
        return true;
    }

    /// <summary>
    /// Performs the same updates as onHeroInfoNotify for the HERO_NTF message: quest ROLE_LEVEL
    /// counters take the message level, and SUMMONER_LEVEL achievements take the local hero level.
    /// </summary>
    internal bool onHeroNotify(
                System.Byte majorId,
                System.Int32 minorId,
                System.Object msg)
    {
        HeroNotify notify = msg as HeroNotify;
        if (null != notify)
        {
            // quest协议
            foreach(var q in this.quests.Values)
            {
                QuestBaseConf.Info info = Util.confMan.questBaseConf.getInfoById(q.QuestCode);
                switch ((MOLQuest.ConditionType)info.condType)
                {
                    case MOLQuest.ConditionType.ROLE_LEVEL:
                        q.Counter = notify.Level;
                        break;
                }
            }

            // main
            foreach (var achievementInfo in achievements.Values)
            {
                var questAchInfo = Util.confMan.questAchievementConf.getInfoById(achievementInfo.AchievementCode);
                switch ((MOLQuest.AchievementConditionType)questAchInfo.condType)
                {
                    case MOLQuest.AchievementConditionType.SUMMONER_LEVEL:
                        achievementInfo.Counter = Util.gameMan.hero.level;
                        break;
                }
            }
        }
        else
        {
            Debug.LogError("Receive an interrupted HeroNotify message.");
        }
        return true;
    }

    internal bool onInventoryNotify(
        System.Byte majorId, 
        System.Int32 minorId, 
        System.Object msg)
    {
        var resp = msg as InventoryNotify;
        if(null != resp)
        {
            // 过滤非 sender 的操作!!!
            if (resp.CauseType == InventoryCauseType.GM_SEND)
                return true;

            bool bHasSpecialPet = false;
            // Inventories is read without a null check, so a decoded notify must carry a list.
            for (int i = 0, icnt = resp.Inventories.Count; i < icnt; ++i)
            {
                InventoryInfo invInfo = resp.Inventories[i];
                // Entries with a pet quality below 4 are skipped. A full recount runs only when at
                // least one entry passes this check and its inventory config type is 6.
                if (MOLStorage.getPetQuality(invInfo.InvCode) < 4)
                    continue;
                else
                {
                    // The inventory config is read only for entries with pet quality 4 or above.
                    // The loop stops at the first entry whose config type is 6.
                    InvBaseConf.Info invInfoConf = Util.confMan.invBaseConf.getInfoById(invInfo.InvCode);
                    if (invInfoConf.type == 6)
                    {
                        bHasSpecialPet = true;
                        break;
                    }
                }
            }
            // When no entry passes, achievement counters keep their previous values, even if the
            // notify changed pets of lower quality.
            if (bHasSpecialPet)
            {
                // Recounts every quality-hero achievement from the whole pet storage, not only
                // from the changed entries.
                foreach (var achievementInfo in achievements.Values)
                {
                    var questAchInfo = Util.confMan.questAchievementConf.getInfoById(achievementInfo.AchievementCode);
                    switch ((MOLQuest.AchievementConditionType)questAchInfo.condType)
                    {
                        case MOLQuest.AchievementConditionType.HAVE_QUALITY_HERO:
                            var inventories = Util.gameMan.storage.getInventoriesByFilter(MOLStorage.SlotType.PET, invPet => {
                                var petConf = Util.confMan.mobHeroConf.getInfoById(invPet.InvCode);
                                // Example: condParam1 5 and condParam2 1 count the pets of quality
                                // 5 whose hero config clazz is 1.
                                return MOLStorage.getPetQuality(invPet.InvCode) == questAchInfo.condParam1 &&
                                    (questAchInfo.condParam2 == 999 || questAchInfo.condParam2 == petConf.clazz);
                            });
                            achievementInfo.Counter = inventories.Count;
                            break;
                    }
                }
            }
        }
        else
        {
            Debug.LogError("Receive an interrupted InventoryNotify message.");
        }
        return true;
    }

    /// <summary>
    /// Handles the answer to a wanted-quest info request. OK needs no further step in this handler,
    /// and each known failure shows its own notice.
    /// </summary>
    bool onQuestWantedInfoResponse(System.Byte majorId, System.Int32 minorId, System.Object msg)
    {
        QuestWantedInfoResponse resp = msg as QuestWantedInfoResponse;
        if (null != resp) {
            // The pending-operation flag is cleared for every response, whatever the error code,
            // so the UI can send again.
            Util.gameMan.clearDoing(GameMan.DoingThing.QUEST_OPERATION);
            switch (resp.ErrorCode) {
            case QuestWantedInfoErrorCode.OK:
                break;
            case QuestWantedInfoErrorCode.FINISHED_MAX_COUNT:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Finished max count"), Color.clear, Color.clear);
                break;
            case QuestWantedInfoErrorCode.NO_MORE_GOLD_COINS:
                // The callback gets the panel opened by onNoMoreGoldCoins, cast to RechargePanel,
                // and hides its VIP button.
                Util.gameMan.tokens.onNoMoreGoldCoins((w) => {
                    var rechargePanel = w as RechargePanel;
                    rechargePanel.setVipBtn(false);
                });
                break;
            case QuestWantedInfoErrorCode.NEED_HIGH_ROLE_LEVEL:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Need high role level"), Color.clear, Color.clear);
                break;
            default:
                // Codes with no case are only logged and are not shown to the player.
                Debug.LogError("Quest wanted info failed. ErrorCode: " + resp.ErrorCode);
                break;
            }
        } else {
            Debug.LogError ("Receive corrupted QuestWantedInfoResponse.");
        }
        return true;
    }

    /// <summary>
    /// Clears the same QUEST_OPERATION flag as the other wanted-quest handlers before it reports
    /// the result. Only failure codes produce a notice.
    /// </summary>
    bool onQuestWantedAcceptResponse(System.Byte majorId, System.Int32 minorId, System.Object msg)
    {
        QuestWantedAcceptResponse resp = msg as QuestWantedAcceptResponse;
        if (null != resp) {
            Util.gameMan.clearDoing(GameMan.DoingThing.QUEST_OPERATION);
            switch (resp.ErrorCode) {
            case QuestWantedAcceptErrorCode.OK:
                break;
            case QuestWantedAcceptErrorCode.ALREADY_ACCEPTED:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("You have received wanted quest, do not be greedy~"), Color.clear, Color.clear);
                break;
            case QuestWantedAcceptErrorCode.INVALID_QUEST:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Invalid quest"), Color.clear, Color.clear);
                break;
            case QuestWantedAcceptErrorCode.WANTED_QUEST_REACH_MAX_COUNT:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Today wanted reward is use off, please come as early as possible tomorrow~"), Color.clear, Color.clear);
                break;
            default:
                Debug.LogError("Quest wanted accept failed. ErrorCode: " + resp.ErrorCode);
                break;
            }
        } else {
            Debug.LogError ("Receive corrupted QuestWantedAcceptResponse.");
        }
        return true;
    }

    /// <summary>
    /// Only INVALID_QUEST shows a notice to the player. Other failure codes go to the error log.
    /// </summary>
    bool onQuestWantedAbandonResponse(System.Byte majorId, System.Int32 minorId, System.Object msg)
    {
        QuestWantedAbandonResponse resp = msg as QuestWantedAbandonResponse;
        if (null != resp) {
            Util.gameMan.clearDoing(GameMan.DoingThing.QUEST_OPERATION);            
            switch (resp.ErrorCode) {
            case QuestWantedAbandonErrorCode.OK:
                break;
            case QuestWantedAbandonErrorCode.INVALID_QUEST:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Invalid quest"), Color.clear, Color.clear);
                break;
            default:
                Debug.LogError("Quest wanted abandon failed. ErrorCode: " + resp.ErrorCode);
                break;
            }
        } else {
            Debug.LogError ("Receive corrupted QuestWantedAbandonResponse.");
        }
        return true;
    }
    
    /// <summary>
    /// Clears the flag that getReward set, so a new claim can be sent, then shows one notice for
    /// each known failure.
    /// </summary>
    bool onQuestGetRewardResponse(System.Byte majorId, System.Int32 minorId, System.Object msg)
    {
        QuestGetRewardResponse resp = msg as QuestGetRewardResponse;
        if (null != resp) {
            Util.gameMan.clearDoing (GameMan.DoingThing.QUEST_OPERATION);
            switch (resp.ErrorCode) {
            case QuestGetRewardErrorCode.OK:
                // The FAQ check runs only after a successful claim.
                PlayerFaq.checkQuest(resp.QuestCode);                         
                break;
            case QuestGetRewardErrorCode.INVALID_QUEST:
                Util.nguiExtraMan.uiNotice.showNotice (Util._ ("Invalid quest"), Color.clear, Color.clear);
                break;
            case QuestGetRewardErrorCode.BAG_IS_FULL:
                Util.nguiExtraMan.uiNotice.showNotice (Util._ ("Bag is full"), Color.clear, Color.clear);
                break;
            case QuestGetRewardErrorCode.NOT_FINISHED:
                Util.nguiExtraMan.uiNotice.showNotice (Util._ ("Quest not finished"), Color.clear, Color.clear);
                break;
            case QuestGetRewardErrorCode.WANTED_QUEST_REACH_MAX_COUNT:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Today wanted reward is use off, please come as early as possible tomorrow~"), Color.clear, Color.clear);
                break;
            default:
                Debug.LogError ("Quest get reward failed. ErrorCode: " + resp.ErrorCode);
                break;
            }
        } else {
            Debug.LogError ("Receive corrupted QuestGetRewardResponse.");
        }
        return true;
    }

    bool onQuestAchievementGetRewardResponse(System.Byte majorId, System.Int32 minorId, System.Object msg)
    {
        QuestAchievementGetRewardResponse resp = msg as QuestAchievementGetRewardResponse;
        if (null != resp) {
            // Achievement rewards clear the ACTIVITY_GET_REWARD flag, not QUEST_OPERATION.
            Util.gameMan.clearDoing(GameMan.DoingThing.ACTIVITY_GET_REWARD);
            switch (resp.ErrorCode) {
            case QuestAchievementGetRewardErrorCode.OK:                      
                break;
            case QuestAchievementGetRewardErrorCode.BAG_IS_FULL:
                Util.nguiExtraMan.uiNotice.showNotice (Util._ ("You bag is full"), Color.clear, Color.clear);
                break;
            case QuestAchievementGetRewardErrorCode.INVALID_ACHIEVEMENT:
                Util.nguiExtraMan.uiNotice.showNotice (Util._ ("Invalid achievement"), Color.clear, Color.clear);
                break;
            case QuestAchievementGetRewardErrorCode.NOT_FINISHED:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Achievement is not finished"), Color.clear, Color.clear);
                break;
            default:
                Debug.LogError ("Activity get reward failed. ErrorCode: " + resp.ErrorCode);
                break;
            }
        } else {
            Debug.LogError("Receive an interrupted QuestAchievementGetRewardResponse message.");
        }
        return true;
    }

    /// <summary>
    /// Only OK changes local state. Failure codes show a notice and leave the conditions as they
    /// were, so the reward stays claimable in the local checks.
    /// </summary>
    bool onActivityGetRewardResponse(System.Byte majorId, System.Int32 minorId, System.Object msg)
    {
        ActivityGetRewardResponse resp = msg as ActivityGetRewardResponse;
        if (null != resp) {
            Util.gameMan.clearDoing(GameMan.DoingThing.ACTIVITY_GET_REWARD);
            switch (resp.ErrorCode) {
            case ActivityGetRewardErrorCode.OK:
                // Searches every activity and sub-activity for resp.SubId. An id that is not found
                // changes nothing.
                for (int i = 0, icnt = activities.Count; i < icnt; ++i)
                {
                    for (int j = 0, jcnt = activities[i].SubActivities.Count; j < jcnt; ++j)
                    {
                        if (resp.SubId == activities[i].SubActivities[j].SubId)
                        {
                            // Stamping RewardedTime on every condition of the matching
                            // sub-activity makes isActivityConditionSuccess fail from now on, so
                            // the reward no longer shows as claimable before the next refresh.
                            // SubId can match in more than one activity, and every match is
                            // stamped.
                            activities[i].SubActivities[j].Conditions.ForEach(cond => { cond.RewardedTime = Util.gameMan.player.serverTime; });
                        }
                    }
                }
                break;
            case ActivityGetRewardErrorCode.BAG_IS_FULL:
                Util.nguiExtraMan.uiNotice.showNotice (Util._ ("You bag is full"), Color.clear, Color.clear);
                break;
            case ActivityGetRewardErrorCode.INVALID_ACTIVITY:
                Util.nguiExtraMan.uiNotice.showNotice (Util._ ("Invalid activity"), Color.clear, Color.clear);
                break;
            case ActivityGetRewardErrorCode.NOT_FINISHED:
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Activity is not finished"), Color.clear, Color.clear);
                break;
            default:
                Debug.LogError ("Activity get reward failed. ErrorCode: " + resp.ErrorCode);
                break;
            }
        } else {
            Debug.LogError("Receive an interrupted ActivityGetRewardResponse message.");
        }
        return true;
    }
}

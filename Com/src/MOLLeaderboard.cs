/*
 * Caches leaderboard lists per board type and hands them to callers through callbacks, fetching
 * from the game server when a list is missing or older than EXPIRED_TIME seconds. getLeaderboard
 * decides between the cache and a request; requestLeaderboardData queues the callback in
 * fetchLeaderboardActions and sends at most one request per type while callbacks are waiting.
 * onLeaderboardResponse stores the records with a new expiry and then runs and clears that type's
 * queued callbacks. registerNetworkMessage must run before any response can arrive.
 * onArenaSingleInfoResponse only sets canGetRewardFlag.
 */
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using System;
using System.Collections.Generic;
using Org.ValvoLix.Roc;

public class MOLLeaderboard : UnityEngine.MonoBehaviour
{
    public static int MAX_COUNT;

    /// <summary>
    /// Seconds a cached list stays valid, measured against Time.realtimeSinceStartup.
    /// </summary>
    public static float EXPIRED_TIME = 600;

    public enum BoardType
    {
        SINGLE_ARENA = 0,
        RUIN_FLOOR = 1,
        DRAW_PET_GOLD_COINS = 2,
        /// <summary>
        /// 等级
        /// </summary>
        DAILY_LEVEL = 64,
        /// <summary>
        /// 驯兽师等级
        /// </summary>
        DAILY_CS = 65,
        /// <summary>
        /// 萝莉男爵
        /// </summary>
        DAILY_FLOWER_MALE = 66,
        /// <summary>
        /// 人妻公爵
        /// </summary>
        DAILY_FLOWER_FEMALE = 67,
    }

    /// <summary>
    /// 单人竞技场发奖用标记
    /// </summary>
    public bool canGetRewardFlag = false;

    /// <summary>
    /// Cache keyed by board type as an int; an entry is replaced whole on each successful response.
    /// </summary>
    public readonly Dictionary<int, LeaderboardUserData> leaderboards = new Dictionary<int, LeaderboardUserData>();
    /// <summary>
    /// Callbacks waiting on a response, keyed by type; a missing or empty list means no request for
    /// that type is in flight.
    /// </summary>
    public readonly Dictionary<int, List<Action<int, List<LeaderboardInfo>>>> fetchLeaderboardActions = new Dictionary<int, List<Action<int, List<LeaderboardInfo>>>>();
    public class LeaderboardUserData
    {
        public float expiredTime;
        public List<LeaderboardInfo> leaderboard = null;

        public LeaderboardUserData(float expiredTime, List<LeaderboardInfo> leaderboard)
        {
            this.expiredTime = expiredTime;
            this.leaderboard = leaderboard;
        }
    }
    /// <summary>
    /// SINGLE_ARENA and DRAW_PET_GOLD_COINS skip the cache check and go to requestLeaderboardData;
    /// other types return the whole cached list, whatever the requested ranks. For example, a list
    /// cached at 100 s expires at 700 s: a call at 650 s is answered at once, and a call at 700 s
    /// sends a new request because the test uses &lt;=.
    /// </summary>
    public void getLeaderboard(int type, int startRank, int endRank, Action<int, List<LeaderboardInfo>> act)
    {
        if (type == (int)BoardType.SINGLE_ARENA || type == (int)BoardType.DRAW_PET_GOLD_COINS)
        {
            requestLeaderboardData(type, startRank, endRank, act);
        }
        else
        {
            if (leaderboards.ContainsKey(type))
            {
                if (leaderboards[type].expiredTime <= UnityEngine.Time.realtimeSinceStartup)
                {
                    //过期，重新请求
                    requestLeaderboardData(type, startRank, endRank, act);
                }
                else
                {
                    //有数据回t
                    act(type, leaderboards[type].leaderboard);
                }
            }
            else
            {
                //没数据，请求
                requestLeaderboardData(type, startRank, endRank, act);
            }
        }
    }

    /// <summary>
    /// Same decision as the ranged overload, with ranks fixed at 0 through 29.
    /// </summary>
    public void getLeaderboard(int type, Action<int, List<LeaderboardInfo>> act)
    {
        if (type == (int)BoardType.SINGLE_ARENA || type == (int)BoardType.DRAW_PET_GOLD_COINS)
        {
            requestLeaderboardData(type, 0, 29, act);
        }
        else
        {
            if (leaderboards.ContainsKey(type))
            {
                if (leaderboards[type].expiredTime <= UnityEngine.Time.realtimeSinceStartup)
                {
                    //过期，重新请求
                    requestLeaderboardData(type, 0, 29, act);
                }
                else
                {
                    //有数据回t
                    act(type, leaderboards[type].leaderboard);
                }
            }
            else
            {
                //没数据，请求
                requestLeaderboardData(type, 0, 29, act);
            }
        }
    }

    /// <summary>
    /// Merges concurrent requests: if two calls for one type arrive before the response, the first
    /// creates the queue and sends, and the second only appends its callback, so both run on the
    /// one response and only the first call's rank range reaches the server.
    /// </summary>
    private void requestLeaderboardData(int type, int startRank, int endRank, Action<int, List<LeaderboardInfo>> act)
    {
        bool send = false;

        if (!fetchLeaderboardActions.ContainsKey(type))
        {
            fetchLeaderboardActions[type] = new List<Action<int, List<LeaderboardInfo>>>();
            send = true;
        }
        else
        {
            if (fetchLeaderboardActions[type].Count == 0) send = true;
        }
        // The callback is queued before sending so that it is already waiting when the response is
        // handled.
        fetchLeaderboardActions[type].Add(act);

        if (send)
        {
            LeaderboardRequest msg = new LeaderboardRequest();
            msg.Type = type;
            msg.StartValue = startRank;
            msg.EndValue = endRank;

            MoeOfLegends.Util.gameMan.msgMan.send<LeaderboardRequest>((byte)msg.MajorId, (int)msg.MinorId, msg, ThriftSerializerPool.getInstance().getSerializer<LeaderboardRequest>(null));
        }
    }

    internal void registerNetworkMessage()
    {
        MoeOfLegends.Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.LEADERBOARD_RES, this.onLeaderboardResponse, ThriftSerializerPool.getInstance().getSerializer<LeaderboardResponse>().deserialize);
        MoeOfLegends.Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.ARENA_SINGLE_INFO_RES, this.onArenaSingleInfoResponse, ThriftSerializerPool.getInstance().getSerializer<ArenaSingleInfoResponse>().deserialize);
    }

    /// <summary>
    /// Removes the same two handlers that registerNetworkMessage adds, with the same ids and
    /// deserializers.
    /// </summary>
    internal void unregisterNetworkMessage()
    {
        MoeOfLegends.Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.LEADERBOARD_RES, this.onLeaderboardResponse, ThriftSerializerPool.getInstance().getSerializer<LeaderboardResponse>().deserialize, true);
        MoeOfLegends.Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.ARENA_SINGLE_INFO_RES, this.onArenaSingleInfoResponse, ThriftSerializerPool.getInstance().getSerializer<ArenaSingleInfoResponse>().deserialize, true);
    }

    /// <summary>
    /// Successful responses are cached for every type, including the two that getLeaderboard never
    /// reads from the cache; returns true in every branch.
    /// </summary>
    bool onLeaderboardResponse(byte majorId, int minorId, object msg)
    {
        LeaderboardResponse resp = msg as LeaderboardResponse;
        if (resp != null)
        {
            // On a nonzero error code nothing is cached and the waiting callbacks are dropped, so
            // the next request for that type is sent again.
            if (resp.ErrorCode != 0)
            {
                fetchLeaderboardActions.Remove(resp.Type);
            }
            if (resp.ErrorCode == 0)
            {
                // Expiry is the current time plus EXPIRED_TIME, so with 600 a list received at 50
                // s is served until 650 s.
                leaderboards[resp.Type] = new LeaderboardUserData(UnityEngine.Time.realtimeSinceStartup + EXPIRED_TIME, resp.Records);

                //下发给所有触发请求该排行榜数据的
                if (fetchLeaderboardActions.ContainsKey(resp.Type))
                {
                    foreach (var act in fetchLeaderboardActions[resp.Type])
                    {
                        act(resp.Type, leaderboards[resp.Type].leaderboard);
                    }
                    //发送完毕，清空队列
                    fetchLeaderboardActions.Remove(resp.Type);
                }
                
            }
        
        }
        else
        {
            UnityEngine.Debug.LogError("Receive an interrupted LeaderboardResponse message.");
        }

        return true;
    }
    /// <summary>
    /// A nonzero error code leaves canGetRewardFlag unchanged. For example, a calculated time of 0
    /// gives false, a last reward time of 500 against a calculated time of 400 gives false, and 300
    /// against 400 gives true.
    /// </summary>
    internal bool onArenaSingleInfoResponse(byte majorId, int minorId, object msg)
    {
        
        ArenaSingleInfoResponse resp = msg as ArenaSingleInfoResponse;
        if (resp != null)
        {
            if (resp.ErrorCode == 0)
            {
                if (resp.RewardRankCalculatedTime == 0)
                {
                    //还没有统计排名
                    canGetRewardFlag = false;
                }
                else
                {
                    if (resp.LastGetRewardTime >= resp.RewardRankCalculatedTime)
                    {
                        //已经领过结算奖励
                        canGetRewardFlag = false;
                    }
                    else
                    {
                        //未领取结算奖励
                        canGetRewardFlag = true;
                    }
                }
            }

        }
        else
        {
            UnityEngine.Debug.LogError("Receive an interrupted ArenaSingleInfoResponse message.");
        }

        return true;
    }
}

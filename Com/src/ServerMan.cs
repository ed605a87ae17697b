/*
 * Fetches the server list as JSON once the notice UI exists, keeps the servers whose opening time
 * has passed, and picks the current one, preferring the server named by the last saved server
 * name. When the device is offline or the request fails, a prompt is shown whose handler starts
 * the fetch again as a new coroutine. The offline prompt also has a handler that quits the
 * application. Awake registers the instance in Util.srvMan before Start begins the fetch.
 */
using System;
using System.Collections.Generic;
using MoeOfLegends;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;


public class ServerMan : MonoBehaviour
{
    public string serverListURL;
    public string serverListPublishId = "ios_yueyu";
    /// <summary>
    /// 是否显示非开放日期的服务器.
    /// </summary>
    public bool isShowAllServers = false;

    public sealed class ServerInfo
    {
        public string id;
        public string name;
        public string host;
        public ushort port;
        public string status;
        public string zone;

        public string resURL;

        public ServerInfo(string id, string name, string host, ushort port, string status, string zone, string resURL)
        {
            this.id = id;
            this.name = name;
            this.host = host;
            this.port = port;
            this.status = status;
            this.zone = zone;

            this.resURL = resURL;
        }
    }

    private List<ServerInfo> _serverInfoList;
    public List<ServerInfo> serverInfoList
    {
        get { return _serverInfoList; }
        set { _serverInfoList = value; }
    }

    private ServerInfo _currentServerInfo;
    public ServerInfo currentServerInfo
    {
        get { return _currentServerInfo; }
        set { _currentServerInfo = value; }
    }

    internal void Awake()
    {
        Util.srvMan = this;
    }


    internal void Start()
    {
        StartCoroutine(fetchServerList());
    }

    private System.Collections.IEnumerator fetchServerList()
    {
        // Polls at each frame's end until the notice component is available, since both failure
        // paths show their prompt through it.
        while (Util.nguiExtraMan.uiNotice == null) {
            yield return new WaitForEndOfFrame();
        }
        if (Application.internetReachability == NetworkReachability.NotReachable) {
            var prompt = Util.nguiExtraMan.uiNotice.showPrompt(Util._("Can't connect to the internet. Please check your network settings."), false, true,
                                                                Color.clear, Color.clear, delegate(object userData) {
                                                                    StartCoroutine(fetchServerList());
                                                                },
                                                                null, delegate(object userData) {
                                                                    Application.Quit();
                                                                }
                                                              );
            prompt.GetComponentInChildren<UILabel>().text = Util._("Quit");
        } else {
            // The list address is the base URL followed by the publish id and a trailing slash;
            // yield return waits until the download ends.
            var www = new WWW(serverListURL + serverListPublishId + "/");

            yield return www;
            if (www.error != null) {
                Util.nguiExtraMan.uiNotice.showPrompt(Util._("Can't connect to the internet. Please check your network settings."), false, false,
                                                       Color.clear, Color.clear, delegate(object userData) {
                                                           StartCoroutine(fetchServerList());
                                                       }
                                                     );
            } else {
                var reader = new JsonReader(www.text, new JsonReaderSettings());
                // Expects a top-level JSON array of objects. Each object must carry
                // openServerTime, id, name, host, port, status, zone and resURL, because a missing
                // key makes the indexer throw.
                var dict = reader.Deserialize() as Dictionary<string, object>[];

                serverInfoList = new List<ServerInfo>();
                foreach (var item in dict) {
                    //check time available or not
                    var time  = (string) item["openServerTime"];
                    // The time must match the format exactly, from a four-digit year down to
                    // seconds. It is compared with the device's local time, so a server appears
                    // once the local clock reaches its opening time.
                    var openServerTime = DateTime.ParseExact(time, "yyyy-MM-dd HH:mm:ss", null);
                    if (isShowAllServers || DateTime.Now >= openServerTime) {
                        // The port arrives as a boxed int, and unboxing needs the exact type, so
                        // it is unboxed to int before being narrowed to ushort.
                        var serverInfo = new ServerInfo((string)item["id"], (string)item["name"],
                                                        (string)item["host"], (ushort)(int)item["port"],
                                                        (string)item["status"], (string)item["zone"],
                                                        (string)item["resURL"]);
                        serverInfoList.Add(serverInfo);
                    }
                }

                // Defaults to the first listed server, or to null when none passed the filter; a
                // server whose name matches the last used one overrides this, and the first such
                // match wins.
                currentServerInfo = serverInfoList.Count > 0 ? serverInfoList[0] : null;
                var lsn = Util.settingMan.lastServerName;
                if (!String.IsNullOrEmpty(lsn)) {
                    for (int i = 0, imax = serverInfoList.Count; i < imax; ++i) {
                        if (serverInfoList[i].name == lsn) {
                            currentServerInfo = serverInfoList[i];
                            break;
                        }
                    }
                }
            }
        }
    }
}

/*
 * Base for a game scene built from five downloaded parts: terrain, doodads, environment, dummy and
 * background music. A subclass may call loadSceneCut to show a transition; update, run each frame
 * by its owner, then calls the overridable loadResource hook once, when the transition FSM reaches
 * its waiting state. loadScene starts the five downloads, and their callbacks instantiate each
 * part and pass it to per-part callbacks. Once all five exist, update signals the transition and
 * drops it. Messages queued with addDelayNetworkMessage are replayed once the dummy part exists,
 * and enter and leave save and restore the main camera's culling mask.
 */
using UnityEngine;
using System.Collections.Generic;

using MoeOfLegends;

//////////////////////////////////////////////////
// 场景 - Base
//////////////////////////////////////////////////
public class SceneBase {
    //--------------------------------------------------
    // 来自Inspector面板的变量
    //--------------------------------------------------
    protected SceneMan.SceneType sceneType;
    protected SceneResourceConf.Info sceneResourceInfo;
    /// <summary>
    /// Transition effect from loadSceneCut; it is null when none is running and after the scene has
    /// loaded.
    /// </summary>
    internal PlayMakerObject sceneCut;
    /// <summary>
    /// Instantiated scene parts. Each is null until its download completes for the current scene,
    /// and unloadScene resets it to null.
    /// </summary>
    internal GameObject terrainGo;
    internal GameObject doodadsGo;
    internal GameObject envGo;
    internal GameObject dummyGo;
    internal GameObject bgmGo;
    /// <summary>
    /// Transforms of the parts above, set and cleared together with them.
    /// </summary>
    internal Transform terrainTr;
    internal Transform doodadsTr;
    internal Transform envTr;
    internal Transform dummyTr;
    internal Transform bgmTr;
    //--------------------------------------------------
    // 常量定义
    //--------------------------------------------------
    protected delegate void LoadFinishedCallback(GameObject obj);
    //--------------------------------------------------
    // 私有变量
    //--------------------------------------------------
    private static int oldCullingMask = 0;
    /// <summary>
    /// Per-part callbacks stored by loadScene. Each is invoked with the instantiated object, or
    /// with null if instantiation failed.
    /// </summary>
    protected LoadFinishedCallback terrainLoadFinishedCallback;
    protected LoadFinishedCallback doodadsLoadFinishedCallback;
    protected LoadFinishedCallback envLoadFinishedCallback;
    protected LoadFinishedCallback dummyLoadFinishedCallback;
    protected LoadFinishedCallback bgmLoadFinishedCallback;
    /// <summary>
    /// Set once loading starts and never cleared here, so each instance calls loadResource at most
    /// once from update.
    /// </summary>
    bool isBeginLoadResource;
    /// <summary>
    /// MOLEnvInfo components found under the environment part, keyed by their GameObject names; the
    /// dictionary is cleared when the environment is unloaded.
    /// </summary>
    protected Dictionary<string, MOLEnvInfo> envInfos = new Dictionary<string, MOLEnvInfo>();
    /// <summary>
    /// Holds a network message and its handler for replay once the scene's dummy part exists.
    /// </summary>
    protected sealed class DelayNetworkMessage {
        public byte majorId;
        public int minorId;
        public object msg;
        public Org.ValvoLix.Roc.MessageMan.MessageCallback msgCallback;
        public DelayNetworkMessage(byte majorId, int minorId, object msg, Org.ValvoLix.Roc.MessageMan.MessageCallback msgCallback) {
            this.majorId = majorId;
            this.minorId = minorId;
            this.msg = msg;
            this.msgCallback = msgCallback;
        }
    }
    protected readonly Queue<DelayNetworkMessage> delayNetworkMessages = new Queue<DelayNetworkMessage>();
    
    //--------------------------------------------------
    // 公共方法
    //--------------------------------------------------
    #region methods
    public GameObject getDummyGo() {
        return dummyGo;
    }
	
    /// <summary>
    /// Restores the mask saved by the previous scene's leave; 0 means none was saved.
    /// </summary>
    public virtual void enter(object userData) {
        //恢复cull mask
        if (oldCullingMask != 0) {
            Camera.main.cullingMask = oldCullingMask;
            //Reset old cull mask
            oldCullingMask = 0;
        }
    }
    public virtual void leave(SceneMan.SceneType newSceneType) {
        //设置cullMask为0，关闭背后自动渲染3D场景,切到空场景需保持cull mask
        if (Camera.main.cullingMask != 0 && newSceneType != SceneMan.SceneType.Invalid) {
            oldCullingMask = Camera.main.cullingMask;
            Camera.main.cullingMask = 0;
        }
    }
    public virtual void update() {
        if (sceneCut != null) {
            // The begin event is sent on every frame that the FSM stays in its waiting state, but
            // loadResource runs only on the first.
            if (sceneCut.PlayMakerFSM.Fsm.ActiveStateName == "waiting to load") {
                sceneCut.PlayMakerFSM.Fsm.Event("begin load scene");
                if (!isBeginLoadResource) {
                    loadResource();
                    isBeginLoadResource = true;
                }
            }
            // All five parts must exist; if any one is missing, the transition keeps waiting.
            if (terrainGo != null && doodadsGo != null && envGo != null && dummyGo != null && bgmGo != null) {
                sceneCut.PlayMakerFSM.Fsm.Event("scene loaded");
                // Dropping the reference stops further polling of this transition.
                sceneCut = null;
            }
        }
        // While dummyGo is null the queue keeps growing; once it exists, the queue is drained
        // every frame.
        if (dummyGo != null) {
            processDelayNetworkMessages(); //用于切模式时加载实例结束前收到(提前/延迟收到)网络消息赋值时的容错处理
        }
    }
    /// <summary>
    /// Toggles only terrain, doodads and environment; the dummy and music parts stay as they are.
    /// </summary>
    public virtual void show(bool isShow) {
        if (terrainGo != null) {
            terrainGo.SetActive(isShow);
        }
        if (doodadsGo != null) {
            doodadsGo.SetActive(isShow);
        }
        if (envGo != null) {
            envGo.SetActive(isShow);
        }
    }
    /// <summary>
    /// Reports the terrain's own active flag, or true when no terrain is loaded.
    /// </summary>
    public virtual bool isShow() {
        if (terrainGo != null)
            return terrainGo.activeSelf;
        return true;
    }
    #endregion
    
    //--------------------------------------------------
    // Unity回调方法
    //--------------------------------------------------
    #region Unity modular callback
    #endregion
    
    //--------------------------------------------------
    // 私有方法
    //--------------------------------------------------
    #region privates
    protected virtual void loadResource() {
        return;
    }
	
    protected void setSceneType(SceneMan.SceneType sceneType) {
        this.sceneType = sceneType;
    }
	
    //load scene cut
    protected void loadSceneCut() {
        // Random.Range with int bounds excludes the maximum, so one of cam_fade_0, cam_fade_1 or
        // cam_fade_2 is loaded.
        int sceneCutType = Random.Range(0, 3);
        PlayMakerObject sceneCutPrefab = Resources.Load("Scenes/Fight/cam_fade_" + sceneCutType, typeof(PlayMakerObject)) as PlayMakerObject;
        // If the prefab is missing, sceneCut stays null and update never triggers loadResource.
        if (sceneCutPrefab != null) {
            sceneCut = Object.Instantiate(sceneCutPrefab) as PlayMakerObject;
            sceneCut.name = sceneCutPrefab.name;
            NGUIExtraWidget widget = sceneCut.gameObject.GetComponent<NGUIExtraWidget>();
            if (widget != null) {
                // The widget becomes a sibling of the UI camera under the camera's parent, and is
                // then set up against the NGUI camera and root.
                widget.transform.parent = Util.nguiExtraMan.uiCamera.transform.parent;
                //It's for NGUI's bugs.
                widget.transform.localScale = Vector3.one;
                widget.setup(Util.nguiExtraMan.uiCamera, Util.nguiExtraMan.uiRoot, 0);
            }
        }
    }
    //load scene resource
    protected void loadScene(SceneResourceConf.Info sceneResourceInfo, 
                      LoadFinishedCallback terrainLoadFinishedCallback,
                      LoadFinishedCallback doodadsLoadFinishedCallback,
                      LoadFinishedCallback envLoadFinishedCallback,
                      LoadFinishedCallback dummyLoadFinishedCallback,
                      LoadFinishedCallback bgmLoadFinishedCallback,
                      string grpName = "3D") {
        // Callbacks are stored before any download starts, so whichever download finishes first
        // finds them set.
        this.sceneResourceInfo = sceneResourceInfo;
        this.terrainLoadFinishedCallback = terrainLoadFinishedCallback;
        this.doodadsLoadFinishedCallback = doodadsLoadFinishedCallback;
        this.envLoadFinishedCallback = envLoadFinishedCallback;
        this.dummyLoadFinishedCallback = dummyLoadFinishedCallback;
        this.bgmLoadFinishedCallback = bgmLoadFinishedCallback;
        // Each part's bundle path and object name come from the configured file names. For
        // example, a sceneFilename of city.unity3d loads prefabs/scenes/city_terrain.unity3d and
        // takes the object city_terrain, while the other parts use their file name with .unity3d
        // removed. All five downloads share one resource group.
        Util.resMan.loadResource("prefabs/scenes/" + sceneResourceInfo.sceneFilename.Replace(".unity3d", "_terrain.unity3d"), sceneResourceInfo.sceneFilename.Replace(".unity3d", "_terrain"), typeof(GameObject), 0, onSceneDownloaded, null, grpName);
        Util.resMan.loadResource("prefabs/scenes/" + sceneResourceInfo.envFilename, sceneResourceInfo.envFilename.Replace(".unity3d", string.Empty), typeof(GameObject), 0, onEnvDownloaded, null, grpName);
        Util.resMan.loadResource("prefabs/scenes/" + sceneResourceInfo.dummyFilename, sceneResourceInfo.dummyFilename.Replace(".unity3d", string.Empty), typeof(GameObject), 0, onDummyDownloaded, null, grpName);
        Util.resMan.loadResource("prefabs/scenes/" + sceneResourceInfo.doodadsFilename, sceneResourceInfo.doodadsFilename.Replace(".unity3d", string.Empty), typeof(GameObject), 0, onDoodadsDownloaded, null, grpName);
        Util.resMan.loadResource("prefabs/scenes/" + sceneResourceInfo.bgmFilename, sceneResourceInfo.bgmFilename.Replace(".unity3d", string.Empty), typeof(GameObject), 0, onBGMDownloaded, null, grpName);
    }
    //unload scene resource
    protected void unloadScene() {
        // Object.Destroy takes effect at the end of the frame, while the fields are nulled at
        // once, so update and show treat the parts as absent immediately.
        if (terrainGo != null) {
            Object.Destroy(terrainGo);
            terrainGo = null;
            terrainTr = null;
        }
        if (doodadsGo != null) {
            Object.Destroy(doodadsGo);
            doodadsGo = null;
            doodadsTr = null;
        }
        if (envGo != null) {
            Object.Destroy(envGo);
            // Environment lookups are cleared together with the part they came from.
            envInfos.Clear();
            envGo = null;
            envTr = null;
        }
        if (dummyGo != null) {
            Object.Destroy(dummyGo);
            dummyGo = null;
            dummyTr = null;
        }
        if (bgmGo != null) {
            Object.Destroy(bgmGo);
            bgmGo = null;
            bgmTr = null;
        }
        // sceneResourceInfo is cleared too, so a later load needs a fresh loadScene call.
        sceneResourceInfo = null;
    }
    
    protected void addDelayNetworkMessage(byte majorId, int minorId, object msg, Org.ValvoLix.Roc.MessageMan.MessageCallback msgCallback) {
        // Messages are queued in arrival order, and processDelayNetworkMessages replays them in
        // the same order.
        DelayNetworkMessage delayNetworkMessage = new DelayNetworkMessage(majorId, minorId, msg, msgCallback);
        delayNetworkMessages.Enqueue(delayNetworkMessage);
    }
    protected void processDelayNetworkMessages() {
        // Drains the queue until it is empty, so a message queued by a handler during replay runs
        // in the same pass. Null entries are skipped.
        while (delayNetworkMessages.Count > 0) {
            DelayNetworkMessage delayNetworkMessage = delayNetworkMessages.Dequeue();
            if (delayNetworkMessage != null) {
                delayNetworkMessage.msgCallback(delayNetworkMessage.majorId, delayNetworkMessage.minorId, delayNetworkMessage.msg);
            }
        }
    }
    void onSceneDownloaded(AssetBundle assetBundle, Object asset, string url, string objectName, System.Type type, int version, object userData, string resGroup, float progress, string error) {
        if (progress >= 1.0f) {
            // Each download callback acts only on final progress, and only if the first entry of
            // CurrentSceneTypes still equals this scene's type. A part that finishes after a scene
            // switch is therefore dropped without being instantiated.
            if (Util.sceneMan.CurrentSceneTypes[0] == sceneType) { // Check the scene status.
                terrainGo = Object.Instantiate(asset, Vector3.zero, Quaternion.identity) as GameObject;
                if (terrainGo != null) {
                    terrainGo.name = objectName;
                    terrainTr = terrainGo.transform;
                }
                else {
                    Debug.LogWarning(string.Format("Instantiate object \"{0}\" failed.", objectName));
                }
                // The callback receives the result even when instantiation failed, in which case
                // it gets null.
                if (terrainLoadFinishedCallback != null) {
                    terrainLoadFinishedCallback(terrainGo);
                }
            }
        }
    }
    void onEnvDownloaded(AssetBundle assetBundle, Object asset, string url, string objectName, System.Type type, int version, object userData, string resGroup, float progress, string error) {
        if (progress >= 1.0f) {
            if (asset != null) {
                if (Util.sceneMan.CurrentSceneTypes[0] == sceneType) { // Check the scene status.
                    envGo = Object.Instantiate(asset, Vector3.zero, Quaternion.identity) as GameObject;
                    if (envGo != null) {
                        envGo.name = objectName;
                        envTr = envGo.transform;
                        MOLEnvInfo[] infos = envGo.GetComponentsInChildren<MOLEnvInfo>();
                        for (int i = 0; i < infos.Length; i++) {
                            // A later MOLEnvInfo with a name already seen replaces the earlier
                            // one; for example, two children named light leave only the last one
                            // found.
                            if (envInfos.ContainsKey(infos[i].name))
                                envInfos.Remove(infos[i].name);
                            envInfos.Add(infos[i].name, infos[i]);
                        }
                    }
                    else {
                        Debug.LogWarning(string.Format("Instantiate object \"{0}\" failed.", objectName));
                    }
                    if (envLoadFinishedCallback != null) {
                        envLoadFinishedCallback(envGo);
                    }
                }
            }
        }
    }
    void onDummyDownloaded(AssetBundle assetBundle, Object asset, string url, string objectName, System.Type type, int version, object userData, string resGroup, float progress, string error) {
        if (progress >= 1.0f) {
            if (asset != null) {
                // The scene-changing display is hidden once the dummy asset arrives, even if the
                // scene has since changed.
                Util.gameMan.loadingPanel.sceneChangingGo.SetActive(false); // Hide the scene changing display.
                if (Util.sceneMan.CurrentSceneTypes[0] == sceneType) { // Check the scene status.
                    dummyGo = Object.Instantiate(asset, Vector3.zero, Quaternion.identity) as GameObject;
                    if (dummyGo != null) {
                        dummyGo.name = objectName;
                        dummyTr = dummyGo.transform;
                    }
                    else {
                        Debug.LogWarning(string.Format("Instantiate object \"{0}\" failed.", objectName));
                    }
                    // The dummy callback runs first; after it, global listener volume is set from
                    // the audio setting, 1 when enabled and 0 otherwise.
                    if (dummyLoadFinishedCallback != null) {
                        dummyLoadFinishedCallback(dummyGo);
                    }
                    //目前版本的音乐音效依外部设置处理，后续可能会改成跟随实例加载处理
                    AudioListener.volume = Util.settingMan.enableAudio ? 1 : 0;
                }
            }
        }
    }
    void onDoodadsDownloaded(AssetBundle assetBundle, Object asset, string url, string objectName, System.Type type, int version, object userData, string resGroup, float progress, string error) {
        if (progress >= 1.0f) {
            if (asset != null) {
                if (Util.sceneMan.CurrentSceneTypes[0] == sceneType) { // Check the scene status.
                    doodadsGo = Object.Instantiate(asset, Vector3.zero, Quaternion.identity) as GameObject;
                    if (doodadsGo != null) {
                        doodadsGo.name = objectName;
                        doodadsTr = doodadsGo.transform;
                    }
                    else {
                        Debug.LogWarning(string.Format("Instantiate object \"{0}\" failed.", objectName));
                    }
                    // After the doodads are placed, any AstarPath in the scene rescans so its
                    // graph reflects them, and only then does the doodads callback run.
                    AstarPath findPath = Object.FindObjectOfType(typeof(AstarPath)) as AstarPath;
                    if (findPath != null)
                        findPath.Scan();
                    if (doodadsLoadFinishedCallback != null) {
                        doodadsLoadFinishedCallback(doodadsGo);
                    }
                }
            }
        }
    }
    void onBGMDownloaded(AssetBundle assetBundle, Object asset, string url, string objectName, System.Type type, int version, object userData, string resGroup, float progress, string error) {
        if (progress >= 1.0f) {
            if (asset != null) {
                if (Util.sceneMan.CurrentSceneTypes[0] == sceneType) { // Check the scene status.
                    // The music part is a GameObject bundle, instantiated at the world origin like
                    // the other parts.
                    bgmGo = Object.Instantiate(asset, Vector3.zero, Quaternion.identity) as GameObject;
                    if (bgmGo != null) {
                        bgmGo.name = objectName;
                        bgmTr = bgmGo.transform;
                    }
                    else {
                        Debug.LogWarning(string.Format("Instantiate object \"{0}\" failed.", objectName));
                    }
                    if (bgmLoadFinishedCallback != null) {
                        bgmLoadFinishedCallback(bgmGo);
                    }
                }
            }
        }
    }
    #endregion
}

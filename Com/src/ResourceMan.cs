/*
 * Loads asset bundles, and objects within them, through per-group queues, and calls each caller's
 * callback every frame with combined progress until its request finishes. loadResource queues a
 * LoadingTask, or holds it for FixedUpdate when delay is set. checkAndBeginWorkingTasks moves
 * tasks from the waiting queue to the working list up to each group's parallel limit, and
 * beginLoadingTask attaches a WWWResource that resourceCache shares per URL. Update polls the
 * working tasks, starts async object loads once a bundle arrives, retires tasks whose progress
 * reaches 1 and then admits more. clearResourceServer stops every task and lets FixedUpdate tear
 * down the group caches before calling logout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MoeOfLegends;
using UnityEngine;



public class ResourceMan : MonoBehaviour
{
    /// <summary>
    /// Receives the bundle (null until it is downloaded) and the loaded object (null until the
    /// object request is done, and null for scenes). It also gets the request's own arguments,
    /// progress from 0 to 1 and the WWW error text when there is one.
    /// </summary>
    public delegate void LoadingCallback(AssetBundle assetBundle, UnityEngine.Object asset,
                                         string url, string objectName, Type type, int version, object userData, string resGroup,
                                         float progress, string error);

    /// <summary>
    /// One request for one URL and an optional object name; resource stays null while the task
    /// waits and is set when the task starts.
    /// </summary>
    private sealed class LoadingTask
    {
        public enum State
        {
            WAITING,
            DOWNLOADING,
            LOADING,
            LOADED
        }

        public State state;
        public WWWResource resource;
        public string url;
        public string objectName;
        public Type type;
        public int version;
        public LoadingCallback callback;
        public object userData;
        public string resGroup;
        public bool useU3DCache;

        public AsyncOperation asyncOperation;

        public LoadingTask(string url, string objectName, Type type, int version, LoadingCallback callback, object userData, string resGroup, bool useU3DCache)
        {
            state = State.WAITING;
            this.url = url;
            this.objectName = objectName;
            this.type = type;
            this.version = version;
            this.resGroup = resGroup;
            this.callback = callback;
            this.userData = userData;
            this.useU3DCache = useU3DCache;
        }

        /// <summary>
        /// Called on each Update pass while the task is working. It waits for the download to
        /// finish with a bundle, copies that bundle onto the shared resource, then starts the
        /// object load once. A task with no object name stays in DOWNLOADING, and its progress
        /// comes from the download alone.
        /// </summary>
        public void load()
        {
            if (state >= State.LOADING) {
                return;
            }

            if (resource.www != null) {
                if (!resource.www.isDone || resource.www.assetBundle == null) {
                    return;
                }
            }

            if (resource.assetBundle == null && resource.www != null && resource.www.assetBundle != null) {
                resource.assetBundle = resource.www.assetBundle;
            }

            if (objectName == null || string.Empty.Equals(objectName)) {
                return;
            }

            state = State.LOADING;

            // Object requests are shared per bundle by object name, so two tasks for the same
            // asset in one bundle poll one AssetBundleRequest. Scene loads go through the level
            // loader and are not cached.
            if (!resource.asyncOperationCache.ContainsKey(objectName)) {
                if (isScene()) {
                    asyncOperation = Application.LoadLevelAsync(objectName);
                }
                else {
                    asyncOperation = resource.assetBundle.LoadAsync(objectName, type);
                    resource.asyncOperationCache.Add(objectName, asyncOperation);
                }
            }
            else {
                asyncOperation = resource.asyncOperationCache[objectName];
            }
        }

        /// <summary>
        /// A scene request is marked by passing typeof(void) as its type.
        /// </summary>
        public bool isScene()
        {
            return type.Equals(typeof(void));
        }
    }

    /// <summary>
    /// Download state for one URL, shared by every task naming that URL while the entry stays in
    /// resourceCache.
    /// </summary>
    private sealed class WWWResource
    {
        public WWW www;
        public AssetBundle assetBundle;
        public string resGroup;
        /// <summary>
        /// The pending or finished load from this bundle for each object name; emptied whenever the
        /// cache entry is cleared.
        /// </summary>
        public Dictionary<string, AsyncOperation> asyncOperationCache = new Dictionary<string, AsyncOperation>();
        public float lastUsedTime;

        public WWWResource(WWW www, string resGroup)
        {
            this.www = www;
            this.resGroup = resGroup;
            lastUsedTime = Time.realtimeSinceStartup;
        }
    }

    /// <summary>
    /// Arguments of a loadResource call made with delay set, held until the next FixedUpdate turns
    /// them into a LoadingTask.
    /// </summary>
    private sealed class DelayLoadingTask
    {
        public string url;
        public string objectName;
        public Type type;
        public int version;
        public LoadingCallback callback;
        public object userData;
        public string resGroup;
        public bool useU3DCache;

        public DelayLoadingTask(string url, string objectName, Type type, int version, LoadingCallback callback,
                                object userData, string resGroup, bool useU3DCache)
        {
            this.url = url;
            this.objectName = objectName;
            this.type = type;
            this.version = version;
            this.callback = callback;
            this.userData = userData;
            this.resGroup = resGroup;
            this.useU3DCache = useU3DCache;
        }
    }

    /// <summary>
    /// Share of a task's progress given to the download; the object load supplies the remaining
    /// share. It applies only to tasks that name an object.
    /// </summary>
    public float DownloadFactor { get; set; }
    public bool isShowDebugInfo;

    private List<string> resourceServerList;

    public List<string> ResourceServerList
    {
        get
        {
            if (resourceServerList == null) {
                resourceServerList = new List<string>();
            }
            return resourceServerList;
        }
    }

    /// <summary>
    /// Every group name ever passed to loadResource; checkAndBeginWorkingTasks walks this set, and
    /// this class never removes entries from it.
    /// </summary>
    private readonly HashSet<string> resGroupNames = new HashSet<string>();

    /// <summary>
    /// Parallel limit per group, filled by callers through MaxParallelLoadingTasksByGroup; a group
    /// absent here runs one task at a time.
    /// </summary>
    private readonly Dictionary<string, int> maxParallelLoadingTasksByGroup = new Dictionary<string, int>();

    private readonly Dictionary<string, List<LoadingTask>> workingTaskListByGroup = new Dictionary<string, List<LoadingTask>>();
    /// <summary>
    /// Tasks not started yet, in arrival order per group; checkAndBeginWorkingTasks removes a
    /// group's queue from the map once it empties it.
    /// </summary>
    private readonly Dictionary<string, Queue<LoadingTask>> waitingTaskQueueByGroup = new Dictionary<string, Queue<LoadingTask>>();
    private readonly List<DelayLoadingTask> delayedTaskList = new List<DelayLoadingTask>();

    // key: url
    private readonly Dictionary<string, WWWResource> resourceCache = new Dictionary<string, WWWResource>();

    /// <summary>
    /// Scratch lists reused across calls, so items are collected first and removed only after
    /// enumeration ends.
    /// </summary>
    private readonly List<LoadingTask> needRemoveTaskList = new List<LoadingTask>();
    private readonly List<string> needRemoveKeyList = new List<string>();

    /// <summary>
    /// With no servers this returns an empty string, and beginLoadingTask then uses the bare task
    /// URL; with several servers it picks one at random on each read.
    /// </summary>
    public string ResourceServer
    {
        get
        {
            if (ResourceServerList.Count == 0) return string.Empty;
            var resSvr = ResourceServerList[0];

            if (ResourceServerList.Count > 1) {
                var r = new System.Random();
                var idx = r.Next(0, ResourceServerList.Count);
                resSvr = ResourceServerList[idx];
            }

            return resSvr;
        }
    }

    public Dictionary<string, int> MaxParallelLoadingTasksByGroup
    {
        get { return maxParallelLoadingTasksByGroup; }
    }

    public void addResourceServer(string serverUrl)
    {
        ResourceServerList.Add(serverUrl);
    }

    public void removeResourceServer(string serverUrl)
    {
        ResourceServerList.Remove(serverUrl);
    }

    /// <summary>
    /// Set by clearResourceServer; FixedUpdate tears down group caches on each step until all
    /// listed groups are idle, then resets it.
    /// </summary>
    private bool isCleanAllData = false;

    public void clearResourceServer()
    {
        isCleanAllData = true;
        stopResourcesLoadingTask();
    }

    private readonly Dictionary<string, int> arrangeCounters = new Dictionary<string, int>();

    /// <summary>
    /// Counts calls per group. Every fifth call unloads that group's bundles but keeps their cache
    /// entries, and every tenth call also disposes the downloads and drops the entries. For
    /// example, calls 5 and 15 do the partial clear and calls 10 and 20 the full one; the tenth
    /// test comes first because 10 is also divisible by 5.
    /// </summary>
    public void arrangeResourceCache(string resGroup)
    {
        if (arrangeCounters.ContainsKey(resGroup)) {
            ++arrangeCounters[resGroup];
        }
        else {
            arrangeCounters[resGroup] = 1;
        }

        if (arrangeCounters[resGroup] % 10 == 0) {
            clearResourceCache(resGroup, true, false);
            Resources.UnloadUnusedAssets();
        }
        else if (arrangeCounters[resGroup] % 5 == 0) {
            clearResourceCache(resGroup, false, false);
            Resources.UnloadUnusedAssets();
        }
    }

    /// <summary>
    /// Matches every entry when resGroup is null, empty or "All". Keys are gathered first and
    /// removed in a second loop, because a Dictionary cannot be changed while it is being
    /// enumerated.
    /// </summary>
    public void clearResourceCache(string resGroup, bool isFullClear, bool isKeepUsing = false)
    {
        needRemoveKeyList.Clear();

        foreach (var item in resourceCache) {
            if (String.IsNullOrEmpty(resGroup) ||
                resGroup == "All" ||
                resGroup == item.Value.resGroup) {
                needRemoveKeyList.Add(item.Key);
            }
        }

        foreach (var url in needRemoveKeyList) {
            var res = resourceCache[url];
            if (res != null) {
                if (res.asyncOperationCache != null) {
                    res.asyncOperationCache.Clear();
                }

                if (res.assetBundle != null) {
                    // Unload(false) frees the bundle but leaves objects already loaded from it
                    // alive; Unload(true) destroys those objects as well.
                    if (isKeepUsing) {
                        res.assetBundle.Unload(false);
                    }
                    else {
                        res.assetBundle.Unload(true);
                    }
                }

                // A partial clear keeps the entry and its WWW in resourceCache, so
                // beginLoadingTask reuses that entry for the same URL.
                if (isFullClear) {
                    if (res.www != null) {
                        res.www.Dispose();
                        res.www = null;
                    }
                    resourceCache.Remove(url);
                }
            }
        }
        needRemoveKeyList.Clear();
    }

    /// <summary>
    /// Works like a full clearResourceCache limited to one URL. The entry is removed only when its
    /// group matches resGroup, or when resGroup is null, empty or "All".
    /// </summary>
    public void removeResource(string resGroup, string url, bool isKeepUsing = false)
    {
        needRemoveKeyList.Clear();

        foreach (var item in resourceCache) {
            if (String.IsNullOrEmpty(resGroup) ||
                resGroup == "All" ||
                resGroup == item.Value.resGroup) {
                if (item.Key == url) {
                    needRemoveKeyList.Add(item.Key);
                }
            }
        }

        foreach (var urlKey in needRemoveKeyList) {
            var res = resourceCache[urlKey];
            if (res != null) {
                if (res.asyncOperationCache != null) {
                    res.asyncOperationCache.Clear();
                }

                if (res.assetBundle != null) {
                    if (isKeepUsing) {
                        res.assetBundle.Unload(false);
                    }
                    else {
                        res.assetBundle.Unload(true);
                    }
                }

                if (res.www != null) {
                    res.www.Dispose();
                    res.www = null;
                }
                resourceCache.Remove(urlKey);
            }
        }

        needRemoveKeyList.Clear();
    }


    /// <summary>
    /// A null or empty objectName fetches only the bundle, and typeof(void) as the type loads the
    /// scene named by objectName. With delay the request waits for the next FixedUpdate. Otherwise
    /// it is queued at once and Update runs, so the callback can get its first progress within this
    /// call.
    /// </summary>
    public void loadResource(string url, string objectName, Type type,
                             int version, LoadingCallback callback, object userData = null, string resGroup = "Default", bool delay = false, bool useU3DCache = false)
    {
        // "All" is the wildcard that the query and clear methods use for every group, so it cannot
        // name a real group.
        if (resGroup.Equals("All")) {
            Debug.LogError(string.Format("Invalid group name \"{0}\".", resGroup));
            return;
        }
        resGroupNames.Add(resGroup);

        if (delay) {
            delayedTaskList.Add(new DelayLoadingTask(url, objectName, type, version, callback, userData, resGroup, useU3DCache));
        }
        else {
            loadResourceImpl(url, objectName, type, version, callback, userData, resGroup, useU3DCache);
            // update here for refresh progress
            Update();
        }
    }

    /// <summary>
    /// Counts delayed, waiting and working tasks for one group, or for every group when given
    /// "All". Progress is summed over working tasks only, so queued tasks count as zero progress.
    /// </summary>
    public void getGroupTaskProgressAndCount(out float progress, out int count, string resGroup = "All")
    {
        if (resGroup == null || string.Empty.Equals(resGroup)) {
            Debug.LogError("the parameter \"resGroup\" can't be null or empty.");
            progress = 0.0f;
            count = 0;
        }
        else {
            progress = 0.0f;
            count = 0;

            if (resGroup.Equals("All")) {
                count += delayedTaskList.Count;
                foreach (var taskItems in waitingTaskQueueByGroup) {
                    count += taskItems.Value.Count;
                }
                foreach (var taskItems in workingTaskListByGroup) {
                    foreach (var task in taskItems.Value) {
                        progress += getLoadingTaskProgress(task);
                    }
                    count += taskItems.Value.Count;
                }
            }
            else {
                foreach (var task in delayedTaskList) {
                    if (task.resGroup.Equals(resGroup)) {
                        ++count;
                    }
                }
                if (waitingTaskQueueByGroup.ContainsKey(resGroup)) {
                    count += waitingTaskQueueByGroup[resGroup].Count;
                }
                if (workingTaskListByGroup.ContainsKey(resGroup)) {
                    foreach (var task in workingTaskListByGroup[resGroup]) {
                        progress += getLoadingTaskProgress(task);
                    }
                    count += workingTaskListByGroup[resGroup].Count;
                }
            }
        }
    }

    public int getGroupTaskCount(string resGroup = "All")
    {
        float progress;
        int count;
        getGroupTaskProgressAndCount(out progress, out count, resGroup);
        return count;
    }

    /// <summary>
    /// Averages progress over all pending tasks and returns 1 when nothing is pending. For example,
    /// two working tasks at 0.5 and 1.0 plus two waiting ones give 1.5 / 4 = 0.375.
    /// </summary>
    public float getGroupProgress(string resGroup = "All")
    {
        float progress;
        int count;
        getGroupTaskProgressAndCount(out progress, out count, resGroup);
        if (count == 0) {
            return 1.0f;
        }
        else {
            return progress / count;
        }
    }

    /// <summary>
    /// Returns the live set itself, so later group names appear in it too.
    /// </summary>
    public HashSet<string> getNamesOfLoadingGroups()
    {
        return resGroupNames;
    }

    private bool isUpdating;

    internal void Update()
    {
        // A callback that loads another resource comes back here through loadResource; that inner
        // call is skipped, so a finished task's callback is not called again within its own call.
        // The task lists are walked as copies, because callbacks add tasks to them.
        if (isUpdating) {
            return;
        }
        isUpdating = true;
        try {
            updateTasks();
        }
        finally {
            isUpdating = false;
        }
    }

    /// <summary>
    /// For each working task, a download error or a finished download without a bundle counts as
    /// progress 1; otherwise load advances the task and its progress is computed. Every pass calls
    /// the callback with the current bundle and object, and logs any exception it throws so the
    /// other tasks still run. Tasks at progress 1 are removed afterwards, before new ones are
    /// admitted.
    /// </summary>
    private void updateTasks()
    {
        // With no working groups nothing is polled here, and waiting tasks are admitted only
        // through loadResourceImpl.
        if (workingTaskListByGroup.Count > 0) {
            foreach (var taskItems in workingTaskListByGroup.ToList()) {
                if (taskItems.Value.Count == 0) {
                    continue;
                }

                foreach (var task in taskItems.Value.ToList()) {
                    float progress = 0.0f;
                    if (task.resource.www != null && task.resource.www.error != null) {
                        Debug.LogError(task.objectName + " load failed! " + task.resource.www.error);
                        progress = 1.0f;
                    }
                    else if (task.resource.www != null &&
                             task.resource.www.isDone &&
                             task.resource.www.assetBundle == null) {
                        Debug.LogError(task.objectName + " load failed! asset bundle is null.");
                        progress = 1.0f;
                    }
                    else {
                        task.load();
                        progress = getLoadingTaskProgress(task);
                    }
                    // A finishing task still gets this pass's callback with progress 1 before it
                    // is dropped.
                    if (progress >= 1.0f) {
                        needRemoveTaskList.Add(task);
                    }

                    AssetBundle assetBundle = null;
                    UnityEngine.Object obj = null;
                    if (task.resource.assetBundle != null) {
                        assetBundle = task.resource.assetBundle;
                    }
                    if (task.asyncOperation != null && task.asyncOperation.isDone) {
                        if(task.isScene()) {
                            obj = null;
                        }else {
                            // Object tasks hold the AssetBundleRequest from LoadAsync, whose asset
                            // is the loaded object; scene tasks hold a level load and report no
                            // object.
                            obj = ((AssetBundleRequest)task.asyncOperation).asset;
                        }
                    }
                    try {
                        task.callback(assetBundle, obj, task.url, task.objectName, task.type,
                                          task.version, task.userData, task.resGroup, progress,
                                          task.resource.www != null ? task.resource.www.error : null);
                    } catch (Exception e) {
                        Debug.LogError(e.ToString());
                    }
                }
            }

            // Removal waits until every callback has run, so the lists being walked stay intact.
            foreach (var item in needRemoveTaskList) {
                if (workingTaskListByGroup.ContainsKey(item.resGroup)) {
                    workingTaskListByGroup[item.resGroup].Remove(item);
                }
            }
            needRemoveTaskList.Clear();

            checkAndBeginWorkingTasks();
        }
    }

    /// <summary>
    /// Starts requests held with delay. While a clear is pending, it then fully clears each listed
    /// group whose task count is zero. When all five groups are idle at once, it unloads unused
    /// assets, empties the server list and calls logout, which ends the clear.
    /// </summary>
    internal void FixedUpdate()
    {
        // loadResourceImpl runs no callbacks, so nothing adds to the delayed list while it is
        // walked, and the list is emptied afterwards.
        foreach (var delayedTask in delayedTaskList) {
            loadResourceImpl(delayedTask.url, delayedTask.objectName, delayedTask.type, delayedTask.version,
                             delayedTask.callback, delayedTask.userData, delayedTask.resGroup, delayedTask.useU3DCache);
        }
        delayedTaskList.Clear();
        
        if (isCleanAllData) {
            if (Util.resMan.getGroupTaskCount("3D") == 0) {
                Util.resMan.clearResourceCache("3D", true);
            }
            if (Util.resMan.getGroupTaskCount("Fight_3D") == 0)
            {
                Util.resMan.clearResourceCache("Fight_3D", true);
            }
            if (Util.resMan.getGroupTaskCount("Small") == 0) {
                Util.resMan.clearResourceCache("Small", true);
            }
            if (Util.resMan.getGroupTaskCount("Default") == 0) {
                Util.resMan.clearResourceCache("Default", true);
            }
            if (Util.resMan.getGroupTaskCount("MainPanel") == 0) {
                Util.resMan.clearResourceCache("MainPanel", true);
            }

            if (Util.resMan.getGroupTaskCount("3D") == 0 && Util.resMan.getGroupTaskCount("Fight_3D") == 0 &&
                Util.resMan.getGroupTaskCount("Small") == 0 && Util.resMan.getGroupTaskCount("Default") == 0 &&
                Util.resMan.getGroupTaskCount("MainPanel") == 0) {
                Resources.UnloadUnusedAssets();
                isCleanAllData = false;
                ResourceServerList.Clear();
                Util.gameMan.logout();
            }
        }
    }

    void Awake()
    {
        Util.resMan = this;
    }

    /// <summary>
    /// Releases the bundles and downloads of every queued and working task and empties their lists,
    /// without calling their callbacks. Waiting tasks have no resource yet and are simply dropped.
    /// Each task's release sits in its own try block, so one failure does not stop the rest.
    /// </summary>
    private void stopResourcesLoadingTask()
    {
        foreach (var taskItems in waitingTaskQueueByGroup) {
            foreach (var task in taskItems.Value) {
                if (task.resource != null) {
                    try {
                        if (task.resource.assetBundle != null) {
                            task.resource.assetBundle.Unload(true);
                        }
                        else if (task.resource.www != null && task.resource.www.assetBundle != null) {
                            task.resource.www.assetBundle.Unload(true);
                        }
                        if (task.resource.assetBundle != null) {
                            task.resource.assetBundle.Unload(true);
                            task.resource.assetBundle = null;
                        }
                        if (task.resource.www != null) {
                            task.resource.www.Dispose();
                            task.resource.www = null;
                        }
                    } catch (Exception ex) {
                        Debug.LogError(ex.ToString());
                    }
                }
            }
            taskItems.Value.Clear();
        }
        foreach (var taskItems in workingTaskListByGroup) {
            foreach (var task in taskItems.Value) {
                if (task.resource != null) {
                    try {
                        if (task.resource.assetBundle != null) {
                            task.resource.assetBundle.Unload(true);
                        }
                        else if (task.resource.www != null && task.resource.www.assetBundle != null) {
                            task.resource.www.assetBundle.Unload(true);
                        }
                        if (task.resource.assetBundle != null) {
                            task.resource.assetBundle.Unload(true);
                            task.resource.assetBundle = null;
                        }
                        if (task.resource.www != null) {
                            task.resource.www.Dispose();
                            task.resource.www = null;
                        }
                    } catch (Exception ex) {
                        Debug.LogError(ex.ToString());
                    }
                }
            }
            taskItems.Value.Clear();
        }
    }

    /// <summary>
    /// Wraps the arguments in a task and appends it to its group's waiting queue, creating the
    /// queue on first use. It then admits tasks up to the group's parallel limit.
    /// </summary>
    private void loadResourceImpl(string url, string objectName, Type type,
                                  int version, LoadingCallback callback, object userData, string resGroup, bool useU3DCache)
    {
        var task = new LoadingTask(url, objectName, type, version, callback, userData, resGroup, useU3DCache);

        Queue<LoadingTask> taskQueue = null;
        if (!waitingTaskQueueByGroup.ContainsKey(resGroup)) {
            taskQueue = new Queue<LoadingTask>();
            waitingTaskQueueByGroup.Add(resGroup, taskQueue);
        }
        else {
            taskQueue = waitingTaskQueueByGroup[resGroup];
        }

        taskQueue.Enqueue(task);

        checkAndBeginWorkingTasks();
    }

    /// <summary>
    /// Reuses the cached resource for the task's URL or starts a new download. An address starting
    /// with "http" gets the version as a query parameter, and any other address is treated as
    /// local. The task then enters DOWNLOADING and joins its group's working list.
    /// </summary>
    private void beginLoadingTask(LoadingTask loadingTask)
    {
        WWWResource resource = null;
        if (!resourceCache.TryGetValue(loadingTask.url, out resource)) {
            var svrUrl = ResourceServer;
            var finalUrl = svrUrl + loadingTask.url;
            WWW www = null;
            if (finalUrl.StartsWith("http")) {
                www = new WWW(string.Format("{0}?version={1}", finalUrl, loadingTask.version));
            }
            else {
                // Strips a trailing "/Data" from the data path to get the application directory,
                // so "/game/Data" becomes "/game".
                var applicationDir = Application.dataPath.EndsWith("/Data")
                    ? Application.dataPath.Substring(0, Application.dataPath.LastIndexOf("/Data"))
                    : Application.dataPath;
                const string packageDir = "packages";
                var prefix = Util.settingMan.platform == SettingMan.Platform.IOS ?
                    string.Format("/{0}_ios/", packageDir) : string.Format("!/assets/{0}_android/", packageDir);
                var loadPath = applicationDir + prefix;
                var unescapedURL = finalUrl.Substring(8);
                if (System.IO.File.Exists(unescapedURL)) {
                    var u = Util.escapeURL(finalUrl);
                    // LoadFromCacheOrDownload keeps the bundle in Unity's cache, keyed by URL and
                    // version, so a matching version is not fetched again.
                    if (loadingTask.useU3DCache) {
                        www = WWW.LoadFromCacheOrDownload(u, loadingTask.version);
                    }
                    else {
                        www = new WWW(u);
                    }
                }
                else {
                    var u = Application.platform == RuntimePlatform.IPhonePlayer ?
                        Util.escapeURL("file:///" + loadPath + loadingTask.url) :
                        Util.escapeURL("jar:file:///" + loadPath + loadingTask.url);
                    if (loadingTask.useU3DCache) {
                        www = WWW.LoadFromCacheOrDownload(u, loadingTask.version);
                    }
                    else {
                        www = new WWW(u);
                    }
                }
            }

            resource = new WWWResource(www, loadingTask.resGroup);
            // The entry is keyed by the task URL without the server prefix, so the same path
            // requested from a different server reuses it.
            resourceCache.Add(loadingTask.url, resource);
        }

        resource.lastUsedTime = Time.realtimeSinceStartup;
        loadingTask.resource = resource;
        loadingTask.state = LoadingTask.State.DOWNLOADING;

        List<LoadingTask> taskList = null;
        if (!workingTaskListByGroup.ContainsKey(loadingTask.resGroup)) {
            taskList = new List<LoadingTask>();
            workingTaskListByGroup.Add(loadingTask.resGroup, taskList);
        }
        else {
            taskList = workingTaskListByGroup[loadingTask.resGroup];
        }

        taskList.Add(loadingTask);
    }


    /// <summary>
    /// Returns 0 before the task starts and 1 after a download error. Once a bundle is present the
    /// download counts as 1 and the object request supplies the rest; before that only the WWW
    /// progress counts. For example, with DownloadFactor 0.7 and a request at 0.5 the result is 0.7
    /// + 0.5 × 0.3 = 0.85, while a download at 0.4 gives 0.28. Bundle-only tasks return the
    /// download share unweighted.
    /// </summary>
    private float getLoadingTaskProgress(LoadingTask loadingTask)
    {
        float downloadingProgress = 0.0f;
        float operationProgress = 0.0f;
        if (loadingTask.resource == null) {
            return 0.0f;
        }
        if (loadingTask.resource.www != null && loadingTask.resource.www.error != null) {
            return 1.0f;
        }
        if (loadingTask.resource.assetBundle != null) {
            downloadingProgress = 1.0f;
            operationProgress = loadingTask.asyncOperation != null ? loadingTask.asyncOperation.progress : 0;
            if (loadingTask.asyncOperation != null) {
                if (loadingTask.asyncOperation.isDone || loadingTask.asyncOperation.progress >= 1.0f) {
                    operationProgress = 1.0f;
                }
            }
        }
        else {
            downloadingProgress = loadingTask.resource.www.progress;
        }

        if (string.IsNullOrEmpty(loadingTask.objectName)) {
            return downloadingProgress;
        }
        return downloadingProgress * DownloadFactor + operationProgress * (1.0f - DownloadFactor);
    }

    /// <summary>
    /// For each known group, starts queued tasks until its working list reaches the limit, which is
    /// one by default. For example, a limit of 2 with one task working and three queued starts one
    /// task and leaves two queued.
    /// </summary>
    private void checkAndBeginWorkingTasks()
    {
        foreach (var groupName in resGroupNames) {
            int num = 1;

            if (MaxParallelLoadingTasksByGroup.ContainsKey(groupName)) {
                num = MaxParallelLoadingTasksByGroup[groupName];
            }

            List<LoadingTask> taskList = null;
            workingTaskListByGroup.TryGetValue(groupName, out taskList);
            // Creates a working list even for an idle group, so updateTasks finds a list for each
            // known group.
            if (taskList == null) {
                taskList = new List<LoadingTask>();
                workingTaskListByGroup.Add(groupName, taskList);
            }

            Queue<LoadingTask> queue = null;
            if (waitingTaskQueueByGroup.TryGetValue(groupName, out queue)) {
                while (taskList.Count < num && queue.Count > 0) {
                    var currentTask = queue.Dequeue();
                    // An emptied queue leaves the map, and loadResourceImpl recreates it on the
                    // next request for that group.
                    if (queue.Count == 0) {
                        waitingTaskQueueByGroup.Remove(groupName);
                    }
                    beginLoadingTask(currentTask);
                }
            }
        }
    }
}

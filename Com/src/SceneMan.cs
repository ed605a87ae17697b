/*
 * Keeps three scene stacks, one per slot (0 NGUI, 1 2D, 2 3D by their comments), and runs every
 * transition on them. changeTo swaps the top scene, push stacks a new one over it, pop returns to
 * the one beneath and reset empties all slots. A transition calls leave on the outgoing scene,
 * closes AutoCloseUI objects, trims resource caches when it touches slot 0, calls enter on the
 * incoming scene and reports to gameMan.onSceneChanged. The top scene of each slot is ticked from
 * FixedUpdate or Update, as isUseFixedUpdate selects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MoeOfLegends;

public sealed partial class SceneMan : MonoBehaviour
{
    /// <summary>
    /// When true, scenes tick at the fixed timestep; when false, once per rendered frame.
    /// </summary>
    public bool isUseFixedUpdate = true;

    /// <summary>
    /// Indexed by slot, so the slot argument of changeTo, push and pop must be 0, 1 or 2.
    /// </summary>
    private readonly Stack<SceneDef>[] sceneStackArray = {
        new Stack<SceneDef>(),      //NGUI
        new Stack<SceneDef>(),      //2D
        new Stack<SceneDef>()       //3D
    };

    #region Properties
    /// <summary>
    /// Top scene type of each slot, with Invalid for an empty slot or a SceneDef holding no scene.
    /// </summary>
    public SceneType[] CurrentSceneTypes {
        get {
            SceneType[] result = new SceneType[sceneStackArray.Length];
            for (int i = 0; i < sceneStackArray.Length; ++i) {
                var sceneStack = sceneStackArray[i];
                result[i] = sceneStack.Count > 0 ? sceneStack.Peek().SceneType : SceneType.Invalid;
            }
            return result;
        }
    }
    public SceneDef[] CurrentScenes {
        get {
            SceneDef[] result = new SceneDef[sceneStackArray.Length];
            for (int i = 0; i < sceneStackArray.Length; ++i) {
                var sceneStack = sceneStackArray[i];
                result[i] = sceneStack.Count > 0 ? sceneStack.Peek() : null;
            }
            return result;
        }
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Looks only at the top of each stack, so a scene buried under a push is not found.
    /// </summary>
    public bool hasScene(SceneType sceneType) {
        var scenetypes = CurrentSceneTypes;
        for (int i = 0, cnt = scenetypes.Length; i < cnt; ++i) {
            if (scenetypes[i] == sceneType) return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the top SceneDef of the first slot whose top matches.
    /// </summary>
    public SceneDef getScene(SceneType sceneType) {
        var scenetypes = CurrentSceneTypes;
        for (int i = 0, cnt = scenetypes.Length; i < cnt; ++i) {
            if (scenetypes[i] == sceneType) return CurrentScenes[i];
        }
        return null;
    }

    /// <summary>
    /// Ignored while a Fight2 scene is on top of any slot; pop and reset do not have this guard.
    /// </summary>
    public void changeTo(SceneType sceneType, object userData = null, int slot = 0) {
        if (hasScene(SceneType.Fight2)) {
            return;
        }

        if (sceneType == SceneType.Invalid) {
            Debug.LogError("You can't change scene to Invalid type.");
            return;
        }

        bool isChange = false;
        // An empty slot is treated as an Invalid placeholder, since createScene returns null for
        // Invalid.
        var currentSceneDef = sceneStackArray[slot].Count == 0 ? new SceneDef(createScene(SceneType.Invalid), null) : sceneStackArray[slot].Pop();
        var currentSceneType = currentSceneDef.SceneType;
        // userData is compared by reference. A second changeTo(MainCity) with the same userData
        // only pushes the popped SceneDef back.
        if (sceneType != currentSceneType || userData != currentSceneDef.userData) {
            Debug.Log(String.Format("Change scene from {0} to {1} on slot {2}.", currentSceneType, sceneType, slot));

            if (currentSceneType != SceneType.Invalid && currentSceneDef.scene != null) {
                AudioListener.volume = 0.0f;
                currentSceneDef.scene.leave(sceneType);
            }

            autoCloseUI();
            if (slot == 0) {
                unloadUnusedResources();
            }

            // Replaces the popped entry, so the stack depth is unchanged. A type createScene does
            // not build, such as CreatePlayer, yields a SceneDef with a null scene whose SceneType
            // reads Invalid.
            currentSceneDef = new SceneDef(createScene(sceneType), userData);
            sceneStackArray[slot].Push(currentSceneDef);
            if (currentSceneDef.scene != null) {
                AudioListener.volume = 0.0f;
                currentSceneDef.scene.enter(currentSceneDef.userData);
            }

            isChange = true;
        } else if (currentSceneType != SceneType.Invalid) {
            sceneStackArray[slot].Push(currentSceneDef);
        }

        // currentSceneType still holds the outgoing type here, since only currentSceneDef was
        // reassigned.
        if (isChange) {
            Util.gameMan.onSceneChanged(currentSceneType, sceneType, slot);
        }
    }

    /// <summary>
    /// Unlike changeTo, the current scene stays on the stack under the new one, there is no
    /// same-scene check and the listener volume is left alone.
    /// </summary>
    public void push(SceneType sceneType, object userData = null, int slot = 0) {
        if (hasScene(SceneType.Fight2)) {
            return;
        }

        if (sceneType == SceneType.Invalid) {
            Debug.LogError("You can't change scene to Invalid type.");
            return;
        }

        var currentSceneDef = sceneStackArray[slot].Count == 0 ? new SceneDef(createScene(SceneType.Invalid), null) : sceneStackArray[slot].Peek();
        var currentSceneType = currentSceneDef.SceneType;
        Debug.Log(String.Format("Change scene from {0} to {1} on the slot {2}.", currentSceneType, sceneType, slot));

        if (currentSceneType != SceneType.Invalid && currentSceneDef.scene != null) {
            currentSceneDef.scene.leave(sceneType);
        }

        autoCloseUI();
        if (slot == 0) {
            unloadUnusedResources();
        }

        currentSceneDef = new SceneDef(createScene(sceneType), userData);
        sceneStackArray[slot].Push(currentSceneDef);
        if (sceneType != SceneType.Invalid && currentSceneDef.scene != null) {
            currentSceneDef.scene.enter(currentSceneDef.userData);
        }

        Util.gameMan.onSceneChanged(currentSceneType, sceneType, slot);
    }

    /// <summary>
    /// The revealed scene gets enter with the userData it was first pushed with. Popping the last
    /// entry leaves the slot empty and reports Invalid as the new type.
    /// </summary>
    public void pop(int slot = 0) {
        if (sceneStackArray[slot].Count == 0) return;

        var removingSceneDef = sceneStackArray[slot].Pop();
        var currentSceneDef = sceneStackArray[slot].Count == 0 ? new SceneDef(createScene(SceneType.Invalid), null) : sceneStackArray[slot].Peek();
        var removingSceneType = removingSceneDef.SceneType;
        var currentSceneType = currentSceneDef.SceneType;
        Debug.Log(String.Format("Change scene from {0} to {1} on the slot {2}.", removingSceneType, currentSceneType, slot));

        if (removingSceneType != SceneType.Invalid && removingSceneDef.scene != null) {
            removingSceneDef.scene.leave(currentSceneType);
        }

        autoCloseUI();
        if (slot == 0) {
            unloadUnusedResources();
        }

        if (currentSceneType != SceneType.Invalid && currentSceneDef.scene != null) {
            currentSceneDef.scene.enter(currentSceneDef.userData);
        }

        Util.gameMan.onSceneChanged(removingSceneType, currentSceneType, slot);
    }

    /// <summary>
    /// Calls leave(Invalid) on every popped entry, with no enter or onSceneChanged; caches are
    /// trimmed regardless of slot.
    /// </summary>
    public void reset() {
        foreach (var sceneStack in sceneStackArray) {
            while (sceneStack.Count > 0) {
                var removingSceneDef = sceneStack.Pop();
                var removingSceneType = removingSceneDef.SceneType;
                if (removingSceneType != SceneType.Invalid && removingSceneDef.scene != null) {
                    removingSceneDef.scene.leave(SceneType.Invalid);
                }
            }
        }

        autoCloseUI();
        unloadUnusedResources();
    }

    public void update() {
        var currentSceneTypes = CurrentSceneTypes;
        for (int i = 0; i < sceneStackArray.Length; ++i) {
            var currentSceneDef = sceneStackArray[i].Count > 0 ? sceneStackArray[i].Peek() : null;
            if (currentSceneDef != null && currentSceneTypes[i] != SceneType.Invalid && currentSceneDef.scene != null) {
                currentSceneDef.scene.update();
            }
        }
    }
    #endregion

    #region from MonoBehaviour
    /// <summary>
    /// Registers this instance as the shared Util.sceneMan.
    /// </summary>
    internal void Awake() {
        Util.sceneMan = this;
    }

    internal void FixedUpdate() {
        if (isUseFixedUpdate) {
            update();
        }
    }

    internal void Update() {
        if (!isUseFixedUpdate) {
            update();
        }
    }
    #endregion

    #region Private methods
    /// <summary>
    /// Only MainCity and Fight2 have scene classes; any other type yields null.
    /// </summary>
    private IScene createScene(SceneType sceneType) {
        switch (sceneType) {
            case SceneType.MainCity:
                return new MainScene();
            case SceneType.Fight2:
                return new FightScene2();
        }
        return null;
    }

    /// <summary>
    /// Objects tagged AutoCloseUI that lack a destroyThis method are skipped without error.
    /// </summary>
    private void autoCloseUI() {
        var autoCloseUIArray = GameObject.FindGameObjectsWithTag("AutoCloseUI");
        foreach (var go in autoCloseUIArray) {
            go.SendMessage("destroyThis", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// A cache group is arranged only when it has no pending load tasks, so a group still loading,
    /// such as "3D" during an avatar download, is left alone.
    /// </summary>
    private void unloadUnusedResources() {
        if (Util.resMan.getGroupTaskCount("3D") == 0) {
            Util.resMan.arrangeResourceCache("3D");
        }
        if (Util.resMan.getGroupTaskCount("Fight_3D") == 0) {
            Util.resMan.arrangeResourceCache("Fight_3D");
        }
        if (Util.resMan.getGroupTaskCount("Small") == 0) {
            Util.resMan.arrangeResourceCache("Small");
        }
        if (Util.resMan.getGroupTaskCount("Default") == 0) {
            Util.resMan.arrangeResourceCache("Default");
        }
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }
    #endregion

    #region Inner classes
    public enum SceneType
    {
        CreatePlayer = 1,
        MainCity = 3,
        Fight2 = 4,
        Invalid = 255       //Reserved for internal usage. DO NOT act with invalid.
    }

    /// <summary>
    /// Pairs a scene with the userData given on entry; pop passes that userData back to enter when
    /// the scene is revealed again.
    /// </summary>
    public sealed class SceneDef
    {
        public IScene scene;
        public object userData;

        public SceneDef(IScene scene, object userData) {
            this.scene = scene;
            this.userData = userData;
        }

        public SceneType SceneType { get {
            return scene != null ? scene.getSceneType() : SceneType.Invalid;
        } }
    }
    #endregion
}

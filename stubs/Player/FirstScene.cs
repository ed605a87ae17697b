// The first scene of the game, which Unity would load from the scene file: its objects are
// created here with their real classes and inspector values. The UI pieces the scene holds are
// prefab instances, laid out in Com/Resources/FirstScene/.
//
// Settings (command line --name value, or the environment variable in brackets):
//   --server-list URL  (GAME_SERVER_LIST_URL)  where ServerMan fetches the server list,
//                                             default http://127.0.0.1:9500/
//   --lang NAME        (GAME_LANG)             GameMan.lang, default enUS (conf_enUS.unity3d)
//   --scene NAME       (GAME_SCENE)            the scene built: first (default, the start screen),
//                                             or a developer scene: mob-res-viewer (MobResViewer)
//                                             or gui-example (UnityGUIExample), each with the FPS
//                                             and leak labels and the template panel; their
//                                             objects are laid out in
//                                             Com/Resources/DevScenes/
using System;
using UnityEngine;

namespace Player
{
    public static class FirstScene
    {
        public const string DEFAULT_SERVER_LIST_URL = "http://127.0.0.1:9500/";

        public static string setting(string[] args, string name, string variable, string fallback)
        {
            for (int i = 0; args != null && i + 1 < args.Length; i++)
                if (args[i] == "--" + name) return args[i + 1];
            return Environment.GetEnvironmentVariable(variable) ?? fallback;
        }

        public static void build(string[] args)
        {
            string serverListURL = setting(args, "server-list", "GAME_SERVER_LIST_URL", DEFAULT_SERVER_LIST_URL);
            string lang = setting(args, "lang", "GAME_LANG", "enUS");
            string scene = setting(args, "scene", "GAME_SCENE", "first");

            // A new start of the player: the game's UI manager (a static the game creates on first
            // use) begins empty, its widget stack and queue holding nothing of an earlier start.
            MoeOfLegends.Util.nguiExtraMan = null;

            GameObject mainCamera = new GameObject("Main Camera");
            mainCamera.tag = "MainCamera";
            mainCamera.AddComponent<Camera>();

            GameObject settings = new GameObject("SettingMan");
            settings.AddComponent<SettingMan>().platform = SettingMan.Platform.IOS;
            new GameObject("ConfMan").AddComponent<ConfMan>();
            ServerMan serverMan = new GameObject("ServerMan").AddComponent<ServerMan>();
            serverMan.serverListURL = serverListURL;
            new GameObject("ResourceMan").AddComponent<ResourceMan>();
            new GameObject("SceneMan").AddComponent<SceneMan>();
            RandNameMan randNameMan = new GameObject("RandNameMan").AddComponent<RandNameMan>();
            randNameMan.randNameConfTxt = Resources.Load<TextAsset>("FirstScene/rand_name");
            // Its inspector values are in place before it wakes.
            GameObject gameManGo = new GameObject("GameMan");
            gameManGo.SetActive(false);
            GameMan gameMan = gameManGo.AddComponent<GameMan>();
            gameMan.lang = lang;
            gameMan.publishId = serverMan.serverListPublishId;
            gameMan.patchURL = serverListURL + "patch/";
            gameManGo.SetActive(true);
            new GameObject("PpMan").AddComponent<PpMan>();

            GameObject uiRoot = uiRootWithCamera("UI Root (2D)", 8);
            uiRootWithCamera("UI Root (3D)", 9);
            foreach (string prefab in new[] { "ui_notice", "ui_tooltip", "ui_limit", "panel_loading", "panel_mask" })
                instantiate("FirstScene/" + prefab, uiRoot.transform);
            if (scene == "first") {
                instantiate("FirstScene/panel_background", uiRoot.transform);
                instantiate("FirstScene/panel_start", uiRoot.transform);
            } else {
                // A developer scene: the tool in place of the start screen, the debug labels on the UI.
                string tool = scene == "mob-res-viewer" ? "mob_res_viewer" : scene == "gui-example" ? "gui_example" : null;
                if (tool == null) throw new ArgumentException("unknown scene " + scene + " (first, mob-res-viewer, gui-example)");
                instantiate("DevScenes/ui_debug", uiRoot.transform);
                instantiate("DevScenes/panel_template", uiRoot.transform);
                instantiate("DevScenes/" + tool, null);
            }

            // The scene's pool of floating numbers holds the number panel prefab (NumboardPanel
            // spawns "panel_num" from it).
            PathologicalGames.SpawnPool numPool = new GameObject("num").AddComponent<PathologicalGames.SpawnPool>();
            numPool.poolName = "num";
            numPool.perPrefabPoolOptions.Add(new PathologicalGames.PrefabPool(Resources.Load<NumPanel>("UI/panel_num").transform));
            new GameObject("login_bgm").AddComponent<AudioSource>();
            // A device runs in real time: network answers come within the game's time-outs.
            EngineLoop.RealTime = true;
            EngineLoop.Step();
        }

        private static GameObject uiRootWithCamera(string name, int layer)
        {
            GameObject root = new GameObject(name);
            root.layer = layer;
            root.AddComponent<UIRoot>();
            GameObject cam = new GameObject("Camera");
            cam.layer = layer;
            cam.transform.parent = root.transform;
            cam.AddComponent<Camera>().cullingMask = 1 << layer;
            cam.AddComponent<UICamera>();
            return root;
        }

        private static GameObject instantiate(string prefab, Transform parent)
        {
            GameObject template = Resources.Load(prefab, typeof(GameObject)) as GameObject;
            GameObject go = (GameObject)UnityEngine.Object.Instantiate(template);
            go.name = template.name;
            go.transform.parent = parent;
            return go;
        }
    }
}

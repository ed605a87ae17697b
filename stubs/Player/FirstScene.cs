// The first scene of the game, which Unity would load from the scene file: its objects are
// created here with their real classes and inspector values.
using UnityEngine;

namespace Player
{
    public static class FirstScene
    {
        public static void build(string[] args)
        {
            GameObject uiRoot = new GameObject("UI Root (2D)");
            uiRoot.layer = 8;
            uiRoot.AddComponent<UIRoot>();
            GameObject cam = new GameObject("Camera");
            cam.layer = 8;
            cam.transform.parent = uiRoot.transform;
            cam.AddComponent<Camera>();
            cam.AddComponent<UICamera>();
            EngineLoop.Step();
        }
    }
}

// The player's typed commands and the text print of the screen (stand-in for what a person sees
// and taps on the device). A click on an object of the 3D world is a tap on the screen over it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

namespace Player
{
    public class Commands
    {
        private readonly TextWriter output;

        public Commands(TextWriter output)
        {
            this.output = output;
        }

        /// Runs one command line; false when the player asked to quit.
        public bool run(string line)
        {
            line = line.Trim();
            if (line.Length == 0) return true;
            string[] parts = line.Split(new[] { ' ' }, 2);
            string arg = parts.Length > 1 ? parts[1].Trim() : "";
            switch (parts[0]) {
                case "quit":
                    return false;
                case "screen":
                    output.Write(screen());
                    break;
                case "wait":
                    float seconds;
                    if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) EngineLoop.Run(seconds);
                    else output.WriteLine("usage: wait <seconds>");
                    break;
                case "click": {
                    GameObject go = find(arg), cover;
                    Vector3 point;
                    if (go == null && GUI.Press(arg)) EngineLoop.Step();
                    else if (go == null) output.WriteLine("no active object at " + arg);
                    else if (onScreen(go, out point)) tap(point);
                    else if ((cover = UICamera.Cover(go)) != null) {
                        output.WriteLine("the tap lands on " + cover.name + ", which lies over " + arg);
                        UICamera.Click(cover);
                        EngineLoop.Step();
                    }
                    else if (!UICamera.Click(go)) output.WriteLine("not clickable: " + arg);
                    else EngineLoop.Step();
                    break;
                }
                case "tap": {
                    string[] xy = arg.Split(' ');
                    float x, y;
                    if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                        && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) tap(new Vector3(x, y, 0f));
                    else output.WriteLine("usage: tap <x> <y>");
                    break;
                }
                case "type": {
                    int cut = lastPathEnd(arg);
                    GameObject go = cut < 0 ? null : find(arg.Substring(0, cut));
                    if (go == null) output.WriteLine("usage: type <path> <text>, with the path of an active input");
                    else if (!UICamera.Type(go, arg.Substring(cut).TrimStart(' '))) output.WriteLine("not an input: " + arg.Substring(0, cut));
                    else EngineLoop.Step();
                    break;
                }
                case "drag": {
                    int cut = lastPathEnd(arg);
                    GameObject go = cut < 0 ? null : find(arg.Substring(0, cut));
                    GameObject target = go == null ? null : find(arg.Substring(cut).TrimStart(' '));
                    if (target == null) output.WriteLine("usage: drag <path> <path>, from an active object onto another");
                    else if (!UICamera.Drag(go, target)) output.WriteLine("not draggable: " + arg.Substring(0, cut));
                    else EngineLoop.Step();
                    break;
                }
                default:
                    output.WriteLine("commands: screen, wait <seconds>, click <path>, tap <x> <y>, type <path> <text>, drag <path> <path>, quit");
                    break;
            }
            return !EngineLoop.QuitRequested;
        }

        /// A tap on the screen (not on the interface): the press and the release frames.
        private static void tap(Vector3 point)
        {
            Input.Tap(point);
            EngineLoop.Step();
            EngineLoop.Step();
        }

        /// Whether the object is in the scene's 3D world (no UIRoot above it) with a collider that the
        /// main camera shows; point is the collider's centre on the screen.
        private static bool onScreen(GameObject go, out Vector3 point)
        {
            point = Vector3.zero;
            Collider col = go.GetComponent<Collider>();
            Camera cam = Camera.main;
            if (col == null || !col.enabled || cam == null || go.GetComponentInParent<UIRoot>() != null) return false;
            BoxCollider box = col as BoxCollider;
            CharacterController cc = col as CharacterController;
            point = cam.WorldToScreenPoint(go.transform.TransformPoint(box != null ? box.center : cc != null ? cc.center : Vector3.zero));
            return point.z > 0f && point.x >= 0f && point.x <= Screen.width && point.y >= 0f && point.y <= Screen.height;
        }

        /// The longest prefix of arg (cut at a space) that is the path of an active object.
        private static int lastPathEnd(string arg)
        {
            for (int i = arg.Length; i > 0; i = arg.LastIndexOf(' ', i - 1)) {
                if ((i == arg.Length || arg[i] == ' ') && find(arg.Substring(0, i)) != null) return i;
                if (i == 0) break;
            }
            return -1;
        }

        /// The active object at a path such as "UI Root (2D)/panel_login2/btn_login".
        public static GameObject find(string path)
        {
            foreach (GameObject root in EngineLoop.RootObjects) {
                if (!root.activeSelf) continue;
                if (path == root.name) return root;
                if (path.StartsWith(root.name + "/")) {
                    Transform t = root.transform;
                    foreach (string step in path.Substring(root.name.Length + 1).Split('/')) {
                        if (t != null) t = activeChild(t, step);
                    }
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
            }
            return null;
        }

        /// The active child of that name; "name#2" is the second active one of that name (rows of a
        /// list that share their template's name).
        private static Transform activeChild(Transform parent, string step)
        {
            int hash = step.LastIndexOf('#'), nth = 1;
            if (hash > 0 && int.TryParse(step.Substring(hash + 1), out nth)) step = step.Substring(0, hash);
            else nth = 1;
            foreach (Transform child in parent) {
                if (child.name == step && child.gameObject.activeSelf && --nth == 0) return child;
            }
            return null;
        }

        /// Every active widget, a line each: its path, then what it shows.
        public static string screen()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject root in EngineLoop.RootObjects)
                if (root.activeSelf) print(root.transform, root.name, sb);
            // What OnGUI drew in the last frame: a button's or grid entry's text is what click takes.
            foreach (string line in GUI.Drawn) sb.Append("GUI ").Append(line).Append('\n');
            return sb.ToString();
        }

        private static void print(Transform t, string path, StringBuilder sb)
        {
            GameObject go = t.gameObject;
            StringBuilder what = new StringBuilder();
            UILabel label = go.GetComponent<UILabel>();
            if (label != null && label.enabled) what.Append(" label \"").Append(label.text).Append('"');
            UISprite sprite = go.GetComponent<UISprite>();
            if (sprite != null && sprite.enabled) what.Append(" sprite ").Append(sprite.spriteName);
            // A width the game set (a progress fill) shows; the default one does not.
            if (sprite != null && sprite.enabled && sprite.width != 100) what.Append(" width ").Append(sprite.width);
            UIInput input = go.GetComponent<UIInput>();
            if (input != null) what.Append(" input \"").Append(input.value).Append('"');
            UIToggle toggle = go.GetComponent<UIToggle>();
            if (toggle != null) what.Append(toggle.value ? " toggle on" : " toggle off");
            UIButton button = go.GetComponent<UIButton>();
            Vector3 point;
            if (button != null) what.Append(button.isEnabled ? " [button]" : " [button disabled]");
            else if (onScreen(go, out point)) what.Append(string.Format(CultureInfo.InvariantCulture, " [tap at {0:0} {1:0}]", point.x, point.y));
            else if (UICamera.CanClick(go) && go.GetComponent<Collider>() != null) what.Append(" [clickable]");
            if (what.Length > 0) sb.Append(path).Append(what).Append('\n');
            var seen = new Dictionary<string, int>();
            foreach (Transform child in t) {
                if (!child.gameObject.activeSelf) continue;
                int n;
                seen[child.name] = n = seen.TryGetValue(child.name, out n) ? n + 1 : 1;
                print(child, path + "/" + child.name + (n > 1 ? "#" + n : ""), sb);
            }
        }
    }
}

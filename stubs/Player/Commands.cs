// The player's typed commands and the text print of the screen (stand-in for what a person sees
// and taps on the device).
using System;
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
                    GameObject go = find(arg);
                    if (go == null) output.WriteLine("no active object at " + arg);
                    else if (!UICamera.Click(go)) output.WriteLine("not clickable: " + arg);
                    else EngineLoop.Step();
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
                default:
                    output.WriteLine("commands: screen, wait <seconds>, click <path>, type <path> <text>, quit");
                    break;
            }
            return !EngineLoop.QuitRequested;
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
                    Transform t = findActive(root.transform, path.Substring(root.name.Length + 1));
                    if (t != null) return t.gameObject;
                }
            }
            return null;
        }

        /// The active object at path below t; of children that share a name (a list item
        /// template and its clones), the active one.
        static Transform findActive(Transform t, string path)
        {
            int cut = path.IndexOf('/');
            string name = cut < 0 ? path : path.Substring(0, cut);
            foreach (Transform child in t) {
                if (child.name != name || !child.gameObject.activeSelf) continue;
                Transform found = cut < 0 ? child : findActive(child, path.Substring(cut + 1));
                if (found != null) return found;
            }
            return null;
        }

        /// Every active widget, a line each: its path, then what it shows.
        public static string screen()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject root in EngineLoop.RootObjects)
                if (root.activeSelf) print(root.transform, root.name, sb);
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
            UIInput input = go.GetComponent<UIInput>();
            if (input != null) what.Append(" input \"").Append(input.value).Append('"');
            UIToggle toggle = go.GetComponent<UIToggle>();
            if (toggle != null) what.Append(toggle.value ? " toggle on" : " toggle off");
            UIButton button = go.GetComponent<UIButton>();
            if (button != null) what.Append(button.isEnabled ? " [button]" : " [button disabled]");
            else if (UICamera.CanClick(go) && go.GetComponent<Collider>() != null) what.Append(" [clickable]");
            if (what.Length > 0) sb.Append(path).Append(what).Append('\n');
            foreach (Transform child in t)
                if (child.gameObject.activeSelf) print(child, path + "/" + child.name, sb);
        }
    }
}

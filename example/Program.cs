// The start: a console host that plays the engine's part. It registers the four scenes and the prefabs, runs the
// frames from scene 0 and reads the player's commands from stdin, one a line (see README.md).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            PlayerPrefs.FilePath = Path.Combine(Environment.CurrentDirectory, "PlayerPrefs.json");
            Scenes.Register(args.Contains("--old-menu"));
            Host.Start(0);
            Host.Frame();
            string line;
            while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
            {
                string output = Commands.Do(line);
                if (output.Length > 0) Console.Write(output);
            }
            PlayerPrefs.Save();
            return 0;
        }
    }

    // One command a line: click Type.Method [arg], wait seconds, key KeyCode, tilt x y z, pause, slide Name value,
    // video Finished|Skipped|Failed, show, quit.
    public static class Commands
    {
        // The frame at whose end the last scene was built; its objects' Start runs in the frame after.
        internal static int LoadedAt = -1;

        public static string Do(string line)
        {
            var parts = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || parts[0].StartsWith("#")) return "";
            try
            {
                switch (parts[0])
                {
                    case "click":
                        string refused = Click(parts[1], parts.Length > 2 ? string.Join(" ", parts.Skip(2)) : null);
                        Host.Frame();
                        return refused == null ? "" : "refused: " + refused + "\n";
                    case "wait": Host.Run(F(parts[1])); return "";
                    case "key": Input.PressKey(Enum.Parse<KeyCode>(parts[1])); Host.Run(2 * Host.FrameLength); return "";
                    case "tilt":
                        Input.SetAcceleration(new Vector3(F(parts[1]), F(parts[2]), F(parts[3]))); Host.Frame(); return "";
                    case "pause":
                        Host.Broadcast("OnApplicationPause", true); Host.Frame();
                        Host.Broadcast("OnApplicationPause", false); Host.Frame(); return "";
                    case "slide":
                        (UnityEngine.Object.FindObjectsOfType<Slider>().FirstOrDefault(x => x.name == parts[1])
                            ?? throw new InvalidOperationException("no active slider " + parts[1])).value = F(parts[2]);
                        Host.Frame(); return "";
                    case "video": Advertisement.Result = Enum.Parse<ShowResult>(parts[1]); return "";
                    case "show": return Show();
                    case "quit": Host.QuitRequested = true; return "";
                }
                return "unknown command: " + parts[0] + "\n";
            }
            catch (Exception e) when (!(e is OutOfMemoryException))
            {
                if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
                return "error: " + e.GetType().Name + ": " + e.Message + "\n";
            }
        }
        static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        // A tap on the button wired to Type.Method with arg, delivered as Unity does: to a button active in the hierarchy and
        // interactable, after the Start of a scene just loaded. Returns why none can be pressed ("name is hidden" or "name is
        // locked"), or null. Where no button sends it (touch controls and calls from code), calls the method on the active
        // object that holds Type.
        public static string Click(string target, string arg = null)
        {
            if (Time.frameCount == LoadedAt) Host.Frame();
            int dot = target.LastIndexOf('.');
            string type = target.Substring(0, dot), method = target.Substring(dot + 1);
            var buttons = Build.Sending(type, method, arg);
            if (buttons.Length > 0)
            {
                var b = buttons.FirstOrDefault(x => x.gameObject.activeInHierarchy && x.interactable);
                if (b != null) { b.onClick.Invoke(); return null; }
                b = buttons.FirstOrDefault(x => x.gameObject.activeInHierarchy) ?? buttons[0];
                return b.name + (b.gameObject.activeInHierarchy ? " is locked" : " is hidden");
            }
            Call(UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(m => m.GetType().Name == type)
                ?? throw new InvalidOperationException("no active " + type), method, arg);
            return null;
        }

        // Calls mb's method with the words of arg as its arguments (or arg whole as its one argument).
        public static void Call(MonoBehaviour mb, string method, string arg)
        {
            var words = arg == null ? new string[0] : arg.Split(' ');
            var ms = mb.GetType().GetMethods().Where(x => x.Name == method).ToArray();
            var m = ms.FirstOrDefault(x => x.GetParameters().Length == words.Length) ?? (arg == null ? null : ms.FirstOrDefault(x => x.GetParameters().Length == 1))
                ?? throw new InvalidOperationException("no method " + mb.GetType().Name + "." + method);
            if (m.GetParameters().Length == 1 && arg != null) words = new[] { arg };
            m.Invoke(mb, m.GetParameters().Select((p, i) => Convert.ChangeType(words[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
        }

        // The active panels (the UI objects right under each canvas, and theirs) with their texts ("locked" on a button that
        // is not interactable) and sliders, the minimap's markers and arrow, and the labels OnGUI drew in the last frame.
        public static string Show()
        {
            var sb = new StringBuilder();
            foreach (var canvas in GameObject.FindGameObjectsWithTag("Canvas"))
                foreach (Transform panel in canvas.transform)
                    if (panel.gameObject.activeSelf)
                    {
                        sb.Append("[").Append(panel.name).Append("]");
                        foreach (Transform sub in panel) if (sub.gameObject.activeSelf && sub.childCount > 0) sb.Append(" ").Append(sub.name);
                        sb.Append("\n");
                        foreach (var t in panel.GetComponentsInChildren<Text>())
                            if (!string.IsNullOrEmpty(t.text))
                                sb.Append("  ").Append(t.name).Append(": ").Append(t.text.Replace("\n", " | "))
                                  .Append(t.transform.parent.GetComponent<Button>() is Button b && !b.interactable ? " locked" : "").Append("\n");
                        foreach (var b in panel.GetComponentsInChildren<Button>())
                            if (!b.interactable && b.GetComponentInChildren<Text>() == null) sb.Append("  ").Append(b.name).Append(" locked\n");
                        foreach (var sl in panel.GetComponentsInChildren<Slider>())
                            sb.Append("  ").Append(sl.name).Append(": ").Append(sl.value.ToString("0.##", CultureInfo.InvariantCulture)).Append("\n");
                        if (panel.GetComponent<InnerMap>() != null)
                            foreach (Transform m in panel)
                                if (m.gameObject.activeSelf)
                                    sb.Append("  ").Append(m.name).Append(m.GetComponent<MapArrow>() != null
                                        ? ": turn " + m.eulerAngles.z.ToString("0", CultureInfo.InvariantCulture)
                                        : ": " + m.localPosition.x.ToString("0", CultureInfo.InvariantCulture) + ", " + m.localPosition.y.ToString("0", CultureInfo.InvariantCulture)).Append("\n");
                    }
            var labels = GUI.Drawn.Where(d => d.kind == "label" && !string.IsNullOrEmpty(d.text)).ToArray();
            if (labels.Length > 0) sb.Append("[OnGUI]\n");
            foreach (var d in labels) sb.Append("  ").Append(d.text).Append("\n");
            return sb.ToString();
        }
    }
}

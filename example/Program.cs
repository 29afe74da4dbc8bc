// The start: a console host that plays the engine's part. It registers the four scenes and the prefabs, runs the
// frames from scene 0 and reads the player's commands from stdin, one a line (see README.md).
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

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

    // One command a line: click Type.Method [arg], wait seconds, key KeyCode, tilt x y z, show, quit.
    public static class Commands
    {
        public static string Do(string line)
        {
            var parts = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || parts[0].StartsWith("#")) return "";
            try
            {
                switch (parts[0])
                {
                    case "click": Click(parts[1], parts.Length > 2 ? string.Join(" ", parts.Skip(2)) : null); Host.Frame(); return "";
                    case "wait": Host.Run(float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture)); return "";
                    case "key": Input.PressKey(Enum.Parse<KeyCode>(parts[1])); Host.Run(2 * Host.FrameLength); return "";
                    case "tilt":
                        Input.SetAcceleration(new Vector3(F(parts[1]), F(parts[2]), F(parts[3]))); Host.Frame(); return "";
                    case "show": return Show();
                    case "quit": Host.QuitRequested = true; return "";
                }
                return "unknown command: " + parts[0] + "\n";
            }
            catch (Exception e) when (!(e is OutOfMemoryException)) { return "error: " + e.Message + "\n"; }
        }
        static float F(string s) => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);

        // What the button or touch wired to Type.Method does: the method on the active object that holds Type.
        public static void Click(string target, string arg = null)
        {
            int dot = target.LastIndexOf('.');
            string type = target.Substring(0, dot), method = target.Substring(dot + 1);
            var mb = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(m => m.GetType().Name == type)
                ?? throw new InvalidOperationException("no active " + type);
            var m = mb.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1))
                ?? throw new InvalidOperationException("no method " + target);
            object[] a = arg == null ? null : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) };
            m.Invoke(mb, a);
        }

        // The active panels (the UI objects right under each canvas, and theirs) and the texts on them.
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
                        foreach (var t in panel.GetComponentsInChildren<UnityEngine.UI.Text>())
                            if (!string.IsNullOrEmpty(t.text)) sb.Append("  ").Append(t.name).Append(": ").Append(t.text.Replace("\n", " | ")).Append("\n");
                    }
            return sb.ToString();
        }
    }
}

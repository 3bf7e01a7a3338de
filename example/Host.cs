/*
 * Drives the game from text. Main sets things up once through Start, which registers the scene
 * builders and loads Level. It then passes each input line to Run until the input ends or a script
 * quits. Run takes the first word as the command and the rest as its argument. wait, press and
 * goto advance the engine by fixed frames, while show only prints an object's transform, its
 * children and the public state of its components.
 */
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Does Unity's part for the game's scripts: builds the scenes, runs frames at 60 a second
    /// and reads commands from standard input, one a line, until the input ends or the game quits.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// One frame's step in seconds. wait, press and goto all advance time by it, so wait 1 runs
        /// 60 frames.
        /// </summary>
        const float FrameTime = 1f / 60f;

        static void Main()
        {
            Start();
            string line;
            // HasQuit is tested before reading, so no further line is read once Application.Quit
            // has run. A null line means the input has ended.
            while (!Engine.HasQuit && (line = System.Console.ReadLine()) != null)
            {
                Run(line);
            }
        }

        /// <summary>Registers the scenes and loads the level.</summary>
        public static void Start()
        {
            Scenes.Register();
            Engine.Begin("Level");
        }

        public static void Run(string line)
        {
            // Splitting into at most two parts keeps spaces in the argument: "show TuningFork One"
            // gives the argument "TuningFork One", and an empty line gives the command "".
            string[] words = line.Trim().Split(' ', 2);
            string arg = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "wait":
                    // Invariant culture makes a dot the decimal point whatever the machine's
                    // locale, so "wait 0.5" means half a second.
                    Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                    break;
                case "press":
                    Engine.Press(arg);
                    // A press stays down for one frame only, so that frame is run here for the
                    // scripts to see it.
                    Engine.Frame(FrameTime);
                    break;
                case "goto":
                    Goto(arg);
                    break;
                case "show":
                    Show(arg);
                    break;
                case "":
                    break;
                default:
                    System.Console.WriteLine("commands: wait S, press B (Snap, Action, Escape), goto NAME, show NAME");
                    break;
            }
        }

        static void Wait(float seconds)
        {
            // The count is rounded: 0.5 seconds gives 30 frames, and anything under half a frame
            // (about 0.0083 s) gives none. A quit stops the loop early.
            for (int i = 0; i < System.Math.Round(seconds / FrameTime) && !Engine.HasQuit; i++)
            {
                Engine.Frame(FrameTime);
            }
        }

        public static GameObject Find(string name)
        {
            // Searches every scene object, active or not, in scene order, so with duplicate names
            // the first wins. Objects taken out by MakeAsset are not found.
            return Engine.SceneObjects.FirstOrDefault(o => o.name == name);
        }

        // The player steps to where the object stands, which takes a frame.
        static void Goto(string name)
        {
            GameObject player = Find("Player"), target = Find(name);
            if (player == null || target == null)
            {
                System.Console.WriteLine("no " + (player == null ? "Player" : name) + " in this scene");
                return;
            }
            player.transform.position = target.transform.position;
            Engine.Frame(FrameTime);
        }

        static void Show(string name)
        {
            GameObject o = Find(name);
            if (o == null)
            {
                System.Console.WriteLine("no " + name + " in this scene");
                return;
            }
            Transform t = o.transform;
            string children = string.Join(", ", Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).name));
            System.Console.WriteLine(o.name + ": position " + t.position + ", rotation " + t.eulerAngles + ", scale " + t.localScale +
                ", active " + o.activeInHierarchy + ", children [" + children + "]");
            string[] inherited = { "name", "gameObject", "transform", "tag" };
            foreach (Component c in o.GetComponents<Component>().Where(c => !(c is Transform)))
            {
                var values = c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
                    .Select(f => f.Name + " = " + Format(f.GetValue(c)))
                    .Concat(c.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
                        .Where(p => !inherited.Contains(p.Name) && p.GetIndexParameters().Length == 0)
                        .Select(p => p.Name + " = " + Format(p.GetValue(c))));
                System.Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", values));
            }
        }

        static string Format(object value)
        {
            switch (value)
            {
                case null:
                    return "null";
                case Object o:
                    return o == null ? "null (destroyed)" : o.name;
                // String comes before IEnumerable because a string is a sequence of chars and
                // would otherwise print as a list of letters.
                case string s:
                    return s;
                case IEnumerable e:
                    // Collections print each element through Format, so a list of doors prints as
                    // their names, e.g. [LockedDoor].
                    return "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]";
                default:
                    return value.ToString();
            }
        }
    }
}

// The host's part of the game: the scenes' objects, the frame loop and the player's moves.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    // A level of the build: what builds its objects, and where its state and star meter are read.
    public sealed class Level
    {
        /// <summary>
        /// Home's Level sets only Build, so Stage and Stars can be null; Status reads both with
        /// null-conditional calls.
        /// </summary>
        public Action Build;
        public Func<object> Stage;
        public Func<Image> Stars;
    }

    public static partial class Host
    {
        /// <summary>
        /// Only scene 0 is present at first. Each scene file's module initializer adds its own
        /// entry.
        /// </summary>
        public static readonly Dictionary<int, Level> Levels = new Dictionary<int, Level> { [0] = new Level { Build = BuildHome } };
        /// <summary>
        /// The number of frames the pointer takes to travel from the tool to the drag target.
        /// </summary>
        public const int DragFrames = 10;
        /// <summary>
        /// Scene announcements and move results go here. Run replaces the default Console.Out with
        /// its writer.
        /// </summary>
        static TextWriter output = Console.Out;

        /// <summary>
        /// Returns 0 when all moves are played, 1 when the scene has no Level, and 2 at the first
        /// move that fails. Scene 0 is always loaded first, so the home controller exists before
        /// any other scene.
        /// </summary>
        public static int Run(int scene, TextReader moves, TextWriter writer)
        {
            output = writer;
            Engine.Reset();
            SceneManager.sceneCountInBuildSettings = 6;
            // LoadScene calls Load, which prints the scene and runs that level's builder.
            SceneManager.loader = Load;
            if (!Levels.ContainsKey(scene))
            {
                Console.Error.WriteLine("scene " + scene + " is not built yet");
                return 1;
            }
            SceneManager.LoadScene(0);
            if (scene != 0) SceneManager.LoadScene(scene);
            string line;
            while ((line = moves.ReadLine()) != null)
            {
                // Text after '#' is dropped and blank lines are skipped, so "wait 2 # settle"
                // plays as "wait 2".
                string move = line.Split('#')[0].Trim();
                if (move.Length == 0) continue;
                // Empty entries are removed, so repeated spaces between tokens are harmless.
                string error = Play(move.Split(' ', StringSplitOptions.RemoveEmptyEntries));
                if (error != null)
                {
                    Console.Error.WriteLine(move + ": " + error);
                    return 2;
                }
                // Each move prints a line such as "drag Hammer Roof -> stage, stars 0.50".
                output.WriteLine(move + " -> " + Status());
            }
            return 0;
        }

        static void Load(int index)
        {
            output.WriteLine("scene " + index);
            if (Levels.TryGetValue(index, out Level level)) level.Build();
            else Console.Error.WriteLine("scene " + index + " is not built yet");
        }

        public static string Status()
        {
            // A scene with no Level, or a Level without Stage and Stars, prints "-, stars -".
            Levels.TryGetValue(SceneManager.GetActiveScene().buildIndex, out Level level);
            Image stars = level?.Stars?.Invoke();
            return (level?.Stage?.Invoke() ?? "-") + ", stars " + (stars ? stars.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : "-");
        }

        public static void Frames(float seconds)
        {
            // The step count is seconds / FrameTime rounded, so a wait shorter than half a frame
            // runs no steps.
            for (int i = (int)Math.Round(seconds / Engine.FrameTime); i > 0; i--) Engine.Step();
        }

        static string Play(string[] move)
        {
            // For wait, the second token is a number, so the missing-object check skips it.
            GameObject go = move.Length > 1 ? Find(move[1]) : null;
            if (move.Length > 1 && move[0] != "wait" && !go) return "no object " + move[1];
            switch (move[0])
            {
                case "drag" when move.Length >= 3:
                    // The drag holds for 0.5 seconds at the target unless a fourth token gives a
                    // time.
                    return Drag(go, move[2], move.Length > 3 ? Number(move[3]) : 0.5f);
                case "click" when move.Length >= 2:
                    Button button = go.GetComponent<Button>();
                    // A Button is invoked only while active and enabled; otherwise the click does
                    // nothing. Objects without a Button get OnMouseDown, then OnMouseUp, with no
                    // frame between them.
                    if (button) { if (button.isActiveAndEnabled) button.onClick.Invoke(); }
                    else
                    {
                        go.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
                        go.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
                    }
                    return null;
                case "send" when move.Length >= 3:
                    go.SendMessage(move[2], move.Length > 3 ? move[3] : null);
                    return null;
                case "wait" when move.Length == 2:
                    Frames(Number(move[1]));
                    return null;
                case "show" when move.Length >= 2:
                    output.WriteLine(Show(go));
                    return null;
            }
            // Known verbs with the wrong token count also end here, for example "drag Hammer".
            return "unknown move";
        }

        static string Drag(GameObject tool, string target, float seconds)
        {
            Vector3 start = tool.transform.position;
            // The pointer is placed on the tool before OnMouseDown, so the press happens where the
            // tool is.
            Input.mousePosition = start;
            tool.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
            string[] xy = target.Split(',');
            // A target of the form "x,y" is a point that keeps the tool's z. Anything else is
            // looked up by name.
            GameObject to = xy.Length == 2 ? null : Find(target);
            if (xy.Length != 2 && !to) return "no object " + target;
            Vector3 end = to ? to.transform.position : new Vector3(Number(xy[0]), Number(xy[1]), start.z);
            int stay = (int)Math.Round(seconds / Engine.FrameTime);
            // Vector3.Lerp clamps its t at 1, so after the first DragFrames steps the pointer
            // stays on the target for the hold frames. With a stay of 25, that is 35 steps in all.
            for (int i = 1; i <= DragFrames + stay; i++)
            {
                Input.mousePosition = Vector3.Lerp(start, end, (float)i / DragFrames);
                tool.SendMessage("OnMouseDrag", null, SendMessageOptions.DontRequireReceiver);
                Engine.Step();
            }
            tool.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
            return null;
        }

        // The first active object of that name, as GameObject.Find; else an inactive one (for show).
        public static GameObject Find(string name)
        {
            GameObject found = GameObject.Find(name);
            if (found) return found;
            // FindObjectsOfTypeAll also returns inactive objects, and the first one whose name
            // matches is taken.
            foreach (GameObject go in Resources.FindObjectsOfTypeAll<GameObject>()) if (go.name == name) return go;
            return null;
        }

        /// <summary>
        /// A malformed number makes float.Parse throw FormatException, which neither Play nor Run
        /// catches.
        /// </summary>
        static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        public static string Show(GameObject go)
        {
            string line = FormattableString.Invariant($"{go.name}: active {go.activeInHierarchy}, position {go.transform.position}, scale {go.transform.localScale}");
            Image image = go.GetComponent<Image>();
            // Alpha and fill print with at most two decimals, for example 0.5 as "0.5" and 1 as
            // "1".
            if (image) line += FormattableString.Invariant($", sprite {image.sprite?.name ?? "none"}, alpha {image.color.a:0.##}, fill {image.fillAmount:0.##}, image {(image.enabled ? "on" : "off")}");
            Text text = go.GetComponent<Text>();
            if (text) line += ", text \"" + text.text + "\"";
            Collider collider = go.GetComponent<Collider>();
            if (collider) line += ", collider " + (collider.enabled ? "on" : "off");
            return line;
        }

        // Builders for the scenes: objects under a parent, components with their fields, blank art.
        public static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
        {
            GameObject go = new GameObject(name);
            // The parent is set without keeping world position, so the position set next is
            // relative to the parent.
            if (parent) go.transform.SetParent(parent.transform, false);
            go.transform.localPosition = new Vector3(x, y, 0);
            return go;
        }

        public static T Add<T>(GameObject go, Action<T> set = null) where T : Component, new()
        {
            T c = go.AddComponent<T>();
            // The setter runs right after AddComponent, before the caller gets the component.
            set?.Invoke(c);
            return c;
        }

        // Placeholder clips, named after the fields, for every AudioClip field left empty.
        public static void Clips(object holder, float length = 1f)
        {
            // Only public fields are visited. Clips that are already set are kept.
            foreach (FieldInfo f in holder.GetType().GetFields())
                if (f.FieldType == typeof(AudioClip) && f.GetValue(holder) == null) f.SetValue(holder, new AudioClip(f.Name, length));
        }

        // The star prefab, under a root that stays inactive: it pops in, flies to the star meter
        // (TimeToEnd / 10 a frame) and shrinks away.
        public static GameObject StarPrefab(float timeToEnd)
        {
            GameObject prefabs = Make("Prefabs");
            // Each call makes a new inactive Prefabs root, so the star template under it never
            // becomes active in the hierarchy.
            prefabs.SetActive(false);
            GameObject star = Make("Star", prefabs);
            Add<Image>(star, i => i.sprite = new Sprite("star"));
            Add<StarScript>(star, s =>
            {
                s.TimeToEnd = timeToEnd;
                // TweenClass1 grows the star from zero over 0.3 seconds, and TweenClass2 shrinks
                // it to zero over 0.5 seconds.
                s.TweenClass1 = Add<TweenScale>(star, t => { t.from = Vector3.zero; t.duration = 0.3f; t.enabled = false; });
                s.TweenClass2 = Add<TweenScale>(star, t => { t.to = Vector3.zero; t.duration = 0.5f; t.enabled = false; });
            });
            return star;
        }

        static void BuildHome()
        {
            GameObject root = Make("CarGameMainController");
            root.SetActive(false);
            GameObject audio = Make("AudioManager", root);
            Add<AudioSource>(audio);
            Add<AudioSource>(Make("StarAudio", audio));
            Add<AudioSource>(Make("GameMusic", audio));
            Add<CarGameMainController>(root, c =>
            {
                // The AudioManager sits on the object with the first AudioSource. Its empty clip
                // fields are filled with placeholder clips before the controller gets it.
                c.AudioClass = Add<AudioManager>(audio, m => Clips(m));
                c.confettiParticle = Make("Confetti", root);
                c.confettiParticle.SetActive(false);
            });
            root.SetActive(true);
        }
    }
}

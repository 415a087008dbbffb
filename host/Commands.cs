/*
 * Turns one typed line into an action on the running game and then moves the engine on. run splits
 * the line into a verb and up to two arguments and dispatches on the verb. click and set find a
 * live component through live, by type name and optional object name, and use reflection to call a
 * public method or write a public field, converting the text through parse. key, axis, button and
 * mouse feed Input and ETCInput. Each of these is followed by one Engine.step; wait runs the
 * engine for the given seconds and screen only reads the scene, so neither adds that frame.
 * Failures are thrown for the caller to report.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>A player's input: each command acts on the live game, then one frame runs.</summary>
    public static class Commands
    {
        public static string run(string line)
        {
            // The null separator splits on any whitespace, and the count of 3 keeps everything
            // after the second word as one argument, so "set Type.field hello there" gives the
            // value "hello there". A command that lacks an argument fails on w[1] or w[2] with an
            // index exception.
            string[] w = line.Trim().Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return "";
            string result = "";
            switch (w[0])
            {
                case "click": result = click(w[1], w.Length > 2 ? w[2] : null); break;
                case "set": set(w[1], w.Length > 2 ? w[2] : ""); break;
                // Key names are parsed ignoring case. The key is held only when the third word is
                // exactly "down"; any other word releases it.
                case "key": Input.setKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true), w[2] == "down"); break;
                // The same value goes to both Input and ETCInput, so code reading either one sees
                // the axis.
                case "axis":
                    float v = float.Parse(w[2], CultureInfo.InvariantCulture);
                    Input.setAxis(w[1], v);
                    ETCInput.setAxis(w[1], v);
                    break;
                case "button": ETCInput.setButton(w[1], w[2] == "down"); break;
                case "mouse": Input.mousePosition = new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture), 0); break;
                // wait returns before the step below, so "wait 2" advances the game by
                // Engine.run(2) alone.
                case "wait": Engine.run(float.Parse(w[1], CultureInfo.InvariantCulture)); return "";
                case "screen": return screen();
                // quit is listed here but never reaches this switch, because the loop in Main
                // stops on it first.
                default: throw new ArgumentException("unknown command " + w[0] + " (click, set, key, axis, button, mouse, wait, screen, quit)");
            }
            // Each input command advances the game by exactly one frame before the next line is
            // read.
            Engine.step();
            return result;
        }

        /// <summary>The live component of a type, or of the object of that name among several ("Type@name").</summary>
        static Component live(string target)
        {
            // The type is looked up first by full name in the assembly holding GameData. Failing
            // that, it is matched by simple name among the types of the assembly holding Engine.
            string[] tn = target.Split('@');
            string typeName = tn[0];
            Type t = typeof(GameData).Assembly.GetType(typeName) ?? typeof(Engine).Assembly.GetTypes().FirstOrDefault(x => x.Name == typeName)
                ?? throw new ArgumentException("no type " + typeName);
            // Without "@name" every object counts; with it, only objects of exactly that name are
            // searched.
            var all = Engine.allObjects().Where(g => tn.Length == 1 || g.name == tn[1])
                .SelectMany(g => g.GetComponents<Component>()).Where(c => t.IsInstanceOfType(c)).ToList();
            // An active component wins. An inactive one is still returned when none is active, so
            // hidden panels can be targeted.
            return all.FirstOrDefault(c => c.gameObject.activeInHierarchy) ?? all.FirstOrDefault()
                ?? throw new ArgumentException("no live " + target + " in " + string.Join(", ", Engine.loadedScenes));
        }

        /// <summary>What only a paid purchase reaches (SdkControl.billingOK, and Map after a paid pack): no button calls them.</summary>
        static readonly string[] paidOnly = { "StartHUD.qiandaoBuyAllOK", "GameHUD.buyOk", "Lobby.yijianmanjiOK", "Shop.buyGoldOK",
            "Shop.buyDiamondOK", "GameData.buyHeroOK", "Map.buyLibaoOK", "Libao.buyLibaoOK1", "Libao.buyLibaoOK2", "Libao.buyLibaoOK3",
            "Libao.buyLibaoOK4", "Libao.buyLibaoOK5", "Libao.buyLibaoOK6", "Libao.buyLibaoOK7" };

        /// <summary>What a button wired in the scene does: calls the public method on the live component.</summary>
        public static string click(string target, string arg)
        {
            string[] tm = target.Split('.');
            if (paidOnly.Contains(tm[0].Split('@')[0] + "." + tm[1])) return target + " is reached only by a paid purchase\n";
            Component c = live(tm[0]);
            // Overloads are told apart only by parameter count: zero without an argument, one with
            // it. Among overloads with the same count, the first one returned wins.
            MethodInfo m = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(x => x.Name == tm[1] && x.GetParameters().Length == (arg == null ? 0 : 1)).FirstOrDefault()
                ?? throw new ArgumentException("no method " + target + (arg == null ? "()" : "(arg)"));
            // The single argument is converted to the parameter's type by parse, e.g. "3" becomes
            // an int.
            object[] args = arg == null ? null : new[] { parse(arg, m.GetParameters()[0].ParameterType) };
            object r;
            // An exception thrown inside the method is logged, not rethrown. click then returns
            // "", and run still steps a frame.
            try { r = m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return ""; }
            // Calling a method that returns IEnumerator only builds the iterator. Starting it as a
            // coroutine on the same component is what runs its body.
            if (r is IEnumerator routine) ((MonoBehaviour)c).StartCoroutine(routine);
            return "";
        }

        /// <summary>Fills a public input text or sets a public toggle, as a player would (or the wing-plane test's shooting type,
        /// as its Inspector holds it).</summary>
        public static void set(string target, string value)
        {
            string[] tf = target.Split('.');
            Component c = live(tf[0]);
            FieldInfo f = c.GetType().GetField(tf[1], BindingFlags.Public | BindingFlags.Instance)
                ?? throw new ArgumentException("no public field " + target);
            // The switch tests the field's current value, so a Text or Toggle field that is still
            // null falls to the default and is refused.
            switch (f.GetValue(c))
            {
                case Text text: text.text = value; break;
                // bool.Parse accepts "true" or "false" in any case and throws on anything else.
                case Toggle toggle: toggle.isOn = bool.Parse(value); break;
                case WingPlaneShootingType: f.SetValue(c, parse(value, f.FieldType)); break;
                default: throw new ArgumentException(target + " is not an input a player fills");
            }
        }

        /// <summary>
        /// Strings pass unchanged and enums parse by member name. Everything else converts with the
        /// invariant culture, so "1.5" becomes the float 1.5 whatever the machine's locale.
        /// </summary>
        static object parse(string s, Type t) =>
            t == typeof(string) ? s : t.IsEnum ? Enum.Parse(t, s) : Convert.ChangeType(s, t, CultureInfo.InvariantCulture);

        /// <summary>The loaded scenes and the text of every active Text, as a player would read the screen.</summary>
        public static string screen()
        {
            var sb = new StringBuilder();
            sb.AppendLine("scenes: " + string.Join(", ", Engine.loadedScenes));
            // A Text is listed only when its object is active in the hierarchy, the component is
            // enabled and its text is non-empty. Each one is written as its full transform path
            // and its text.
            foreach (GameObject g in Engine.allObjects())
                foreach (Text t in g.GetComponents<Text>())
                    if (g.activeInHierarchy && t.enabled && t.text.Length > 0) sb.AppendLine(path(g.transform) + ": " + t.text);
            // Labels from GUILayout come after all the Text lines.
            foreach (string label in GUILayout.labels) sb.AppendLine("label: " + label);
            return sb.ToString();
        }

        /// <summary>
        /// Builds the path from the root down by recursion, e.g. "Lobby/JinzhanPanel/Shanghai".
        /// </summary>
        static string path(Transform t) => t.parent == null ? t.name : path(t.parent) + "/" + t.name;
    }
}

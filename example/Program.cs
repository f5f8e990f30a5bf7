/*
 * Drives the game's scripts from text commands. Main sets Application.dataPath, registers the
 * scene builders and loads the main menu, then hands each standard input line to Run until input
 * ends or a quit is requested. Run splits a line into words and dispatches on the first word. Only
 * "key" and "frames" advance frames, so the other commands change state that the next frames will
 * see. Click and Show reach scene objects through reflection, and the two Format overloads turn
 * member values into one-line text for Show.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Plays Unity's part: sets the data folder, loads the main menu, then runs the commands read
    /// from standard input (the README lists them).
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // With no argument the folder is "Data" beside the executable; CreateDirectory does
            // nothing if the folder already exists.
            Application.dataPath = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "Data");
            Directory.CreateDirectory(Application.dataPath);
            Scenes.Register();
            Application.LoadLevel("main_menu_scene");
            string line;
            // Reading stops as soon as a quit is requested, even if lines remain unread.
            while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
            {
                try
                {
                    Run(line.Trim());
                }
                catch (Exception ex) when (ex is FormatException || ex is IndexOutOfRangeException || ex is ArgumentException)
                {
                    Console.WriteLine("bad command: " + line);
                }
            }
            // "quit" is printed only for a requested quit, not when input simply runs out.
            if (Engine.quitRequested)
            {
                Console.WriteLine("quit");
            }
        }

        private static void Run(string line)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines whose first word starts with "#" are ignored.
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                return;
            }
            switch (words[0])
            {
                case "load":
                    Application.LoadLevel(words[1]);
                    break;
                case "click":
                    // The optional fourth word is the single argument; any further words are
                    // ignored.
                    Click(words[1], words[2], words.Length > 3 ? words[3] : null);
                    break;
                case "key":
                    // Unlike the other input commands, a key press runs two frames straight away.
                    Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                    Engine.RunFrames(2);
                    break;
                case "axis":
                    Input.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
                    break;
                case "mouse":
                    Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                    break;
                case "frames":
                    Engine.RunFrames(int.Parse(words[1]));
                    break;
                case "show":
                    // Cutting after "show" keeps names that contain spaces whole, so "show Main
                    // Camera" looks up "Main Camera"; the line is already trimmed, so it always
                    // starts with the command word.
                    Show(line.Substring(4).Trim());
                    break;
                default:
                    throw new FormatException();
            }
        }

        /// <summary>
        /// What a UI button or a flowchart's method call does: calls the public method on the
        /// script of the active object that has it.
        /// </summary>
        private static void Click(string objectName, string methodName, string argument)
        {
            var target = GameObject.Find(objectName);
            // A missing object gives an empty list, so the lookup still ends in "nothing to
            // click". Otherwise the first script, in component order, that has a public method of
            // that name is chosen, as long as the method takes no parameter when no argument is
            // given, or one parameter when one is given.
            var call = (target == null ? new MonoBehaviour[0] : target.GetComponents<MonoBehaviour>())
                .Select(s => (script: s, method: s.GetType().GetMethod(methodName)))
                .FirstOrDefault(c => c.method != null && c.method.GetParameters().Length == (argument == null ? 0 : 1));
            if (call.method == null)
            {
                Console.WriteLine("nothing to click: " + objectName + " " + methodName);
                return;
            }
            // The argument becomes an int when the parameter is int (a bad number becomes a "bad
            // command"); otherwise it is passed as the raw string.
            object[] arguments = argument == null ? new object[0]
                : new[] { call.method.GetParameters()[0].ParameterType == typeof(int) ? (object)int.Parse(argument) : argument };
            try
            {
                call.method.Invoke(call.script, arguments);
            }
            catch (TargetInvocationException ex)
            {
                // An exception thrown inside the called method is logged and the command loop goes
                // on.
                Debug.LogException(ex.InnerException);
            }
        }

        private static void Show(string objectName)
        {
            // This search covers inactive objects too, whereas Click goes through GameObject.Find.
            var target = Engine.sceneObjects.FirstOrDefault(o => o.name == objectName);
            if (target == null)
            {
                Console.WriteLine("no object " + objectName);
                return;
            }
            Console.WriteLine($"{target.name}: active {target.activeInHierarchy}, position {target.transform.position}, scale {target.transform.localScale}, rotation {target.transform.rotation}");
            foreach (var component in target.GetComponents<Component>())
            {
                // Only members declared on Component subclasses are kept, so those inherited from
                // Component and Object themselves (such as name and tag) are left out. Indexers
                // are skipped because they cannot be read without an index.
                var members = component.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance)
                    .Where(m => m.DeclaringType.IsSubclassOf(typeof(Component)) && (m is FieldInfo || (m is PropertyInfo p && p.GetIndexParameters().Length == 0)))
                    .Select(m => m.Name + "=" + Format(m, component));
                Console.WriteLine($"  {component.GetType().Name}: {string.Join(", ", members)}");
            }
        }

        private static string Format(MemberInfo member, object owner)
        {
            try
            {
                // A getter that throws is shown by its exception's type name, so one bad property
                // does not stop the listing.
                return Format(member is FieldInfo f ? f.GetValue(owner) : ((PropertyInfo)member).GetValue(owner));
            }
            catch (TargetInvocationException ex)
            {
                return ex.InnerException.GetType().Name;
            }
        }

        private static string Format(object value)
        {
            // The second test catches destroyed Unity objects, which compare equal to null even
            // though the reference is set.
            if (value == null || (value is UnityEngine.Object o && o == null))
            {
                return "null";
            }
            if (value is string text)
            {
                // Escaping newlines and tabs keeps each component on one output line.
                return "\"" + text.Replace("\n", "\\n").Replace("\t", "\\t") + "\"";
            }
            if (value is Component component)
            {
                // Components print as owner plus type, for example "Player.PlayerMoves", instead
                // of being expanded.
                return component.name + "." + component.GetType().Name;
            }
            // Strings are handled above because they are also IEnumerable; lists and arrays print
            // their elements through this same method.
            if (value is IEnumerable items)
            {
                return "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]";
            }
            // Classes marked [Serializable], such as an AudioPair list entry, print their public
            // fields in braces, formatted recursively.
            if (value.GetType().IsClass && value.GetType().IsDefined(typeof(SerializableAttribute), false))
            {
                return "{" + string.Join(", ", value.GetType().GetFields().Select(f => f.Name + "=" + Format(f.GetValue(value)))) + "}";
            }
            // The invariant culture keeps the decimal point as "." on every machine.
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}

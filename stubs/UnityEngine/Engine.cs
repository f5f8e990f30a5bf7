// Stand-in for the Unity player loop and its 2D physics: the loaded scene, frames, coroutines,
// trigger messages and line casts. The host (the example program) registers scene builders and
// runs frames through the public members here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int wakeFrame;
            public float wakeTime;
        }

        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        private static bool inFrame;
        private static string levelToLoad;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Object> toDestroy = new List<Object>();

        public static int frameCount { get; private set; }

        public static bool quitRequested { get; internal set; }

        /// <summary>
        /// Every object of the loaded scene, inactive ones too.
        /// </summary>
        public static IEnumerable<GameObject> sceneObjects
        {
            get { return objects; }
        }

        public static void AddScene(string sceneName, Action build)
        {
            builders[sceneName] = build;
        }

        /// <summary>
        /// Takes an object and its children out of the scene, as an asset to instantiate.
        /// </summary>
        public static GameObject MakePrefab(GameObject gameObject)
        {
            objects.Remove(gameObject);
            foreach (Transform child in gameObject.transform)
            {
                MakePrefab(child.gameObject);
            }
            return gameObject;
        }

        internal static void LoadLevel(string sceneName)
        {
            if (!builders.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            if (inFrame)
            {
                levelToLoad = sceneName;
                return;
            }
            foreach (var gameObject in objects)
            {
                gameObject.destroyed = true;
                gameObject.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            routines.Clear();
            toDestroy.Clear();
            started.Clear();
            touching.Clear();
            builders[sceneName]();
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count && !quitRequested; i++)
            {
                RunFrame();
            }
        }

        private static void RunFrame()
        {
            inFrame = true;
            frameCount++;
            Input.NextFrame();
            foreach (var script in Scripts().Where(s => !started.Contains(s)))
            {
                if (Live(script))
                {
                    started.Add(script);
                    Send(script, "Start");
                }
            }
            // In this stub FixedUpdate runs exactly once per frame, before triggers and Update,
            // unlike Unity, which runs it on a fixed timestep zero or more times per frame.
            SendAll("FixedUpdate");
            SendTriggers();
            SendAll("Update");
            foreach (var routine in routines.ToList())
            {
                if (routines.Contains(routine) && frameCount >= routine.wakeFrame && Time.time >= routine.wakeTime - 0.0001f)
                {
                    routines.Remove(routine);
                    Resume(routine);
                }
            }
            SendAll("LateUpdate");
            foreach (var obj in toDestroy.ToList())
            {
                Remove(obj);
            }
            toDestroy.Clear();
            inFrame = false;
            if (levelToLoad != null)
            {
                string sceneName = levelToLoad;
                levelToLoad = null;
                LoadLevel(sceneName);
            }
        }

        private static List<MonoBehaviour> Scripts()
        {
            return objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        }

        private static bool Live(MonoBehaviour script)
        {
            return !script.destroyed && script.enabled && script.gameObject.activeInHierarchy;
        }

        private static void SendAll(string message)
        {
            foreach (var script in Scripts())
            {
                if (started.Contains(script) && Live(script))
                {
                    Send(script, message);
                }
            }
        }

        /// <summary>
        /// Calls the named method, private ones too, as Unity sends a message; an exception is
        /// logged and the frame goes on.
        /// </summary>
        internal static void Send(MonoBehaviour script, string message, params object[] args)
        {
            var key = (script.GetType(), message + args.Length);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                for (Type type = script.GetType(); type != null && method == null; type = type.BaseType)
                {
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                }
                messages[key] = method;
            }
            try
            {
                method?.Invoke(script, args);
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogException(ex.InnerException);
            }
        }

        internal static void Resume(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                return;
            }
            // Any yielded value other than WaitForSeconds, including another coroutine, waits just
            // one frame here, whereas Unity waits for a yielded coroutine to finish.
            var wait = routine.body.Current as WaitForSeconds;
            routine.wakeFrame = frameCount + 1;
            routine.wakeTime = wait == null ? 0 : Time.time + wait.seconds;
            routines.Add(routine);
        }

        private static void Remove(Object obj)
        {
            var gameObject = obj as GameObject;
            if (gameObject != null)
            {
                foreach (Transform child in gameObject.transform)
                {
                    Remove(child.gameObject);
                }
                gameObject.transform.SetParent(null);
                objects.Remove(gameObject);
                gameObject.components.ForEach(c => c.destroyed = true);
            }
            else
            {
                ((Component)obj).gameObject.components.Remove((Component)obj);
            }
            obj.destroyed = true;
            routines.RemoveAll(r => r.owner.destroyed);
        }

        /// <summary>
        /// Copies an object, its children and its components member by member into the scene.
        /// </summary>
        internal static GameObject Copy(GameObject original, Transform parent)
        {
            var copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name)
            {
                tag = original.tag,
                layer = original.layer,
                activeSelf = original.activeSelf
            };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (var component in original.components)
            {
                var clone = (Component)Activator.CreateInstance(component.GetType());
                for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(component);
                        // Every field is copied, private ones included, and references into the
                        // original hierarchy keep pointing at the originals; generic lists are
                        // copied into new lists. Unity's Instantiate copies only serialized fields
                        // and redirects references within the copied hierarchy to the clones.
                        field.SetValue(clone, value is IList && field.FieldType.IsGenericType ? Activator.CreateInstance(field.FieldType, value) : value);
                    }
                }
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (Transform child in original.transform)
            {
                Copy(child.gameObject, copy.transform);
            }
            return copy;
        }

        /// <summary>
        /// The components of the scene's active objects.
        /// </summary>
        internal static IEnumerable<Component> ActiveComponents()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components);
        }

        private static List<Collider2D> Colliders()
        {
            return ActiveComponents().OfType<Collider2D>().Where(c => c.enabled).ToList();
        }

        /// <summary>
        /// Enter, Stay and Exit for each pair of overlapping colliders, one of them a trigger, sent
        /// to every script on both objects, disabled ones too.
        /// </summary>
        private static void SendTriggers()
        {
            var colliders = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // A pair is reported whenever one collider is a trigger and the two overlap.
                    // Unity also requires a Rigidbody2D on one of the two objects before it sends
                    // trigger messages.
                    if ((a.isTrigger || b.isTrigger) && a.Overlaps(b))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList())
            {
                SendPair(pair, "OnTriggerExit2D");
            }
            foreach (var pair in now.ToList())
            {
                SendPair(pair, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            }
            touching = now;
        }

        private static void SendPair((Collider2D, Collider2D) pair, string message)
        {
            pair.Item1.gameObject.SendMessage(message, pair.Item2);
            pair.Item2.gameObject.SendMessage(message, pair.Item1);
        }

        internal static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            var hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            foreach (var collider in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                float distance;
                if (collider.Crosses(start, end, out distance) && distance < nearest)
                {
                    nearest = distance;
                    hit.collider = collider;
                }
            }
            return hit;
        }
    }
}

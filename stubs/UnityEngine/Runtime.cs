// Stand-in for Unity's runtime services (Time, Input, Screen, Camera, Application, Debug, Random,
// 2D physics) and for the components the scripts use, which keep their state and draw nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        E,
        Space
    }

    public enum Space
    {
        World,
        Self
    }

    public static class Time
    {
        public static float deltaTime
        {
            // Fixed at 0.02 for every frame, so time is frameCount times 0.02, and 50 frames give
            // 1.0. In Unity both follow real frame timing.
            get { return 0.02f; }
        }

        public static float fixedDeltaTime
        {
            get { return 0.02f; }
        }

        public static float time
        {
            get { return Engine.frameCount * deltaTime; }
        }
    }

    /// <summary>
    /// The host presses keys, holds axes and moves the mouse through the setters.
    /// </summary>
    public static class Input
    {
        private static readonly Dictionary<KeyCode, int> keys = new Dictionary<KeyCode, int>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }

        /// <summary>
        /// The key goes down and is held on the next frame, and comes up on the one after.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            keys[key] = 0;
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        internal static void NextFrame()
        {
            foreach (var key in keys.Keys.ToList())
            {
                if (++keys[key] > 2)
                {
                    keys.Remove(key);
                }
            }
        }

        public static bool GetKey(KeyCode key)
        {
            return GetKeyDown(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.TryGetValue(key, out int stage) && stage == 1;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return keys.TryGetValue(key, out int stage) && stage == 2;
        }

        public static float GetAxis(string axisName)
        {
            // An axis that was never set reads 0 here, while Unity throws for an axis missing from
            // its input settings.
            return axes.TryGetValue(axisName, out float value) ? value : 0;
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 640;
        public static int height { get; private set; } = 400;
        public static bool fullScreen { get; set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // Applies at once, while Unity switches resolution when the current frame ends.
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>
        /// The active camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                // A disabled camera counts here, while Unity's Camera.main takes only an enabled
                // one.
                return GameObject.FindGameObjectsWithTag("MainCamera")
                    .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
            }
        }

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        /// <summary>
        /// Orthographic: the screen centre is the camera's x, y, and the screen's height spans
        /// twice orthographicSize.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2 * orthographicSize / Screen.height;
            Vector3 camera = transform.position;
            // Ignores the camera's rotation and projection setting, both of which Unity applies.
            // With size 5 on a 640 by 400 screen, one pixel spans 0.025 units.
            return new Vector3(camera.x + (position.x - Screen.width / 2f) * unitsPerPixel,
                camera.y + (position.y - Screen.height / 2f) * unitsPerPixel, camera.z + position.z);
        }
    }

    public static class Application
    {
        public static string dataPath { get; set; }

        /// <summary>
        /// Loads at the end of the frame, or at once outside a frame.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Engine.LoadLevel(name);
        }

        public static void Quit()
        {
            Engine.quitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine(exception.GetType().Name + ": " + exception.Message);
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }

        public override string ToString()
        {
            return value.ToString();
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal virtual bool Overlaps(Collider2D other)
        {
            return false;
        }

        internal virtual bool Crosses(Vector2 start, Vector2 end, out float distance)
        {
            distance = 0;
            return false;
        }
    }

    /// <summary>
    /// Axis-aligned, centred on its object's position plus offset.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        private Vector2 Min
        {
            // Ignores the transform's rotation and scale, though Unity applies both to a
            // BoxCollider2D.
            get { return (Vector2)transform.position + offset - size / 2; }
        }

        private Vector2 Max
        {
            get { return (Vector2)transform.position + offset + size / 2; }
        }

        internal override bool Overlaps(Collider2D other)
        {
            var box = other as BoxCollider2D;
            return box != null && Min.x < box.Max.x && box.Min.x < Max.x && Min.y < box.Max.y && box.Min.y < Max.y;
        }

        /// <summary>
        /// Clips the segment to the box; a start inside the box hits at distance 0.
        /// </summary>
        internal override bool Crosses(Vector2 start, Vector2 end, out float distance)
        {
            float enter = 0, leave = 1;
            float[] from = { start.x, start.y }, along = { end.x - start.x, end.y - start.y };
            float[] low = { Min.x, Min.y }, high = { Max.x, Max.y };
            for (int axis = 0; axis < 2; axis++)
            {
                if (Math.Abs(along[axis]) < 1e-9f)
                {
                    if (from[axis] < low[axis] || from[axis] > high[axis])
                    {
                        enter = 2;
                    }
                    continue;
                }
                float a = (low[axis] - from[axis]) / along[axis], b = (high[axis] - from[axis]) / along[axis];
                enter = Math.Max(enter, Math.Min(a, b));
                leave = Math.Min(leave, Math.Max(a, b));
            }
            distance = enter;
            return enter <= leave;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>
        /// The nearest active collider on a layer in the mask that the segment touches, triggers
        /// included.
        /// </summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            return Engine.Linecast(start, end, layerMask);
        }
    }

    /// <summary>
    /// Never sent: the stand-in has no collision response.
    /// </summary>
    public class Collision2D
    {
    }

    /// <summary>
    /// Keeps the triggers that are set.
    /// </summary>
    public class Animator : Behaviour
    {
        public List<string> triggers = new List<string>();

        public void SetTrigger(string name)
        {
            // A trigger stays set until ResetTrigger is called, whereas Unity's animator also
            // clears one when a transition uses it.
            if (!triggers.Contains(name))
            {
                triggers.Add(name);
            }
        }

        public void ResetTrigger(string name)
        {
            triggers.Remove(name);
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying then stays true whether or not a clip is set, while Unity's turns false
            // when a clip that does not loop ends.
            isPlaying = true;
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
    }

    public class RectTransform : Transform
    {
    }
}

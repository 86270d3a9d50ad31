// Stand-in for the Unity player loop and its static services (Time, Screen, Application, Debug,
// Input). Player and Input.Feed are the host's API, not Unity's: the host builds a scene, feeds
// the input and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        public static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroying = new List<Object>();

        public static void Frame()
        {
            Time.frameCount++;
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(behaviour => !behaviour.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start", null);
            }
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(behaviour => behaviour.started))
            {
                Send(behaviour, "Update", null);
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (!coroutine.owner.gameObject.activeInHierarchy || coroutine.owner.destroyed)
                {
                    coroutines.Remove(coroutine);
                }
                else if (Time.frameCount > coroutine.yieldFrame && Time.time >= coroutine.resumeTime)
                {
                    Step(coroutine);
                }
            }
            foreach (Animator animator in Live<Animator>())
            {
                animator.Update(Time.deltaTime);
            }
            foreach (Object obj in destroying.ToArray())
            {
                DestroyNow(obj);
            }
            destroying.Clear();
            Input.EndFrame();
        }

        // Makes a root object an asset, outside the scene, as a prefab is.
        public static void Prefab(GameObject gameObject)
        {
            gameObject.isPrefab = true;
            scene.Remove(gameObject);
        }

        // Unloads the scene, as loading another one does.
        public static void Clear()
        {
            scene.ForEach(gameObject => gameObject.destroyed = true);
            scene.Clear();
            coroutines.Clear();
            destroying.Clear();
            Input.Feed(Vector3.zero, false);
            Input.EndFrame();
        }

        internal static IEnumerable<T> Live<T>()
        {
            return scene.Where(gameObject => gameObject.activeInHierarchy).ToArray()
                .SelectMany(gameObject => gameObject.components.Where(component => component.awoken && !(component is Behaviour behaviour && !behaviour.enabled)).OfType<T>()).ToArray();
        }

        internal static void Wake(GameObject gameObject)
        {
            if (gameObject.activeInHierarchy)
            {
                foreach (Component component in gameObject.components.ToArray())
                {
                    Wake(component);
                }
                foreach (Transform child in Enumerable.Range(0, gameObject.transform.childCount).Select(gameObject.transform.GetChild).ToArray())
                {
                    Wake(child.gameObject);
                }
            }
        }

        internal static void Wake(Component component)
        {
            if (!component.awoken)
            {
                component.awoken = true;
                Send(component, "Awake", null);
            }
            if (!(component is Behaviour behaviour) || behaviour.enabled)
            {
                Send(component, "OnEnable", null);
            }
        }

        // Calls a script's message whatever its access; an exception is logged and ends only this call.
        internal static object Send(Component component, string methodName, object value)
        {
            MethodInfo method = component is MonoBehaviour ? component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
            try
            {
                return method?.Invoke(component, method.GetParameters().Length == 1 ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        static void Step(Coroutine coroutine)
        {
            bool more = false;
            try
            {
                more = coroutines.Contains(coroutine) && coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            coroutine.yieldFrame = Time.frameCount;
            // Only WaitForSeconds delays resumption here. Any other yielded value, including a
            // coroutine or a web request, resumes on the next frame, whereas Unity waits for a
            // yielded coroutine or async operation to finish.
            coroutine.resumeTime = Time.time + (more && coroutine.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
            if (!more)
            {
                coroutines.Remove(coroutine);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj == null || obj.destroyed)
            {
                return;
            }
            if (obj is GameObject gameObject)
            {
                foreach (Component component in gameObject.components.Where(component => component.awoken && !(component is Transform)).ToArray())
                {
                    Send(component, "OnDestroy", null);
                }
                while (gameObject.transform.childCount > 0)
                {
                    DestroyNow(gameObject.transform.GetChild(0).gameObject);
                }
                gameObject.transform.SetParent(null, false);
                scene.Remove(gameObject);
            }
            else if (obj is Component component)
            {
                if (component.awoken)
                {
                    Send(component, "OnDestroy", null);
                }
                component.gameObject.components.Remove(component);
            }
            obj.destroyed = true;
        }
    }

    public static class Time
    {
        public static int frameCount;

        /// <summary>
        /// Every frame lasts exactly 1/60 s here, so time is frameCount / 60 (125 frames give about
        /// 2.08 s), while Unity measures real elapsed time.
        /// </summary>
        public static float deltaTime => 1 / 60f;

        public static float time => frameCount * deltaTime;
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is always 1080 × 1920 here, whereas Unity reports the actual display or
        /// window size.
        /// </summary>
        public static int width => 1080;

        public static int height => 1920;
    }

    public static class Application
    {
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "persistentDataPath");
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine(exception);
        }

        /// <summary>
        /// Draws nothing here, whereas Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }

    public static class Input
    {
        static Touch[] touches = new Touch[0];
        static bool button;
        static bool lastButton;

        public static Vector3 mousePosition { get; private set; }

        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        /// <summary>
        /// The button index is ignored, so every button reports the host's single left button,
        /// unlike Unity, which tracks the left, right and middle buttons separately.
        /// </summary>
        public static bool GetMouseButton(int button)
        {
            return Input.button;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return Input.button && !lastButton;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return !Input.button && lastButton;
        }

        // The host's input for the next frame; a touch screen also moves the mouse to the first touch.
        public static void Feed(Vector3 mouse, bool leftButton, params Touch[] frameTouches)
        {
            mousePosition = mouse;
            button = leftButton;
            touches = frameTouches;
        }

        internal static void EndFrame()
        {
            lastButton = button;
            button = false;
            touches = new Touch[0];
        }
    }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    /// <summary>
    /// Only two phases exist here; Unity's TouchPhase also has Stationary, Ended and Canceled.
    /// </summary>
    public enum TouchPhase
    {
        Began,
        Moved
    }
}

// Stand-in for the Unity engine (UnityEngine, .UI, .SceneManagement, .Networking): not the engine, only the members
// that the game's scripts call, and Engine, the frame loop on a simulated clock that the host drives in the engine's place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original)
        {
            GameObject clone = original.copy();
            clone.name = original.name + "(Clone)";
            return clone;
        }

        public static T FindObjectOfType<T>() where T : class
        {
            foreach (GameObject o in Engine.objects)
            {
                T found = o.GetComponent<T>();
                if (found != null && o.activeInHierarchy)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class GameObject : Object
    {
        List<Component> components = new List<Component>();
        bool active = true;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, whereas a plain new GameObject in Unity gets
            // a Transform.
            transform = add(new RectTransform());
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            // Only the flag changes here; Unity would also send OnEnable or OnDisable, and Awake
            // on the first activation.
            active = value;
        }

        T add<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity runs a new script's Awake at once on an active object; here Awake waits for
            // Engine.start.
            return add(new T());
        }

        public Component GetComponent(Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        public T GetComponent<T>() where T : class
        {
            return GetComponent(typeof(T)) as T;
        }

        public Component[] GetComponents()
        {
            return components.ToArray();
        }

        // A deep copy: the components' fields, then the children, each copied the same way.
        internal GameObject copy()
        {
            GameObject clone = new GameObject(name) { active = active };
            clone.components.Clear();
            foreach (Component component in components)
            {
                Component copied = clone.add(component.copy());
                if (component == transform)
                {
                    clone.transform = (Transform)copied;
                }
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.copy().transform.SetParent(clone.transform, false);
            }
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }

        internal virtual Component copy()
        {
            // MemberwiseClone is shallow, so a field pointing into the copied tree still points at
            // the original; Unity's Instantiate redirects such a field to the copy.
            return (Component)MemberwiseClone();
        }
    }

    public class Transform : Component
    {
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform new_parent, bool worldPositionStays)
        {
            if (parent != null)
            {
                parent.children.Remove(this);
            }
            // worldPositionStays is ignored, and a null parent throws here, whereas Unity takes
            // null to make the object a root.
            parent = new_parent;
            parent.children.Add(this);
        }

        internal override Component copy()
        {
            Transform clone = (Transform)base.copy();
            clone.parent = null;
            clone.children = new List<Transform>();
            return clone;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine)
        {
            // Unlike Unity, deactivating the object does not stop the routine, and no Coroutine is
            // returned.
            Engine.start_coroutine(routine);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // The engine's part: the scene's objects, Awake and Start, and coroutines run frame by frame on a simulated clock.
    public static class Engine
    {
        class waiting_routine
        {
            public IEnumerator body;
            public float wake;
        }

        public static float time;
        public static List<GameObject> objects = new List<GameObject>();
        static List<waiting_routine> routines = new List<waiting_routine>();

        public static void clear()
        {
            objects.Clear();
            routines.Clear();
            SceneManager.loaded = null;
        }

        public static void start()
        {
            foreach (string step in new[] { "Awake", "Start" })
            {
                foreach (GameObject o in objects.ToArray())
                {
                    foreach (Component script in o.GetComponents())
                    {
                        MethodInfo method = script.GetType().GetMethod(step, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                        if (script is MonoBehaviour && o.activeInHierarchy && method != null)
                        {
                            method.Invoke(script, null);
                        }
                    }
                }
            }
        }

        internal static void start_coroutine(IEnumerator body)
        {
            waiting_routine started = new waiting_routine { body = body };
            if (advance(started))
            {
                routines.Add(started);
            }
        }

        static bool advance(waiting_routine r)
        {
            if (!r.body.MoveNext())
            {
                return false;
            }
            // Any other yield, a nested IEnumerator too, resumes at the next frame with no time
            // passing; Unity would run a yielded IEnumerator to its end first.
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.wake = time + (wait == null ? 0f : wait.seconds);
            return true;
        }

        // Runs frames until no coroutine waits or a script loads a scene.
        public static void run()
        {
            // No Update is sent, and the clock jumps to the earliest wake time instead of moving
            // forward frame by frame.
            while (routines.Count > 0 && SceneManager.loaded == null)
            {
                float next = float.MaxValue;
                foreach (waiting_routine r in routines)
                {
                    next = Math.Min(next, r.wake);
                }
                time = Math.Max(time, next);
                foreach (waiting_routine r in routines.ToArray())
                {
                    if (r.wake <= time && SceneManager.loaded == null && !advance(r))
                    {
                        routines.Remove(r);
                    }
                }
            }
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public static class Random
    {
        static System.Random source = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return source.Next(minInclusive, maxExclusive);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)source.NextDouble() * (maxInclusive - minInclusive);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine("log: " + message);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only; Unity writes PlayerPrefs to storage that outlives the process.
        /// </summary>
        static Dictionary<string, string> values = new Dictionary<string, string>();

        public static string GetString(string key)
        {
            return values.GetValueOrDefault(key, "");
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene last asked for, which the host loads once the frame is over.
        public static string loaded;

        public static void LoadScene(string sceneName)
        {
            loaded = sceneName;
        }
    }
}

namespace UnityEngine.Networking
{
    public class WWWForm
    {
        internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString(CultureInfo.InvariantCulture));
        }
    }

    public class DownloadHandler
    {
        public string text;
    }

    public class UnityWebRequest : IDisposable
    {
        static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        string url;
        WWWForm form;
        HttpResponseMessage response;
        public bool isNetworkError;
        public bool isHttpError;
        public DownloadHandler downloadHandler = new DownloadHandler();

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            return new UnityWebRequest { url = uri, form = formData };
        }

        // Posts the form at once, the clock standing still; the coroutine goes on at the next frame.
        public object SendWebRequest()
        {
            try
            {
                response = client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result;
                isHttpError = (int)response.StatusCode >= 400;
                downloadHandler.text = response.Content.ReadAsStringAsync().Result;
            }
            catch (Exception)
            {
                isNetworkError = true;
            }
            return null;
        }

        public void Dispose()
        {
            response?.Dispose();
        }
    }
}

// Stand-in for the Unity engine: objects, components, transforms and behaviours, with only the
// members that the game's scripts call. The frame loop that drives them is in Engine.cs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original) => Engine.Copy(original, null);

        public static GameObject Instantiate(GameObject original, Transform parent) => Engine.Copy(original, parent);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Copy(original, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>The object and its children leave the scene at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject && !gameObject.destroying)
            {
                gameObject.destroying = true;
                Engine.destroyed.Add(gameObject);
            }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();
        internal bool destroying;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(o => o.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(o => o.tag == tag);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(o => o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>A shallow copy for Instantiate; parts that must not be shared are renewed in Renew.</summary>
        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.Renew();
            return copy;
        }

        internal virtual void Renew() { }
    }

    /// <summary>Holds the world position; children move with their parent.</summary>
    public class Transform : Component, IEnumerable
    {
        private Vector3 worldPosition;
        private Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => worldPosition;
            set => Move(value - worldPosition);
        }

        private void Move(Vector3 delta)
        {
            worldPosition += delta;
            foreach (Transform child in children) child.Move(delta);
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        internal override void Renew() => started = false;

        /// <summary>Runs the routine at once up to its first yield; the engine resumes it later.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(coroutine);
            coroutine.Resume();
            return coroutine;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int frame;
        internal bool done;

        internal void Resume()
        {
            frame = Time.frame;
            done = !routine.MoveNext();
            resumeAt = Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class SerializeField : System.Attribute { }

    public class Animator : Component
    {
        private Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private Dictionary<string, float> floats = new Dictionary<string, float>();

        internal override void Renew()
        {
            bools = new Dictionary<string, bool>(bools);
            floats = new Dictionary<string, float>(floats);
        }

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.GetValueOrDefault(name);
    }

    /// <summary>Orthographic: a fixed number of pixels per world unit around the screen's centre.</summary>
    public class Camera : Component
    {
        public const float pixelsPerUnit = 50;
        public const int pixelWidth = 800, pixelHeight = 600;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            Vector3 offset = point - transform.position;
            return new Vector3(pixelWidth / 2f + offset.x * pixelsPerUnit, pixelHeight / 2f + offset.y * pixelsPerUnit, offset.z);
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private readonly List<System.Action> listeners = new List<System.Action>();

        public void AddListener(System.Action listener) => listeners.Add(listener);

        public void Invoke() => listeners.ToList().ForEach(listener => listener());
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text = "";
    }
}

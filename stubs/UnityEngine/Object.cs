// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform). No rendering: objects live in Engine's list and get Unity's messages
// from Engine's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>A GameObject (or a component's GameObject) is copied with its children and its components' fields, active.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var go = original as GameObject ?? ((Component)(object)original).gameObject;
            var copy = go.Copy(null);
            copy.name = go.name + "(Clone)";
            // Unity gives a clone the active state of its original; this stub always turns the
            // clone on.
            copy.SetActive(true);
            return original is GameObject ? (T)(object)copy : (T)(object)copy.GetComponent(original.GetType());
        }

        public static void Destroy(Object obj) => Engine.destroyQueue.Add(obj);
        public static void DontDestroyOnLoad(Object obj) => ((obj as GameObject) ?? ((Component)obj).gameObject).transform.Root().gameObject.keep = true;
        internal Object CopyFields() => (Object)MemberwiseClone();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep, prefab, everActive;
        internal string scene;
        public bool activeSelf { get; private set; } = true;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            scene = Engine.loadingScene ?? Engine.activeScene;
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => !destroyed && activeSelf && !prefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf != value) Change(() => activeSelf = value);
        }

        /// <summary>Makes a change, then sends Awake, OnEnable or OnDisable where it turned an object on or off.</summary>
        internal void Change(Action change)
        {
            var before = All().Where(g => g.activeInHierarchy).ToList();
            change();
            foreach (var g in All().ToList())
            {
                if (before.Contains(g) == g.activeInHierarchy) continue;
                foreach (var b in g.components.OfType<Behaviour>().ToList()) b.Activate(g.activeInHierarchy);
            }
        }

        internal IEnumerable<GameObject> All() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.All()));

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type) => AddComponent((Component)Activator.CreateInstance(type, true));
        internal Component AddComponent(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour b && activeInHierarchy) b.Activate(true);
            return c;
        }
        public bool CompareTag(string t) => tag == t;
        /// <summary>
        /// A tag that is not defined gives null in this stub, where Unity throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string t) => Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == t);

        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject(name) { tag = tag, layer = layer, activeSelf = false };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.SetParent(parent);
            foreach (var c in components.Skip(1))
            {
                var clone = (Component)c.CopyFields();
                if (clone is Behaviour b) b.ResetState();
                copy.AddComponent(clone);
            }
            foreach (var child in transform.children.ToList()) child.gameObject.Copy(copy.transform).activeSelf = child.gameObject.activeSelf;
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string t) => gameObject.CompareTag(t);
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool awoken, started, onEnabled;
        internal virtual void ResetState() => awoken = started = onEnabled = false;
        public bool enabled
        {
            get => _enabled;
            set { _enabled = value; if (awoken) Activate(gameObject.activeInHierarchy); }
        }
        public bool isActiveAndEnabled => !destroyed && enabled && gameObject.activeInHierarchy;

        /// <summary>Sends Awake the first time the object is active, then OnEnable or OnDisable as the state changes.</summary>
        internal void Activate(bool active)
        {
            if (active && !awoken)
            {
                awoken = true;
                Engine.Send(this, "Awake");
            }
            bool on = active && _enabled && !destroyed;
            if (on == onEnabled) return;
            onEnabled = on;
            if (!on && !active) (this as MonoBehaviour)?.StopAllCoroutines();
            Engine.Send(this, on ? "OnEnable" : "OnDisable");
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> coroutines = new List<Coroutine>();
        internal override void ResetState() { base.ResetState(); coroutines = new List<Coroutine>(); }

        public Coroutine StartCoroutine(IEnumerator routine) => StartCoroutine(routine, null);
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var m = Engine.Method(GetType(), methodName);
            var args = m.GetParameters().Length == 0 ? null : new[] { value ?? m.GetParameters()[0].DefaultValue };
            return StartCoroutine((IEnumerator)m.Invoke(this, args), methodName);
        }
        Coroutine StartCoroutine(IEnumerator routine, string name)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{gameObject.name}' is inactive!");
                return null;
            }
            var c = new Coroutine { routine = routine, name = name };
            coroutines.Add(c);
            c.Step();
            return c;
        }
        public void StopCoroutine(string methodName)
        {
            foreach (var c in coroutines.Where(c => c.name == methodName)) c.done = true;
        }
        public void StopAllCoroutines()
        {
            foreach (var c in coroutines) c.done = true;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public int childCount => children.Count;

        /// <summary>World position: the parents' positions added up (rotation and scale are not applied).</summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        /// <summary>
        /// The local position is kept, so the world position moves with the new parent. Unity's
        /// SetParent keeps the world position by default.
        /// </summary>
        public void SetParent(Transform p)
        {
            gameObject.Change(() =>
            {
                parent?.children.Remove(this);
                parent = p;
                p?.children.Add(this);
            });
        }
        /// <summary>
        /// This stub matches only direct children by their exact name. Unity's Find also takes a
        /// slash-separated path.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);
        public Transform GetChild(int i) => children[i];
        internal Transform Root() => parent == null ? this : parent.Root();
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal string name;
        internal bool done;
        internal float waitUntil;
        internal int frame = -1;

        /// <summary>Runs the routine to its next yield, once a frame at most, when its wait is over.</summary>
        internal void Step()
        {
            if (done || frame == Time.frameCount || Time.time < waitUntil) return;
            frame = Time.frameCount;
            if (!routine.MoveNext()) { done = true; return; }
            // Only WaitForSeconds delays here. Any other yielded value, a Coroutine included,
            // resumes on the next frame, where Unity would wait for that coroutine to finish.
            if (routine.Current is WaitForSeconds w) waitUntil = Time.time + w.seconds;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}

// A stand-in for the Unity engine: objects, components and behaviours, with the engine rules the
// game relies on. Not the engine; only the members the game calls, and what a host needs to drive it.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(Live(a), Live(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        static Object Live(Object o) => o is null || o.destroyed ? null : o;
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Any Object other than a GameObject comes back as the original itself, where Unity would
        /// return a copy.
        /// </summary>
        public static Object Instantiate(Object original) =>
            original is GameObject go ? go.Copy(null, go.name + "(Clone)") : original;

        /// <summary>
        /// Destroys a GameObject at once and ignores any other Object; Unity waits until after the
        /// current Update loop and also removes a component passed to it.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) go.Kill();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            if (target is GameObject go) go.kept = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            EngineHost.roots.Add(this);
        }

        public bool activeInHierarchy =>
            !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only sets the flag: no OnEnable or OnDisable is called, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        // Finds only active objects, at any depth; a name with '/' is a path ending at the object.
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            foreach (GameObject go in EngineHost.Active())
            {
                Transform t = go.transform;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.gameObject.name == parts[i]) { t = t.parent; i--; }
                if (i < 0) return go;
            }
            return null;
        }

        // Calls the method on every MonoBehaviour of the object; one that returns IEnumerator is
        // started as a coroutine.
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
            {
                if (!EngineHost.Call(b, methodName, value, out object result)) continue;
                received = true;
                if (result is IEnumerator routine) b.StartCoroutine(routine);
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        internal GameObject Copy(Transform parent, string copyName)
        {
            var go = new GameObject(copyName) { activeSelf = activeSelf };
            go.transform.localPosition = transform.localPosition;
            go.transform.localScale = transform.localScale;
            go.transform.eulerAngles = transform.eulerAngles;
            go.transform.parent = parent;
            foreach (Component c in components.Where(c => !(c is Transform)))
                go.components.Add(c.Clone(go));
            foreach (Transform child in transform.children)
                child.gameObject.Copy(go.transform, child.gameObject.name);
            return go;
        }

        internal void Kill()
        {
            if (destroyed) return;
            if (transform.parent != null) transform.parent.children.Remove(transform);
            else EngineHost.roots.Remove(this);
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Kill();
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
                EngineHost.Call(b, "OnDestroy");
            destroyed = true;
            foreach (Component c in components) c.destroyed = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

        // A copy with the same field values, for Instantiate.
        internal Component Clone(GameObject owner)
        {
            // A shallow copy: arrays stay shared and references into the original's hierarchy
            // still point there, whereas Unity's Instantiate copies serialized arrays and remaps
            // such references to the clone.
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal double resumeAt;
        internal int resumeFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        // Runs to the next yield; WaitForSeconds waits game time, anything else a frame.
        internal void Step()
        {
            bool more = false;
            try { more = routine.MoveNext(); }
            catch (System.Exception e) { Debug.LogError(e); }
            if (!more) { EngineHost.coroutines.Remove(this); return; }
            resumeAt = EngineHost.clock + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
            resumeFrame = EngineHost.frame + 1;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(this, routine);
            EngineHost.coroutines.Add(c);
            c.Step();
            return c;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            EngineHost.Call(this, methodName, null, out object routine);
            return StartCoroutine((IEnumerator)routine);
        }

        public void StopCoroutine(IEnumerator routine) => EngineHost.coroutines.RemoveAll(c => c.routine == routine);
        public void StopAllCoroutines() => EngineHost.coroutines.RemoveAll(c => c.owner == this);
        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Transform parent
        {
            get => parentTransform;
            // Keeps localPosition, so the world position moves with the new parent; Unity's parent
            // setter keeps the world position instead.
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                else EngineHost.roots.Remove(gameObject);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                else EngineHost.roots.Add(gameObject);
            }
        }

        public Vector3 position
        {
            // Rotation is ignored here, unlike Unity, where a parent's rotation turns the child's
            // offset.
            get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.localScale, localPosition);
            set
            {
                if (parent == null) { localPosition = value; return; }
                Vector3 p = parent.position, s = parent.localScale;
                localPosition = new Vector3((value.x - p.x) / s.x, (value.y - p.y) / s.y, (value.z - p.z) / s.z);
            }
        }

        public void Rotate(Vector3 eulers) => eulerAngles = eulerAngles + eulers;

        // Looks among the children, inactive ones too; a name with '/' is a path down.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.gameObject.name == part)) == null) return null;
            return t;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
    }
}

// Stand-in for the Unity engine, not Unity itself: objects, components, the transform tree and the
// script messages, as shared/DESIGN.md describes them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal static int count;
        internal int id = ++count;
        internal bool destroyed;
        public virtual string name { get; set; }

        internal virtual bool dead => destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.dead, bNull = (object)b == null || b.dead;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;

        public static void Destroy(Object obj) => Engine.Destroy(obj, 0);
        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);

        /// <summary>Clones the object with its children and component values into the scene, awake at once.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject copy = source.Clone();
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (!Engine.loading) copy.Awaken();
            return original is GameObject ? copy : copy.GetComponent(original.GetType());
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Only exact names are matched here, whereas Unity's Find also accepts a hierarchy path
        /// with slashes.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => !o.destroyed && o.name == name);

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (inScene && !Engine.loading) Engine.Awaken(c);
            return c;
        }

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));

        public GUIText guiText => GetComponent<GUIText>();
        public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
        public Collider2D collider2D => GetComponent<Collider2D>();
        public Renderer renderer => GetComponent<Renderer>();
        public AudioSource audio => GetComponent<AudioSource>();

        /// <summary>Calls the named method, public or not, on every script of this object.</summary>
        public void SendMessage(string methodName)
        {
            foreach (Component c in components.ToList())
                if (!c.destroyed) Engine.Call(c, methodName);
        }

        internal GameObject Clone()
        {
            var copy = new GameObject(name + "(Clone)") { tag = tag, layer = layer };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localAngle = transform.localAngle;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components)
                if (!(c is Transform) && !c.destroyed) copy.components.Add(c.CopyFor(copy));
            foreach (Transform child in transform.children)
                child.gameObject.Clone().transform.SetParent(copy.transform, false);
            return copy;
        }

        internal void Awaken()
        {
            foreach (Component c in components.ToList()) Engine.Awaken(c);
            foreach (Transform child in transform.children.ToList()) child.gameObject.Awaken();
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool dead => destroyed || gameObject.destroyed;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public GUIText guiText => gameObject.guiText;
        public Rigidbody2D rigidbody2D => gameObject.rigidbody2D;
        public Collider2D collider2D => gameObject.collider2D;
        public Renderer renderer => gameObject.renderer;
        public AudioSource audio => gameObject.audio;

        internal virtual Component CopyFor(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            c.id = ++count;
            c.awoken = c.started = false;
            return c;
        }
    }

    public class Transform : Component
    {
        internal Vector3 localPosition;
        internal float localAngle;
        public Vector3 localScale = Vector3.one;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        float angle => (parentTransform?.angle ?? 0) + localAngle;

        public Vector3 position
        {
            // The parent's localScale is not applied to the child's offset here, unlike Unity,
            // where a scaled parent stretches its children's positions.
            get => parentTransform == null ? localPosition : parentTransform.position + Quaternion.Turn(parentTransform.angle, localPosition);
            set => localPosition = parentTransform == null ? value : Quaternion.Turn(-parentTransform.angle, value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => Quaternion.Euler(0, 0, angle);
            set => localAngle = value.angle - (parentTransform?.angle ?? 0);
        }

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value, true);
        }

        internal void SetParent(Transform value, bool keepWorld)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
            if (keepWorld) { position = p; rotation = r; }
        }

        public int childCount => children.Count(c => !c.dead);
        /// <summary>
        /// Only the z angle is kept, so x and y are ignored, whereas Unity's Rotate turns about all
        /// three axes.
        /// </summary>
        public void Rotate(Vector3 eulerAngles) => localAngle += eulerAngles.z;
        public Vector3 TransformDirection(Vector3 direction) => Quaternion.Turn(angle, direction);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator routine;
        internal double resumeAt;
        internal bool stopped;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message) => Engine.Log("[print] " + message);

        public Coroutine StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)Engine.Find(GetType(), methodName).Invoke(this, null), methodName);

        public Coroutine StartCoroutine(IEnumerator routine) => StartCoroutine(routine, null);

        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            var co = new Coroutine { owner = this, name = methodName, routine = routine };
            Engine.coroutines.Add(co);
            Engine.Resume(co);
            return co;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in Engine.coroutines)
                if (co.owner == this && co.name == methodName) co.stopped = true;
        }
    }
}

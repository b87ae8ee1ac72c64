// Stand-in for the Unity engine's object model: objects, game objects, components, scripts and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // False when null or destroyed, as in Unity.
        public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;

        public static void Destroy(Object obj, float t = 0)
        {
            if (t <= 0) Engine.doomed.Add(obj);
            else Engine.Begin(null, After(t, () => Engine.doomed.Add(obj)), false);
        }

        public static void DestroyObject(Object obj) => Destroy(obj);

        internal static IEnumerator After(float t, Action action)
        {
            yield return new WaitForSeconds(t);
            action();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public bool activeInHierarchy =>
            activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value) Engine.AwakeAll();
            else Engine.routines.RemoveAll(r => r.stopsWithObject && !r.owner.gameObject.activeInHierarchy);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// No Awake is called here, unlike Unity, which wakes a new script on an active object at
        /// once; the script waits for a later SetActive(true) or scene load, though Start still
        /// comes on the next frame.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            component.gameObject = this;
            components.Add(component);
            Engine.components.Add(component);
            return component;
        }

        // Calls the named method on every script of this object; an error when none has it.
        public void SendMessage(string method, object value = null)
        {
            var args = value == null ? Engine.none : new[] { value };
            // Throwing here differs from Unity, whose default SendMessage only logs an error when
            // no receiver is found.
            if (components.ToArray().Count(c => Engine.Call(c, method, args)) == 0)
                throw new MissingMethodException(name + " has no script with " + method);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.Begin(this, routine, true);

        public void StopCoroutine(IEnumerator routine) => Engine.routines.RemoveAll(r => r.body == routine);

        public void Invoke(string method, float time) =>
            Engine.Begin(this, After(time, () => Engine.Call(this, method, Engine.none)), false);
    }

    // World-space transform: setting the position moves the children by the same offset.
    public class Transform : Component
    {
        private Vector3 at;
        private readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// Setting rotation moves and turns no children, unlike Unity, where children turn with
        /// their parent.
        /// </summary>
        public Quaternion rotation = Quaternion.Euler(0, 0, 0);
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }

        public Vector3 position
        {
            get => at;
            set
            {
                var offset = value - at;
                at = value;
                foreach (var child in children) child.position = child.position + offset;
            }
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];

        internal Transform[] Children => children.ToArray();

        public void DetachChildren()
        {
            foreach (var child in Children) child.SetParent(null);
        }

        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}

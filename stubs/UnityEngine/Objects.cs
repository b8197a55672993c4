// A stand-in for the Unity engine: objects, components and the transform hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public class Object {
        public string name { get; set; }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)(Object)Engine.Copy((GameObject)(Object)original, position, rotation);

        // The object goes at the end of the frame, or t seconds of game time later.
        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy((GameObject)obj, t);

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public sealed class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        // A new object belongs to the loaded scene; Engine.Prefab keeps it out.
        public GameObject(string name = "GameObject") {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        Component AddComponent(Type type) {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true)) {
                if (!components.Any(required.type.IsInstanceOfType)) AddComponent(required.type);
            }
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        internal bool started;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>() {
            for (var t = transform; t != null; t = t.parent) {
                var found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour {
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add(new Engine.Invoke { target = this, method = methodName, due = Time.time + time, rate = repeatRate });

        public void CancelInvoke(string methodName) =>
            Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);
    }

    // Position and rotation are kept relative to the parent, so children follow it.
    public class Transform : Component {
        Vector3 localPosition;
        Quaternion localRotation = Quaternion.identity;
        public Transform parent { get; private set; }

        public Vector3 position {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 localEulerAngles { set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;

        // Keeps the world place.
        public void SetParent(Transform newParent) {
            var (worldPosition, worldRotation) = (position, rotation);
            parent = newParent;
            position = worldPosition;
            rotation = worldRotation;
        }
    }
}

// Stand-in for Unity's engine: GameObject, and the one scene of the process.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            scene.Add(this);
        }

        Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = Attach((Component)Activator.CreateInstance(type));
            // Only Awake runs here; Unity also runs OnEnable at once and later Start.
            c.Call("Awake");
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public void SetActive(bool value) { activeSelf = value; }

        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (Component c in components.ToArray()) received |= c.Call(methodName);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            // Only root objects, inactive ones included; Unity's Find searches every active
            // object.
            return scene.FirstOrDefault(g => g.transform.parent == null && g.name == name);
        }

        internal void RemoveComponent(Component c)
        {
            c.Call("OnDestroy");
            c.destroyed = true;
            components.Remove(c);
        }

        internal void DestroyNow()
        {
            if (destroyed) return;
            for (int i = transform.childCount - 1; i >= 0; i--) transform.GetChild(i).gameObject.DestroyNow();
            foreach (Component c in components.ToArray()) RemoveComponent(c);
            transform.parent = null;
            destroyed = true;
            scene.Remove(this);
        }
    }
}

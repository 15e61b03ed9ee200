// Stand-in for Unity's engine: Component.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(string type) { return gameObject.components.FirstOrDefault(c => c.GetType().Name == type); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        /// <summary>
        /// Collects from inactive objects too; Unity's parameterless form skips inactive ones.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            var result = new List<T>(gameObject.components.OfType<T>());
            for (int i = 0; i < transform.childCount; i++) result.AddRange(transform.GetChild(i).GetComponentsInChildren<T>());
            return result.ToArray();
        }

        public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }

        // Calls a method without parameters of this component, public or not, as the engine does.
        internal bool Call(string methodName)
        {
            for (System.Type t = GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, System.Type.EmptyTypes);
                if (m != null) { m.Invoke(this, null); return true; }
            }
            return false;
        }
    }
}

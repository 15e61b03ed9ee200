// Stand-in for Unity's engine: Object, where a destroyed object tests as null.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o && this == o; }
        public override int GetHashCode() { return base.GetHashCode(); }

        // The stand-in destroys at once, as DestroyImmediate does; like Unity, it refuses in edit mode.
        public static void Destroy(Object o)
        {
            if (Application.isPlaying) DestroyImmediate(o);
            else Debug.LogError("Destroy may not be called from edit mode! Use DestroyImmediate instead.");
        }

        public static void DestroyImmediate(Object o)
        {
            // Objects other than GameObjects and components, such as a Mesh, are left as they are;
            // Unity destroys any Object.
            if (o is GameObject go) go.DestroyNow();
            else if (o is Component c) c.gameObject.RemoveComponent(c);
        }

        public static Object FindObjectOfType(Type type)
        {
            // Inactive objects count too, unlike Unity's FindObjectOfType.
            return GameObject.scene.SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }
    }
}

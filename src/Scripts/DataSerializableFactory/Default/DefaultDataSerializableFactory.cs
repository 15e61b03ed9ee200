/*
 * Generic factory that creates default instances of a serializable type T and shares one instance
 * per T through Instance. It reports the single type code 0 for any data, and GetInstance ignores
 * the requested type. SetDefaultValues fills public fields marked DataSerializable with the
 * defaults given on their attribute, but only when the object is a boxed value type;
 * reference-type objects come back unchanged.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using UnityEngine;

public class DefaultDataSerializableFactory<T> : IDataSerializableFactory where T : IDataSerializable, new()
{
    static DefaultDataSerializableFactory<T> factory = new DefaultDataSerializableFactory<T>();
    public static DefaultDataSerializableFactory<T> Instance { get { return factory; } }

    public int GetSerializableType(IDataSerializable data)
    {
        return 0;
    }

    public IDataSerializable GetInstance(int type)
    {
        // For a struct T, default(T) is a non-null value and is used as is; for a class T,
        // default(T) is null, so a new instance is built.
        T t = default(T) != null ? default(T) : new T();
        t = (T)SetDefaultValues(t);
        return t;
    }

    /// <summary>
    /// 设置各属性的默认值
    /// </summary>
    /// <param name="data"></param>
    public static IDataSerializable SetDefaultValues(IDataSerializable data)
    {
        // Null input gives null.
        if (data == null)
            return null;

        Type objType = data.GetType();
        // On a boxed struct, SetValue writes into the box itself, so the cast back in GetInstance
        // sees the new values.
        if (objType.IsValueType)
        {
            FieldInfo[] infos = objType.GetFields(BindingFlags.Instance | BindingFlags.Public);
            for (int i = 0; i < infos.Length; ++i)
            {
                FieldInfo field = infos[i];
                DataSerializable[] attributes = (DataSerializable[])field.GetCustomAttributes(typeof(DataSerializable), true);
                if (attributes.Length > 0)
                {
                    // Only int, float, string, Vector2, Vector3 and Color32 fields get defaults,
                    // and only the first matching attribute is read. Vector2 uses V1 and V2,
                    // Vector3 uses V1 to V3, and Color32 is always white. Fields of other types
                    // keep their current values.
                    if (field.FieldType == typeof(int))
                        field.SetValue(data, attributes[0].defaultValueInt);
                    else if (field.FieldType == typeof(float))
                        field.SetValue(data, attributes[0].defaultValueFloat);
                    else if (field.FieldType == typeof(string))
                        field.SetValue(data, attributes[0].defaultValueString);
                    else if (field.FieldType == typeof(Vector2))
                        field.SetValue(data, new Vector2(attributes[0].defaultValueV1, attributes[0].defaultValueV2));
                    else if (field.FieldType == typeof(Vector3))
                        field.SetValue(data, new Vector3(attributes[0].defaultValueV1, attributes[0].defaultValueV2, attributes[0].defaultValueV3));
                    else if (field.FieldType == typeof(Color32))
                        field.SetValue(data, (Color32)Color.white);
                }
            }
        }

        return data;
    }

    public Dictionary<int, string> GetTypes()
    {
        Dictionary<int, string> types = new Dictionary<int, string>();
        types[0] = "默认";
        return types;
    }
}

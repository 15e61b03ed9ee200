/*
 * Maps objects to and from System.Text.Json trees with one set of Serialize calls, so each type's
 * single Serialize method both saves and loads it. Every overload gives Value a writer and a
 * reader, and the reading flag picks which one runs. Vectors, quaternions and colors become number
 * arrays, and enums become integers. IDataSerializable objects become nested objects tagged with
 * their factory's $type number, from which the factory recreates the right class on load.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;

/// <summary>
/// 写入或读取数据: new DataSerializer() writes, new DataSerializer(text) reads, through the same Serialize calls.
/// A name absent on reading leaves the value as it is.
/// </summary>
public class DataSerializer
{
    const string TYPE = "$type";

    /// <summary>
    /// The JSON object that names are written into or read from; each nested object gets its own
    /// serializer over its child node.
    /// </summary>
    JsonObject node;
    bool reading;

    public DataSerializer()
    {
        node = new JsonObject();
    }

    /// <summary>
    /// The text must parse to a JSON object, because AsObject throws for any other root, such as an
    /// array.
    /// </summary>
    public DataSerializer(string text)
        : this(JsonNode.Parse(text).AsObject(), true)
    {
    }

    DataSerializer(JsonObject node, bool reading)
    {
        this.node = node;
        this.reading = reading;
    }

    public override string ToString()
    {
        return node.ToJsonString();
    }

    void Value<T>(string name, ref T value, Func<T, JsonNode> write, Func<JsonNode, T> read)
    {
        // Writing replaces an existing entry, so a name serialized twice keeps the last value. A
        // present entry holding JSON null reaches read as null: the string, array and object
        // readers return null, and the number readers throw.
        if (!reading)
            node[name] = write(value);
        else if (node.ContainsKey(name))
            value = read(node[name]);
    }

    static JsonArray Floats(params float[] values)
    {
        return new JsonArray(values.Select(v => (JsonNode)JsonValue.Create(v)).ToArray());
    }

    static float F(JsonNode n, int i)
    {
        return n[i].GetValue<float>();
    }

    static JsonNode WriteArray<T>(T[] values, Func<T, JsonNode> write)
    {
        // A null array is written as JSON null rather than left out, so reading it back yields
        // null instead of keeping the old value.
        return values == null ? null : new JsonArray(values.Select(write).ToArray());
    }

    static T[] ReadArray<T>(JsonNode n, Func<JsonNode, T> read)
    {
        return n == null ? null : n.AsArray().Select(read).ToArray();
    }

    static JsonNode Write(Vector3 v) { return Floats(v.x, v.y, v.z); }
    static JsonNode Write(Quaternion q) { return Floats(q.x, q.y, q.z, q.w); }
    static Vector3 ReadVector3(JsonNode n) { return new Vector3(F(n, 0), F(n, 1), F(n, 2)); }
    static Quaternion ReadQuaternion(JsonNode n) { return new Quaternion(F(n, 0), F(n, 1), F(n, 2), F(n, 3)); }

    public void Serialize(string name, ref int value) { Value(name, ref value, v => JsonValue.Create(v), n => n.GetValue<int>()); }
    public void Serialize(string name, ref float value) { Value(name, ref value, v => JsonValue.Create(v), n => n.GetValue<float>()); }
    public void Serialize(string name, ref bool value) { Value(name, ref value, v => JsonValue.Create(v), n => n.GetValue<bool>()); }
    public void Serialize(string name, ref string value) { Value(name, ref value, v => JsonValue.Create(v), n => n == null ? null : n.GetValue<string>()); }
    public void Serialize(string name, ref Vector2 value) { Value(name, ref value, v => Floats(v.x, v.y), n => new Vector2(F(n, 0), F(n, 1))); }
    public void Serialize(string name, ref Vector3 value) { Value(name, ref value, Write, ReadVector3); }
    public void Serialize(string name, ref Vector4 value) { Value(name, ref value, v => Floats(v.x, v.y, v.z, v.w), n => new Vector4(F(n, 0), F(n, 1), F(n, 2), F(n, 3))); }
    public void Serialize(string name, ref Quaternion value) { Value(name, ref value, Write, ReadQuaternion); }
    /// <summary>
    /// Channels are written as numbers from 0 to 255 and cast back to byte on reading; white
    /// becomes [255,255,255,255].
    /// </summary>
    public void Serialize(string name, ref Color32 value) { Value(name, ref value, v => Floats(v.r, v.g, v.b, v.a), n => new Color32((byte)F(n, 0), (byte)F(n, 1), (byte)F(n, 2), (byte)F(n, 3))); }
    public void Serialize(string name, ref int[] value) { Value(name, ref value, a => WriteArray(a, v => JsonValue.Create(v)), n => ReadArray(n, e => e.GetValue<int>())); }
    public void Serialize(string name, ref Vector3[] value) { Value(name, ref value, a => WriteArray(a, Write), n => ReadArray(n, ReadVector3)); }
    public void Serialize(string name, ref Quaternion[] value) { Value(name, ref value, a => WriteArray(a, Write), n => ReadArray(n, ReadQuaternion)); }

    public void Serialize<T>(string name, ref T value) where T : struct, Enum
    {
        // Enums go out as Convert.ToInt32, so River is 1, and come back through Enum.ToObject; an
        // integer with no matching member still loads as that raw value.
        Value(name, ref value, v => JsonValue.Create(Convert.ToInt32(v)), n => (T)Enum.ToObject(typeof(T), n.GetValue<int>()));
    }

    public void Serialize<T>(string name, ref T value, IDataSerializableFactory factory) where T : IDataSerializable
    {
        Value(name, ref value, v => Write(v, factory), n => Read<T>(n, factory));
    }

    public void Serialize<T>(string name, ref T[] value, IDataSerializableFactory factory) where T : IDataSerializable
    {
        Value(name, ref value, a => WriteArray(a, v => Write(v, factory)), n => ReadArray(n, e => Read<T>(e, factory)));
    }

    // 元素带着工厂的类型写入, 读取时由工厂创建
    static JsonNode Write(IDataSerializable data, IDataSerializableFactory factory)
    {
        if (data == null) return null;
        DataSerializer serializer = new DataSerializer();
        // $type, the factory's type value for the object, is written before the object's own
        // fields and is read back as an int.
        serializer.node[TYPE] = factory.GetSerializableType(data);
        data.Serialize(serializer);
        return serializer.node;
    }

    static T Read<T>(JsonNode n, IDataSerializableFactory factory) where T : IDataSerializable
    {
        if (n == null) return default(T);
        // The factory builds an empty instance from $type, and the instance then fills itself from
        // a reading serializer over the same node; a node without $type throws here.
        IDataSerializable data = factory.GetInstance(n[TYPE].GetValue<int>());
        data.Serialize(new DataSerializer(n.AsObject(), true));
        return (T)data;
    }
}

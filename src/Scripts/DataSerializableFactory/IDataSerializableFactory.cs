/*
 * Maps serializable objects to int type codes and back, and names each code.
 */
using System.Collections.Generic;

public interface IDataSerializableFactory
{
    int GetSerializableType(IDataSerializable data);
    IDataSerializable GetInstance(int type);
    Dictionary<int, string> GetTypes();
}

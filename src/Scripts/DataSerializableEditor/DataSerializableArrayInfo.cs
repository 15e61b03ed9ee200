/*
 * A reflection record for one array field: the owner object, FieldInfo, element type, factory,
 * display name and the edit and visibility flags.
 */
using System;
using System.Reflection;

public struct DataSerializableArrayInfo
{
	public bool isIDataSerializable;
	public IDataSerializable data;
	public FieldInfo field;
	public IDataSerializableFactory factory;
	public Type elementType;
	public string niceFieldName;
	public bool editable;
	public bool visible;
}

/*
 * Groups a reflected field with its data, factory, element type and display name.
 */
using System;
using System.Reflection;

public struct DataSerializableNonInlineInfo
{
	public IDataSerializable data;
	public FieldInfo field;
	public IDataSerializableFactory factory;
	public Type elementType;
	public string niceFieldName;
}

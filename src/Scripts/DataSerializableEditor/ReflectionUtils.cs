/*
 * Reads the DataSerializable-marked public fields of data objects through reflection for the
 * editor. Scans for array fields and non-inline fields are cached per type in static dictionaries.
 * The per-call methods then fill in which object each entry belongs to. GetField caches lookups by
 * type and name, while GetFieldValue looks up without a cache and falls back to a default.
 */
using UnityEngine;
using System.Reflection;
using System.Collections.Generic;
using System;

public class ReflectionUtils
{
	/// <summary>
	/// Per-type scan results, filled on first request and reused on every later call.
	/// </summary>
	static Dictionary<Type,DataSerializableArrayInfo[]> cachedArrayFields = new Dictionary<Type,DataSerializableArrayInfo[]>();

	static DataSerializableArrayInfo[] GetArrayFieldsFromCache(Type type)
	{
		if(!cachedArrayFields.ContainsKey(type))
		{
			List<DataSerializableArrayInfo> fields = new List<DataSerializableArrayInfo>();
			
			foreach(FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.GetField | BindingFlags.Instance))
			{
				DataSerializable[] attributes = (DataSerializable[])field.GetCustomAttributes(typeof(DataSerializable), true);
				if(attributes.Length > 0)
				{
					Type fieldType = field.FieldType;
					// An array field qualifies only if its element type implements
					// IDataSerializable. It is listed only when the attribute names a factory,
					// which is instantiated once per type here.
					if(fieldType.IsArray && fieldType.GetElementType().GetInterface(typeof(IDataSerializable).FullName) != null)
					{
						IDataSerializableFactory factory = null;
						if(attributes[0].factory != null)
						{
							// Crear una nueva instancia de la factoría y añadirla a la lista de arrays con factoría
							factory = (IDataSerializableFactory)attributes[0].factory.GetConstructor(Type.EmptyTypes).Invoke(null);
							DataSerializableArrayInfo info = new DataSerializableArrayInfo();
							info.isIDataSerializable = false;
							info.data = null;
							info.field = field;
							info.factory = factory;
							info.elementType = fieldType.GetElementType();
							info.niceFieldName = DataSerializableBehavior.NiceFieldName(field.Name);
							info.editable = attributes[0].editable;
							info.visible = attributes[0].visible;
							fields.Add(info);
						}
					}
					else if(fieldType.GetInterface(typeof(IDataSerializable).FullName) != null)
					{
						// Añadirlo a la lista de campos IDataSerializable
						DataSerializableArrayInfo info = new DataSerializableArrayInfo();
						info.isIDataSerializable = true;
						info.data = null;
						info.field = field;
						info.elementType = fieldType.GetElementType();
						info.niceFieldName = DataSerializableBehavior.NiceFieldName(field.Name);
						info.editable = attributes[0].editable;
						info.visible = attributes[0].visible;
						fields.Add(info);
					}
				}
			}

			// The result is stored even when empty, so each type is scanned only once.
			cachedArrayFields[type] = fields.ToArray();
		}

		return cachedArrayFields[type];
	}

	public static DataSerializableArrayInfo[] GetArrayFields(IDataSerializable dataSerizalible)
	{
		List<DataSerializableArrayInfo> result = new List<DataSerializableArrayInfo>();

		// Añadir los campos del propio objeto
		DataSerializableArrayInfo[] arrayFields = GetArrayFieldsFromCache(dataSerizalible.GetType());
		for(int i = 0; i < arrayFields.Length; ++i)
		{
			DataSerializableArrayInfo info = arrayFields[i];
			// Array entries belong directly to the object passed in, so it is set as their owner.
			if(!info.isIDataSerializable)
			{
				info.data = dataSerizalible;
				result.Add(info);
			}
			else
			{
				// Only one level is followed: the nested value's array fields are added with the
				// nested object as owner and the names joined by '.', so 'Chunk' and 'Points' give
				// 'Chunk.Points'. A null value adds nothing.
				IDataSerializable data = (IDataSerializable)info.field.GetValue(dataSerizalible);
				if(data != null)
				{
					DataSerializableArrayInfo[] subArrays = GetArrayFieldsFromCache(data.GetType());
					for(int j = 0; j < subArrays.Length; ++j)
					{
						DataSerializableArrayInfo subInfo = subArrays[j];
						if(!subInfo.isIDataSerializable)
						{
							subInfo.data = data;
							subInfo.niceFieldName = info.niceFieldName + "." + subInfo.niceFieldName;
							result.Add(subInfo);
						}
					}
				}
			}
		}
		
		return result.ToArray();
	}

	static Dictionary<Type,DataSerializableNonInlineInfo[]> cachedNonInlineFields = new Dictionary<Type,DataSerializableNonInlineInfo[]>();

	static DataSerializableNonInlineInfo[] GetNonInlineFieldsFromCache(Type type)
	{
		if(!cachedNonInlineFields.ContainsKey(type))
		{
			List<DataSerializableNonInlineInfo> fields = new List<DataSerializableNonInlineInfo>();
			
			foreach(FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.GetField | BindingFlags.Instance))
			{
				DataSerializable[] attributes = (DataSerializable[])field.GetCustomAttributes(typeof(DataSerializable), true);
				if(attributes.Length > 0)
				{
					Type fieldType = field.FieldType;
					// Only IDataSerializable fields with inlineEditing turned off are listed; the
					// factory stays null when the attribute names none.
					if(fieldType.GetInterface(typeof(IDataSerializable).FullName) != null && !attributes[0].inlineEditing)
					{
						IDataSerializableFactory factory = attributes[0].factory == null ? null : (IDataSerializableFactory)attributes[0].factory.GetConstructor(Type.EmptyTypes).Invoke(null);
						DataSerializableNonInlineInfo info = new DataSerializableNonInlineInfo();
						info.data = null;
						info.field = field;
						info.factory = factory;
						info.elementType = fieldType.GetElementType();
						info.niceFieldName = DataSerializableBehavior.NiceFieldName(field.Name);
						fields.Add(info);
					}
				}
			}
			
			cachedNonInlineFields[type] = fields.ToArray();
		}
		
		return cachedNonInlineFields[type];
	}

	public static DataSerializableNonInlineInfo[] GetNonInlineFields(IDataSerializable dataSerizalible)
	{
		List<DataSerializableNonInlineInfo> result = new List<DataSerializableNonInlineInfo>();
		
		// Añadir los campos del propio objeto
		DataSerializableNonInlineInfo[] arrayFields = GetNonInlineFieldsFromCache(dataSerizalible.GetType());
		for(int i = 0; i < arrayFields.Length; ++i)
		{
			DataSerializableNonInlineInfo info = arrayFields[i];
			IDataSerializable obj = (IDataSerializable)info.field.GetValue(dataSerizalible);
			// Fields whose current value is null are left out, and each kept entry records the
			// owning object, not the field's value.
			if(obj != null)
			{
				info.data = dataSerizalible;
				result.Add(info);
			}
		}
		
		return result.ToArray();
	}

	static Dictionary<Type,Dictionary<string, FieldInfo>> cachedFieldsDataSerializable = new Dictionary<Type,Dictionary<string, FieldInfo>>();

	public static FieldInfo GetField(IDataSerializable dataSerializable, string name, Type type)
	{
		if(dataSerializable != null)
		{
			Type cachedType = dataSerializable.GetType();
			FieldInfo f;
			// Misses are cached too: a missing field, or one without the attribute, is stored as
			// null, so later calls for that name skip reflection.
			if(cachedFieldsDataSerializable.ContainsKey(cachedType) && cachedFieldsDataSerializable[cachedType].ContainsKey(name))
			{
				f = cachedFieldsDataSerializable[cachedType][name];
			}
			else
			{
				f = dataSerializable.GetType().GetField(name, BindingFlags.Public | BindingFlags.GetField | BindingFlags.Instance);
				if(f != null && f.GetCustomAttributes(typeof(DataSerializable), true).Length == 0) f = null;

				if(!cachedFieldsDataSerializable.ContainsKey(cachedType)) cachedFieldsDataSerializable.Add(cachedType, new Dictionary<string, FieldInfo>());
				cachedFieldsDataSerializable[cachedType].Add(name, f);
			}
			// The type check comes after the cache, so asking for a cached name with a different
			// type returns null and leaves the entry unchanged.
			if(f != null && f.FieldType == type) return f;
		}
		return null;
	}

	public static T GetFieldValue<T>(IDataSerializable dataSerializable, string name, T defaultValue)
	{
		if(dataSerializable != null)
		{
			// There is no cache here. The field must be public, carry the attribute and have
			// exactly type T; otherwise defaultValue is returned.
			FieldInfo f = dataSerializable.GetType().GetField(name, BindingFlags.Public | BindingFlags.GetField | BindingFlags.Instance);
			if(f != null && f.FieldType == typeof(T) && f.GetCustomAttributes(typeof(DataSerializable), true).Length > 0) return (T) f.GetValue(dataSerializable);
		}
		return defaultValue;
	}
}

/*
 * A base component that holds one IDataSerializable, which a subclass supplies together with its
 * factory. The base keeps a JSON copy in encodedData and uses it to rebuild the object when it is
 * missing. Because of ExecuteInEditMode, Update runs in the editor too and calls Init every frame,
 * which reloads only while the data is null. Array fields are mirrored as child proxy objects:
 * CreateProxyGameObjects builds them, and SaveProxyGameObjects reads them back and copies
 * transform values as the custom flags allow.
 */
using UnityEngine;
using System;
using System.Reflection;

[ExecuteInEditMode]
public class DataSerializableBehavior : MonoBehaviour {

	// 数据的文本, 带着工厂的类型
	[HideInInspector]
	public string encodedData = "";

	public CustomDataSerializableBehavior lastCustomDataSerializableBehavior;

	/// <summary>
	/// With the base versions returning null, Init never loads anything; a subclass overrides all
	/// three.
	/// </summary>
	public virtual IDataSerializableFactory GetFactory()
	{
		return null;
	}

	public virtual IDataSerializable GetDataSerializable()
	{
		return null;
	}

	public virtual void SetDataSerializable(IDataSerializable dataSerializable)
	{
	}

	public virtual void Update()
	{
		Init();
		// Refreshed every frame, so the flags follow when the data object is replaced.
		lastCustomDataSerializableBehavior = CustomDataSerializableBehaviorFactory.GetCustomBehavior(GetDataSerializable());
	}

	public string SaveEncodedData()
	{
		IDataSerializable data = GetDataSerializable();
		DataSerializer dataSerializer = new DataSerializer();
		// The data is stored under the name "data" together with its factory's $type, which is the
		// shape Init reads back.
		dataSerializer.Serialize("data", ref data, GetFactory());
		return dataSerializer.ToString();
	}

	// 数据丢失时从 encodedData 重建
	public void Init()
	{
		// After one successful load the data is no longer null, so later frames skip this.
		if(GetDataSerializable() == null && !string.IsNullOrEmpty(encodedData) && GetFactory() != null)
		{
			IDataSerializable data = null;
			new DataSerializer(encodedData).Serialize("data", ref data, GetFactory());
			SetDataSerializable(data);
		}
	}

	public void UpdateEncodedDataThroughSerializedObject()
	{
		encodedData = SaveEncodedData();
	}

	public FieldInfo GetField(string name, Type type)
	{
		return ReflectionUtils.GetField(GetDataSerializable(), name, type);
	}

	public static string NiceFieldName(string name)
	{
		// Capitalizes the first letter and adds a space before each capital that follows a
		// non-capital, so "waypointModifiers" becomes "Waypoint Modifiers" and "trackID" becomes
		// "Track ID". An empty name throws. The result also names the child objects that Find
		// looks up.
		string result = char.ToUpper(name[0]).ToString();
		for(int i = 1; i < name.Length; ++i)
		{
			if(char.IsUpper(name[i]) && !char.IsUpper(name[i - 1])) result += " ";
			result += name[i];
		}
		return result;
	}

	public void CreateProxyGameObjects()
	{
		CreateProxyGameObjects(transform, GetDataSerializable());
	}

	// 每个可见的数组字段一个子物体
	public static void CreateProxyGameObjects(Transform parent, IDataSerializable data)
	{
		foreach(DataSerializableArrayInfo info in ReflectionUtils.GetArrayFields(data))
		{
			if(!info.visible) continue;

			// A child with that name is reused, so repeated calls do not duplicate arrays;
			// otherwise a new array object is created under parent.
			Transform child = parent.Find(info.niceFieldName);
			DataSerializableArrayBehavior array = child != null ? child.GetComponent<DataSerializableArrayBehavior>() : DataSerializableArrayBehavior.CreateDataSerializableArray(parent, info.factory, info.niceFieldName);
			array.CreateProxyGameObjects((Array)info.field.GetValue(info.data));
		}
	}

	public void SaveProxyGameObjects(bool isSaveButton)
	{
		SaveProxyGameObjects(transform, GetDataSerializable(), isSaveButton);
	}

	public static void SaveProxyGameObjects(Transform transform, IDataSerializable data, bool isSaveButton)
	{
		CustomDataSerializableBehavior custom = CustomDataSerializableBehaviorFactory.GetCustomBehavior(data);
		FieldInfo fPosition = ReflectionUtils.GetField(data, "position", typeof(Vector3));
		FieldInfo fRotation = ReflectionUtils.GetField(data, "rotation", typeof(Quaternion));
		FieldInfo fScale = ReflectionUtils.GetField(data, "scale", typeof(Vector3));
		// With no custom behaviour, each of the three fields that the data has is copied. The
		// fields are looked up by these exact names and types.
		if(fPosition != null && (custom == null || custom.UseTransformPosition())) fPosition.SetValue(data, transform.localPosition);
		if(fRotation != null && (custom == null || custom.UseTransformRotation())) fRotation.SetValue(data, transform.localRotation);
		if(fScale != null && (custom == null || custom.UseTransformScale())) fScale.SetValue(data, transform.localScale);

		foreach(DataSerializableArrayInfo info in ReflectionUtils.GetArrayFields(data))
		{
			// An array with no matching child keeps its current value.
			Transform child = transform.Find(info.niceFieldName);
			if(child == null) continue;

			IDataSerializable[] items = child.GetComponent<DataSerializableArrayBehavior>().SaveProxyGameObjects(isSaveButton);
			// A new array of the field's element type is needed because the proxies return
			// IDataSerializable[], which cannot be stored directly in, for example, a
			// TrackWaypoint[] field.
			Array array = Array.CreateInstance(info.elementType, items.Length);
			for(int i = 0; i < items.Length; ++i) array.SetValue(items[i], i);
			info.field.SetValue(info.data, array);
		}
	}
}

/*
 * Stands in the scene for one serializable data object, holding the object, its factory and the
 * factory's type name on a GameObject. CreateDataSerializableProxy builds such an object under a
 * parent, places it from the data's position, scale and rotation fields, and builds its nested
 * proxies. Inside an array the GameObject name is kept as 'index-description', which the array
 * uses for ordering. Update resets any local transform part that neither the data nor the custom
 * behavior takes from the transform.
 */
using UnityEngine;
using System;
using System.Reflection;

[ExecuteInEditMode]
public class DataSerializableProxyBehavior : DataSerializableBehavior {
	
	[HideInInspector]
	public string factoryReflectionType = "";

    [HideInInspector]
	public IDataSerializableFactory factory;

    [HideInInspector]
	public IDataSerializable dataSerializable;

	public override IDataSerializableFactory GetFactory()
	{
		// Lazily recreates the factory from its stored type name through a parameterless
		// constructor when the reference is missing.
		if(factory == null && !string.IsNullOrEmpty(factoryReflectionType))
		{
			Type type = Type.GetType(factoryReflectionType);
			if(type != null) factory = (IDataSerializableFactory)type.GetConstructor(Type.EmptyTypes).Invoke(null);
		}
		
		return factory;
	}

	public override IDataSerializable GetDataSerializable()
	{
		return dataSerializable;
	}

	public override void SetDataSerializable(IDataSerializable dataSerializable)
	{
		this.dataSerializable = dataSerializable;
	}

	public bool IsInsideArray()
	{
		// True only when the direct parent holds the array component; UpdateName renames only in
		// that case.
		return transform.parent != null && transform.parent.GetComponent<DataSerializableArrayBehavior>() != null;
	}

	public static DataSerializableProxyBehavior CreateDataSerializableProxy(Transform parentTransform, IDataSerializable data, IDataSerializableFactory factory, int arrayPosition)
	{
		return CreateDataSerializableProxy(parentTransform, data, factory, arrayPosition.ToString());
	}
	
	public static DataSerializableProxyBehavior CreateDataSerializableProxy(Transform parentTransform, IDataSerializable data, IDataSerializableFactory factory, string name)
	{
		GameObject go = new GameObject(name);

        // Each value comes from a public field that has the DataSerializable attribute and exactly
        // the requested type; otherwise the default is used, so null data gives an identity
        // transform.
        Quaternion rotation = ReflectionUtils.GetFieldValue<Quaternion>(data, "rotation", Quaternion.identity);
		Vector3 position = ReflectionUtils.GetFieldValue<Vector3>(data, "position", Vector3.zero);
		Vector3 scale = ReflectionUtils.GetFieldValue<Vector3>(data, "scale", Vector3.one);
		go.transform.parent = parentTransform;
        go.transform.localPosition = position;
        go.transform.localScale = scale;
        go.transform.localRotation = rotation;
		DataSerializableProxyBehavior proxy = go.AddComponent<DataSerializableProxyBehavior>();
		proxy.dataSerializable = data;
		proxy.factory = factory;
		// The factory must be non-null here because its type name is read from it.
		proxy.factoryReflectionType = factory.GetType().FullName;
		proxy.encodedData = proxy.SaveEncodedData();
		proxy.UpdateName();

		// Nested proxies are built only for non-null data.
		if(data != null)  proxy.CreateProxyGameObjects();

        // Group factories get a group component added by type name, which is then told by message
        // to set itself up.
        if (factory is ObstacleGroupFactory)
        {
            go.AddComponent(GetType("ObstacleGroup")).SendMessage("TransObstacleGroup");
        }
        else if (factory is BuildGroupFactory)
        {
            go.AddComponent(GetType("BuildGroup")).SendMessage("TransBuildGroup");
        }

		return proxy;
	}

	public static Type GetType(string TypeName)
	{
		// The lookup tries Type.GetType first, then the assembly named by the text before the
		// first '.', then one fixed assembly, and returns null if all three miss; 'A.B' loads
		// assembly 'A' and asks it for 'A.B'.
		Type type = Type.GetType(TypeName);
		if(type != null) return type;
			
		if(TypeName.Contains("."))
		{
			string assemblyName = TypeName.Substring(0, TypeName.IndexOf('.'));
			Assembly assembly = Assembly.Load (assemblyName);
			
			if (assembly == null) return null;
			
			type = assembly.GetType(TypeName);
			if(type != null) return type;
		}

        Assembly assemblyMainGame = Assembly.Load("RowingDll");
        if (assemblyMainGame != null)
        {
            type = assemblyMainGame.GetType(TypeName);
            if (type != null) return type;
        }

        return null;
	}

	public void UpdateName()
	{
        if (IsInsideArray())
		{
			Init();

			string initialName = this.gameObject.name;
			
			int initialPosition;
			
			// Splitting into at most two parts keeps any '-' inside the old description: '3-x-y'
			// gives prefix 3, and the name becomes '3-' plus the data's ToString, or '3-null'. A
			// non-numeric prefix becomes 0.
			string[] splitted = initialName.Split(new char[] { '-' }, 2);
			if(!int.TryParse(splitted[0], out initialPosition)) initialPosition = 0;

            
			if(dataSerializable != null)
			{
			    this.gameObject.name = initialPosition.ToString() + "-" + this.dataSerializable.ToString();
		    }
            else
		    {
                this.gameObject.name = initialPosition.ToString() + "-" + "null";
            }
		}
	}
		
	public override void Update()
	{
		base.Update();

		if(GetDataSerializable() != null)
		{
			FieldInfo fPosition = GetField("position", typeof(Vector3));
			FieldInfo fScale = GetField("scale", typeof(Vector3));
			FieldInfo fRotation = GetField("rotation", typeof(Quaternion));
			
			// Resetear valores
			Transform transform = base.transform;
			// The position is kept when the data has a position field and no custom behavior
			// declines it, or when the custom behavior uses the transform. It is reset when there
			// is no field and no such behavior, or when there is a field but the behavior declines
			// it. Scale and rotation below follow the same rule.
			if( !((fPosition != null || (lastCustomDataSerializableBehavior != null && lastCustomDataSerializableBehavior.UseTransformPosition()) || transform.localPosition == Vector3.zero) && (!(fPosition != null && lastCustomDataSerializableBehavior != null && !lastCustomDataSerializableBehavior.UseTransformPosition()) || transform.localPosition == Vector3.zero)) ) 
			{
				transform.localPosition = Vector3.zero;
			}
			if( !((fScale != null || (lastCustomDataSerializableBehavior != null && lastCustomDataSerializableBehavior.UseTransformScale()) || transform.localScale == Vector3.one) && (!(fScale != null && lastCustomDataSerializableBehavior != null && !lastCustomDataSerializableBehavior.UseTransformScale()) || transform.localScale == Vector3.one)) )
			{
				transform.localScale = Vector3.one;
			}
			if( !((fRotation != null || (lastCustomDataSerializableBehavior != null && lastCustomDataSerializableBehavior.UseTransformRotation()) || transform.localRotation == Quaternion.identity) && (!(fRotation != null && lastCustomDataSerializableBehavior != null && !lastCustomDataSerializableBehavior.UseTransformRotation()) || transform.localRotation == Quaternion.identity)) )
			{
				transform.localRotation = Quaternion.identity;
			}
		}
	}
}

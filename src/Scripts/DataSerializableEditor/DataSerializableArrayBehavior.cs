/*
 * Keeps a GameObject whose children are proxies for the elements of one serializable array while
 * the editor is not playing. CreateProxyGameObjects builds the children from an array.
 * SaveProxyGameObjects reads them back in the order of each child name's numeric prefix, and
 * RenameProxyGameObjects rewrites those prefixes to 0..n-1. Each Update compares the current proxy
 * children with knownChilds. On any change it renumbers them and has the nearest non-proxy
 * DataSerializableBehavior above save and re-encode its data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;

[ExecuteInEditMode]
public class DataSerializableArrayBehavior : MonoBehaviour {

	/// <summary>
	/// Full type name of the factory; UpdateFactory uses it to recreate the factory when the
	/// reference itself is null.
	/// </summary>
	public string factoryReflectionType = "";

	public IDataSerializableFactory factory;


    int obstaclesCount;

	/// <summary>
	/// Proxies seen on the previous Update, compared with the current children to detect additions
	/// and removals.
	/// </summary>
	public List<DataSerializableBehavior> knownChilds = new List<DataSerializableBehavior>();

	public void UpdateData()
	{
		UpdateFactory();
	}

	void UpdateFactory()
	{
		// Rebuilds only when the reference is gone and a name is stored; the named type needs a
		// public parameterless constructor for the Invoke to succeed.
		if(factory == null && !string.IsNullOrEmpty(factoryReflectionType))
		{
			Type type = Type.GetType(factoryReflectionType);
			if(type != null) factory = (IDataSerializableFactory)type.GetConstructor(Type.EmptyTypes).Invoke(null);
		}
	}

	public static DataSerializableArrayBehavior CreateDataSerializableArray(Transform parentTransform, IDataSerializableFactory factory, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parentTransform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		go.transform.localRotation = Quaternion.identity;
		DataSerializableArrayBehavior proxy = go.AddComponent<DataSerializableArrayBehavior>();
		proxy.factory = factory;
		// The factory must be non-null here because its type name is read from it.
		proxy.factoryReflectionType = factory.GetType().FullName;
		return proxy;
	}
	
	public DataSerializableProxyBehavior AddEmptyProxy()
	{
		// Renaming first numbers the existing children 0..n-1, so childCount below is the next
		// free index; three children give the new proxy the name 3.
		UpdateData();
		RenameProxyGameObjects();
		
		if(factory != null)
		{
			IDataSerializable dataSerializable = null;
			
			Dictionary<int, string> types = factory.GetTypes();
			// With exactly one type, the element is created from that key; with several types or
			// none, the proxy starts with null data.
			if(types.Count == 1)
			{
				Dictionary<int, string>.KeyCollection.Enumerator keys = types.Keys.GetEnumerator();
				keys.MoveNext();
				dataSerializable = factory.GetInstance(keys.Current);
			}
			
			DataSerializableProxyBehavior proxy = DataSerializableProxyBehavior.CreateDataSerializableProxy(transform, dataSerializable, factory, transform.childCount);
			return proxy;
		}
		
		return null;
	}

	public void RenameProxyGameObjects()
	{
		DataSerializableProxyBehavior[] proxies = GetSortedProxies();
		for(int i = 0; i < proxies.Length; ++i)
		{
			// The plain index is written first so UpdateName finds it as the numeric prefix and
			// appends the data description after it.
			proxies[i].name = i.ToString();
			proxies[i].UpdateName();
		}
	}

	public DataSerializableProxyBehavior[] GetSortedProxies()
	{
		List<DataSerializableProxyBehavior> proxies = new List<DataSerializableProxyBehavior>();

		for(int i = 0; i < transform.childCount; ++i)
		{
			GameObject go = transform.GetChild(i).gameObject;
			DataSerializableProxyBehavior proxy = go.GetComponent<DataSerializableProxyBehavior>();
			if(proxy != null) proxies.Add(proxy);
		}
		
		proxies.Sort(ProxyObjectNameSorter);

		return proxies.ToArray();
	}

	/// <summary>
	/// Orders by the integer before the first '-', so '10-a' sorts after '2-b', unlike string
	/// order; a name without a numeric prefix counts as 0.
	/// </summary>
	static int ProxyObjectNameSorter(DataSerializableProxyBehavior d1, DataSerializableProxyBehavior d2)
	{
		int initialPosition1;
		if(!int.TryParse(d1.name.Split(new char[] { '-' })[0], out initialPosition1)) initialPosition1 = 0;
		int initialPosition2;
		if(!int.TryParse(d2.name.Split(new char[] { '-' })[0], out initialPosition2)) initialPosition2 = 0; 

		if(initialPosition1 > initialPosition2) return 1;
		if(initialPosition1 < initialPosition2) return -1;
		return 0;
	}

	public void CreateProxyGameObjects(System.Array array)
	{
		UpdateData();

		if(array != null && factory != null)
		{
            // All existing children are destroyed before rebuilding; null elements are skipped but
            // keep their index, so [a, null, c] gives children named from 0 and 2.
            RemoveProxyGameObjects();

			for(int i = 0; i < array.Length; ++i)
			{
				IDataSerializable d = (IDataSerializable)array.GetValue(i);
				if(d != null)
				{
					DataSerializableProxyBehavior proxy = DataSerializableProxyBehavior.CreateDataSerializableProxy(transform, d, factory, i);
					// Builds the nested proxies for the element's own fields beneath the element's
					// proxy.
					DataSerializableBehavior.CreateProxyGameObjects(proxy.transform, d);
				}
			}
		}
	}
	
	public void RemoveProxyGameObjects()
	{
		for(int i = transform.childCount-1; i >= 0 ; --i) DestroyImmediate(transform.GetChild(i).gameObject);
	}

	public IDataSerializable[] SaveProxyGameObjects(bool isSaveButton)
	{
		List<IDataSerializable> datas = new List<IDataSerializable>();

        // The sorted order becomes the order of the returned array, so changing the numeric
        // prefixes reorders the saved data.
        DataSerializableProxyBehavior[] allProxies = GetSortedProxies();
		foreach(DataSerializableProxyBehavior proxy in allProxies)
		{
			proxy.Init();

			if(proxy.dataSerializable != null)
			{
				// Only on an explicit save, group proxies that have children ask their group
				// component, found by name, to serialize its content before the data is saved.
				if(isSaveButton && proxy.transform.childCount > 0)
				{
					if (proxy.dataSerializable is ObstacleGroupData)
					{
						proxy.GetComponent("ObstacleGroup").SendMessage ("SerializeObstacles");
					}
					else if (proxy.dataSerializable is BuildGroupData)
					{
						proxy.GetComponent("BuildGroup").SendMessage ("SerializeBuilds");
					}
				}
	
                // Recurses into the proxy's subtree so nested data is written back before the
                // element is collected.
                DataSerializableBehavior.SaveProxyGameObjects(proxy.transform, proxy.dataSerializable, isSaveButton);
				datas.Add(proxy.dataSerializable);
			}
		}

		return datas.ToArray();
	}

	public DataSerializableBehavior GetParentDataSerializableBehavior()
	{
		Transform parent = transform.parent;
		while(parent != null)
		{
			DataSerializableBehavior behavior = parent.GetComponent<DataSerializableBehavior>();
			// Proxy behaviors are skipped, so the owner is the first ordinary behavior above, not
			// an enclosing element proxy.
			if(behavior != null && !(behavior is DataSerializableProxyBehavior)) return behavior;
			parent = parent.parent;
		}

		return null;
	}

	public void Update()
	{
		// Works only outside play mode; the array object is pinned to an identity local transform.
		if(Application.isPlaying) return;
		
		Transform transform = base.transform;
		if(transform.localPosition != Vector3.zero) transform.localPosition = Vector3.zero;
		if(transform.localScale != Vector3.one) transform.localScale = Vector3.one;
		if(transform.localRotation != Quaternion.identity) transform.localRotation = Quaternion.identity;

        // existingChilds is static and shared by every instance; it is cleared here and only read
        // within this call.
        existingChilds.Clear();
		bool childAdded = false;
        bool childRemoved = false;
        List<ObstacleGroupData> obstacleGroups = new List<ObstacleGroupData>();

		for(int i = 0; i < this.transform.childCount; ++i)
		{
			GameObject go = base.transform.GetChild(i).gameObject;
			DataSerializableProxyBehavior proxy = go.GetComponent<DataSerializableProxyBehavior>();
			if(proxy != null)
			{
                existingChilds.Add(proxy);
                // add new proxies
                if(!knownChilds.Contains(proxy))
                {
                    knownChilds.Add(proxy);
                    childAdded = true;
                }
            }
        }

		// remove old proxies
		for(int i = knownChilds.Count-1; i >= 0; --i) 
        {
            if(!existingChilds.Contains(knownChilds[i])) 
            {
                knownChilds.RemoveAt(i);
                childRemoved = true;
            }
		}

		// save if something changed
		if(childAdded || childRemoved)
		{
            DataSerializableBehavior parentDataSerializableBehavior = GetParentDataSerializableBehavior();
			if(parentDataSerializableBehavior != null)
			{
				RenameProxyGameObjects();
				parentDataSerializableBehavior.SaveProxyGameObjects(false);
				parentDataSerializableBehavior.UpdateEncodedDataThroughSerializedObject();
			}

			for(int i = 0; i < knownChilds.Count; ++i) 
				knownChilds[i].Update();
		}
	}

	static List<DataSerializableBehavior> existingChilds = new List<DataSerializableBehavior>();
	
}

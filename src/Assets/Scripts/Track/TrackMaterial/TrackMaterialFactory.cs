/*
 * Scene singleton that maps track types to the TrackMaterial components on its child objects.
 * Static fields track the current instance and whether it has been destroyed or still needs
 * Initialize. Awake claims the instance slot, and the Instance getter searches the scene when the
 * slot is empty or stale. Whichever path gets there first runs Initialize once, and OnDestroy
 * clears the flags so a later instance initializes again. GetMaterial scans the children and
 * returns the component registered for the requested type, or null.
 */
using UnityEngine;
using System.Reflection;
using System.Collections.Generic;

public class TrackMaterialFactory : MonoBehaviour
{
    private static TrackMaterialFactory instance;
    private static Dictionary<TrackMaterialType, TrackMaterial> instances;
    /// <summary>
    /// Starts true, so the first Awake or Instance access treats the slot as empty.
    /// </summary>
    private static bool destroyed = true;
    /// <summary>
    /// Once set, later failed Instance lookups no longer log the missing-singleton error.
    /// </summary>
    private static bool initializedAtLeastOnce = false;
    private static bool needInitialization = true;
    /// <summary>
    /// When true, OnDestroy also clears the static reference, so Instance searches the scene again.
    /// </summary>
    protected static bool setToNullAfterDestroy = true;

    protected bool Destroyed
    {
        get { return destroyed; }
    }

    public void Awake()
    {
        // A second component takes over only when the slot is empty or the held instance was
        // destroyed; otherwise it stays unregistered and the duplicate is logged.
        if (!instance || destroyed)
        {
            instance = this;
            destroyed = false;
        }
        else
        {
            if (instance != this)
            {
                Debug.LogError("Two instances of the same singleton '" + this + "'");
            }
        }

        // needInitialization is static, so Initialize runs once per instance lifetime, whether
        // Awake or the Instance getter reaches it first.
        if (needInitialization)
        {
            needInitialization = false;
            initializedAtLeastOnce = true;
            Profiler.BeginSample(instance.name + ".Initialize");
            Initialize();
            Profiler.EndSample();
        }
    }

    public void OnDestroy()
    {
        Profiler.BeginSample(name + ".Destroy");
        Destroy();
        Profiler.EndSample();

        // Resetting these flags lets a later instance register and initialize again.
        destroyed = true;
        needInitialization = true;

        if (setToNullAfterDestroy) instance = null;
    }

    public static TrackMaterialFactory Instance
    {
        get
        {
            if (!instance || destroyed || needInitialization)
            {
                if (!instance || destroyed)
                {
                    // Falls back to any active TrackMaterialFactory in the scene; when there is
                    // none, the slot stays as it was.
                    TrackMaterialFactory anySingleton = (TrackMaterialFactory)GameObject.FindObjectOfType(typeof(TrackMaterialFactory));
                    if (anySingleton)
                    {
                        instance = anySingleton;
                        destroyed = false;
                    }
                }

                if (instance && !destroyed)
                {
                    if (needInitialization)
                    {
                        needInitialization = false;
                        initializedAtLeastOnce = true;
                        Profiler.BeginSample(instance.name + ".Initialize");
                        instance.Initialize();
                        Profiler.EndSample();
                    }
                }
                else
                {
                    if (!initializedAtLeastOnce)
                        Debug.LogError("Missing Singleton '" + typeof(TrackMaterialFactory).Name + "'");
                }
            }

            return instance;
        }
    }

    public static void Dispose()
    {
        if (instance && !destroyed)
        {
            // Unity destroys the object later in the frame, while the static slot is cleared
            // immediately.
            Destroy(instance.gameObject);
            instance = null;
        }
    }

    protected virtual void Initialize()
    {
    }

    protected virtual void Destroy()
    {
    }

    public static bool IsInitialized()
    {
        return instance && !destroyed;
    }

    public static bool IsAvailable()
    {
        // Unlike IsInitialized, this also counts an unregistered factory present in the scene.
        return (instance && !destroyed) || GameObject.FindObjectOfType(typeof(TrackMaterialFactory)) != null;
    }

    public TrackMaterial GetMaterial(TrackMaterialType materialType)
    {
        // The cache is cleared first, so the type map is rebuilt from the children on every call.
        instances = null;

        if (instances == null)
        {
            // Reading Instance may register or initialize the singleton as a side effect, but the
            // children scanned are those of this object.
            if (Instance != null)
            {
                instances = new Dictionary<TrackMaterialType, TrackMaterial>();

                for (int i = 0; i < transform.childCount; i++)
                {
                    GameObject go = transform.GetChild(i).gameObject;
                    TrackMaterial material = go.GetComponent<TrackMaterial>();
                    if (material != null)
                    {
                        // The first child of a given type wins; later duplicates are logged and
                        // skipped.
                        if (!instances.ContainsKey(material.type))
                            instances[material.type] = material;
                        else
                        {
                            Debug.LogError("Duplicated track material type '" + material.type + "' in child '" + go.name + "'");
                        }
                    }
                    else
                    {
                        Debug.LogError("The child '" + go.name + "' doesn't contain an 'TrackMaterial' component");
                    }
                }
            }
            else
            {
                Debug.LogError("No TrackMaterialFactory found!!");
            }
        }
        if (instances != null && instances.ContainsKey(materialType))
            return instances[materialType];
        // Null when no child has the type or no factory was found. TrackGenerator uses the result
        // without a null check, so every track type in use needs a matching child.
        return null;
    }

}

/*
 * Keeps one shared component of type T: the Instance getter returns the cached reference, else
 * finds one in the scene, else creates a persistent GameObject carrying a new T. Destroying an
 * instance clears the cache and sets a static flag that is kept separately for each T.
 */
using UnityEngine;
using UnityEngine.Advertisements;

namespace Analytics
{
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{      
    // the instance of your MonoBehavior
    static private T s_Instance = null;
    
    // return the instance or create it if needed
    static public T Instance
    {
        get
        {
            // Once the flag is set, Instance returns null instead of creating a new object.
            if (s_IsDestroyed) return null;

            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(T)) as T;

                // Create an instance
                if(s_Instance == null)
                {
                    GameObject obj = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(obj);

                    s_Instance = obj.AddComponent(typeof(T)) as T;
                }
            }

            return s_Instance;
        }
    }

    protected virtual void OnDestroy()
    {
        if (s_Instance)
            Destroy(s_Instance);

        s_Instance = null;
        s_IsDestroyed = true;
    }

    static bool s_IsDestroyed = false;
}
}

using UnityEngine;

/// <summary>
/// Base of the managers that live once for the whole game. Instance is the live one: found in the
/// scene when none is known yet, otherwise made on a new GameObject named after T and kept across
/// scene loads. A destroyed instance reads as null, so it is found or made again.
/// </summary>
public abstract class SystemMonoBehaviour<T> : MonoBehaviour where T : SystemMonoBehaviour<T>
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            if (instance == null)
            {
                GameObject g = new GameObject(typeof(T).Name);
                instance = g.AddComponent<T>();
                DontDestroyOnLoad(g);
            }
            return instance;
        }
    }

    public virtual void Initialize()
    {
    }

    public virtual void Release()
    {
    }
}

/*
 * Base for components that keep one static instance. The first Awake claims the slot, later
 * duplicates destroy their GameObject, and subclasses do their setup in OnAwake.
 */
using UnityEngine;

public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;
    public static T Instance
    {
        get
        {
            if (_instance != null)
            {
                return _instance;
            }

            // With no instance set, the getter builds a new GameObject carrying a T component and
            // returns that component.
            return (new GameObject("T", typeof(T))).GetComponent<T>();
        }
    }
    protected void Awake()
    {
        if (_instance == null)
        {
            _instance = this as T;
        }
        else if (_instance != this as T)
        {
            Destroy(gameObject);
        }
        OnAwake();
    }
    protected abstract void OnAwake();
}

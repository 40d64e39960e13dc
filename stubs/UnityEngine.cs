// Stand-in for UnityEngine, the engine: AddComponent creates a component and runs its Awake.
using System.Reflection;

namespace UnityEngine;

public enum HideFlags
{
    HideAndDontSave = 61
}

public class GameObject
{
    public HideFlags hideFlags;

    public T AddComponent<T>() where T : MonoBehaviour, new()
    {
        T component = new T { gameObject = this };
        typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
        return component;
    }
}

public class MonoBehaviour
{
    public GameObject gameObject { get; internal set; }
}

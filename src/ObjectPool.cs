using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Copies of the effects, made at the start and handed out again while they are not in use
/// (inactive); when all are in use, one more copy joins the pool.
/// </summary>
public class ObjectPool : MonoBehaviour
{
    public static ObjectPool instance;

    Dictionary<string, List<Component>> m_Pool = new Dictionary<string, List<Component>>();

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Makes count copies of the effect loaded from Resources at path + name, kept under name.
    /// </summary>
    public void RegisterObj<T>(string name, string path, int count) where T : Component
    {
        GameObject prefab = Resources.Load<GameObject>(path + name);
        List<Component> list = new List<Component>();
        for (int i = 0; i < count; i++)
        {
            list.Add(Copy<T>(prefab, name));
        }
        m_Pool[name] = list;
    }

    T Copy<T>(GameObject original, string name) where T : Component
    {
        GameObject go = Instantiate(original) as GameObject;
        go.name = name;
        go.transform.parent = transform;
        go.SetActive(false);
        T obj = go.GetComponent<T>();
        if (obj == null)
        {
            obj = go.AddComponent<T>();
        }
        return obj;
    }

    /// <summary>
    /// A copy not in use; when all are in use, a new copy of the first, kept in the pool. Null
    /// only for a name never registered.
    /// </summary>
    public T GetObj<T>(string name) where T : Component
    {
        List<Component> list;
        if (m_Pool.TryGetValue(name, out list))
        {
            foreach (Component obj in list)
            {
                if (!obj.gameObject.activeSelf)
                {
                    return (T)obj;
                }
            }
            T more = Copy<T>(list[0].gameObject, name);
            list.Add(more);
            return more;
        }
        return null;
    }
}

// Stand-in for Stan's Assets SA_Singleton<T>: a MonoBehaviour singleton. The first use makes a
// GameObject for it (again after a scene load destroyed it).
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
                _instance = new GameObject(typeof(T).Name).AddComponent<T>();
            return _instance;
        }
    }

    public static T instance
    {
        get { return Instance; }
    }
}

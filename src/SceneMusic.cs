using UnityEngine;

/// <summary>
/// Background music of one scene: the first one stays across scene loads, a later copy removes itself.
/// </summary>
public class SceneMusic<T> : MonoBehaviour where T : SceneMusic<T>
{
    public static T instance;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = (T)this;
        DontDestroyOnLoad(gameObject);
    }
}

/*
 * Gives a MonoBehaviour type a single instance that persists across scenes. The first copy to wake
 * registers itself, survives scene loads and runs Awakened, while any later copy destroys its own
 * GameObject.
 */
using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static Singleton()
    {
    }

    protected Singleton()
    {
    }

    private static T _instance;

    public static T Instance
    {
        get
        {
            return _instance;
        }
    }

    public void Awake()
    {
        if (_instance != null)
        {
            Debug.Log("Trying to create second instance of " + gameObject.name + " destroying the second");
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
        if (!(this is T))
        {
            Debug.LogError("Error type");
        }
        _instance = gameObject.GetComponent<T>();
        Awakened();
    }

    /// <summary>
    /// Subclasses put their setup here rather than in Awake; it runs only for the kept instance.
    /// </summary>
    protected virtual void Awakened()
    {

    }
}

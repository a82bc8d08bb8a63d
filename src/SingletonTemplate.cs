using UnityEngine;

/// <summary>
/// Base for scene singletons: Instance finds the one in the scene on first use.
/// </summary>
public class SingletonTemplate<T> : MonoBehaviour where T : MonoBehaviour
{
    static T mInstance;

    public static T Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<T>();
            }
            return mInstance;
        }
    }
}

// Stand-in for the audio toolkit's SingletonMonoBehaviour<T>: the one live component of type T.
using UnityEngine;

public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;

    /// <summary>
    /// The live instance, or null when none is in the scene.
    /// </summary>
    public static T Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<T>();
            return instance;
        }
    }
}

/*
 * Gives a MonoBehaviour type T a static Instance that finds the first scene object of type T on
 * first use and caches it; if none exists, an error is logged and null is returned.
 */
using UnityEngine;

/// <summary>
/// シーンに一つだけの MonoBehaviour（Instance で取り出す）
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                // シーンにある一つめを使う
                instance = (T)FindObjectOfType(typeof(T));
                if (instance == null)
                    Debug.LogError(typeof(T) + " is nothing");
            }
            return instance;
        }
    }
}

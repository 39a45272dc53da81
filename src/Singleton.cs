using UnityEngine;

/// <summary>
/// Gives the live T, or makes a GameObject holding one when the scene has none.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    /// <summary>
    /// Set by GameManager.OnDestroy once the last GameManager is gone; from then on Instance is null.
    /// </summary>
    public static bool applicationIsQuitting;

    public static T Instance
    {
        get
        {
            if (applicationIsQuitting)
            {
                return null;
            }
            T instance = FindObjectOfType<T>();
            if (instance == null)
            {
                instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return instance;
        }
    }
}

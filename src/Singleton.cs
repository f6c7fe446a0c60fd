using UnityEngine;

/// <summary>
/// Base of the scene's single managers. Instance is found on first use, so it is valid before the
/// manager's own Awake has run, and it is looked up again once the cached one was destroyed.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T cachedInstance;

    public static T Instance
    {
        get
        {
            if (cachedInstance == null)
            {
                cachedInstance = FindObjectOfType<T>();
            }
            return cachedInstance;
        }
    }
}

using UnityEngine;

// Base of the application object: kept across scenes, tells subclasses when the app goes to and comes back from the background.
public class WJApplication : MonoBehaviour
{
    void Awake()
    {
        SuperOnAwake();
    }

    protected virtual void SuperOnAwake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            ApplicationDidEnterBackground();
        }
        else
        {
            ApplicationWillEnterForeground();
        }
    }

    public virtual void ApplicationDidEnterBackground()
    {
    }

    public virtual void ApplicationWillEnterForeground()
    {
    }

    // Called for the SDK's more-games popup events.
    public virtual void OnMoreGameEvent(MoreGameEvent e)
    {
    }
}

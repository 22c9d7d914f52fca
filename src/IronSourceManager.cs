/*
 * Initializes the IronSource SDK with an app key in Awake and passes the app's pause state on to
 * it.
 */
using UnityEngine;

public class IronSourceManager : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
        IronSource.Agent.init("YOUR_IRONSOURCE_APP_KEY");
    }

    void OnApplicationPause(bool isPaused)
    {
        IronSource.Agent.onApplicationPause(isPaused);
    }
}

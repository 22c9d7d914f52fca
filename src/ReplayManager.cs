/*
 * Wraps Everyplay gameplay recording behind one gate, IsEnabled, which needs the stored
 * "RecordGameplay" setting to be true, Everyplay support, network reachability and the static
 * supported flag. Awake creates the setting as "false" when it is absent and subscribes the
 * readiness callback, so recording stays off until the user turns it on and the plugin reports
 * ready. The static and instance versions of start and stop do the same work, so callers can use
 * them with or without a reference to the component.
 */
using UnityEngine;

public class ReplayManager : MonoBehaviour
{
    public static bool supported = false;

    void Awake()
    {
        if (!PersistedData.HasKey("RecordGameplay"))
        {
            PersistedData.SetData("RecordGameplay", "false");
        }

        // Without this subscription supported stays false, so IsEnabled returns false and every
        // call below does nothing.
        Everyplay.ReadyForRecording += this.OnReadyForRecording;
    }

    public static void StartRecording()
    {
        if (IsEnabled())
        {
            // Ends any recording still running so that each start begins a new one.
            Everyplay.StopRecording();
            Everyplay.StartRecording();
        }
    }

    public void StartRecordingNonStatic()
    {
        if (IsEnabled())
        {
            Everyplay.StopRecording();
            Everyplay.StartRecording();
        }
    }

    public static void PauseRecording()
    {
        if (IsEnabled())
        {
            Everyplay.PauseRecording();
        }
    }

    public static void ResumeRecording()
    {
        if (IsEnabled())
        {
            Everyplay.ResumeRecording();
        }
    }

    public static void StopRecording()
    {
        if (IsEnabled())
        {
            Everyplay.StopRecording();
            // Tags the finished recording with the stored current score under "player_goals".
            Everyplay.SetMetadata("player_goals", PersistedData.GetData("CurrentScore"));
        }
    }

    public void StopRecordingNonStatic()
    {
        if (IsEnabled())
        {
            Everyplay.StopRecording();
            Everyplay.SetMetadata("player_goals", PersistedData.GetData("CurrentScore"));
        }
    }

    public void ShareRecording()
    {
        if (IsEnabled())
        {
            StopRecording();
            // Playback of the last recording is deferred by 0.2 seconds after the stop instead of
            // being requested in the same call.
            this.Invoke("PlayRecording", 0.2f);
        }
    }

    private void PlayRecording()
    {
        Everyplay.PlayLastRecording();
    }

    public static bool IsEnabled()
    {
        // The stored setting is checked first and short-circuits the rest; bool.Parse throws on
        // anything but "true" or "false", and Awake seeds "false" so the key exists.
        return bool.Parse(PersistedData.GetData("RecordGameplay")) && Everyplay.IsSupported() && Application.internetReachability != NetworkReachability.NotReachable && supported == true;
    }

    public void ShowEveryPlay()
    { 
        Everyplay.Show();
    }

    //Callback will be fired after plugin is initialized to ensure that recording is available if native library has loaded correctly.
    public void OnReadyForRecording(bool enabled) {
        // Recording is available if enabled is true
        if (enabled)
        {
            // Only a true value sets the flag; a later false callback never clears it.
            supported = true;
        }
    }
}

/*
 * Moves a switch knob between its starting local position and that position plus Offset. The state
 * is kept in PersistedData under the SavedData key, and Awake stores true when the key is missing.
 * For the AllowNotifications key, CheckPos also subscribes to or unsubscribes from the Promotion
 * messaging topic.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using Firebase.Messaging;

public class ToggleSlider : MonoBehaviour {

	public Vector3 Offset;
	public string SavedData;

	/// <summary>
	/// this will cause the button to not respond to saved data - edited from elsewhere always saves new data
	/// </summary>
	public bool OverwriteData;

	Vector3 onPos;
	Vector3 offPos;
	Transform trans;
	bool on = true;//turn off setup

	void Awake(){

		if (SavedData == "AllowNotifications") {
			Debug.Log("awakeCalled");
		}

		//set up objects
		trans = GetComponent<Transform> ();
		onPos = trans.localPosition;
		// A start of (-20,0,0) and an Offset of (40,0,0) put the off position at (20,0,0).
		offPos = onPos + Offset;

		if (SavedData != string.Empty) {
			//Check for data
			if (PersistedData.HasKey (SavedData)) {
				on = bool.Parse (PersistedData.GetData (SavedData));
			} else {
				on = true;
				PersistedData.SetData (SavedData, "true");
			}
		} 

		CheckPos ();
	}

	void OnEnable(){
		if (SavedData != string.Empty) {			
			// bool.Parse accepts stored True or False in any letter case and throws on anything
			// else.
			on = bool.Parse (PersistedData.GetData (SavedData));
		} 
		CheckPos ();
	}

    public void CheckPos()
    {
		if (on) {
			trans.localPosition = onPos;
			// With OverwriteData set, every call writes the current state back under SavedData.
			if (OverwriteData)
				PersistedData.SetData (SavedData, "true");

            //subscribe / unsubscribe to notification channel
            if (SavedData == "AllowNotifications")
            {
                Debug.Log("Notifications on");
                FirebaseMessaging.Subscribe("Promotion");

            }

        } else {
			trans.localPosition = offPos;
			if (OverwriteData)
				PersistedData.SetData (SavedData, "false");

            //subscribe / unsubscribe to notification channel
            if (SavedData == "AllowNotifications")
            {
                Debug.Log("Notifications off");
                FirebaseMessaging.Unsubscribe("Promotion");

            }
        }
	}

	/// <summary>
	/// Flips the state and moves the knob; the state is saved only when OverwriteData is set.
	/// </summary>
	public void TogglePos(){
		if (on) {
			on = false; 
		} else {
			on = true;
		}
		CheckPos ();
	}

	/// <summary>
	/// With trigger 0, a value already stored wins, so a stored false with TurnOn(true) leaves on
	/// false; any other trigger stores the new value. The knob does not move until CheckPos runs.
	/// </summary>
	public void TurnOn(bool onOrOff,int trigger = 0){
		on = onOrOff;
		Debug.Log("Is it on or off? : " + on);

		if (SavedData != string.Empty) {

			if (trigger == 0) {
				//Check for data
				if (PersistedData.HasKey (SavedData)) {
					on = bool.Parse (PersistedData.GetData (SavedData));
				} else {
					PersistedData.SetData (SavedData, on.ToString());
				}
			} else {
				PersistedData.SetData (SavedData, on.ToString());
			}
		} 
	}
}

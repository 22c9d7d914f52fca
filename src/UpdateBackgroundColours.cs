/*
 * Reapplies the background colours from bg1 when disabled and refreshes the free-coin timer when
 * enabled.
 */
using UnityEngine;

public class UpdateBackgroundColours : MonoBehaviour {

	public GetTeamColours bg1;
	public TimeBetweenFreeCoins tbfc;

	public bool enabled;

	void OnDisable(){
		bg1.getBackgroundColours ();
		enabled = false;
	}

	void OnEnable(){
		enabled = true;
        tbfc.CheckForActivity();
	}

}

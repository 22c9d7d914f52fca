/*
 * Holds the scene object named Spinner in a static field, hides it on Awake, and lets any code
 * show or hide it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Spinner : MonoBehaviour {

	//Global instance
	public static GameObject instance;

	void Awake(){
		instance = GameObject.Find ("Spinner");
		instance.SetActive (false);
	}

	//Visual indicator of network connection
	public static void ShowSpinner(){
		instance.SetActive (true);
	}

	public static void HideSpinner(){
		instance.SetActive (false);
	}
}

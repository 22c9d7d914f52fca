/*
 * Opens the address in androidUrl when Clicked is called.
 */
using UnityEngine;

public class openWebpage : MonoBehaviour {

	public string iphoneUrl;
	public string androidUrl; 

	public void Clicked(){
		Application.OpenURL (androidUrl);
	}

}

using UnityEngine;

public class ScaleBounce : MonoBehaviour {

	public GameObject coinHolder;
	public AudioClip bounce;

	// play the pulse animation on coin holder
	public void Pulse(){
		coinHolder.GetComponent<Animator> ().Play ("GrowShrink");
		SoundManager.instance.PlaySingle (bounce);
	}
}

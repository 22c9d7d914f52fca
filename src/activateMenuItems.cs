using UnityEngine;

public class activateMenuItems : MonoBehaviour {

	Transform trans;
	bool open;

	public AudioClip openSound;
	public AudioClip closeSound;

	void Start () {
		trans = transform;
	}

	//set each child obj to active before toggling all children active or not
	public void toggleChildren(){
		foreach (Transform child in trans) {
			child.gameObject.SetActive (true);
			child.GetComponent<ExpandableItem> ().toggleActive ();
		}
		if (open) {
			open = false;
			SoundManager.instance.PlaySingle (closeSound);
		} else {
			open = true;
			SoundManager.instance.PlaySingle (openSound);
		}
	}
}

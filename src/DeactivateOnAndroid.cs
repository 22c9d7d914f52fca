using UnityEngine;

public class DeactivateOnAndroid : MonoBehaviour {

	void Awake () {
		#if (!UNITY_IOS)
		gameObject.SetActive (false);
		#endif
	}
}

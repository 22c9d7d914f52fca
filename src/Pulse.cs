using UnityEngine;

public class Pulse : MonoBehaviour {

	/// <summary>
	/// A simple pulse animation to call attention to items
	/// </summary>

	public AnimationCurve ac;
	Transform trans;
	float timer;

	void Start () {
		trans = transform;
		Invoke ("Beat", 5);
	}

	void Update () {
		trans.localScale = Vector3.one * ac.Evaluate (timer);

		if (timer < 1) {
			timer += Time.deltaTime;
		}
	}

	void Beat(){
		timer = 0;
		Invoke ("Beat", 5);
	}
}

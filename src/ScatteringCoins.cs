using UnityEngine;

public class ScatteringCoins : MonoBehaviour {

	public GameObject destination;
	public GameObject coinHolder;
	public TrailRenderer trail;
	public ExplosionForce2D explosionReference;

	//distance moved this frame
	float step;

	//travel speed
	float timeToTravel = 20f;
	float distance;
	bool moving;

	//Move spot to spot with a travel time
	public void Start()
	{
		trail.sortingLayerName = "UI";
		trail.sortingOrder = 10;
	}

	public void TravelToSpot(){
		Invoke ("AddDelay", Random.Range(0.199f, 0.601f));
	}

	private void AddDelay(){
		moving = true;
		step = 0;
		distance = 0;
	}

	//Slowly move to it - Haphazardly
	//Enable to prepare for Add Coin to update and shrink.
	void Update()
	{
		if (moving == true) {
			step = timeToTravel * Time.deltaTime;
			gameObject.transform.position = Vector3.MoveTowards (gameObject.transform.position, destination.transform.position, step);
			distance = Vector3.Distance(gameObject.transform.position, destination.transform.position);

			if (distance < 0.1f) {
				CancelInvoke ();
				moving = false;
				coinHolder.GetComponent<ScaleBounce> ().Pulse ();
				explosionReference.coinHitTheBar = 1;
				gameObject.SetActive (false);
			}
		}
	}
}

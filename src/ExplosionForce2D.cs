using UnityEngine;
using UnityEngine.UI;

/**
 * Bursts pooled coins out around this object and sends them to the coin bar;
 * once the first coin reaches the bar, counts the coin text up to the new amount.
 */
public class ExplosionForce2D : MonoBehaviour {
	/** Set to 1 by a ScatteringCoins when it reaches the coin bar */
	public int coinHitTheBar;
	/** Number of coins in one burst */
	public int coinCount = 10;
	/** How far from this object the coins scatter */
	public float radius = 1.5f;
	/** Seconds the count-up takes */
	public float countTime = 1f;
	/** Where the coins fly to (the coin bar) */
	public GameObject destination;
	/** Coin bar holder (with ScaleBounce) that pulses as coins land */
	public GameObject coinHolder;
	/** Text showing the player's coins */
	public Text coinText;

	private float shownAmount;
	private int targetAmount;
	private float countSpeed;
	private bool counting;

	/**
	 * Shows from on the coin text, bursts the coins and, when they reach the bar,
	 * counts up to to.
	 */
	public void ExplodeBegin(int from, int to) {
		this.coinHitTheBar = 0;
		this.shownAmount = from;
		this.targetAmount = to;
		this.countSpeed = (to - from) / this.countTime;
		this.counting = true;
		this.coinText.text = from.ToString();

		for (int i = 0; i < this.coinCount; i++) {
			GameObject coin = ObjectPooler.current.GetPooledObject();
			coin.transform.position = this.transform.position + new Vector3(Random.Range(-this.radius, this.radius), Random.Range(-this.radius, this.radius), 0f);
			ScatteringCoins scattering = coin.GetComponent<ScatteringCoins>();
			scattering.destination = this.destination;
			scattering.coinHolder = this.coinHolder;
			scattering.explosionReference = this;
			coin.SetActive(true);
			scattering.TravelToSpot();
		}
	}

	void Update() {
		if (this.counting && this.coinHitTheBar == 1) {
			this.shownAmount = Mathf.MoveTowards(this.shownAmount, this.targetAmount, this.countSpeed * Time.deltaTime);
			this.coinText.text = Mathf.RoundToInt(this.shownAmount).ToString();
			this.counting = this.shownAmount != this.targetAmount;
		}
	}
}

using UnityEngine;

/**
 * A defender on the pitch; records when the ball runs into it, and counts
 * each hit in the saved DefendersHit stat.
 */
public class Defender : MonoBehaviour {
	/** Whether any defender has touched the ball during the current kick */
	public static bool hit = false;
	/** Number of times the ball has hit a defender in the current level */
	public static int totalHits = 0;

	void OnCollisionEnter2D(Collision2D col) {
		if (col.transform.tag == "Ball") {
			hit = true;
			totalHits++;
			StatTracker.incrementValue("DefendersHit");
		}
	}
}

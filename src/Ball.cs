using UnityEngine;

/**
 * State of the ball for one kick. A collision with anything solid marks the
 * ball as hit and brakes it hard, so the kick code lets it roll to a stop and
 * resets it; a collision with a goal post (tag "Post") also marks hitPost.
 */
public class Ball : MonoBehaviour {
	/** Whether the ball has hit something during this kick */
	public bool hit;
	/** Whether the ball has hit a goal post during this kick */
	public bool hitPost;
	/** Direction of the kick's first force */
	public Vector2 startVel;
	/** Direction of the kick's last (curving) force */
	public Vector2 endVel;
	/** Linear drag of the ball in flight */
	public float normalDrag = 0f;
	/** Linear drag once the ball has hit something (2 or more counts as hit) */
	public float hitDrag = 4f;

	/**
	 * Takes the ball out of play at rest, ready for the next kick.
	 */
	public void Reset() {
		Rigidbody2D rb2d = this.GetComponent<Rigidbody2D>();
		rb2d.velocity = Vector2.zero;
		rb2d.angularVelocity = 0f;
		rb2d.drag = this.normalDrag;
		this.hit = false;
		this.hitPost = false;
		this.gameObject.SetActive(false);
	}

	/**
	 * Hitting anything solid ends the kick's flight and slows the ball down.
	 */
	void OnCollisionEnter2D(Collision2D col) {
		this.hit = true;
		if (col.transform.tag == "Post") {
			this.hitPost = true;
		}
		this.GetComponent<Rigidbody2D>().drag = this.hitDrag;
	}
}

using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


/**
 * Determines a sliding chance for the goalie; controls
 * sliding movement speed; triggers catch or deflect; 
 * keeps track of deflect times and achievement.
 */
public class Goalie : Character {
	public static bool hit = false;
	/** camera/screen x position to move toward when sliding */
	private float minSlidingPosition;
	/** camera/screen x position to move toward when sliding */
	private float maxSlidingPosition;
	/** sliding movement speed */
	private float slideSpeed;
	/** The time it takes Goalie to get from minSlidingPosition to maxSlidingPosition */
	private float slideTime = 2f;
	/** Where goalie is currently moving toward */
	private Vector2 slidingTarget;
	/** Chance goalie will miss on a 'non-wall' shot */
	private float slidingOdds = .75f;
	/** Variable initialized by the animator controller */
	private Animator anim;

	/** Counter for acheivement*/
	private int hitCount;
	/** Sound on successful catch */
	public AudioClip catchSound;
	/** Sound on deflect */
	public AudioClip deflectSound;
	public Vector2[] validXPositionsPublic;

	/**
	 * Used to assign value to slidingOdds upon game reset
	 */
	public float SlidingOdds {
		get {
			return this.slidingOdds;
		}

		set {
			this.slidingOdds = Mathf.Max(0, Mathf.Min(1, value));
		}
	}
	/**
	 * on Awake, setup Goalie intial behavior on scene init
	 */
	protected override void Awake() {
		anim = GetComponent<Animator> ();
		//sets goalie hitbox area size on game board
		this.areaColumns = 7;
		this.areaRows = 1;
		this.areaCenter = new Vector2(0f, 2.5f);

		//starts parent's virtual class for dynamic behavior
		base.Awake();

		// set up sliding parameters
		this.minSlidingPosition = this.validXPositions.First();
		this.maxSlidingPosition = this.validXPositions.Last();
		this.slideSpeed = (this.maxSlidingPosition - this.minSlidingPosition) / this.slideTime;
		this.validXPositionsPublic = new Vector2[this.validXPositions.Count];
		for (int i = 0; i < this.validXPositions.Count; i++) {
			this.validXPositionsPublic[i] = this.transform.position;
			this.validXPositionsPublic[i].x = this.validXPositions[i];
		}

		//moves goalie in position and gives him variety every time scene is
		//loaded

		this.Position();
	}

	/**
	 * in effect, OnSceneLoad
	 */
	void OnEnable() {
		this.hitCount = 0;
	}

	/**
	 * set goalie at random x, position and determine sliding behavior
	 */
	public override void Position() {
		this.StopCoroutine("SmoothMovement");
		anim.SetBool ("Walking", false);
		// the chance of sliding
		float slidingCheck = UnityEngine.Random.Range(0f, 1f);
		Vector3 pos = this.transform.position;
		pos.y = this.validYPositions[UnityEngine.Random.Range(0, this.validYPositions.Count)] - .3f;

		//goalie does not slide...
		if (slidingCheck > this.slidingOdds) {
			pos.x = this.validXPositions[UnityEngine.Random.Range(0, this.validXPositions.Count)];
		}
		//goalie set to slide
		else {
			anim.SetBool ("Walking", true);
			pos.x = this.validXPositions[UnityEngine.Random.Range(0, this.validXPositions.Count)];
			int minmax =  UnityEngine.Random.Range(0, 2);
			//either chooses to move left or right in sliding phase
			if(minmax == 0){
				slidingTarget = new Vector2(minSlidingPosition, pos.y);
			}
			else{
				slidingTarget = new Vector2(maxSlidingPosition, pos.y);
			}
			this.startMoving();
		}

		this.transform.position = pos;
	}

	/**
	 * When 'sliding' goalie movs left to right and as soon as he reaches
	 * post, he reaches the other. Taken from dynamic defender movement
	 */
	private IEnumerator SmoothMovement() {
		while ( true ) {
			transform.position = Vector2.MoveTowards(
				this.transform.position,
				this.slidingTarget,
				this.slideSpeed * Time.deltaTime
			);

			// if outside boundary or at destination, swap sides
			if (slidingTarget.x == maxSlidingPosition) {
				if (this.transform.position.x >= slidingTarget.x) {
					this.slidingTarget.x = this.minSlidingPosition;
				}
			}
			else if (slidingTarget.x == minSlidingPosition) {
				if (this.transform.position.x <= slidingTarget.x) {
					this.slidingTarget.x = this.maxSlidingPosition;
				}
			}

			yield return null;
		}
	}

	/**
	 *	If on collision with Ball, dectects direction it hit on Goalie
	 *	and determines if the ball shoud be caught or deflected. Also triggers
	 *	sound and animation. Tracks number of deflects, trigger achievement.
	 */
	void OnCollisionEnter2D(Collision2D col) {
		if (col.transform.tag == "Ball") {
			//check impact collision of goalie
			Vector2 dir = this.transform.InverseTransformPoint(col.contacts[0].point);
			dir.Normalize();
			Debug.DrawRay(col.contacts[0].point, dir * 5, Color.blue, 3f);
			//stops goalie movxing
			stopMoving();

			//track repeated deflects for achievement
			hitCount++;
			hit = true;
			if(hitCount == 5)
			{
				GameCenterManager.updateAchievement("Goalie Magnet", 100);
			}
			if (Vector2.Dot(-Vector2.up, dir) > 0.1f) {
				col.gameObject.SetActive(false);
				// Trigger catch animation
				anim.SetTrigger("Caught");
                SoundManager.instance.PlaySingleRandom(catchSound);
				//trigger deflect animation and sound effect
			}
			else {
				anim.SetTrigger("Deflect");
                SoundManager.instance.PlaySingleRandom(deflectSound);
			}
		}
	}
	public void stopMoving()
	{
		this.StopCoroutine("SmoothMovement");
	}
	public void startMoving()
	{
		this.StopCoroutine("SmoothMovement");
		this.StartCoroutine("SmoothMovement");
	}



}

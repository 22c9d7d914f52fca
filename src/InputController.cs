using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;
using System;
using UnityEngine.SceneManagement;

/**
 * top level script to respond to ball drag and releases.
 * Controls mechanics to determine force updates, and  apply the forces
 * to the ball. 
 */
public class InputController : MonoBehaviour {
	/** GameObject which references curve accuracy on release (ball) */
	private GameObject ballObj;
	private GameObject pauseScreen;
	/** GameObject for ball shadow when ball is kicked */
	private Transform ballShadow;

	private Rigidbody2D ballRb2d;
	/** Reference to the GameManager script */
	private GameManager gameManager;
	/** Reference to the Ball script attatched to our ball game object */
	private Ball ball;
	/** rendered from the dota-like highlight on the ball*/
	private TrailRenderer trailRenderer;
	/** Reference to the GameTimer script attatched to the remaining time game object */
	private GameTimer timer;
	/** Reference to the Striker script attatched to the striker game object */
	private Striker striker;

	/** Height (y axis) curve that is applied to the ball shadow */
	public AnimationCurve ac;
	/** Sound for the kick  */
	public AudioClip kickSound;
	/** string of vectors used to determine 'curve' */
	private List<Vector2> dragPath;
	/** vectors/magnitudes used to intepolate direction of force applied to the ball */
	private List<Vector2> ballForces;

	private Vector2 forceAppliedAt;
	private Vector2 lastForce;
	private Vector3 shadpos;
	private bool active = true;

	/** minimum distance between two drag points (pos and pos) for accurate curve calculation */
	private float minCurveDistance = 1.5f;
	private float speed = 20f;
	public CountdownTimer cdt;
	public CameraZoom camZoom;
	private bool canZoom = true;

	/**
	 * by Unity API:
	 * MonoBehaviour.Awake is called when script instance is first being loaded
	 */


	public bool paused = false;

	void Awake() {
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		this.ballObj = this.transform.FindChild("Ball").gameObject;
		this.ball = this.ballObj.GetComponent<Ball>();
		this.cdt = GameObject.Find ("Canvas").transform.Find ("Time-Up").GetComponent<CountdownTimer>();
		this.ballRb2d = this.ballObj.GetComponent<Rigidbody2D>();
		this.ballShadow = GameObject.Find("BallShadow").transform;
		var trail = this.ballObj.transform.GetChild (0).gameObject;
		this.trailRenderer = trail.GetComponent<TrailRenderer>();
		this.timer = GameObject.Find("Remaining Time").GetComponent<GameTimer>();
		this.trailRenderer.time = 0;


		this.ballForces = new List<Vector2>();
		this.dragPath = new List<Vector2>();
		this.shadpos = this.ballRb2d.transform.position;
		this.pauseScreen = GameObject.Find("Canvas").transform.Find("Pause").gameObject;
		this.striker = GameObject.Find ("Striker").GetComponent<Striker>();
	}

	private bool dragging = false;
	private bool kicked = false;
	private float heightTime;
	private int retakes;

	/**
	 * by Unity API:
	 * MonoBehaviour.Update is called every frame, if the MonoBehaviour is enabled
	 */
	void Update() {
		if (!this.active || this.pauseScreen.gameObject.activeSelf) return;

		//if ball has not been kicked and there is enough time remaining...
		if (!this.kicked && this.timer.remainingTime > 0) {

			//get world mouse pos
			Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			//mouse button down (begin drag)
			if (Input.GetMouseButtonDown(0)) {
				this.dragging = true;

				//track the drag
				this.dragPath = new List<Vector2>();
				this.dragPath.Add(mousePos);
			}
			//else if mouse button up (end drag)
			else if (Input.GetMouseButtonUp(0)) {
				this.dragging = false;
				this.dragPath.Add(mousePos);
				//if a makeshift road to follow was created by dragging...
				if (this.dragPath.Count > 2) {
					//trigger the ball kicking
					if (this.dragPath.First().y < dragPath[1].y) {
						this.CalculateBallCurve();
						this.kicked = true;

						Defender.hit = false;
						Goalie.hit = false;
						ball.hitPost = false;
						this.heightTime = 0;
						//turn the ball shadow on
						this.ballShadow.gameObject.SetActive(true);

							//track total kicks as a stat
							int iKick = 0;
							int.TryParse(StatTracker.loadValue("KickedCount"), out iKick);
							iKick++;
							StatTracker.saveValue("KickedCount", iKick.ToString());

							this.ball.startVel = this.lastForce;
							this.ball.endVel = this.ballForces.Last();

						SoundManager.instance.PlaySingleRandom (this.kickSound);
						canZoom = true;
						this.striker.Kick();
					}
				}
			}
			//if a drag has been set up, add a track point every frame to the drag line
			else if (this.dragging) {
				Vector2 last = this.dragPath.Last();
				Vector2 pos = mousePos;
				//only record the points to the line if the distance +/ is greater
				//than mincurve distance (1.5f)
				if ((pos - last).sqrMagnitude > this.minCurveDistance) {
					this.dragPath.Add(pos);
				}
				this.trailRenderer.time = 0;
			}
		}
		//if ball was kicked...
		else if (this.kicked) {
			//if the mouse is down and there is still time to play on...
			if (Input.GetMouseButtonDown(0) && this.timer.remainingTime > 0) {
				//track a segmentdd line
				Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				//and reset the level
				this.Deactivate();
				this.Reset();
				this.trailRenderer.time = 0;
				this.dragging = true;

				this.dragPath = new List<Vector2>();
				this.dragPath.Add(mousePos);

				gameManager.resetConsecutiveGoals();

				//record missed kicks as a result of re-taking kicks (for achievement)
				int iMissed = 0;
				int.TryParse(StatTracker.loadValue("TotalMissed"), out iMissed);
				iMissed++;
				StatTracker.saveValue("TotalMissed", iMissed.ToString());

				//record re-take achievements
				this.retakes++;
				if(this.retakes == 3)
				{
					GameCenterManager.updateAchievement("Retake King", 100);
				}
			}
			if (this.timer.remainingTime == 0) {
				
				if (ballRb2d.velocity.y > 0) {
					
					if (this.ball.transform.position.y < 2.0f && canZoom) {
						Time.timeScale = 0.4f;
						camZoom.zoom = true;
						retakes = 0;
						canZoom = false;
					}
				}
			}
		}
		else {
			this.Reset();
		}

		//developer key
		if (Input.GetKey("space")) {
			this.gameManager.ResetLevel();
		}

		this.shadpos = this.ballRb2d.position;
		this.shadpos.y = this.ballRb2d.position.y - this.ac.Evaluate(this.heightTime);
		this.shadpos.x = this.ballRb2d.position.x + (this.ac.Evaluate(this.heightTime)/2);
		this.ballRb2d.transform.localScale = Vector3.one * (.4f + this.ac.Evaluate(this.heightTime) / 7f);
		//increment by time and apply to the ball shadow 
		this.ballShadow.position = Vector3.Lerp(this.ballShadow.position, this.shadpos, Time.deltaTime * 50);
		this.heightTime += Time.deltaTime * .5f;
	}

	/**
	 * If ball is kicked first, apply dominant forces at start of kick then interpolate
	 * force curve after a distance along its path. 
	 */
	void FixedUpdate() {
		if (this.kicked) {
			if (!this.ball.hit) {
				//interpolate the force of the curve when it approaches its distance criteria
				if ((ballRb2d.position - forceAppliedAt).sqrMagnitude > minCurveDistance) { //Magnitude
					//ball force is the opposite of the last curve force
					var blendedForce = this.ballForces.Last();
					this.trailRenderer.time = 0.3f;
					ballRb2d.AddForce(-this.lastForce * (this.speed * 4.5f));
					//'dampens' force along curve when ball is near the goal
					ballRb2d.AddForce(blendedForce * (this.speed * 4.5f));
					//vector3 with a position and vector magnitude (speed)
					ballRb2d.velocity = Vector3.ClampMagnitude(this.ballRb2d.velocity, this.speed);
				}
				//handles ball's torque to give a 'spin' animation while in flight
				this.ballRb2d.AddTorque(Vector2.Dot(new Vector2(this.forceAppliedAt.y, -this.forceAppliedAt.x), this.ballForces.Last()));
			}
			//if ball hit something...
			else {
				//if it hit the net, rollback to initial kick position
				if (this.ballRb2d.velocity.magnitude < .5f) {
					this.Reset();
					int iMissed = 0;
					int.TryParse(StatTracker.loadValue("TotalMissed"), out iMissed);
					gameManager.resetConsecutiveGoals();
					iMissed++;
					StatTracker.saveValue("TotalMissed", iMissed.ToString());
					Debug.Log ("RESET");
				}
				//or lifts the ball height to initial height if it bounces off the goalie
				else if (heightTime < 0.4f){
					heightTime = 0.4f;
				} 
			}
		}
	}

	/**
	 * Goes through the dragPath points to determine a curve (approximately)
	 * along the takeshot path.
	 * Sets an initial kick to the ball (for consistency) and interpolates some
	 * value of curving depending on the interval between points along the path
	 * Instantiates shadow for ball at this point in the kick phase
	 * push the force interpolations into a list, ballforces, to later determine
	 * the effect it has on the ball
	 * Some Unity API protocol also going on here; ie ForceMode2D.Impulse
	 */
	private void CalculateBallCurve() {
		// protect against bad input
		if (this.dragPath.Count < 2) {
			return;
		}

		// empty vectors from last kick
		this.ballForces = new List<Vector2>();

		//calculate initial kick force
		var ballTarget = this.gameManager.BallObj.transform.position;
		ballTarget.x = this.gameManager.Striker.transform.position.x;
		ballTarget.y = this.gameManager.Striker.transform.position.y;
		this.gameManager.BallObj.transform.position = ballTarget;
		this.gameManager.BallObj.SetActive(true);

		// set the list of ball forces
		Vector2 start = this.dragPath.First();
		Vector2 last = start;

		for (int i = 1; i < this.dragPath.Count; i++) {
			Vector2 pos = this.dragPath[i];
			Vector2 dir = pos - last;
			this.ballForces.Add(dir.normalized);
		}

		//apply initial kick force
		forceAppliedAt = this.ballRb2d.position;
		this.ballRb2d.AddForce(this.ballForces.First() * this.speed, ForceMode2D.Impulse);

		Vector3 separate = new Vector3 (ballForces.First().x, ballForces.First().y, 0);
		this.gameManager.BallObj.transform.position = ballTarget + (separate/3);
		// set the last force to the first force applied
		this.lastForce = this.ballForces.First();
		// remove the initial force
		this.ballForces.RemoveAt(0);
	}


	/**
	 * Deactivates input to prevent user from firing currently-flying ball accidently
	 * mouse + drag mechanism.
	 */
	public void Deactivate() {
		this.active = false;
		this.dragPath = new List<Vector2>();
	}
	/**
	 * Reactivates the input on end of the kick phase/level so the player can take
	 * another shot and calculate another arc.
	 */
	public void Activate() {
		this.active = true;
	}
	/**
	 * Controls firing after every kick/previous level. Returns ball to inital state
	 * and the corresponding scaling/shadow/etc size. Resets time if the time is still on
	 * and a kick is taken so the countdown timer will start again.
	 */
	public void Reset() {
		Time.timeScale = 1f;
		camZoom.zoom = false;
		//disable spawning scene if time is up...
		if (this.timer.remainingTime <= 0) {
			this.cdt.gameObject.SetActive (true);
			this.gameObject.SetActive(false);
			this.retakes = 0;
		}

		this.dragPath = new List<Vector2>();
		this.ballForces = new List<Vector2>();
		this.kicked = false;
		this.active = true;
		this.ballShadow.gameObject.SetActive(false);
		this.ball.Reset();
	}

	/**
	 * Plays Pause Screen - Set Pause = true if app is paused 
	 * due to window change or home button
	 * @param pauseStatus
	 * 		The status of whether or not the app is supposed to be paused
	 */
	void OnApplicationPause(bool pauseStatus) {
		this.paused = pauseStatus;
		if (this.paused) {
			this.PauseGame();
		}
	}

	/**
	 * Activates Pause Screen
	 */
	public void PauseGame() {
		this.pauseScreen.SetActive(true);
	}

}

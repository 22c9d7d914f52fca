using UnityEngine;

/**
 * Instantiates goal particle system.
 * Plays sound for goal. Triggers next level.
 */
public class Goal : MonoBehaviour {
	/** Reference to GameManager script to increment level */
	private GameManager gameManager;
	/** Reference to GameTimer on canvas */
	private GameTimer timer;

	private float goalsTime = 0f;
	private int timedGoals = 0;
	/** Particle system when ball hits goal */
	public GameObject goalParticle;
	/** Sound for when ball enters goal */
	public AudioClip goalSound;
	/** Sound for when ball hits the net */
	public AudioClip netSound;
	private PopUpBox box;
	private Collider2D coll;
	private ParticleSystem goalParticleSystem;

	//Awake is called the first time after script is enabled
	void Awake() {
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		timer = GameObject.Find("Remaining Time").GetComponent<GameTimer>();
		box = GameObject.Find ("PopUp").GetComponent<PopUpBox>();
		goalParticleSystem = goalParticle.GetComponent<ParticleSystem> ();
	}

	/**
	 * when the ball enters the goal trigger, schedule the goal
	 */
	void OnTriggerEnter2D(Collider2D other) {
		if ("Ball" == other.tag) {
			coll = other;
			Invoke ("HitGoal", 0.05f);
		}
	}

	public void ScoreButton()
	{
		Invoke ("HitGoal", 0.05f);
	}

	/**
	 * when ball hits goal, show particles and trigger level
	 */
	private void HitGoal()
	{
		CancelInvoke ("HitGoal");
		var popUpPosition = transform.position;

		if (coll != null) 
		{
			popUpPosition.x = coll.transform.position.x;
			box.SetPositionAndPlay (popUpPosition, string.Empty);

			var goalParticlePos = goalParticle.transform.position;
			goalParticlePos.x = coll.transform.position.x;
			goalParticle.transform.position = goalParticlePos;
		}

		if (goalParticleSystem.isPlaying) {
			goalParticleSystem.Stop ();
		}
		goalParticleSystem.Play ();

		float pitch = gameManager.consecutiveGoals;
		pitch *= 0.1f;
		pitch += 0.8f;
		pitch = Mathf.Clamp (pitch, 0.8f, 1.2f);
		gameManager.consecutiveGoals++;
		gameManager.ComboCaller ();

		SoundManager.instance.PlaySinglePitch (goalSound, pitch);
		SoundManager.instance.PlaySingle (netSound);

		//track total goals scored for stat screen
		int intTotalGoals = 0;
		int.TryParse(StatTracker.loadValue("TotalGoals"), out intTotalGoals);
		intTotalGoals++;
		StatTracker.saveValue("TotalGoals", intTotalGoals.ToString());

		//track goal time achievements
		if(gameManager.Level>0)
		{
			goalsTime += (5-timer.remainingTime);
			timedGoals++;
		}
		if (timedGoals == 4 && goalsTime <= 5) {
			GameCenterManager.updateAchievement ("Goal Machine", 100);
		} else if (timedGoals == 4 && goalsTime > 5) {
			goalsTime = 0;
			timedGoals = 0;
		}


		//track achievements related to goals scored
		if(timer.remainingTime == 0)
		{
			StatTracker.incrementValue("TimeUpGoals");
			GameCenterManager.updateAchievement("I've Started So I'll Finish", 100);
		}
		else if(timer.remainingTime > 3 && gameManager.Level > 1)
		{
			GameCenterManager.updateAchievement("Lightning Strike", 100);
		}
		if(Goalie.hit == true)
		{
			GameCenterManager.updateAchievement("Butter Fingers", 100);
		}
		if(Defender.hit == true && Goalie.hit == true)
		{
			GameCenterManager.updateAchievement("Teamwork", 100);
		}
		if(Defender.hit ==false)
		{
			//track clean goal %
			int cleanGoals = 0;
			int.TryParse(StatTracker.loadValue("PercentClean"), out cleanGoals);
			cleanGoals++;
			StatTracker.saveValue("PercentClean", cleanGoals.ToString());
		}
		else
		{
			//track dirty goal %
			int deflectedGoals = 0;
			int.TryParse(StatTracker.loadValue("PercentDeflected"), out deflectedGoals);
			deflectedGoals++;
			StatTracker.saveValue("PercentDeflected", deflectedGoals.ToString());

			//track deflctions achievement
			GameCenterManager.updateAchievement("Assist", 100);
		}
		//increase the level
		gameManager.Level = gameManager.Level + 1;
	}
}

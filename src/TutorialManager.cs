/*
 * Runs a three-step kicking tutorial and then hands off to the game scene. A mouse drag is
 * recorded as a path of points. On release, an upward drag becomes an impulse along its first
 * segment, and FixedUpdate then steers the ball along the last segment's direction so it curves.
 * Entering the goal trigger advances step: step one teaches a straight shot and step two a curved
 * shot past the defenders. After that, PrepareToStart, PrepareToStartTwo, PrepareToStartThree and
 * StartGame chain through Invokes before the game scene loads additively, and players who already
 * finished enter that chain directly with step set to 5.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using I2.Loc;
using UnityEngine.SceneManagement;

public class TutorialManager : MonoBehaviour {

    /// <summary>
    /// Tutorial stage: 1 is the straight shot, 2 the curved shot and 3 follows both. Input is read
    /// only below 3, and 5 marks a returning player.
    /// </summary>
    int step = 1;

    public GameObject pauseButton;
    public Text highScoreText;
    public Text strikerTeam;
    public Text defenderTeam;

    public Transform striker;
    public Transform metre;
    public Transform striker2;
    public AnimationCurve ac;
    public AnimateHand upHand;
    public AnimateHand curveHand;

    public GameObject ballObj;
    public LerpFromPosition defenders;
    public LerpFromPosition imReady;
    public LerpFromPosition goalie;
    public PopUpBox timeLeft;
    public PopUpBox curveBall;
    public PopUpBox straightBall;
    public PopUpBox getReady;
    public PopUpBox areYouReady;
    public PopUpBox StepByStep;

    public AudioClip kickSound;
    public AudioClip scoreSound;
    public AudioClip readySound;
    public AudioClip cheerSound;
    public AudioClip popUpSound;
    public AudioClip whistleSound;
    public AudioClip netSwoosh;

    public bool paused = false;

    public GameObject goalParticle;
    private ParticleSystem goalParticleSystem;

    public GameObject vsTeamPanel;

    private Ball ball;

    private Rigidbody2D ballRb2d;
    /// <summary>
    /// Points of the current drag, starting with the press position and ending with the release
    /// position.
    /// </summary>
    private List<Vector2> dragPath;
    /// <summary>
    /// Unit direction of each drag segment; the first is fired as the kick and removed, and the
    /// last is used for steering.
    /// </summary>
    private List<Vector2> ballForces;

    private Vector2 forceAppliedAt;
    /// <summary>
    /// It is compared with squared distances, so new points must be more than about 1.22 world
    /// units (the square root of 1.5) apart.
    /// </summary>
    private float minCurveDistance = 1.5f;
    private float speed = 16f;

    private Vector2 lastForce;
    private Vector3 shadpos;

    private bool dragging;
    private bool kicked;

    private Transform ballShadow;

    private TrailRenderer trailRenderer;

    private float heightTime;

    private GameTimer timer;

    private LoadScene levelManager;
    /// <summary>
    /// Target x-scale that the metre eases toward every frame.
    /// </summary>
    private float fillAmount = 1f;
    private PopUpBox box;
    private GameObject pauseScreen;
    private Animator strikerAnim;
    private Collider2D ballColl;
    /// <summary>
    /// Cleared once step one is scored, so no kick is taken until StepTwo sets it again.
    /// </summary>
    private bool active = true;

    // Use this for initialization
    void Start()
    {

        goalParticleSystem = goalParticle.GetComponent<ParticleSystem>();

        pauseScreen = GameObject.Find("Canvas").transform.Find("Pause").gameObject;

        ball = ballObj.GetComponent<Ball>();
        ballRb2d = ballObj.GetComponent<Rigidbody2D>();

        ballShadow = GameObject.Find("BallShadow").transform;
        ballShadow.gameObject.SetActive(false);

        GameObject trailObj = ballObj.transform.GetChild(0).gameObject;

        trailRenderer = trailObj.GetComponent<TrailRenderer>();

        levelManager = GameObject.Find("Level Manager").GetComponent<LoadScene>();

        box = GameObject.Find("TutorialPopUp").GetComponent<PopUpBox>(); 

        strikerAnim = striker.GetComponent<Animator>();

        // A first run starts step one. A returning player goes straight to the pre-match sequence
        // with the metre emptied and its target at 1.5, so it visibly fills.
        if (!PersistedData.HasKey("PlayedTutorial"))
        {
            
            Invoke("StepOne", 1f);
            StepByStep.Play();
            StepByStep.transform.GetChild(0).GetComponent<Text>().text = LocalizationManager.GetTermTranslation("HOW TO PLAY 1 OF 3");
        }
        else
        {
            step = 5;
            Invoke("PrepareToStartTwo", 1f);
            strikerTeam.text = TeamSelect.selectedStriker.teamName;
            defenderTeam.text = TeamSelect.selectedDefender.teamName;
            vsTeamPanel.SetActive(true);
            goalie.Play();
            goalie.anim.SetBool("Talking", true);
            StepByStep.gameObject.SetActive(false);
            SoundManager.instance.PlaySingle(cheerSound);
            SoundManager.instance.fadeOut();
            metre.parent.gameObject.SetActive(true);

            Vector3 metr = metre.localScale;
            metr.x = 0f;
            metre.localScale = metr;

            fillAmount = 1.5f;
            pauseButton.SetActive(true);
        }

    }

    void Update()
    {

        // Drag input is taken only while no shot is in flight, before step 3 and while input is
        // active.
        if (!kicked && step < 3 && active)
        {

            Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            if (Input.GetMouseButtonDown(0))
            {

                dragging = true;

                dragPath = new List<Vector2>();
                dragPath.Add(mousePos);

            }
            else if (Input.GetMouseButtonUp(0))
            {

                dragging = false;

                dragPath.Add(mousePos);

                // A kick needs at least three points (the press, one sampled point and the
                // release), and the first sampled point must lie above the press, so only upward
                // drags shoot.
                if (dragPath.Count > 2)
                {

                    if (dragPath.First().y < dragPath[1].y)
                    {


                        CalculateBallCurve();

                        kicked = true;
                        Defender.hit = false;
                        Goalie.hit = false;
                        ball.hitPost = false;
                        heightTime = 0;
                        ballShadow.gameObject.SetActive(true);

                        ball.startVel = lastForce;
                        ball.endVel = ballForces.Last();

                        SoundManager.instance.PlaySingle(kickSound);

                        strikerAnim.SetTrigger("Kick");

                    }
                }
            }
            else if (dragging)
            {

                Vector2 lastPos = dragPath.Last();
                Vector2 drawPos = mousePos;

                if ((drawPos - lastPos).sqrMagnitude > minCurveDistance)
                {

                    dragPath.Add(drawPos);

                }

                trailRenderer.time = 0f;
            }
        }
        else if(kicked)
        {

            // A tap during a shot cancels it and immediately starts a new drag from the tap
            // position.
            if (Input.GetMouseButtonDown(0))
            {

                Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                Deactivate();
                Reset();

                trailRenderer.time = 0f;

                dragging = true;

                dragPath = new List<Vector2>();
                dragPath.Add(mousePos);
            }
        }
        else
        {
            Reset();
        }

        // With height curve value h, the shadow sits h below the ball and h/2 to its right, and
        // the ball scales to 0.4 + h/7; for example, h = 0.7 gives scale 0.5.
        shadpos = ballRb2d.position;
        shadpos.y = ballRb2d.position.y - ac.Evaluate(heightTime);

        shadpos.x = ballRb2d.position.x + ac.Evaluate(heightTime) / 2f;

        ballRb2d.transform.localScale = Vector3.one * (0.4f + ac.Evaluate(heightTime) / 7f);

        ballShadow.position = Vector3.Lerp(ballShadow.position, shadpos, Time.deltaTime * 50);

        // The curve is sampled at half of real time, so after two seconds it is read at 1.
        heightTime += Time.deltaTime * 0.5f;

        Vector3 met = metre.localScale;
        met.x = Mathf.Lerp(met.x, fillAmount, Time.deltaTime);
        metre.localScale = met;

    }

    /// <summary>
    /// While drag is below 2, each physics step after the ball has moved beyond minCurveDistance
    /// from the kick point re-steers it. Once drag is 2 or more, the shot resets as soon as speed
    /// falls below 0.5.
    /// </summary>
    void FixedUpdate()
    {

        if (kicked)
        {
            if (ballRb2d.drag < 2f)
            {

                if ((ballRb2d.position - forceAppliedAt).sqrMagnitude > minCurveDistance)
                {

                    Vector2 blendedForce = ballForces.Last();

                    trailRenderer.time = 0.3f;

                    // The net push is (last direction - first direction) * 72. A straight drag,
                    // where both directions match, therefore adds nothing, while a curved drag
                    // bends the ball; velocity is then capped at 16.
                    ballRb2d.AddForce(-lastForce * (speed * 4.5f));
                    ballRb2d.AddForce(blendedForce * (speed * 4.5f));

                    ballRb2d.velocity = Vector3.ClampMagnitude(ballRb2d.velocity, speed);
                }

            }
            else if(ballRb2d.velocity.magnitude < 0.5f){
                Reset();
            }
        }
    }

    /// <summary>
    /// Puts the ball at the striker and turns each drag segment into a unit direction. The first
    /// direction is fired as an impulse of size speed, and the ball is nudged a third of a unit
    /// along it.
    /// </summary>
    void CalculateBallCurve()
    {
        if (dragPath.Count < 2)
            return;

        ballForces = new List<Vector2>();

        Vector3 pos = ballObj.transform.position;
        pos.x = striker.position.x;
        pos.y = striker.position.y;
        ballObj.transform.position = pos;

        ballObj.SetActive(true);

        Vector2 start = dragPath.First();
        Vector2 lastPos = start;

        for (int i = 1; i < dragPath.Count; i++)
        {

            Vector2 point = dragPath[i];

            Vector2 force = point - lastPos;

            ballForces.Add(force.normalized);

        }

        // The start point that FixedUpdate measures travel from before it begins steering.
        forceAppliedAt = ballRb2d.position;
        ballRb2d.AddForce(ballForces.First() * speed, ForceMode2D.Impulse);

        Vector3 separate = new Vector3(ballForces.First().x, ballForces.First().y, 0);
        ballObj.transform.position = pos + separate / 3;

        lastForce = ballForces.First();

        ballForces.RemoveAt(0);

    }

    public void Deactivate()
    {
        dragPath = new List<Vector2>();
    }

    /// <summary>
    /// Clears both lists, ends the shot and hides the shadow, then lets Ball reset its own state.
    /// </summary>
    public void Reset()
    {

        dragPath = new List<Vector2>();
        ballForces = new List<Vector2>();

        kicked = false;
        ballShadow.gameObject.SetActive(false);

        ball.Reset();
    }

    void StepOne()
    {
        upHand.play = true;
        straightBall.Play();
        SoundManager.instance.PlaySingle(popUpSound);
    }

    void StepTwo()
    {
        active = true;
        curveHand.play = true;
        curveBall.Play();
        SoundManager.instance.PlaySingle(popUpSound);
        foreach (Animator anim in defenders.transform.GetComponentsInChildren<Animator>())
        {
            anim.SetBool("Standing", true);
        }
    }

    /// <summary>
    /// A Ball-tagged collider moves the goal particles to its x position and plays them.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {

        if ("Ball" == other.tag)
        {
            ballColl = other;
            Vector3 vec = goalParticle.transform.position;
            vec.x = ballColl.transform.position.x;
            goalParticle.transform.position = vec;
            goalParticleSystem.Play();
        }
    }

    /// <summary>
    /// Runs for any collider inside this trigger on each physics step it stays there, ending the
    /// shot at once and scoring the current step.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        Deactivate();
        Reset();

        trailRenderer.time = 0f;

        upHand.gameObject.SetActive(false);

        SoundManager.instance.PlaySingle(scoreSound);
        SoundManager.instance.PlaySingle(netSwoosh);

        box.SetPositionAndPlay(transform.position, "WOW!");

        // Step one brings in the defenders, turns off input and starts StepTwo a second later.
        if (step == 1)
        {

            AnalyticsManager.CustomEvent("tutorial.step1.complete", new Dictionary<string, object>() { });

            Invoke("StepTwo", 1f);

            defenders.Play();

            foreach (Animator anim in defenders.transform.GetComponentsInChildren<Animator>())
            {
                anim.SetBool("Standing", false);
            }

            straightBall.Reverse();

            StepByStep.transform.GetChild(0).GetComponent<Text>().text = LocalizationManager.GetTermTranslation("HOW TO PLAY 2 OF 3");

            step++;
            active = false;

        }
        else if (step == 2)
        {

            // Step two sends the defenders away, mirrors their sprites, shows the metre with a
            // target of half and asks "are you ready" after two seconds.
            AnalyticsManager.CustomEvent("tutorial.step2.complete", new Dictionary<string, object>() { });

            metre.parent.gameObject.SetActive(true);

            defenders.Reverse();
            curveBall.Reverse();

            foreach (Animator anim in defenders.transform.GetComponentsInChildren<Animator>())
            {
				anim.SetBool("Standing", false);
				anim.transform.localScale = new Vector3(-0.5f, 0.5f, 1f);
			}

            curveHand.gameObject.SetActive(false);
            Invoke("AreYouReady", 2f);
            fillAmount = 0.5f;
            timeLeft.Play();
            StepByStep.transform.GetChild(0).GetComponent<Text>().text = LocalizationManager.GetTermTranslation("HOW TO PLAY 3 OF 3");
            step++;
            SoundManager.instance.PlaySingle(popUpSound);
        }


    }

    void AreYouReady()
    {
        areYouReady.Play();
        SoundManager.instance.PlaySingle(popUpSound);
        striker.gameObject.SetActive(false);
        striker2.gameObject.SetActive(true);
        imReady.Play();
    }

    /// <summary>
    /// Marks the tutorial as played, swaps back to the first striker, shows the team names and
    /// starts PrepareToStartTwo after one second.
    /// </summary>
    public void PrepareToStart()
    {

        striker.gameObject.SetActive(true);
        striker2.gameObject.SetActive(false);

        strikerTeam.text = TeamSelect.selectedStriker.teamName;
        defenderTeam.text = TeamSelect.selectedDefender.teamName;
        vsTeamPanel.SetActive(true);

		Invoke("PrepareToStartTwo", 1f);

        SoundManager.instance.PlaySingle(cheerSound);
        SoundManager.instance.fadeOut();
        PersistedData.SetData("PlayedTutorial", "true");
        areYouReady.Reverse();
        timeLeft.Reverse();

        goalie.Play();
        goalie.anim.SetBool("Talking", true);

        StepByStep.Reverse();
        SoundManager.instance.PlaySingle(readySound);
        AnalyticsManager.CustomEvent("tutorial.step3.complete", new Dictionary<string, object>() { });
    }

    public void PrepareToStartTwo()
    {
        Invoke("PrepareToStartThree", 1f);
        PersistedData.SetData("PlayedTutorial", "true");
        getReady.Play();
        SoundManager.instance.PlaySingle(whistleSound);

        // Raises the 0.5 target left by step two to 1.5; the returning-player path already set
        // 1.5.
        if (fillAmount < 1)
        {
            fillAmount = 1.5f;
        }

    }

    public void PrepareToStartThree()
    {
        Invoke("StartGame", 1f);
        PersistedData.SetData("PlayedTutorial", "true");
        goalie.PlayThrough();
        getReady.Reverse();
        pauseButton.SetActive(true);
    }

    /// <summary>
    /// The tutorial scene, including this object, is unloaded only after the game scene has
    /// finished loading.
    /// </summary>
    IEnumerator WaitForLevel()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync("Game Scene", LoadSceneMode.Additive);
        yield return async;
        SceneManager.UnloadScene("Tutorial");
    }


    void StartGame()
    {

        levelManager.levelToLoad = "Game Scene";
        StartCoroutine(WaitForLevel());

    }

    /// <summary>
    /// When the app is paused the pause screen is shown; on resume only the flag is cleared and the
    /// screen stays up.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        paused = pauseStatus;
        if (paused)
        {
            PauseGame();
        }
    }

    public void PauseGame()
    {
        pauseScreen.SetActive(true);
    }

}

/*
 * Slides a transform between its placed local position and an offset start point, then stops its
 * own Update on arrival. InitialSetUp turns the relative startPos into an absolute point, moves
 * the object there and hides it. Play brings it back to where it was placed, and Reverse sends it
 * to the start point. PlayThrough carries it past its current spot by the same offset. Each of
 * these re-enables the component, resets the curve timer and clears an optional Animator's
 * Standing flag while moving.
 */
using UnityEngine;

public class LerpFromPosition : MonoBehaviour {

    [Tooltip("Should the animation slow to a stop or move at a constant speed")]
    public bool smooth = true;
	[Tooltip("Should the animation play on start (after delay)")]
    public bool playAutomatically;
	[Tooltip("Should the animation be controlled by an animation curve (must de-select smooth!)")]
	public bool curve;
	[Tooltip("Should the affected transform be mirrored when traveling to the right.")]
	public bool mirrorObject;
	[Tooltip("Delay before beginning animation in seconds")]
    public float delay;
	[Tooltip("Movement speed")]
    public float speed = 4f;
    private Vector3 offset;
    [Tooltip("Position to travel from (relative to object's current position.")]
    public Vector3 startPos;
    public AnimationCurve ac;
    Transform trans;
    Vector3 destination;
    Vector3 startDestination;
    public bool activated;
    public bool isButton;
    float timer;
    public Animator anim;

	// Use this for initialization
	void Start () {
        InitialSetUp();
        if (playAutomatically) { Invoke("Play", delay); }
	}

    void InitialSetUp()
    {
        trans = transform;
        // Example: placed at (0,0) with startPos (-300,0), it starts hidden at (-300,0). Play
        // moves it to (0,0), Reverse takes it back to (-300,0), and PlayThrough from (0,0) goes to
        // (300,0).
        offset = startPos;
        destination = trans.localPosition;
        startDestination = destination;
        startPos = trans.localPosition + startPos;
        trans.localPosition = startPos;
        trans.gameObject.SetActive(false);
        
        anim = trans.GetComponent<Animator>();    
    }
	
	// Update is called once per frame
	void Update () {
        // Keeps moving while more than 0.1 units from the target, or in curve mode until the timer
        // reaches 1; smooth is checked first, so it must be off for the curve to apply.
        if (activated && ((!curve && (Vector3.Distance(trans.localPosition, destination) > 0.1f)) || (curve && timer < 1f)))
        {
            if (smooth)
            {
                // Smooth and curve modes use unscaled time, so they still run when the time scale
                // is 0; the constant-speed mode uses scaled time.
                trans.localPosition = Vector3.Lerp(trans.localPosition, destination, Time.unscaledDeltaTime * speed);
            }
            else if (curve){
                // Curve mode always interpolates from startPos, and the timer advances by speed
                // per second, so a speed of 4 finishes in a quarter second.
                trans.localPosition = Vector3.Lerp(startPos, destination, ac.Evaluate(timer));
                timer += Time.unscaledDeltaTime * speed;
            }

            else 
            {
                trans.localPosition -= (trans.localPosition - destination).normalized * Time.deltaTime * speed;
            }
        }
        else
        {
            trans.localPosition = destination;
            // Standing is set on arrival, except on objects flagged as buttons.
            if (anim != null && !isButton) { anim.SetBool("Standing", true); }
            enabled = false;
        }
	}

    public void Clicked()
    {
        Play();
        speed = 10f;
        // Drops the object 40 units after starting, so it slides back up at the raised speed.
        trans.localPosition = trans.localPosition - Vector3.up * 40;
    }

    public void Play()
    {
        enabled = true;
        gameObject.SetActive(true);
        activated = true;
        destination = startDestination;
        checkMirror();
        timer = 0f;
        if (anim != null && !isButton)
        {
            anim.SetBool("Standing", false);
        }
    }

    public void Reverse()
    {
        enabled = true;
        destination = startPos;
        activated = true;
        checkMirror();
        timer = 0f;
        if (anim != null && !isButton) { anim.SetBool("Standing", false); }
    }

    public void PlayThrough()
    {
        enabled = true;
        destination = trans.localPosition - offset;
        activated = true;
        checkMirror();
        timer = 0f;
        if (anim != null && !isButton) { anim.SetBool("Standing", false); }
    }

    public void Toggle()
    {
        // destination equals startPos only after Reverse, so Toggle alternates between showing and
        // hiding.
        if (destination == startPos)
        {
            Play();
        }
        else
        {
            Reverse();
        }
    }

    void checkMirror()
    {
        if (mirrorObject)
        {
            // When the target's x is greater than the current x, the object and its first child
            // get a negative x scale, otherwise a positive one; a child must exist when
            // mirrorObject is on.
            if(destination.x > trans.localPosition.x){
				trans.localScale = new Vector3(-Mathf.Abs(trans.localScale.x), trans.localScale.y, trans.localScale.z);
				trans.GetChild(0).localScale = new Vector3(-Mathf.Abs(trans.GetChild(0).localScale.x), trans.GetChild(0).localScale.y, trans.GetChild(0).localScale.z); 
			}else{
				trans.localScale = new Vector3(Mathf.Abs(trans.localScale.x), trans.localScale.y, trans.localScale.z);
				trans.GetChild(0).localScale = new Vector3(Mathf.Abs(trans.GetChild(0).localScale.x), trans.GetChild(0).localScale.y, trans.GetChild(0).localScale.z);  
			}
        }
    }

	public void startMoving () {
	}

    public void ResetAnimation()
    {
        destination = startDestination;
        trans.localPosition = startPos;
        trans.gameObject.SetActive(false);
        // Cancels any pending Play or Reverse before scheduling a fresh auto-play, so a reset
        // never leaves two plays queued.
        CancelInvoke("Play");
        CancelInvoke("Reverse");
        if (playAutomatically) { Invoke("Play", delay); }
    }
}

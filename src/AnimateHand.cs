/*
 * Loops a sprite and its line renderer through curve-driven motion: while play is set, a 0–1 timer
 * advances each frame by speed and wraps, and three curves sampled at that timer set position,
 * scale and a fade tied to scale.
 */
using UnityEngine;

public class AnimateHand : MonoBehaviour {

    public AnimationCurve sizeCurve;

    public AnimationCurve vertCurve;

    public AnimationCurve horCurve;

    /// <summary>
    /// Set as an offset from the starting position; Start adds origin to it, so afterwards it holds
    /// a world position.
    /// </summary>
    public Vector3 targetPos;

    public float speed;

    public bool play;

    private Transform trans;

    private float timer;

    private Vector3 origin;

    private SpriteRenderer sprite;

    private LineRenderer lr;

    // Use this for initialization
    void Start () {
        trans = transform;

        origin = trans.position;

        targetPos = origin + targetPos;

        sprite = trans.GetComponent<SpriteRenderer>();

        lr = trans.GetComponent<LineRenderer>();

        timer = 0;

        // Alpha is 2 minus the size curve, so size 1 gives full opacity and size 1.5 gives alpha
        // 0.5.
        sprite.color = new Vector4(1, 1, 1, (2 - (sizeCurve.Evaluate(timer))));

        lr.SetColors(new Vector4(1, 1, 1, (2 - (sizeCurve.Evaluate(timer)))), new Vector4(1, 1, 1, (2 - (sizeCurve.Evaluate(timer)))));
    }
	
	// Update is called once per frame
	void Update () {

        if (play)
        {
            timer += (Time.deltaTime * speed);

            if (timer > 1)
            {
                // Resets to 0 rather than subtracting 1, so overshoot is dropped; with speed 0.5
                // one loop lasts about two seconds.
                timer = 0;

            }

            Vector3 pos = trans.position;

            pos = Vector3.Lerp(origin, targetPos, vertCurve.Evaluate(timer));

            // Only y and z keep the lerped value; x becomes the start x plus the horizontal
            // curve's value.
            pos.x = origin.x + horCurve.Evaluate(timer);

            trans.localScale = Vector3.one * sizeCurve.Evaluate(timer);

            

            trans.position = pos;

            sprite.color = new Vector4(1, 1, 1, ( 2 - (sizeCurve.Evaluate(timer))));

            lr.SetColors(new Vector4(1, 1, 1, (2 - (sizeCurve.Evaluate(timer)))), new Vector4(1, 1, 1, (2 - (sizeCurve.Evaluate(timer)))));

        }
    }
}

/*
 * Fades a CanvasGroup in after a set delay; Reverse fades it out and brings it back five seconds
 * later.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeInAtStart : MonoBehaviour {

    public CanvasGroup cg;
    public float fadeSpeed = 1f;

    public float delay;
    bool active;
    bool reverse;

	// Use this for initialization
	void Start () {
        cg.alpha = 0;
        Invoke("Activate", delay);
    }
	
	// Update is called once per frame
	void Update () {
        // Lerping toward the target never quite reaches it, so alpha snaps to 1 above 0.95 and to
        // 0 below 0.05; while both flags are set, the fade-in branch wins.
        if (active && cg.alpha < 0.95f)
        {
            cg.alpha = Mathf.Lerp(cg.alpha, 1f, Time.deltaTime * fadeSpeed);
        }
        else if (active) 
        {
            cg.alpha = 1f;
            active = false;
        }
        else if (reverse && cg.alpha > 0.05f)
        {
            cg.alpha = Mathf.Lerp(cg.alpha, 0f, Time.deltaTime * fadeSpeed);
        }
        else if (reverse)
        {
            cg.alpha = 0f;
            reverse = false;
        }

	}

    void Activate() { 
        active = true; 
    }

    void FadeBackIn() { 
        active = true; 
    }

    public void Reverse()
    {
        reverse = true;
        // Cancelling first means repeated Reverse calls restart the five-second wait instead of
        // stacking fade-ins.
        CancelInvoke("FadeBackIn");
        Invoke("FadeBackIn", 5f);
    }
}

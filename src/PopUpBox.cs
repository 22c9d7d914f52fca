/*
 * Animates a pop-up box from a curve sampled at timer: Play runs timer upward from 0 and Reverse
 * runs it downward from 1. While timer stays above -1, Update samples the curve each frame. By
 * default the box grows from zero scale and fades in. After SetPositionAndPlay it keeps full
 * scale, fades out and drifts up from a given point. Awake must run before SetPositionAndPlay or
 * GetRandomText, because it looks up the child Text they write to.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUpBox : MonoBehaviour {

	Transform trans;
	public AnimationCurve ac;
	public bool resetAfterPlay;//if true and has played then turn the box off.
	public float speed;
	Text text;
	bool reverse;//if true play the animation in reverse
	CanvasGroup cg;
	bool littleBox;
	Vector3 origin;

	/// <summary>
	/// Any value of -1 or below stops Update from changing the box. In reverse, timer keeps falling
	/// until it reaches that range, and forward play only stops there when resetAfterPlay is set.
	/// </summary>
	float timer = -1;//curve to play, -1 for off

	void Awake(){
		trans = transform;
		origin = trans.position;
		cg = trans.GetComponent<CanvasGroup> ();
		text = trans.FindChild ("Text").GetComponent<Text> ();
		littleBox = false;
		cg.alpha = 0;
	}

	void Update () {

		if (timer > -1) { //play animation
			
			if (!reverse) {
				timer += Time.deltaTime*speed;

				// The same frame still applies the curve at -1 before updates stop.
				if (timer > 1f && resetAfterPlay) {
					timer = -1;
				}
			} else {
				timer -= Time.deltaTime*speed;
			}

			//Grow or melt
			if (!littleBox) {
				trans.localScale = Vector3.Lerp (Vector3.zero, Vector3.one, ac.Evaluate (timer));
				cg.alpha = Mathf.Lerp(0,1,ac.Evaluate (timer));
			} else {
				trans.localScale = Vector3.one;
				// Curve value 0 gives alpha 3 and curve value 1 gives 0, so alpha stays at 1 or
				// above until the curve reaches two thirds; a curve value of 0.5 gives 1.5.
				cg.alpha = Mathf.Lerp (3, 0, ac.Evaluate (timer));
				// Lerps from the current position rather than from origin, so the box eases toward
				// half a unit above origin over several frames.
				trans.position = Vector3.Lerp (trans.position, origin + Vector3.up/2f, ac.Evaluate (timer));
			}
		} 
	}

	public void Play(){
		timer = 0;
		reverse = false;
	}

	public void Reverse(){
		timer = 1;
		reverse = true;
	}

	/// <summary>
	/// Switches the box into little-box mode for good and sets origin to the given point. An empty
	/// string picks a random phrase; a supplied string is shown in red.
	/// </summary>
	public void SetPositionAndPlay(Vector3 pos, string str = ""){
		trans = transform;
		littleBox = true;
		trans.position = pos;
		origin = pos;
		if (str == string.Empty) {
			GetRandomText ();
		} else {
			text.text = str;
            text.color = Color.red;
		}
		Play ();
	}

	void GetRandomText(){
		// The integer Random.Range excludes its upper bound, so rand is 0 to 4 and the default
		// branch is not reached.
		int rand = Random.Range (0, 5) ;
        string str;
        Color color;
        switch (rand){
            case 0:
                color = ConvertColor(80,174,138);
                str = I2.Loc.LocalizationManager.GetTermTranslation("NICE!");
                break;
            case 1:
                color = ConvertColor(80, 174, 138);
                str = I2.Loc.LocalizationManager.GetTermTranslation("SUPER!");
                break;
            case 2:
                color = ConvertColor(80, 174, 138);
                str = I2.Loc.LocalizationManager.GetTermTranslation("GREAT!");
                break;
            case 3:
                color = Color.red;
                str = I2.Loc.LocalizationManager.GetTermTranslation("SWEET!");
                break;
            case 4:
                color = Color.red;
                str = I2.Loc.LocalizationManager.GetTermTranslation("COOL!");
                break;
            default:
                color = Color.red;
                str = I2.Loc.LocalizationManager.GetTermTranslation("GOAL!");
                break;
        }

        // Uses the NICE! term when the chosen term has no translation text.
        if (str == string.Empty)
        {
            str = I2.Loc.LocalizationManager.GetTermTranslation("NICE!");
        }

        text.color = color;
        text.text = str;
    }

    /// <summary>
    /// Turns 0–255 channels into Unity's 0–1 range; 80, 174, 138 becomes about 0.31, 0.68, 0.54.
    /// </summary>
    private Color ConvertColor(float r, float g, float b)
    {
        r /= 255;
        g /= 255;
        b /= 255;

        return new Color(r, g, b);
    }
}

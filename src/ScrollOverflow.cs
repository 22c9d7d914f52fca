/*
 * Makes a text label that overflows its mask scroll left and back. On enable, UpdateText narrows
 * the mask to leave room for the value label and sets a scroll target. Play and Reverse then
 * alternate every three seconds. Awake stores the original positions and sizes, and OnDisable
 * restores them.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollOverflow : MonoBehaviour {

	public RectMask2D mask;
	public Text value;

	Text textObj;
	RectTransform rectTransform;
	Vector2 scrollPos;
	Vector2 origin;
	Vector2 originSize;
	Vector2 maskOrigin;
	bool play;//play the entrance
	bool reverse;//reverse the play
	float timer;

	string myText;

	void Awake () 
	{
		textObj = GetComponent<Text> ();
		rectTransform = GetComponent<RectTransform> ();
		origin = rectTransform.anchoredPosition;
		originSize = mask.rectTransform.sizeDelta;
		maskOrigin = mask.rectTransform.anchoredPosition;
		myText = textObj.text;
	}

    void OnEnable(){
		// Play starts after three seconds; from then on, Play and Reverse schedule each other
		// until OnDisable cancels both.
		Invoke ("UpdateText", 0.01f);
		Invoke ("Play", 3.0f);
    }

	void UpdateText(){
		if (myText != textObj.text) {
			myText = textObj.text;
			origin = rectTransform.anchoredPosition;
			originSize = mask.rectTransform.sizeDelta;
			maskOrigin = mask.rectTransform.anchoredPosition;
		}

		// This works out to value.preferredWidth + 10. A value width of 40 makes the mask 50
		// narrower and moves it 25 left.
		float dif = originSize.x - (originSize.x - value.preferredWidth - 10);//mask size minus text size
		mask.rectTransform.sizeDelta = new Vector2 (originSize.x - value.preferredWidth-10, originSize.y);
		mask.rectTransform.anchoredPosition = maskOrigin - Vector2.right * (dif / 2);
		// scrollPos starts at zero and is reset on disable, so its x becomes minus the overflow:
		// text 300 wide in a 250-wide mask gives -50.
		if (textObj.preferredWidth > mask.canvasRect.width) {
			scrollPos.x -= textObj.preferredWidth - mask.canvasRect.width;
		}
	}

	void OnDisable(){
		CancelInvoke ("Play");
		CancelInvoke ("Reverse");
		play = false;
		reverse = false;
		timer = 0;
		mask.rectTransform.sizeDelta = originSize;
		rectTransform.anchoredPosition = origin;
		mask.rectTransform.anchoredPosition = maskOrigin;
		scrollPos = Vector3.zero;
    }

    void Update () {

		if (play) {
			timer += Time.deltaTime;
			// Lerp clamps timer at 1, so the move finishes in one second and holds for the rest of
			// the three-second interval.
			rectTransform.anchoredPosition = Vector2.Lerp (origin, scrollPos,timer);
		} else if(reverse){
			timer += Time.deltaTime;
			rectTransform.anchoredPosition = Vector2.Lerp(scrollPos, origin, timer);
		}
	}

	void Play(){
		play = true;
		reverse = false;
		timer = 0;
		Invoke ("Reverse", 3.0f);
	}

	void Reverse(){
		play = false;
		reverse = true;
		timer = 0;
		Invoke ("Play", 3.0f);
	}

}

using UnityEngine;
using UnityEngine.UI;

public class GameTimer : MonoBehaviour {

	private Image slider;
	private float sliderWidthRatio;

	public float defaultTime = 5f;
	public float remainingTime = 5f;
	private bool running = true;

	//Ran on every enable
	void OnEnable () {
		slider = GameObject.Find("TimerSlider").GetComponent<Image>();
	}

	//Ran after every awake
	void Start () {

		float width = slider.rectTransform.rect.width;
		sliderWidthRatio = width / defaultTime;

		Reset ();
		slider.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, remainingTime * sliderWidthRatio);

	}

	//Ran every frame
	void Update () {
		if (running)
		{
			remainingTime = Mathf.Max(0, remainingTime - Time.deltaTime);
			slider.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, remainingTime * sliderWidthRatio);
		}
	}

	//Reset the timer
	public void Reset()
	{
		running = false;
		remainingTime = defaultTime;
	}

	//Pause the timer
	public void Pause()
	{
		running = false;
	}

	//Unpause the timer
	public void Unpause()
	{
		running = true;
	}
}

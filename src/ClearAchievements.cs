using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;

public class ClearAchievements : MonoBehaviour {

	public AudioClip success;
	public AudioClip fail;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void Clicked(){
		GameCenterPlatform.ResetAllAchievements((bool resetResult) => {
			if (resetResult) {
				SoundManager.instance.PlaySingle (success);
			} else {
				SoundManager.instance.PlaySingle (fail);
			}
		});
        PlayerPrefs.DeleteAll();
    }
}

/*
 * Swaps an Image between on and off sprites, based on a bool stored under the soundOn key, and
 * starts music through SoundManager. A missing key is stored as false.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleSprite : MonoBehaviour {
	public Image sprite;
	public Sprite on;
	public Sprite off;
	public string soundOn;
	private bool onOff = true;//turn off setup

	void Awake(){
		if (soundOn != string.Empty) {
			//Check for data
			if (PersistedData.HasKey (soundOn)) {
				onOff = bool.Parse (PersistedData.GetData (soundOn));
			} else {
				onOff = false;
				PersistedData.SetData (soundOn, "false");
			}
        }
		changeSprite ();
    }

    void OnEnable()
    {
		if (soundOn != string.Empty) {			
			onOff = bool.Parse (PersistedData.GetData (soundOn));
		} 
		changeSprite ();
	}

    public void Toggle()
    {
        onOff = !onOff;
        changeSprite();

        // An empty key skips saving.
        if (soundOn.Length > 0)
        {
            StatTracker.saveValue(soundOn, onOff.ToString());
        }
	}

	void changeSprite(){
		if (onOff) {
			sprite.sprite = on;

			if (SoundManager.instance) {
				// Music starts only when it is not already playing and the Game Scene is not
				// loaded.
				if (!SoundManager.instance.musicSource.isPlaying &&
                    UnityEngine.SceneManagement.SceneManager.GetSceneByName("Game Scene").isLoaded == false) {
					SoundManager.instance.PlayMusic ();
				}
			}

		} else {
			sprite.sprite = off;
			if (SoundManager.instance) {
				SoundManager.instance.PlayMusic ();
			}
		}
	}
}

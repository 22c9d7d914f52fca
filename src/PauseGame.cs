using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseGame : MonoBehaviour {

	public AudioClip button;

	GameManager gm;
	LoadScene ls;

	//Pause Game on Load
	void OnEnable(){
		ls = GameObject.Find("Level Manager").GetComponent<LoadScene>();
		Time.timeScale = 0;

		if (SceneManager.GetSceneByName ("Game Scene").isLoaded) {
			gm = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		}

		//Play Sound
		SoundManager.instance.PlaySingle(button);

        //Analytics
        AnalyticsManager.CustomEventSimpleStatic("game_pause_button.pressed");

        //Stop Recording
        ReplayManager.PauseRecording();
    }

    /// <summary>
    /// Unpause on disable
    /// </summary>
    void OnDisable () {

        if (SceneManager.GetSceneByName ("Game Scene").isLoaded)
        {
            ReplayManager.ResumeRecording();
        }     

        Time.timeScale = 1;
	}

	/// <summary>
	/// Unload all and load to main menu
	/// </summary>
	public void GoHome(){

		ReplayManager.StopRecording();

		//Reset game difficulty
		if (gm)
			gm.resetDifficulty ();

        //Unload Game Scene
        if (SceneManager.GetSceneByName ("Game Scene").isLoaded)
            ls.UnloadScene();

        //If the Tutorial scene is loaded then unload it
        if (SceneManager.GetSceneByName ("Tutorial").isLoaded)
            SceneManager.UnloadScene("Tutorial");
    }

    /// <summary>
    /// Sound on click
    /// </summary>
    public void Clicked(){
		SoundManager.instance.PlaySingle (button);
	}
}

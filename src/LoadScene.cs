using UnityEngine;
using UnityEngine.SceneManagement;

/**
 * Opens the play scene on top of the menu and closes it again. levelToLoad
 * starts at the tutorial, which swaps itself for the Game Scene once played.
 */
public class LoadScene : MonoBehaviour {
	/** Name of the scene the Play button opens */
	public string levelToLoad = "Tutorial";

	/** Opens levelToLoad beside the scenes already loaded (menu Play button) */
	public void LoadLevel() {
		SceneManager.LoadSceneAsync(this.levelToLoad, LoadSceneMode.Additive);
	}

	/** Closes levelToLoad */
	public void UnloadScene() {
		SceneManager.UnloadScene(this.levelToLoad);
	}
}

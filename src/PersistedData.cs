using UnityEngine;

/**
 * Keeps the game's saved data: every value is a string stored in PlayerPrefs under
 * the key name the scripts use, and is written to disk as soon as it is set.
 */
public static class PersistedData {

	/** Returns the string saved under key, or an empty string when nothing is saved */
	public static string GetData(string key) {
		return PlayerPrefs.GetString(key);
	}

	/** Saves value under key and writes it out at once */
	public static void SetData(string key, string value) {
		PlayerPrefs.SetString(key, value);
		PlayerPrefs.Save();
	}

	/** Whether a value has been saved under key */
	public static bool HasKey(string key) {
		return PlayerPrefs.HasKey(key);
	}
}

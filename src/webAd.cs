/*
 * One ad loaded from JSON or from the fallback; its strings default to empty, and sprite is filled
 * once its image loads.
 */
using UnityEngine;

public class webAd{

	public int id;

	public string text = string.Empty;
	public string iosUrl = string.Empty;
	public string androidUrl = string.Empty;
	public string icon = string.Empty;

	public Sprite sprite;

}

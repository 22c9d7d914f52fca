/*
 * Fallback ad set in the inspector, with text, a sprite and a store link for each platform.
 */
using UnityEngine;

[System.Serializable]
public class gameAd{

	public string text;
	public Sprite image;
	public string iphoneLink;
	public string androidLink;

}

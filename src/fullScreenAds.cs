/*
 * Serializable holder for a full-screen ad: its sprite, one store link per platform, and its image
 * name or URL.
 */
using UnityEngine;

[System.Serializable]
public class fullScreenAds
{
    public Sprite sprite;
    public string iosUrl = string.Empty;
    public string androidUrl = string.Empty;
    public string image = string.Empty;
}

// Stand-in for the native share sheet plugin: prints the text that would be shared with a screenshot.
using UnityEngine;

public class NativeShare
{
	public void ShareScreenshotWithText(string text)
	{
		Debug.Log("Share: " + text);
	}
}

// Stand-in for the phone's share sheet: prints what is shared.
using UnityEngine;

public static class SocialConnector
{
	public static void Share(string text, string url, string imagePath)
	{
		Debug.Log("Share: " + text + " " + url + " [" + imagePath + "]");
	}
}

// Stand-in for the renderer's screen capture: writes a blank placeholder image and hands back its path.
using System;
using System.IO;
using UnityEngine;

public class ScreenShot
{
	public static readonly ScreenShot Instance = new ScreenShot();

	public void Take(Action<string> callback)
	{
		var path = Path.Combine(Application.persistentDataPath, "screenshot.png");
		File.WriteAllBytes(path, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP4//8/AwAI/AL+eMSysAAAAABJRU5ErkJggg=="));
		callback(path);
	}
}

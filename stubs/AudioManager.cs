// Stand-in for the sound device: plays nothing while muted, prints what starts and stops.
using UnityEngine;

public class AudioManager
{
	public static readonly AudioManager Instance = new AudioManager();
	public bool MuteMode;

	public void PlayBgm(string name)
	{
		if (!MuteMode)
		{
			Debug.Log("BGM play " + name);
		}
	}

	public void StopBgmImmediately()
	{
		Debug.Log("BGM stop");
	}
}

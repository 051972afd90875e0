// Stand-in for the notice server: the notice is the file notice.txt in persistentDataPath, where
// there is one (the setting GAME_DATA_DIR points it at this machine).
using System;
using System.IO;
using UnityEngine;

public class ServerNotice
{
	public static readonly ServerNotice Instance = new ServerNotice();

	public void CheckServerNotice(Action<bool> callback)
	{
		var path = Path.Combine(Application.persistentDataPath, "notice.txt");
		if (File.Exists(path))
		{
			DialogManager.Instance.ShowSubmitDialog(File.ReadAllText(path).Trim(), result => callback(true));
		}
		else
		{
			callback(false);
		}
	}
}

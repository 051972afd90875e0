// Stand-in for the phone's native dialogs: prints each dialog with its labels and keeps it open;
// open dialogs stack, and Answer goes to the newest.
using System;
using System.Collections.Generic;
using UnityEngine;

public class DialogManager
{
	public static readonly DialogManager Instance = new DialogManager();
	public readonly List<Action<bool>> open = new List<Action<bool>>();
	private string decide = "OK", cancel = "Cancel", close = "Close";

	public void SetLabel(string decide, string cancel, string close)
	{
		this.decide = decide;
		this.cancel = cancel;
		this.close = close;
	}

	public void ShowSelectDialog(string message, Action<bool> callback) => ShowSelectDialog(null, message, callback);

	public void ShowSelectDialog(string title, string message, Action<bool> callback)
	{
		Show(title, message, "[" + decide + "] [" + cancel + "]", callback);
	}

	public void ShowSubmitDialog(string message, Action<bool> callback) => ShowSubmitDialog(null, message, callback);

	public void ShowSubmitDialog(string title, string message, Action<bool> callback)
	{
		Show(title, message, "[" + close + "]", result => callback(true));
	}

	private void Show(string title, string message, string buttons, Action<bool> callback)
	{
		Debug.Log("== Dialog ==" + (title == null ? "" : "\n" + title) + "\n" + message + "\n" + buttons);
		open.Add(callback);
	}

	// The player's answer: decide (true) or cancel (false) on the newest open dialog.
	public void Answer(bool decided)
	{
		if (open.Count > 0)
		{
			var callback = open[open.Count - 1];
			open.RemoveAt(open.Count - 1);
			callback(decided);
		}
	}
}

// Stand-in for the phone's local notifications: keeps the registered list and prints each one.
using System.Collections.Generic;
using UnityEngine;

public static class Notification
{
	public static readonly List<(int id, double seconds, string message)> registered = new List<(int, double, string)>();

	public static void ResetAllLocalNotifications()
	{
		registered.Clear();
	}

	public static void RegisterLocalNotification(int id, double seconds, string message)
	{
		registered.Add((id, seconds, message));
		Debug.Log("Notification " + id + " in " + (long)seconds + "s: " + message);
	}
}

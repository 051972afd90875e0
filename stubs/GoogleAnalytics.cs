// Stand-in for the analytics service: prints the page sent.
using UnityEngine;

public static class GoogleAnalytics
{
	public static void Send(string page)
	{
		Debug.Log("Analytics " + page);
	}
}

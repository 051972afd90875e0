/*
 * Calls an action after a delay through a coroutine on a shared component, which is made on a new
 * InstantTimer object when no active one exists.
 */
using System;
using System.Collections;
using UnityEngine;

public class InstantTimer : MonoBehaviour
{
	public static InstantTimer Instance
	{
		get
		{
			return FindObjectOfType<InstantTimer>() ?? new GameObject("InstantTimer").AddComponent<InstantTimer>();
		}
	}

	public void Wait(float seconds, Action action)
	{
		this.StartCoroutine(this.WaitAndCall(seconds, action));
	}

	private IEnumerator WaitAndCall(float seconds, Action action)
	{
		yield return new WaitForSeconds(seconds);
		action();
	}
}

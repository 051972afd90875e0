/*
 * Input panel for a transfer code. Line breaks typed into the field are removed, and OK passes the
 * text to DataTransferManager.GetData, then destroys the panel, as Cancel does.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DataTransferCodeInputPanel : MonoBehaviour
{
	public InputField inputField;

	public void OnTextChange()
	{
		if(inputField.text.Contains("\r") || inputField.text.Contains("\n"))
		{
			inputField.text = inputField.text.Replace("\r", string.Empty).Replace("\n", string.Empty);
			this.StartCoroutine(this.DeselectInputField());
		}
	}

	/// <summary>
	/// Turns the field off and back on across two frames, which ends editing after a line break.
	/// </summary>
	private IEnumerator DeselectInputField()
	{
		yield return null;
		inputField.gameObject.SetActive(false);
		yield return null;
		inputField.gameObject.SetActive(true);
	}
	
	public void OnButtonClick(string buttonName) {
		switch (buttonName)
		{
			case "ok":
				FindObjectOfType<DataTransferManager>().GetData(inputField.text);
				Destroy(gameObject);
				break;

			case "cancel":
				Destroy(gameObject);
				break;
		}
	}
}

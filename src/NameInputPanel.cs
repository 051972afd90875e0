/*
 * Answers the name panel's buttons: ok saves the typed name on the Player and closes the panel,
 * while cancel only closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class NameInputPanel : MonoBehaviour
{
	public InputField inputField;

	public void OnButtonClick(string buttonName)
	{
		switch (buttonName)
		{
			case "ok":
				FindObjectOfType<Player>().SetPlayerName(inputField.text);
				Destroy(gameObject);
				break;

			case "cancel":
				Destroy(gameObject);
				break;
		}
	}
}

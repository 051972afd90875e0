/*
 * Keeps the creature's type and name in PlayerPrefs. A missing type marks a new creature, so Start
 * records NORMAL and asks AppManager for its new-creature dialog. An empty or missing name reads
 * as the default name, and setting a name saves it at once.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
	public enum TYPE
	{
		NONE,
		NORMAL,
	}

	public const string PLAYER_TYPE_SAVE_KEY = "PLAYER_TYPE_SAVE_KEY";
	public const string PLAYER_NAME_SAVE_KEY = "PLAYER_NAME_SAVE_KEY";

	void Start()
	{
		// A new creature arrives; the scene puts this before AppManager, whose Start then sets NEW.
		if (GetPlayerType() == TYPE.NONE)
		{
			PlayerPrefs.SetInt(PLAYER_TYPE_SAVE_KEY, (int)TYPE.NORMAL);
			FindObjectOfType<AppManager>().ShowNewDialog();
		}
	}

	public TYPE GetPlayerType()
	{
		return (TYPE)PlayerPrefs.GetInt(PLAYER_TYPE_SAVE_KEY, (int)TYPE.NONE);
	}

	public string GetPlayerName()
	{
		var playerName = PlayerPrefs.GetString(PLAYER_NAME_SAVE_KEY, string.Empty);
		return playerName == string.Empty ? Define.DEFAULT_PLAYER_NAME : playerName;
	}

	public void SetPlayerName(string playerName)
	{
		PlayerPrefs.SetString(PLAYER_NAME_SAVE_KEY, playerName);
		PlayerPrefs.Save();
	}
}

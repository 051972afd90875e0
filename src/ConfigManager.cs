/*
 * Stores each on/off setting in PlayerPrefs under one key per enum value and applies it to
 * AudioManager. Start applies every value once, so saved settings take effect at launch; toggling
 * saves and then applies again.
 */
using System;
using UnityEngine;

public class ConfigManager : MonoBehaviour
{
	public enum TYPE
	{
		SOUND,
	}

	private const string CONFIG_SAVE_KEY = "CONFIG_SAVE_KEY";
	
	// Use this for initialization
	void Start () {

		TYPE[] values = (TYPE[])Enum.GetValues(typeof(TYPE));
		foreach(var type in values)
		{
			this.OnConfigFlagChange(type);
		}
	}

	public bool GetConfigFlag(TYPE type)
	{
		// A missing key reads as 0, so a setting starts false; for SOUND, true means muted.
		return PlayerPrefs.GetInt(this.GetConfigSaveKey(type), 0) == 1;
	}

	public void ToggleConfigFlag(TYPE type)
	{
		var val = this.GetConfigFlag(type) ? 0 : 1;
		PlayerPrefs.SetInt(this.GetConfigSaveKey(type), val);
		PlayerPrefs.Save();

		this.OnConfigFlagChange(type);
	}

	private string GetConfigSaveKey(TYPE type)
	{
		return CONFIG_SAVE_KEY + type.ToString();
	}

	private void OnConfigFlagChange(TYPE type)
	{
		switch(type)
		{
			case TYPE.SOUND:
				if(this.GetConfigFlag(type))
				{
					AudioManager.Instance.MuteMode = true;
					AudioManager.Instance.StopBgmImmediately();
				}
				else
				{
					AudioManager.Instance.MuteMode = false;
				}
				break;
		}
	}
}

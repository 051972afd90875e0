/*
 * Keeps the chosen background music as a saved index into bgmNameList, and plays, labels or
 * advances it; any index at or past the end of the list means music is off.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class BgmManager : MonoBehaviour
{
	public List<string> bgmNameList = new List<string>();

	private const string CURRENT_BGM_INDEX_SAVE_KEY = "CURRENT_BGM_INDEX_SAVE_KEY";

	public void PlayCurrentBgm()
	{
		var index = GetCurrentBgmIndex();
		if(bgmNameList.Count > index)
		{
			AudioManager.Instance.PlayBgm(bgmNameList[index]);
		}
		else
		{
			AudioManager.Instance.StopBgmImmediately();
		}
	}

	private int GetCurrentBgmIndex()
	{
		return PlayerPrefs.GetInt(CURRENT_BGM_INDEX_SAVE_KEY, 0);
	}

	public string GetCurrentBgmNoText()
	{
		var index = GetCurrentBgmIndex();
		if(bgmNameList.Count > index)
		{
			return (index+1).ToString();
		}
		
		return "OFF";
	}

	public void ProgressCurrentBgmIndex()
	{
		var newIndex = GetCurrentBgmIndex() + 1;
		// With three names the index cycles 0, 1, 2, 3 (off), then back to 0.
		if(newIndex > bgmNameList.Count)
		{
			newIndex = 0;
		}
		
		PlayerPrefs.SetInt(CURRENT_BGM_INDEX_SAVE_KEY, newIndex);
	}
}

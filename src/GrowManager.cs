/*
 * Counts days since a saved start date, which is stamped at the first call, and sizes the creature
 * from that day and the pool level. Each new day can show one growth dialog, tracked by the last
 * day it was shown. Changing the pool level saves it, resizes the creature and sets AppManager
 * back to NORMAL.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GrowManager : MonoBehaviour
{
	public Text dayText;

	public const string START_DATE_SAVE_KEY = "START_DATE_SAVE_KEY";
	public const string POOL_LV_SAVE_KEY = "POOL_LV_SAVE_KEY";
	private const string GROW_DIALOG_DAY_SAVE_KEY = "GROW_DIALOG_DAY_SAVE_KEY";
	private bool isLangJa = (Application.systemLanguage == SystemLanguage.Japanese);

	// Calendar days since the creature came, the first day being 1.
	public int getDay()
	{
		if (!PlayerPrefs.HasKey(START_DATE_SAVE_KEY))
		{
			PlayerPrefs.SetString(START_DATE_SAVE_KEY, DateTime.Now.ToString("o"));
		}
		// Only dates are compared, so a start at 23:00 yesterday gives day 2 at 01:00 today.
		return (DateTime.Today - DateTime.Parse(PlayerPrefs.GetString(START_DATE_SAVE_KEY)).Date).Days + 1;
	}

	public void updatePlayerSizeOnly()
	{
		// The size grows by 5% of the base per day and is divided by 1 + pool level: day 1 at
		// level 1 gives 1.05 / 2 = 0.525.
		var size = (1.0f + getDay() * 0.05f) / (1 + PlayerPrefs.GetInt(POOL_LV_SAVE_KEY, 0));
		FindObjectOfType<Player>().transform.localScale = new Vector3(size, size, 1.0f);
	}

	public void updatePlayerSizeAndDispDialog()
	{
		updatePlayerSizeOnly();
		var day = getDay();
		// The default of 1 keeps day 1 silent; on day 3 the dialog shows once and 3 is stored.
		if (PlayerPrefs.GetInt(GROW_DIALOG_DAY_SAVE_KEY, 1) < day)
		{
			PlayerPrefs.SetInt(GROW_DIALOG_DAY_SAVE_KEY, day);
			var playerName = FindObjectOfType<Player>().GetPlayerName();
			DialogManager.Instance.SetLabel(Define.NORMAL_DIALOG_SELECT_TEXT_1, Define.NORMAL_DIALOG_SELECT_TEXT_2, Define.NORMAL_DIALOG_SELECT_TEXT_3);
			DialogManager.Instance.ShowSubmitDialog(
				(isLangJa ? (playerName + "がここに来て" + day + "日目です。少し大きくなりました。") : ("Day " + day + " since " + playerName + " came here. It has grown a little.")),
				(bool result) =>
				{
				}
			);
		}
	}

	public void updateDayText()
	{
		dayText.text = isLangJa ? (getDay() + "日目") : ("Day " + getDay());
	}

	public void incrementPoolLv()
	{
		setPoolLv(PlayerPrefs.GetInt(POOL_LV_SAVE_KEY, 0) + 1);
	}

	public void resetPoolLv()
	{
		setPoolLv(0);
	}

	private void setPoolLv(int lv)
	{
		PlayerPrefs.SetInt(POOL_LV_SAVE_KEY, lv);
		PlayerPrefs.Save();
		updatePlayerSizeOnly();
		FindObjectOfType<AppManager>().state = AppManager.STATE.NORMAL;
	}
}

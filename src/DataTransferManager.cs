/*
 * Moves the creature's saved values to another device through a code. AddData reads the three int
 * keys and four string keys into one string-to-string map, uploads it as JSON to
 * DataTransferServer and shows the returned code in a dialog. StartGetData puts a copy of the code
 * input panel under the Canvas. GetData downloads the text for a code, writes every pair back into
 * PlayerPrefs and saves. Once the closing dialog is answered, it reloads the level so that every
 * manager reads the new values.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public class DataTransferManager : MonoBehaviour
{
	public GameObject codeInputPanelPrefab;

	// The creature's saved values that move to another device.
	private static readonly string[] INT_SAVE_KEYS = { Player.PLAYER_TYPE_SAVE_KEY, GrowManager.POOL_LV_SAVE_KEY, FoodManager.FOOD_SAVE_KEY };
	private static readonly string[] STRING_SAVE_KEYS = { Player.PLAYER_NAME_SAVE_KEY, GrowManager.START_DATE_SAVE_KEY, WaterManager.WATER_CHANGE_TIME_SAVE_KEY, FoodManager.FOOD_TIME_SAVE_KEY };
	private bool isLangJa = (Application.systemLanguage == SystemLanguage.Japanese);

	public void AddData()
	{
		// Ints are stored as their decimal text so both kinds fit in one map; a key that was never
		// set reads as 0.
		var data = INT_SAVE_KEYS.ToDictionary(key => key, key => PlayerPrefs.GetInt(key).ToString());
		foreach (var key in STRING_SAVE_KEYS)
		{
			data[key] = PlayerPrefs.GetString(key);
		}
		var code = DataTransferServer.Upload(JsonSerializer.Serialize(data));
		DialogManager.Instance.SetLabel(Define.NORMAL_DIALOG_SELECT_TEXT_1, Define.NORMAL_DIALOG_SELECT_TEXT_2, Define.NORMAL_DIALOG_SELECT_TEXT_3);
		DialogManager.Instance.ShowSubmitDialog(
			(isLangJa ? "引き継ぎコード" : "Transfer code"),
			(isLangJa ? ("新しい端末でこのコードを入力してください。\n") : ("Enter this code on the new device.\n")) + code,
			(bool result) =>
			{
			}
		);
	}

	public void StartGetData()
	{
		var obj = GameObject.Instantiate<GameObject>(codeInputPanelPrefab);
		// Find needs the Canvas to be active, and the copy is placed under it so that it is shown
		// with the rest of the UI.
		obj.transform.SetParent(GameObject.Find("Canvas").transform, false);
	}

	public void GetData(string code)
	{
		var text = DataTransferServer.Download(code);
		DialogManager.Instance.SetLabel(Define.NORMAL_DIALOG_SELECT_TEXT_1, Define.NORMAL_DIALOG_SELECT_TEXT_2, Define.NORMAL_DIALOG_SELECT_TEXT_3);
		if (text == null)
		{
			DialogManager.Instance.ShowSubmitDialog(
				(isLangJa ? "そのコードのデータはありません。" : "No data has that code."),
				(bool result) =>
				{
				}
			);
			return;
		}

		foreach (var pair in JsonSerializer.Deserialize<Dictionary<string, string>>(text))
		{
			// Only membership in INT_SAVE_KEYS decides the type, and a value there that is not an
			// integer makes int.Parse throw before Save is reached.
			if (INT_SAVE_KEYS.Contains(pair.Key))
			{
				PlayerPrefs.SetInt(pair.Key, int.Parse(pair.Value));
			}
			else
			{
				PlayerPrefs.SetString(pair.Key, pair.Value);
			}
		}
		PlayerPrefs.Save();
		DialogManager.Instance.ShowSubmitDialog(
			(isLangJa ? "データを引き継ぎました。" : "The data has moved to this device."),
			(bool result) =>
			{
				Application.LoadLevel(Application.loadedLevel);
			}
		);
	}
}

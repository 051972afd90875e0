using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using uTools;

public class ButtonManager : MonoBehaviour
{
    public GameObject menuPanel;
	public List<uTweenAlpha> menuPanelUTList;
	public Text bgmConfigButtonText;
	public Text soundConfigButtonText;
	public GameObject nameInputPanelPrefab;
	public GameObject quitButton;

	private Player player;
	private AppManager appManager;
	private bool isLangJa = true;

	// Use this for initialization
	void Start()
	{
		isLangJa = (Application.systemLanguage == SystemLanguage.Japanese);
		appManager = FindObjectOfType<AppManager>();

		this.UpdateSoundConfigButtonText();
		this.UpdateBgmConfigButtonText();

		menuPanel.SetActive(false);
	}

	public void OnButtonInput(string buttonName)
	{
		if(appManager.state != AppManager.STATE.NORMAL)
		{
			return;
		}
		
		if(buttonName != "food")
		{
			GoogleAnalytics.Send("/Button/" + buttonName);
		}

		switch (buttonName)
		{
			case "water":
				appManager.state = AppManager.STATE.WATER_CHANGE;
				break;
	
			case "picture":
				appManager.state = AppManager.STATE.PICTURE;
				break;
	
			case "pool":
				appManager.state = AppManager.STATE.POOL_LV_UP;
				break;
	
			case "pool_reset":
				appManager.state = AppManager.STATE.POOL_LV_RESET;
				break;
	
			case "food":
				FindObjectOfType<FoodManager>().PostFood();
				break;
	
			case "option":
				break;
	
			case "reset":
			{
				DialogManager.Instance.SetLabel(Define.NORMAL_DIALOG_SELECT_TEXT_1, Define.NORMAL_DIALOG_SELECT_TEXT_2, Define.NORMAL_DIALOG_SELECT_TEXT_3);
				DialogManager.Instance.ShowSelectDialog(
					isLangJa ? ("現在の" + Define.DEFAULT_PLAYER_NAME + "とお別れして新しい" + Define.DEFAULT_PLAYER_NAME + "を育てます。本当によろしいですか？") : ("Are you really sure you want to delete current " + Define.DEFAULT_PLAYER_NAME + " and keep new one?"),
					(bool result) =>
					{
						if (result)
						{
							appManager.state = AppManager.STATE.RESET;
						}
					}
				);
			}
			break;
	
			case "name":
			{
				this.CloseMenuPanel();
				var obj = GameObject.Instantiate<GameObject>(nameInputPanelPrefab);
				obj.transform.SetParent(GameObject.Find("Canvas").transform, false);
			}
			break;
	
			case "watch":
				appManager.SetWatchMode(true);
				break;

			case "watch_end":
				appManager.SetWatchMode(false);
				break;
	
			case "menu":
				menuPanel.SetActive(true);
				foreach(var ut in menuPanelUTList)
				{
					ut.Play(PlayDirection.Forward);
				}
				break;
			
			case "menu_close":
				this.CloseMenuPanel();
				FindObjectOfType<AdManager>().ShowInst(1, 0f);
				break;

			case "data_transfer_add":
				FindObjectOfType<DataTransferManager>().AddData();
				break;
			
			case "data_transfer_get":
				this.CloseMenuPanel();
				FindObjectOfType<DataTransferManager>().StartGetData();
				break;

			case "other_apps":
				Application.OpenURL(Define.OTHER_APPS_URL);
				break;
			
			case "sound":
				FindObjectOfType<ConfigManager>().ToggleConfigFlag(ConfigManager.TYPE.SOUND);
				this.UpdateSoundConfigButtonText();
				break;

			case "bgm":
				FindObjectOfType<BgmManager>().ProgressCurrentBgmIndex();
				FindObjectOfType<BgmManager>().PlayCurrentBgm();
				this.UpdateBgmConfigButtonText();
				break;
			
			case "review":
				string url = string.Empty;

				#if UNITY_IOS
				url = Define.APPSTORE_URL;
				#endif

				#if UNITY_ANDROID
				url = Define.AN_STORE_URL;
				#endif
				Application.OpenURL(url);
				break;

			case "quit":
				string message = isLangJa ? ("アプリケーションを終了しますか？") : ("Quit Application?");
				DialogManager.Instance.SetLabel(Define.NORMAL_DIALOG_SELECT_TEXT_1, Define.NORMAL_DIALOG_SELECT_TEXT_2, Define.NORMAL_DIALOG_SELECT_TEXT_3);
				DialogManager.Instance.ShowSelectDialog(
					message,
					(bool result) =>
					{
						if(result)
						{
							appManager.QuitApp();
						}
					}
				);
			break;
		}
    }

	private void CloseMenuPanel()
	{
		foreach(var ut in menuPanelUTList)
		{
			ut.Play(PlayDirection.Reverse);
		}

		InstantTimer.Instance.Wait(menuPanelUTList[0].duration, ()=>{menuPanel.SetActive(false);});
	}

	private void UpdateBgmConfigButtonText()
	{
		var text = "BGM:" + FindObjectOfType<BgmManager>().GetCurrentBgmNoText();
		bgmConfigButtonText.text = text;
	}

	private void UpdateSoundConfigButtonText()
	{
		var text = isLangJa ? "サウンド " : "Sound ";
		text += FindObjectOfType<ConfigManager>().GetConfigFlag(ConfigManager.TYPE.SOUND) ? "OFF" : "ON";
		soundConfigButtonText.text = text;
	}
}

using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using uTools;

public class AppManager : MonoBehaviour
{
	public enum STATE
	{
		NONE,
		NEW,
		NEW_WAITING,
		START,
		RESUME,
		NORMAL,
		WAITING,
		CANT_UPDATE_WAITING,
		WATER_CHANGE,
		WATER_CHANGE_END,
		PICTURE,
		POOL_LV_UP,
		POOL_LV_RESET,
		DIE,
		RESET,
	}

	public STATE state { get; set; }
	private GrowManager growManager;
	private WaterManager waterManager;
	private FoodManager foodManager;
	private Player playerClass;
	private AdManager adManager;
	public GameObject player;
	public GameObject uiCanvas;
	public GameObject buttons;
	public GameObject texts;
	public GameObject watchEndButton;
	public bool isLangJa = true;

	private float updateIntervalCount;
	private float AD_SHOW_INTERVAL_SEC = 60.0f;
	private bool isWatchMode;

	private string firstBootFlagSaveKey = "firstBootFlag";

	void Awake()
	{
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;

		isLangJa = (Application.systemLanguage == SystemLanguage.Japanese);
		growManager = FindObjectOfType<GrowManager>();
		waterManager = FindObjectOfType<WaterManager>();
		foodManager = FindObjectOfType<FoodManager>();
		playerClass = FindObjectOfType<Player>();
		adManager = FindObjectOfType<AdManager>();
	}

	// Use this for initialization
	void Start()
	{
		if (PlayerPrefs.GetInt(firstBootFlagSaveKey) != 1)
		{
			PlayerPrefs.SetInt(firstBootFlagSaveKey, 1);
			state = STATE.NEW;
		}
		else
		{
			state = STATE.START;
		}

		FindObjectOfType<BgmManager>().PlayCurrentBgm();
	}
	
	// Update is called once per frame
	void Update()
	{
		if (state != STATE.NORMAL)
		{
			updateIntervalCount = 0.0f;
		}


		switch (state)
		{
			case STATE.NEW:
				state = STATE.NORMAL;
				growManager.updatePlayerSizeOnly();
				growManager.updateDayText();
				waterManager.updateWaterColor();
				foodManager.updateFoodText();
				PlayerPrefs.Save();
				break;

			case STATE.START:
			case STATE.RESUME:
				Notification.ResetAllLocalNotifications();
				if(FindObjectOfType<Player>().GetPlayerType() != Player.TYPE.NONE)
				{ 
					if (waterManager.isAlive() && foodManager.isAlive())
					{
						if (state == STATE.START)
						{
							growManager.updatePlayerSizeAndDispDialog();
							ServerNotice.Instance.CheckServerNotice((bool result)=>{
								if(!result)
								{
									this.adManager.ShowDilaogAd(100);
								}
							});
						}
						else
						{
							growManager.updatePlayerSizeOnly();
						}
						state = STATE.NORMAL;
						growManager.updateDayText();
						waterManager.updateWaterColor();
						foodManager.updateFoodText();
						GoogleAnalytics.Send("/Boot/Day" + growManager.getDay().ToString());
					}
					else
					{
						waterManager.updateWaterColor();
						foodManager.updateFoodText();
						state = STATE.DIE;
					}
				}
				break;

			case STATE.NORMAL:
				break;

			case STATE.WATER_CHANGE:
				state = STATE.WAITING;
				waterManager.changeWater();
				break;
                
            case STATE.WATER_CHANGE_END:
				_showWaterChangeEndDialog();
				state = STATE.NORMAL;
				break;

			case STATE.PICTURE:
				state = STATE.WAITING;
				_takePicture();
				break;

			case STATE.POOL_LV_UP:
				state = STATE.WAITING;
				this._showPoolLvUpDialog();
				break;

			case STATE.POOL_LV_RESET:
				state = STATE.WAITING;
				this._showPoolLvResetDialog();
				break;

			case STATE.DIE:
				uiCanvas.SetActive(false);
				player.SetActive(false);
				waterManager.updateWaterColor();
				foodManager.updateFoodText();
				state = STATE.CANT_UPDATE_WAITING;
				this._showDieDialog();
				break;

			case STATE.RESET:
				string saveKey = "DeviceUniqueIdentifier";
				string deviceUniqueIdentifier = string.Empty;
				if (PlayerPrefs.HasKey(saveKey))
				{
					deviceUniqueIdentifier = PlayerPrefs.GetString(saveKey);
				}
				PlayerPrefs.DeleteAll();
				if (deviceUniqueIdentifier != string.Empty)
				{
					PlayerPrefs.SetString(saveKey, deviceUniqueIdentifier);
				}
				PlayerPrefs.Save();
				adManager.HideBanner();
				Application.LoadLevel(Application.loadedLevel);
				break;
		}

	}
  
    public void ShowNewDialog()
    {
		DialogManager.Instance.SetLabel(Define.NORMAL_DIALOG_SELECT_TEXT_1, Define.NORMAL_DIALOG_SELECT_TEXT_2, Define.NORMAL_DIALOG_SELECT_TEXT_3);
		DialogManager.Instance.ShowSubmitDialog(
			(isLangJa ? ("あなたの" + Define.DEFAULT_PLAYER_NAME + "を育てましょう") : ("Grow your " + Define.DEFAULT_PLAYER_NAME + "!")),
			(isLangJa ? ("育て方はとっても簡単です。\n" + "四日に一度は餌をやり、一週間に一度は水を交換しましょう。\n" +  Define.DEFAULT_PLAYER_NAME + "は毎日少しずつ大きくなります。") : ("Care of " + Define.DEFAULT_PLAYER_NAME + " is very easy.\n" + "Feed your " + Define.DEFAULT_PLAYER_NAME + " once every four days and change the water once a week.")),
			(bool result) =>
			{
				DialogManager.Instance.SetLabel(Define.NORMAL_DIALOG_SELECT_TEXT_1, Define.NORMAL_DIALOG_SELECT_TEXT_2, Define.NORMAL_DIALOG_SELECT_TEXT_3);
				DialogManager.Instance.ShowSubmitDialog(
					(isLangJa ? ("さっそく餌をあげてみましょう") : ("First, Let's feed your " + Define.DEFAULT_PLAYER_NAME + ".")),
					(isLangJa ? ((Define.DEFAULT_PLAYER_NAME + "は少しおなかが減っているようです。\n" + "満腹になるまで餌をあげましょう。")) : (Define.DEFAULT_PLAYER_NAME + " looks a little hungry.\n" + "Feed it until full.")),
					(bool nextresult) =>
					{
					}
				);
			}
		);

		waterManager.SetWaterClean();
        state = STATE.NORMAL;
    }

    private void _showWaterChangeEndDialog()
    {
		DialogManager.Instance.SetLabel(Define.NORMAL_DIALOG_SELECT_TEXT_1, Define.NORMAL_DIALOG_SELECT_TEXT_2, Define.NORMAL_DIALOG_SELECT_TEXT_3);
		DialogManager.Instance.ShowSubmitDialog(
			(isLangJa ? ("水が綺麗になりました！") : ("Completed!")),
			(isLangJa ? ("一週間に一度は水を交換してあげましょう") : ("Change the water once a week.")),
			(bool result) =>
			{
				if(!this._showReviewDialog())
				{
					adManager.ShowInst(1, 0f);
				}
			}
		);
    }

	private bool _showReviewDialog()
	{
		string reviewFlagName = "reviewFlag";
		if(PlayerPrefs.GetInt(reviewFlagName, 0) != 0)
		{
			return false;
		}

		if(growManager.getDay() < 7)
		{
			return false;
		}

		if(UnityEngine.Random.Range(0, 2) != 0)
		{
			return false;
		}
		
		DialogManager.Instance.SetLabel(Define.REVIEW_DIALOG_SELECT_TEXT_1, Define.REVIEW_DIALOG_SELECT_TEXT_2, Define.REVIEW_DIALOG_SELECT_TEXT_3);
		DialogManager.Instance.ShowSelectDialog(
			Define.REVIEW_DIALOG_TITLE,
			Define.REVIEW_DIALOG_BODY,
			(bool result) =>
			{
				PlayerPrefs.SetInt(reviewFlagName, 1);
				GoogleAnalytics.Send("/ReviewDialog/" + (result ? "yes" : "no"));
				if(result)
				{
					string url = string.Empty;

					#if UNITY_IOS
					url = Define.APPSTORE_URL;
					#endif

					#if UNITY_ANDROID
					url = Define.AN_STORE_URL;
					#endif
					Application.OpenURL(url);
				}
			}
		);
		
		return true;
	}
  
    private void _showDieDialog()
    {
		var playerName = playerClass.GetPlayerName();
		DialogManager.Instance.SetLabel(Define.NORMAL_DIALOG_SELECT_TEXT_1, Define.NORMAL_DIALOG_SELECT_TEXT_2, Define.NORMAL_DIALOG_SELECT_TEXT_3);
		DialogManager.Instance.ShowSubmitDialog(
			(isLangJa ? (playerName + "は死んでしまいました……。\n" +  "新しい" + Define.DEFAULT_PLAYER_NAME + "を育てましょう。") : ("Your " + playerName + " has died.\n" + "Let's grow the new one.")),
			(bool result) =>
			{
				GoogleAnalytics.Send("/Die/Day" + growManager.getDay().ToString());
				state = STATE.RESET;
			}
		);
    }

	private void OnApplicationPause(bool pauseStatus)
	{
		Debug.Log("OnApplicationPause:" + pauseStatus.ToString());

		if(pauseStatus)
		{
			this._registerLocalNotifications();
		}
		else
		{
			state = STATE.RESUME;
		}
	}

	private void _takePicture()
	{
		buttons.SetActive(false);
		ScreenShot.Instance.Take(
			(string imagePath) =>
			{
				buttons.SetActive(true);
				var playerName = FindObjectOfType<Player>().GetPlayerName();
				var shareText = Define.SHARE_TEXT + "\n" + Define.SHARE_URL_TEXT;
				shareText = shareText.Replace("[p1]", playerName);
				SocialConnector.Share(
					shareText,
					string.Empty,
					imagePath
				);
				state = STATE.NORMAL;
			}
		);
	}

    private void _showPoolLvUpDialog()
    {
		DialogManager.Instance.SetLabel(Define.NORMAL_DIALOG_SELECT_TEXT_1, Define.NORMAL_DIALOG_SELECT_TEXT_2, Define.NORMAL_DIALOG_SELECT_TEXT_3);
		DialogManager.Instance.ShowSelectDialog(
			(isLangJa ? ("水槽を大きくしますか？") : ("Do you want to increase the water tank?")),
			(isLangJa ? ("（水槽を大きくすると、" + Define.DEFAULT_PLAYER_NAME + "が今までより小さく見えます）") : ("(*" + Define.DEFAULT_PLAYER_NAME + " will look smaller than now.)")),
			(bool result) =>
			{
				if (result)
				{
					growManager.incrementPoolLv();
				}
				else
				{
					state = STATE.NORMAL;
				}
			}
		);
    }

    private void _showPoolLvResetDialog()
    {
		DialogManager.Instance.SetLabel(Define.NORMAL_DIALOG_SELECT_TEXT_1, Define.NORMAL_DIALOG_SELECT_TEXT_2, Define.NORMAL_DIALOG_SELECT_TEXT_3);
		DialogManager.Instance.ShowSelectDialog(
			(isLangJa ? ("水槽を最初の大きさに戻しますか？") : ("Do you want to reset the water tank?")),
			(bool result) =>
			{
				if (result)
				{
					growManager.resetPoolLv();
				}
				else
				{
					state = STATE.NORMAL;
				}
			}
		);
    }

	private void _registerLocalNotifications()
	{
		var playerName = playerClass.GetPlayerName();

		Notification.ResetAllLocalNotifications();
		int notifyID = 0;

		double secNoticeHungry =  foodManager.getHungryNoticeSeconds(50);
		if(secNoticeHungry > 0.0)
		{
			var msg = isLangJa ? (playerName + "が餌を欲しがっています。") : (playerName + " requests to feed.");
			Notification.RegisterLocalNotification(notifyID++, secNoticeHungry, msg);
		}
		
		secNoticeHungry =  foodManager.getHungryNoticeSeconds(25);
		if(secNoticeHungry > 0.0)
		{
			var msg = isLangJa ? (playerName + "がかなり餌を欲しがっています。") : (playerName + " requests to feed.");
			Notification.RegisterLocalNotification(notifyID++, secNoticeHungry, msg);
		}

		secNoticeHungry =  foodManager.getHungryNoticeSeconds(10);
		if(secNoticeHungry > 0.0)
		{
			var msg = isLangJa ? ("急いで餌をあげてください！　"+playerName+"が死んでしまいそうです！") : ("Feed now! " + playerName + " is dying!");
			Notification.RegisterLocalNotification(notifyID++, secNoticeHungry, msg);
		}

		secNoticeHungry =  foodManager.getHungryNoticeSeconds(5);
		if(secNoticeHungry > 0.0)
		{
			var msg = isLangJa ? ("今すぐ餌をあげてください！　"+playerName+"が死んでしまいそうです！") : ("Feed now! " + playerName + " is dying!");
			Notification.RegisterLocalNotification(notifyID++, secNoticeHungry, msg);
		}

		double secNoticeWater =  waterManager.getHalfWaterQualitySeconds();
		if(secNoticeWater > 0.0)
		{
			var msg = isLangJa ? ("水が汚れてきました。" + playerName + "が水を交換してほしそうにしています。") : ("Water quality has become worse. "+playerName+" requests to change the water.");
			Notification.RegisterLocalNotification(notifyID++, secNoticeWater, msg);
		}

		secNoticeWater =  waterManager.getNearDeathWaterQualitySeconds();
		if(secNoticeWater > 0.0)
		{
			var msg = isLangJa ? ("急いで水を交換してあげてください！　"+playerName+"が死んでしまいそうです！") : ("Change the water now! " + playerName + " is dying!");
			Notification.RegisterLocalNotification(notifyID++, secNoticeWater, msg);
		}

		//近い日にち
		int day = growManager.getDay();
		int[] KINENS = {10, 30, 50, 100, 200, 300, 365};
		int noticeDay = 0;
		foreach(var k in KINENS)
		{
			if(day < k)
			{
				noticeDay = k;
				break;
			}
		}
		if(noticeDay == 0)
		{
			noticeDay = ((day / 100) + 1) * 100;
		}
		var kinenSec = (noticeDay - day) * 24 * 60 * 60;//1日
		//受け取ってから1週間ならとりあえず登録
		
		if(kinenSec < (7 * 24 * 60 * 60))
		{
			string kinenMsg = string.Empty;
			if(isLangJa)
			{
				kinenMsg = "今日は" + playerName + "がここに来て";
				if(noticeDay == 30)
				{
					kinenMsg += "1ヶ月の記念日ですね。";
				}
				else if(noticeDay == 365)
				{
					kinenMsg += "1年の記念日ですね。";
				}
				else
				{
					kinenMsg += noticeDay.ToString() + "日の記念日ですね。";
				}
				kinenMsg += "いつもありがとう。";
			}
			else
			{
				kinenMsg = "Today is the " + noticeDay.ToString() + "th day anniversary since " + playerName + " came here. Thank you as always.";
			}
			Debug.Log(kinenSec.ToString() + ":" + kinenMsg);

			Notification.RegisterLocalNotification(notifyID++, kinenSec, kinenMsg);
		}

		//忘却防止
		for(int weekAfter = 2; weekAfter <= 10; ++weekAfter)
		{
			double afterSec = 7 * 24 * 60 * 60 * weekAfter;
			string rememberText = isLangJa ? (Define.DEFAULT_PLAYER_NAME+"のこと、たまには思い出してあげてください…") : ("Remember " + Define.DEFAULT_PLAYER_NAME + "...");
			Notification.RegisterLocalNotification(notifyID++, afterSec, rememberText);
		}
	}

	public void SetWatchMode(bool flag)
	{
		texts.gameObject.SetActive(!flag);
		buttons.gameObject.SetActive(!flag);
		watchEndButton.gameObject.SetActive(flag);
		isWatchMode = flag;
		updateIntervalCount = 0.0f;
		if(!flag)
		{
			adManager.ShowInst(1, 0f);
		}
	}

	public void QuitApp()
	{
		_registerLocalNotifications();
		Application.Quit();
	}
}

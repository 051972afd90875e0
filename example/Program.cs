// Plays Unity's part: builds the scene, then turns typed lines into the taps its buttons send.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using uTools;

public static class Program
{
	public static void Main()
	{
		// Load runs BuildScene, then calls Awake on every component; Run(1) plays 60 frames of
		// 1/60 s, so each active component gets Start and its first Updates before the first line
		// is read.
		Engine.Load(BuildScene);
		Engine.Run(1);
		string line;
		// The loop ends when Application.Quit sets Engine.quit or when input runs out and ReadLine
		// gives null; either way the prefs are then written to disk.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			Input(line);
		}
		PlayerPrefs.Save();
	}

	public static void BuildScene()
	{
		// Objects are started in the order they are made, so the Player, made first, gets Start
		// before the components on Managers.
		var player = new GameObject("Player");
		player.AddComponent<Player>();
		var canvas = new GameObject("Canvas");
		var texts = Child("Texts", canvas);
		var buttons = Child("Buttons", canvas);
		var watchEndButton = Child("WatchEndButton", canvas);
		// This is set while building, so nothing is printed; being inactive, the button is skipped
		// by Find and FindObjectOfType until it is shown.
		watchEndButton.SetActive(false);
		var menuPanel = Child("MenuPanel", canvas);

		var managers = new GameObject("Managers");
		managers.AddComponent<ConfigManager>();
		managers.AddComponent<BgmManager>().bgmNameList = new List<string> { "bgm1", "bgm2" };
		managers.AddComponent<GrowManager>().dayText = Child("DayText", texts).AddComponent<Text>();
		managers.AddComponent<WaterManager>().water = new GameObject("Water").AddComponent<Image>();
		managers.AddComponent<FoodManager>().foodText = Child("FoodText", texts).AddComponent<Text>();
		managers.AddComponent<AdManager>();
		// Both prefabs stay inactive in the scene, so only their clones, made by Instantiate and
		// set active, can be found by name.
		managers.AddComponent<DataTransferManager>().codeInputPanelPrefab = Prefab<DataTransferCodeInputPanel>("DataTransferCodeInputPanel");
		var buttonManager = managers.AddComponent<ButtonManager>();
		buttonManager.menuPanel = menuPanel;
		buttonManager.menuPanelUTList = new List<uTweenAlpha> { menuPanel.AddComponent<uTweenAlpha>() };
		buttonManager.soundConfigButtonText = Child("SoundButtonText", menuPanel).AddComponent<Text>();
		buttonManager.bgmConfigButtonText = Child("BgmButtonText", menuPanel).AddComponent<Text>();
		buttonManager.nameInputPanelPrefab = Prefab<NameInputPanel>("NameInputPanel");
		buttonManager.quitButton = Child("QuitButton", buttons);
		var appManager = managers.AddComponent<AppManager>();
		appManager.player = player;
		appManager.uiCanvas = canvas;
		appManager.buttons = buttons;
		appManager.texts = texts;
		appManager.watchEndButton = watchEndButton;
	}

	private static GameObject Child(string name, GameObject parent)
	{
		var obj = new GameObject(name);
		obj.transform.SetParent(parent.transform, false);
		return obj;
	}

	// An inactive panel with a child InputField, as the scene's prefabs are.
	private static GameObject Prefab<T>(string name) where T : MonoBehaviour, new()
	{
		// The cast to dynamic sets inputField on T at run time, so a T without such a member fails
		// there with a binder exception.
		var panel = new GameObject(name);
		((dynamic)panel.AddComponent<T>()).inputField = Child("InputField", panel).AddComponent<InputField>();
		panel.SetActive(false);
		return panel;
	}

	// One typed line: a button tap, an answer to the newest dialog, or input into the open panel.
	public static void Input(string line)
	{
		// The split is at the first space only: "type Nemo Fish" gives the command type and the
		// text Nemo Fish, and a line with no space gives one word.
		var words = line.Trim().Split(' ', 2);
		// An open name panel wins over the code panel, and each is found only while it is active.
		var panel = GameObject.Find("NameInputPanel") ?? GameObject.Find("DataTransferCodeInputPanel");
		switch (words[0])
		{
			case "yes":
			case "no":
				DialogManager.Instance.Answer(words[0] == "yes");
				break;

			case "type":
				var field = UnityEngine.Object.FindObjectOfType<InputField>();
				if (field != null)
				{
					// A typed backslash-n becomes a real newline, and type with no text empties
					// the field.
					field.text = words.Length > 1 ? words[1].Replace("\\n", "\n") : string.Empty;
					panel.SendMessage("OnTextChange", null);
				}
				break;

			case "ok":
			case "cancel":
				// The command word is passed as the button name, and with no panel open nothing
				// happens.
				panel?.SendMessage("OnButtonClick", words[0]);
				break;

			case "pause":
			case "resume":
				Engine.Broadcast("OnApplicationPause", words[0] == "pause");
				break;

			default:
				// Any other word, such as food or water, is taken as a button tap.
				UnityEngine.Object.FindObjectOfType<ButtonManager>().OnButtonInput(words[0]);
				break;
		}
		// One more second after each line lets components made by the line start and short waits
		// finish.
		Engine.Run(1);
	}
}

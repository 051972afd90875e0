/*
 * Drives the real scene through Program.Input and checks the console lines that the game prints.
 * The static constructor points the data and transfer folders at a fresh temp folder, and the
 * language at English, before anything reads them. Each test's constructor captures the console
 * and clears the prefs, the notice file, the open dialogs and the quit flag. Start rebuilds the
 * scene as a new launch while the prefs stay in memory, and SetBack moves a saved time into the
 * past to stand for elapsed days. Tests run one at a time because they share static state.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays as the example does: the scene of example/Program.cs and typed lines.
public class GameTests
{
	/// <summary>
	/// A new folder for each run keeps a prefs file, notice or transfer code left by an earlier run
	/// out of this one.
	/// </summary>
	private static readonly string dataDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
	private readonly StringWriter console = new StringWriter();

	static GameTests()
	{
		// These are set before anything reads them: Define picks its language once, and
		// PlayerPrefs loads its file once.
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
		Environment.SetEnvironmentVariable("DATA_TRANSFER_DIR", dataDir);
		Environment.SetEnvironmentVariable("LANG", "en");
	}

	public GameTests()
	{
		Console.SetOut(console);
		// This clears only the prefs in memory, and the loaded file is not read again, so old
		// values don't come back.
		PlayerPrefs.DeleteAll();
		File.Delete(Path.Combine(dataDir, "notice.txt"));
		// A dialog left open by the last test would otherwise take this test's first answer.
		DialogManager.Instance.open.Clear();
		Engine.quit = false;
	}

	// Starts the game (again), then plays the lines.
	private string Start(params string[] lines)
	{
		Engine.Load(Program.BuildScene);
		Engine.Run(1);
		return Play(lines);
	}

	private string Play(params string[] lines)
	{
		foreach (var line in lines)
		{
			Program.Input(line);
		}
		var output = console.ToString();
		// Clearing the buffer makes each call return only what its own lines printed.
		console.GetStringBuilder().Clear();
		return output;
	}

	private static void SetBack(string key, double days)
	{
		// This uses the same round-trip format the game saves, so DateTime.Parse reads it back.
		PlayerPrefs.SetString(key, DateTime.Now.AddDays(-days).ToString("o"));
	}

	[Fact]
	public void FirstStartBringsACreature()
	{
		var output = Start();
		Assert.Contains("Grow your Jellyfish!", output);
		Assert.Contains("[DayText] Day 1\n[Water] color RGBA(0.60, 0.90, 1.00, 1.00)\n[FoodText] Fullness 50%", output);
		Assert.Contains("BGM play bgm1", output);
		// The first yes closes the opening dialog and brings the next one; most tests send a
		// second yes to close that one too.
		Assert.Contains("First, Let's feed your Jellyfish.", Play("yes"));
	}

	[Fact]
	public void LaterStartGrowsOnceADayThenShowsTheNoticeOrTheDialogAd()
	{
		Start("yes", "yes");
		SetBack(GrowManager.START_DATE_SAVE_KEY, 2);
		SetBack(FoodManager.FOOD_TIME_SAVE_KEY, 2);
		SetBack(WaterManager.WATER_CHANGE_TIME_SAVE_KEY, 7);
		var output = Start();
		// Food is 50 − 2/8 × 100 = 25, water at 7 of 14 days gives the midway colour, and day 3
		// gives a size of 1 + 3 × 0.05 = 1.15.
		Assert.Contains("[Water] color RGBA(0.50, 0.70, 0.60, 1.00)\n[FoodText] Fullness 25%", output);
		Assert.Contains("[Player] scale (1.15, 1.15, 1.00)", output);
		Assert.Contains("Day 3 since Jellyfish came here.", output);
		Assert.Contains("[DayText] Day 3", output);
		Assert.Contains("Ad: dialog ad", output);
		File.WriteAllText(Path.Combine(dataDir, "notice.txt"), "Maintenance tonight");
		// The day-3 dialog was already shown, and with a notice on disk the notice comes instead
		// of the dialog ad.
		output = Start("yes");
		Assert.DoesNotContain("came here", output);
		Assert.Contains("Maintenance tonight", output);
		Assert.DoesNotContain("Ad: dialog ad", output);
	}

	[Theory]
	[InlineData(FoodManager.FOOD_TIME_SAVE_KEY, 4.1)]
	[InlineData(WaterManager.WATER_CHANGE_TIME_SAVE_KEY, 14.1)]
	public void CreatureDiesWhenFoodOrWaterRunsOut(string key, double days)
	{
		Start("yes", "yes", "name", "type Nemo", "ok");
		// At 0.2 days short of the limit the creature lives: food that starts at 50 runs out after
		// 4 days, and water after 14.
		SetBack(key, days - 0.2);
		Assert.DoesNotContain("died", Start());
		SetBack(key, days);
		var output = Start();
		Assert.Contains("[Canvas] active False", output);
		Assert.Contains("Your Nemo has died.", output);
		Assert.Contains("Grow your Jellyfish!", Play("yes"));
	}

	[Fact]
	public void FoodFillsByTenUpToAHundred()
	{
		Assert.Contains("[FoodText] Fullness 60%", Start("yes", "yes", "food"));
		// 60 + 5 × 10 would be 110, but the cap holds it at 100.
		var output = Play("food", "food", "food", "food", "food");
		Assert.Contains("Fullness 100%", output);
		Assert.DoesNotContain("110%", output);
	}

	[Fact]
	public void WaterChangeCleansThenShowsAnInterstitialBeforeDaySeven()
	{
		Start("yes", "yes");
		SetBack(WaterManager.WATER_CHANGE_TIME_SAVE_KEY, 3);
		var output = Start("water");
		Assert.Contains("[Water] color RGBA(0.60, 0.90, 1.00, 1.00)\n== Dialog ==\nCompleted!", output);
		Assert.Contains("Ad: interstitial", Play("yes"));
	}

	[Fact]
	public void FromDaySevenTheWaterChangeAsksForAReviewOnce()
	{
		Start("yes", "yes");
		SetBack(GrowManager.START_DATE_SAVE_KEY, 6);
		Start("yes");
		// Changes the water and closes its dialog until the Please review dialog appears, trying
		// at most 60 times.
		for (var i = 0; i < 60 && !Play("water", "yes").Contains("Please review"); i++)
		{
		}
		// Yes opens the store page, and each of the next ten changes shows an interstitial rather
		// than the request.
		Assert.Contains("OpenURL https://example.com/googleplay", Play("yes"));
		for (var i = 0; i < 10; i++)
		{
			Assert.Contains("Ad: interstitial", Play("water", "yes"));
		}
	}

	[Fact]
	public void PictureIsTakenWithoutTheButtonsAndShared()
	{
		var output = Start("yes", "yes", "picture");
		// The buttons are hidden for the shot and shown again before sharing.
		Assert.Contains("[Buttons] active False\n[Buttons] active True\nShare: I am growing Jellyfish!", output);
		Assert.True(File.Exists(Path.Combine(dataDir, "screenshot.png")));
	}

	[Fact]
	public void NameIsSavedOnOkAndAnEmptyOneKeepsTheDefault()
	{
		Assert.Contains("growing Nemo!", Start("yes", "yes", "name", "type Nemo", "ok", "picture"));
		Assert.Contains("growing Nemo!", Play("name", "type Bob", "cancel", "picture"));
		// An empty name is saved but reads back as the default.
		Assert.Contains("growing Jellyfish!", Play("name", "type ", "ok", "picture"));
	}

	[Fact]
	public void PoolShrinksTheCreatureAndResetBringsItBack()
	{
		// Level 1 on day 1 gives 1.05 / 2 = 0.525, printed as 0.53; answering no leaves the size
		// alone, and the reset returns it to 1.05.
		Assert.Contains("[Player] scale (0.53, 0.53, 1.00)", Start("yes", "yes", "pool", "yes"));
		Assert.DoesNotContain("scale", Play("pool", "no"));
		Assert.Contains("[Player] scale (1.05, 1.05, 1.00)", Play("pool_reset", "yes"));
	}

	[Fact]
	public void ResetBringsANewCreatureAndKeepsTheDeviceId()
	{
		Start("yes", "yes", "food");
		// This is set after the game has started, and reset must keep this key while the creature
		// starts over.
		PlayerPrefs.SetString("DeviceUniqueIdentifier", "device-1");
		Assert.DoesNotContain("Grow your", Play("reset", "no"));
		var output = Play("reset", "yes");
		Assert.Contains("Grow your Jellyfish!", output);
		Assert.Contains("Fullness 50%", output);
		Assert.Equal("device-1", PlayerPrefs.GetString("DeviceUniqueIdentifier"));
	}

	[Fact]
	public void WatchModeHidesTheUiAndBringsItBack()
	{
		Assert.Contains("[Texts] active False\n[Buttons] active False\n[WatchEndButton] active True", Start("yes", "yes", "watch"));
		Assert.Contains("[Buttons] active True\n[WatchEndButton] active False\nAd: interstitial", Play("watch_end"));
	}

	[Fact]
	public void MenuFadesInAndOut()
	{
		Assert.Contains("[MenuPanel] active True\n[MenuPanel] alpha 1", Start("yes", "yes", "menu"));
		Assert.Contains("Ad: interstitial\n[MenuPanel] alpha 0\n[MenuPanel] active False", Play("menu_close"));
	}

	[Fact]
	public void LinksOpenTheirAddresses()
	{
		Assert.Contains("OpenURL https://example.com/apps\nAnalytics /Button/review\nOpenURL https://example.com/googleplay", Start("yes", "yes", "other_apps", "review"));
	}

	[Fact]
	public void TransferMovesTheCreatureToAnotherDevice()
	{
		Start("yes", "yes", "name", "type Nemo", "ok", "pool", "yes", "food");
		SetBack(GrowManager.START_DATE_SAVE_KEY, 4);
		// The code is the first output line made only of digits, shown on its own line in the
		// dialog.
		var code = Play("data_transfer_add").Split('\n').First(line => line != "" && line.All(char.IsDigit));
		// Clearing the prefs in memory makes the next Start behave like a new device.
		PlayerPrefs.DeleteAll();
		var output = Start("yes", "yes", "menu", "data_transfer_get", "type " + code + "\\n");
		Assert.Contains("[MenuPanel] active False\n[InputField] active False\n[InputField] active True", output);
		Assert.Contains("The data has moved", Play("ok"));
		output = Play("yes");
		// Setting the start 4 days back gives day 5, and 1.25 / 2 = 0.625 prints as 0.63; fullness
		// was saved as 60 moments ago, and Math.Ceiling shows the slightly lower value as 60.
		Assert.Contains("[Player] scale (0.63, 0.63, 1.00)", output);
		Assert.Contains("Day 5 since Nemo came here.", output);
		Assert.Contains("Fullness 60%", output);
	}

	[Fact]
	public void TransferWithAWrongOrEmptyCodeFindsNoData()
	{
		// type 1 names no stored code, and the second round sends ok with the field left empty.
		Assert.Contains("No data has that code.", Start("yes", "yes", "data_transfer_get", "type 1", "ok"));
		Assert.Contains("No data has that code.", Play("yes", "data_transfer_get", "ok"));
		Assert.Contains("DataTransferCodeInputPanel destroyed", Play("yes", "data_transfer_get", "cancel"));
	}

	[Fact]
	public void SoundMutesAndItsLabelFollows()
	{
		Assert.Contains("BGM stop\n[SoundButtonText] Sound OFF", Start("yes", "yes", "sound"));
		Assert.DoesNotContain("BGM play", Start());
		Assert.Contains("Sound ON", Play("sound"));
	}

	[Fact]
	public void BgmCyclesThroughTheTracksAndOff()
	{
		Assert.Contains("BGM play bgm2\n[BgmButtonText] BGM:2", Start("yes", "yes", "bgm"));
		Assert.Contains("BGM stop\n[BgmButtonText] BGM:OFF", Play("bgm"));
		Assert.DoesNotContain("BGM play", Start());
		Assert.Contains("BGM play bgm1", Play("bgm"));
	}

	[Fact]
	public void PauseRegistersTheNotificationsAndResumeRefreshes()
	{
		Start("yes", "yes", "name", "type Nemo", "ok", "pause");
		var registered = Notification.registered.Select(n => (n.id, Math.Round(n.seconds), n.message)).ToList();
		// Two days is fullness falling from 50 to 25, and seven days is water falling to 50%.
		Assert.Contains((0, 2 * 86400.0, "Nemo requests to feed."), registered);
		Assert.Contains((3, 7 * 86400.0, "Water quality has become worse. Nemo requests to change the water."), registered);
		SetBack(GrowManager.START_DATE_SAVE_KEY, 1);
		Assert.Contains("[DayText] Day 2", Play("resume"));
	}

	[Theory]
	[InlineData(7, "Today is the 10th day", 2)]
	[InlineData(397, "Today is the 400th day", 2)]
	[InlineData(1, "", 0)]
	public void AnniversaryIsNotifiedInItsLastWeek(int daysBack, string message, int daysLeft)
	{
		Start("yes", "yes");
		SetBack(GrowManager.START_DATE_SAVE_KEY, daysBack);
		Play("pause");
		var anniversary = Notification.registered.SingleOrDefault(n => n.message.StartsWith("Today is"));
		Assert.Equal(daysLeft * 86400.0, anniversary.seconds);
		Assert.StartsWith(message, anniversary.message ?? "");
	}

	[Fact]
	public void QuitAnsweredYesEndsTheRun()
	{
		Start("yes", "yes", "quit", "no");
		Assert.False(Engine.quit);
		Play("quit", "yes");
		Assert.True(Engine.quit);
		// Quitting has registered nine reminders that carry the default name.
		Assert.Equal(9, Notification.registered.Count(n => n.message == "Remember Jellyfish..."));
	}
}

/*
 * Tracks fullness as a saved whole number plus the time it was saved. The current value is that
 * number less 100 points for every 8 days since then. Feeding adds 10, up to 100, and saves with a
 * new time, so the fall restarts from the rounded value.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FoodManager : MonoBehaviour
{
	public Text foodText;

	public const string FOOD_SAVE_KEY = "FOOD_SAVE_KEY";
	public const string FOOD_TIME_SAVE_KEY = "FOOD_TIME_SAVE_KEY";
	// Fullness falls evenly by 100 points over this long.
	private const double EMPTY_SECONDS = 8 * 24 * 60 * 60;
	private bool isLangJa = (Application.systemLanguage == SystemLanguage.Japanese);

	private double getFood()
	{
		if (!PlayerPrefs.HasKey(FOOD_SAVE_KEY))
		{
			// The first read seeds 50 and stamps the current time.
			setFood(50.0);
		}
		var elapsed = (DateTime.Now - DateTime.Parse(PlayerPrefs.GetString(FOOD_TIME_SAVE_KEY))).TotalSeconds;
		return PlayerPrefs.GetInt(FOOD_SAVE_KEY) - elapsed / EMPTY_SECONDS * 100.0;
	}

	private void setFood(double food)
	{
		PlayerPrefs.SetInt(FOOD_SAVE_KEY, (int)Math.Round(food));
		PlayerPrefs.SetString(FOOD_TIME_SAVE_KEY, DateTime.Now.ToString("o"));
	}

	public bool isAlive()
	{
		return getFood() > 0.0;
	}

	public void PostFood()
	{
		setFood(Math.Min(getFood() + 10.0, 100.0));
		PlayerPrefs.Save();
		updateFoodText();
	}

	public void updateFoodText()
	{
		foodText.text = (isLangJa ? "満腹度 " : "Fullness ") + Math.Ceiling(Math.Max(getFood(), 0.0)) + "%";
	}

	// Seconds from now until fullness falls to percent.
	public double getHungryNoticeSeconds(int percent)
	{
		// With 50 now and percent 25, this gives 25 / 100 × 8 days = 2 days; the result is
		// negative once fullness is already below the level.
		return (getFood() - percent) / 100.0 * EMPTY_SECONDS;
	}
}

/*
 * Derives water quality from the time since the last change, falling evenly from 100% to 0% over
 * 14 days. The same remaining time decides whether the creature lives, tints the water between the
 * dirty and clean colours, and gives the seconds left until 50% and 10%. Changing the water stamps
 * the time, saves, recolours the water and sets AppManager to WATER_CHANGE_END.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class WaterManager : MonoBehaviour
{
	public Image water;

	public const string WATER_CHANGE_TIME_SAVE_KEY = "WATER_CHANGE_TIME_SAVE_KEY";
	// Quality falls evenly from 100% at a change to 0% after this long.
	private const double DIRTY_SECONDS = 14 * 24 * 60 * 60;
	private static readonly Color CLEAN_COLOR = new Color(0.6f, 0.9f, 1.0f, 1.0f);
	private static readonly Color DIRTY_COLOR = new Color(0.4f, 0.5f, 0.2f, 1.0f);

	// Seconds from now until the quality falls to percent; no saved time counts as clean water.
	private double getQualitySeconds(double percent)
	{
		var elapsed = PlayerPrefs.HasKey(WATER_CHANGE_TIME_SAVE_KEY) ? (DateTime.Now - DateTime.Parse(PlayerPrefs.GetString(WATER_CHANGE_TIME_SAVE_KEY))).TotalSeconds : 0.0;
		// For percent 50 with nothing elapsed this gives 0.5 × 14 days = 7 days, and the result
		// turns negative once that level has passed.
		return (100.0 - percent) / 100.0 * DIRTY_SECONDS - elapsed;
	}

	public bool isAlive()
	{
		return getQualitySeconds(0.0) > 0.0;
	}

	public void updateWaterColor()
	{
		// After 7 of 14 days t is 0.5, giving RGBA(0.50, 0.70, 0.60); Lerp clamps t, so older
		// water stays at the dirty colour.
		water.color = Color.Lerp(DIRTY_COLOR, CLEAN_COLOR, (float)(getQualitySeconds(0.0) / DIRTY_SECONDS));
	}

	public void SetWaterClean()
	{
		// This writes the time without saving; changeWater saves straight after.
		PlayerPrefs.SetString(WATER_CHANGE_TIME_SAVE_KEY, DateTime.Now.ToString("o"));
	}

	public void changeWater()
	{
		SetWaterClean();
		PlayerPrefs.Save();
		updateWaterColor();
		FindObjectOfType<AppManager>().state = AppManager.STATE.WATER_CHANGE_END;
	}

	public double getHalfWaterQualitySeconds()
	{
		return getQualitySeconds(50.0);
	}

	public double getNearDeathWaterQualitySeconds()
	{
		return getQualitySeconds(10.0);
	}
}

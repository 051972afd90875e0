/*
 * Holds the dialog labels, the default name and the share text in Japanese or English, chosen from
 * the system language, plus the store and share addresses. The share text keeps [p1] where the
 * tests' shared message shows the creature's name.
 */
using UnityEngine;

public static class Define
{
	/// <summary>
	/// This is read once, when the class is first used, so a later change of language does not
	/// switch these strings.
	/// </summary>
	private static readonly bool isLangJa = (Application.systemLanguage == SystemLanguage.Japanese);

	public static readonly string NORMAL_DIALOG_SELECT_TEXT_1 = isLangJa ? "はい" : "Yes";
	public static readonly string NORMAL_DIALOG_SELECT_TEXT_2 = isLangJa ? "いいえ" : "No";
	public static readonly string NORMAL_DIALOG_SELECT_TEXT_3 = isLangJa ? "閉じる" : "Close";
	public static readonly string REVIEW_DIALOG_SELECT_TEXT_1 = isLangJa ? "レビューする" : "Review";
	public static readonly string REVIEW_DIALOG_SELECT_TEXT_2 = isLangJa ? "あとで" : "Later";
	public static readonly string REVIEW_DIALOG_SELECT_TEXT_3 = isLangJa ? "閉じる" : "Close";
	public static readonly string REVIEW_DIALOG_TITLE = isLangJa ? "レビューのお願い" : "Please review";
	public static readonly string REVIEW_DIALOG_BODY = isLangJa ? "気に入っていただけたら、レビューで応援してください。" : "If you enjoy the game, please write a review.";
	public static readonly string DEFAULT_PLAYER_NAME = isLangJa ? "クラゲ" : "Jellyfish";
	public static readonly string SHARE_TEXT = isLangJa ? "[p1]を育てています！" : "I am growing [p1]!";
	public const string SHARE_URL_TEXT = "https://example.com/app";
	public const string APPSTORE_URL = "https://example.com/appstore";
	public const string AN_STORE_URL = "https://example.com/googleplay";
	public const string OTHER_APPS_URL = "https://example.com/apps";
}

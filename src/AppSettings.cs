/*
 * Holds the player's settings in static fields, loads them from PlayerPrefs and saves them back
 * under keys named like the fields. The static constructor runs Reset, so the fields hold defaults
 * before Load is called. Load resets again and then reads each key with that default as fallback,
 * so a key never saved keeps its default. Integer lists are stored as comma-joined text through
 * Save and ReadList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's settings, kept through PlayerPrefs under their own names. Reset puts the game
/// settings back to their defaults; usage, coins, unlocks and language are kept.
/// </summary>
public static class AppSettings {

	public const string SPLASH_NAME = "splash";

	// Each theme name is a key of the language file and the prefix of its reward sprites
	public static string[] arrThemes = { "theme_jungle", "theme_sea", "theme_space" };
	/// <summary>
	/// Same order as arrThemes; background_index selects from it, and GetBackground needs that
	/// index between 0 and 2.
	/// </summary>
	public static string[] arrBackgrounds = { "bg_jungle", "bg_sea", "bg_space" };
	public static int background_index;

	public static bool sound_enabled;

	// Seconds per question, 0 is off
	public static int time_per_question;
	public const int TIME_PER_QUESTION_LIMIT = 20;

	// Exercise format: 2 asks for the result, 0 for the first operand, 4 for either
	public static int sum_variations;

	public static int questions_per_test;
	public const int INIT_QUESTIONS_PER_TEST = 10;
	public const int QUESTIONS_PER_TEST_LIMIT_FULL = 50;
	public const int QUESTIONS_PER_TEST_LIMIT_FREE = 20;

	public static string[] MULTIPLY_SIGNS = { "×", "·" };
	/// <summary>
	/// Index into MULTIPLY_SIGNS, 0 or 1; divide_sign_index indexes DIVIDE_SIGNS the same way.
	/// </summary>
	public static int multiply_sign_index;
	public static string[] DIVIDE_SIGNS = { "÷", ":" };
	public static int divide_sign_index;

	public static int plus_lower_limit;
	public static int plus_upper_limit;
	public static int minus_lower_limit;
	public static int minus_upper_limit;
	public const int PLUS_MINUS_LOWER_LIMIT = 0;
	public const int PLUS_MINUS_UPPER_LIMIT = 1000;
	public const int INIT_PLUS_MINUS_UPPER_LIMIT = 10;

	// Rows per table
	public static int times_divide_upper_limit = 10;

	// 1 selected, 0 not: plus, minus, times, divide
	public static int[] arrOperationSelection;
	/// <summary>
	/// Table numbers chosen for times and for divide; after Reset each holds only 1.
	/// </summary>
	public static List<int> arrTimesTablesSelection;
	public static List<int> arrDivideTablesSelection;

	public static bool operation_minus_locked;
	public static bool operation_divide_locked;
	public static int coins_collected;
	public static bool ads_removed;

	public static string selected_language_code = "auto";
	// Number of times the licence was agreed to
	public static int app_usage;

	/// <summary>
	/// Save does not write these three, so each run starts from the values given here.
	/// </summary>
	public static bool app_is_starting = true;
	public static bool unlock_scene_return_to_mainmenu = true;
	// Seconds each house ad is shown
	public static float ad_display_time = 5f;

	static AppSettings()
	{
		Reset();
	}

	public static string GetBackground()
	{
		return arrBackgrounds[background_index];
	}

	public static string GetMultiplySign()
	{
		return MULTIPLY_SIGNS[multiply_sign_index];
	}

	public static string GetDivideSign()
	{
		return DIVIDE_SIGNS[divide_sign_index];
	}

	public static void Reset()
	{
		background_index = 0;
		sound_enabled = true;
		time_per_question = 0;
		sum_variations = 2;
		questions_per_test = INIT_QUESTIONS_PER_TEST;
		multiply_sign_index = 0;
		divide_sign_index = 0;
		plus_lower_limit = PLUS_MINUS_LOWER_LIMIT;
		plus_upper_limit = INIT_PLUS_MINUS_UPPER_LIMIT;
		minus_lower_limit = PLUS_MINUS_LOWER_LIMIT;
		minus_upper_limit = INIT_PLUS_MINUS_UPPER_LIMIT;
		// New list objects each time, so a Reset leaves unchanged any list still held from before.
		arrOperationSelection = new int[] { 1, 0, 0, 0 };
		arrTimesTablesSelection = new List<int> { 1 };
		arrDivideTablesSelection = new List<int> { 1 };
	}

	public static void Load()
	{
		Reset();
		background_index = PlayerPrefs.GetInt("background_index", background_index);
		// Saved as 1 or 0; any stored value other than 1 reads as false, and a missing key as
		// true.
		sound_enabled = PlayerPrefs.GetInt("sound_enabled", 1) == 1;
		time_per_question = PlayerPrefs.GetInt("time_per_question", time_per_question);
		sum_variations = PlayerPrefs.GetInt("sum_variations", sum_variations);
		questions_per_test = PlayerPrefs.GetInt("questions_per_test", questions_per_test);
		multiply_sign_index = PlayerPrefs.GetInt("multiply_sign_index", multiply_sign_index);
		divide_sign_index = PlayerPrefs.GetInt("divide_sign_index", divide_sign_index);
		plus_lower_limit = PlayerPrefs.GetInt("plus_lower_limit", plus_lower_limit);
		plus_upper_limit = PlayerPrefs.GetInt("plus_upper_limit", plus_upper_limit);
		minus_lower_limit = PlayerPrefs.GetInt("minus_lower_limit", minus_lower_limit);
		minus_upper_limit = PlayerPrefs.GetInt("minus_upper_limit", minus_upper_limit);
		// ReadList gives a List, turned into an array for this field; e.g. a stored "1,0,1,0"
		// selects the first and third operations.
		arrOperationSelection = ReadList("operation_selection", arrOperationSelection).ToArray();
		arrTimesTablesSelection = ReadList("times_tables_selection", arrTimesTablesSelection);
		arrDivideTablesSelection = ReadList("divide_tables_selection", arrDivideTablesSelection);
		// These keys fall back to fixed values rather than the current fields, so Load always
		// overwrites locks, coins, ads, language and usage, which Reset leaves alone.
		operation_minus_locked = PlayerPrefs.GetInt("operation_minus_locked", 0) == 1;
		operation_divide_locked = PlayerPrefs.GetInt("operation_divide_locked", 0) == 1;
		coins_collected = PlayerPrefs.GetInt("coins_collected", 0);
		ads_removed = PlayerPrefs.GetInt("ads_removed", 0) == 1;
		selected_language_code = PlayerPrefs.GetString("selected_language_code", "auto");
		app_usage = PlayerPrefs.GetInt("app_usage", 0);
	}

	public static void Save()
	{
		PlayerPrefs.SetInt("background_index", background_index);
		PlayerPrefs.SetInt("sound_enabled", sound_enabled ? 1 : 0);
		PlayerPrefs.SetInt("time_per_question", time_per_question);
		PlayerPrefs.SetInt("sum_variations", sum_variations);
		PlayerPrefs.SetInt("questions_per_test", questions_per_test);
		PlayerPrefs.SetInt("multiply_sign_index", multiply_sign_index);
		PlayerPrefs.SetInt("divide_sign_index", divide_sign_index);
		PlayerPrefs.SetInt("plus_lower_limit", plus_lower_limit);
		PlayerPrefs.SetInt("plus_upper_limit", plus_upper_limit);
		PlayerPrefs.SetInt("minus_lower_limit", minus_lower_limit);
		PlayerPrefs.SetInt("minus_upper_limit", minus_upper_limit);
		PlayerPrefs.SetString("operation_selection", string.Join(",", arrOperationSelection));
		PlayerPrefs.SetString("times_tables_selection", string.Join(",", arrTimesTablesSelection));
		PlayerPrefs.SetString("divide_tables_selection", string.Join(",", arrDivideTablesSelection));
		PlayerPrefs.SetInt("operation_minus_locked", operation_minus_locked ? 1 : 0);
		PlayerPrefs.SetInt("operation_divide_locked", operation_divide_locked ? 1 : 0);
		PlayerPrefs.SetInt("coins_collected", coins_collected);
		PlayerPrefs.SetInt("ads_removed", ads_removed ? 1 : 0);
		PlayerPrefs.SetString("selected_language_code", selected_language_code);
		PlayerPrefs.SetInt("app_usage", app_usage);
		// Writes the changed preferences to disk now instead of waiting for the application to
		// quit.
		PlayerPrefs.Save();
	}

	// A list is kept as its numbers joined by commas
	static List<int> ReadList(string sKey, IEnumerable<int> defaultValues)
	{
		List<int> list = new List<int>();
		// Empty items are dropped, so an empty stored string gives an empty list and "1,,3" reads
		// as 1 and 3; an item that is not an integer makes int.Parse throw.
		foreach (string sItem in PlayerPrefs.GetString(sKey, string.Join(",", defaultValues)).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
		{
			list.Add(int.Parse(sItem));
		}
		return list;
	}
}

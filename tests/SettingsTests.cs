/*
 * Drives the settings screens end to end: the operation menu, the general options, the plus and
 * minus range pickers, the paged and single-grid table pickers, and the saving of AppSettings.
 * Each test seeds static AppSettings or the release type, loads a scene, calls the same handlers
 * the buttons call, and reads labels back through Shown(). Restart stands for a fresh launch. Any
 * value asserted after it must therefore have been saved by an exit, an Escape key press, a pause
 * or an explicit Save; values held only in memory are lost.
 */
using System.Collections.Generic;
using System.Linq;
using PygmyMonkey.AdvancedBuilder;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : GameTest
{
	/// <summary>
	/// Returns the toggle buttons under the scene root in hierarchy order, so an index picks a
	/// fixed table on the current page.
	/// </summary>
	static PrefToggleButton[] TableButtons()
	{
		return Scenes.root.GetComponentsInChildren<PrefToggleButton>();
	}

	static string[] TableStates()
	{
		// Substring(8) drops the eight-character "EToggle_" prefix, so EToggle_Selected becomes
		// "Selected".
		return TableButtons().Select(b => b.GetState().ToString().Substring(8)).ToArray();
	}

	[Fact]
	public void OperationSelectionIsSavedAndStartsTheGame()
	{
		SceneSetMain main = Load<SceneSetMain>("SettingsMain1");
		Assert.Contains("m_butStart: Start", Shown());
		// Plus is the only operation on by default, as the reset test below also shows with 1, 0,
		// 0, 0.
		Assert.True(main.m_butPlus.isOn);

		main.m_butTimes.isOn = true;
		main.OnButtonStartClick();
		PlayerLoop.Frame(0.02f);

		Assert.Equal("MathGame", PlayerLoop.activeScene);
		Restart();
		// The entries run plus, minus, times, divide; turning times on next to the default plus
		// gives 1, 0, 1, 0, saved when the game starts.
		Assert.Equal(new[] { 1, 0, 1, 0 }, AppSettings.arrOperationSelection);
	}

	[Fact]
	public void OperationSelectionWarnsWhenNothingIsChosenAndShowsLockedOperationsOff()
	{
		AppSettings.arrOperationSelection = new[] { 1, 1, 0, 1 };
		AppSettings.operation_minus_locked = true;
		SceneSetMain main = Load<SceneSetMain>("SettingsMain1");
		// Minus is stored as on but is locked, so its toggle shows off and cannot be changed, and
		// only the minus lock panel appears.
		Assert.False(main.m_butMinus.isOn);
		Assert.False(main.m_butMinus.interactable);
		Assert.True(main.m_goPanelLockedMinus.activeSelf);
		Assert.False(main.m_goPanelLockedDivide.activeSelf);

		main.m_butPlus.isOn = false;
		main.m_butDivide.isOn = false;
		// With plus and divide turned off and the locked minus counted as off, nothing is chosen,
		// so Start keeps this scene and shows a warning.
		main.OnButtonStartClick();
		PlayerLoop.Frame(0.02f);

		Assert.Equal("SettingsMain1", PlayerLoop.activeScene);
		Assert.Contains("m_labWarning: Please choose at least one operation.", Shown());
		// Closing the warning removes its label from the shown text.
		main.OnCloseWaningClick();
		Assert.DoesNotContain("m_labWarning", Shown());
	}

	[Fact]
	public void OperationSelectionLeadsToEachSettingsScreen()
	{
		string[] expected = { "SettingsPlus", "SettingsMinus", "SettingsTimes_iOS", "SettingsDivide_iOS", "SettingsGeneral", "MenuUnlock", "MenuMain" };
		// The two arrays pair up by index.
		System.Action<SceneSetMain>[] clicks = { m => m.OnButtonSetPlusClick(), m => m.OnButtonSetMinusClick(), m => m.OnButtonSetTimesClick(),
			m => m.OnButtonSetDivideClick(), m => m.OnButtonSettingsClick(), m => m.OnButtonLoadUnlockScene(), m => m.OnExitClick() };
		for (int i = 0; i < clicks.Length; i++)
		{
			// The menu is reloaded before each click because every handler leaves it.
			clicks[i](Load<SceneSetMain>("SettingsMain1"));
			PlayerLoop.Frame(0.02f);
			Assert.Equal(expected[i], PlayerLoop.activeScene);
		}
		// Going to the unlock screen from the settings must leave unlock_scene_return_to_mainmenu
		// false.
		Assert.False(AppSettings.unlock_scene_return_to_mainmenu);

		Load<SceneSetMain>("SettingsMain1").m_butDivide.isOn = true;
		// Escape also leads to the main menu and saves the current toggles, here divide at index
		// 3.
		Input.PressKey(KeyCode.Escape);
		PlayerLoop.Frame(0.02f);
		Assert.Equal("MenuMain", PlayerLoop.activeScene);
		Restart();
		Assert.Equal(1, AppSettings.arrOperationSelection[3]);
	}

	[Fact]
	public void GeneralSettingsCycleAndAreSaved()
	{
		SceneSetGeneral general = Load<SceneSetGeneral>("SettingsGeneral");
		// Jungle is the default theme, index 0.
		Assert.Contains("m_butTheme: Theme :  Jungle", Shown());

		// Kept so the test can check that the old texture is destroyed after the theme changes.
		Texture jungle = general.m_Background.GetComponent<RawImage>().texture;
		// One click each from the defaults: theme to Sea, sound off, time from Off to 2 s,
		// exercise format to 0, both signs to their second symbol, and questions from 10 to 15.
		general.OnButtonSoundClick();
		general.OnButtonThemeClick();
		general.OnButtonTimeClick();
		general.OnButtonExerciseFormatClick();
		general.OnButtonMultiplySignClick();
		general.OnButtonDivideSignClick();
		general.OnButtonNrOfQuestionsClick();

		Assert.Equal("m_butTheme: Theme :  Sea\nm_butExerciseFormat: .. + B = C\nm_butTime: 2 s\nm_butNrOfExercises: Questions :  15\n" +
			"m_butMultiplySign: Multiply sign :  ·\nm_butDivideSign: Divide sign :  :\nm_butResetSettings: Reset defaults", Shown());
		PlayerLoop.Frame(0.02f);
		// One frame after the switch, Unity's overloaded == reports the destroyed Jungle texture
		// as null.
		Assert.True(jungle == null);
		Assert.NotNull(general.m_Background.GetComponent<RawImage>().texture);
		// The second Image under the sound button carries the sound-off sprite.
		Assert.Same(general.m_spriteSoundOff, general.m_butSound.GetComponentsInChildren<Image>()[1].overrideSprite);
		Input.PressKey(KeyCode.Escape);
		PlayerLoop.Frame(0.02f);
		Assert.Equal("SettingsMain1", PlayerLoop.activeScene);
		Restart();
		// Escape saved all seven values, and the restart reads them back.
		Assert.Equal((1, false, 2, 0, 1, 1, 15), (AppSettings.background_index, AppSettings.sound_enabled, AppSettings.time_per_question,
			AppSettings.sum_variations, AppSettings.multiply_sign_index, AppSettings.divide_sign_index, AppSettings.questions_per_test));
	}

	[Fact]
	public void GeneralSettingsWrapAtTheirLimitsAndResetRestoresTheDefaults()
	{
		SceneSetGeneral general = Load<SceneSetGeneral>("SettingsGeneral");
		for (int i = 0; i < 10; i++)
		{
			general.OnButtonTimeClick();
		}
		// Ten clicks from Off are enough to reach TIME_PER_QUESTION_LIMIT; the next click wraps
		// back to Off.
		Assert.Equal(AppSettings.TIME_PER_QUESTION_LIMIT, AppSettings.time_per_question);
		general.OnButtonTimeClick();
		Assert.Contains("m_butTime: Off", Shown());
		general.OnButtonExerciseFormatClick();
		general.OnButtonExerciseFormatClick();
		Assert.Contains("m_butExerciseFormat: A + B = ..      &      .. + B = C", Shown());
		general.OnButtonExerciseFormatClick();
		// The format moves to 0, then to the combined format, then to 2.
		Assert.Equal(2, AppSettings.sum_variations);
		general.OnButtonNrOfQuestionsClick();
		general.OnButtonNrOfQuestionsClick();
		general.OnButtonNrOfQuestionsClick();
		// In the limited build the count goes 15, 20 and then wraps back to
		// INIT_QUESTIONS_PER_TEST on the third click.
		Assert.Equal(AppSettings.INIT_QUESTIONS_PER_TEST, AppSettings.questions_per_test);
		AppParameters.Get.releaseType = AppConfig.AB_RELEASE_TYPE_FULL;
		for (int i = 0; i < 3; i++)
		{
			general.OnButtonNrOfQuestionsClick();
		}
		// The full build lifts that cap, so three clicks from 10 reach 25.
		Assert.Equal(25, AppSettings.questions_per_test);
		for (int i = 0; i < 3; i++)
		{
			general.OnButtonThemeClick();
		}
		// Three clicks from Jungle come back to index 0, so the theme cycles through three
		// backgrounds.
		Assert.Equal(0, AppSettings.background_index);

		general.OnButtonThemeClick();
		// The reset takes the theme from Sea back to Jungle and reloads the background image.
		general.OnButtonResetClick();

		Assert.Equal("bg_jungle", general.m_Background.sBackgroud);
		general.m_Background.ReloadBackgroundImage("bg_space");
		// ReloadBackgroundImage records the new name in sBackgroud.
		Assert.Equal("bg_space", general.m_Background.sBackgroud);
		Restart();
		// These defaults survive the restart without any exit, unlike a bare AppSettings.Reset in
		// the last test.
		Assert.Equal((0, 10, 0), (AppSettings.background_index, AppSettings.questions_per_test, AppSettings.time_per_question));
	}

	[Fact]
	public void PlusRangeStepsAndIsCappedInTheLimitedBuild()
	{
		SceneSetPlusMin plus = Load<SceneSetPlusMin>("SettingsPlus");
		// The limited build starts plus at 0 .. 10 and shows its cap of 20 in the trial info.
		Assert.Contains("m_labSample: A + B = 0 .. 10", Shown());
		Assert.Contains("m_goTrialInfo: free version:  0 .. 20   full version:  0 .. 1000", Shown());

		plus.OnUpperLimitUpClick();
		plus.OnUpperLimitUpClick();
		plus.OnUpperLimitUpClick();
		// The limit steps by 5 from 10, so the third click stops at the cap of 20 instead of going
		// to 25.
		Assert.Contains("m_labUpperLimit: Upper limit :  20", Shown());
		plus.OnLowerLimitUpClick();
		plus.OnLowerLimitUpClick();
		plus.OnLowerLimitUpClick();
		plus.OnLowerLimitUpClick();
		// The lower limit rises in steps of 5 to 15.
		Assert.Contains("m_labLowerLimit: Lower limit :  15", Shown());
		plus.OnUpperLimitDownClick();
		// Lowering the upper limit would bring it down to the lower limit of 15, and the click is
		// refused.
		Assert.Contains("m_labUpperLimit: Upper limit :  20", Shown());
		plus.OnLowerLimitDownClick();
		plus.OnLowerLimitDownClick();
		plus.OnLowerLimitDownClick();
		plus.OnLowerLimitDownClick();
		Assert.Contains("m_labLowerLimit: Lower limit :  0", Shown());
		plus.OnUpperLimitDownClick();
		plus.OnUpperLimitDownClick();
		plus.OnUpperLimitDownClick();
		// With the lower limit back at 0, three down clicks stop the upper limit at 10 rather than
		// 5.
		Assert.Contains("m_labSample: A + B = 0 .. 10", Shown());
		plus.OnUpperLimitUpClick();
		plus.OnExitClick();
		PlayerLoop.Frame(0.02f);

		Assert.Equal("SettingsMain1", PlayerLoop.activeScene);
		Restart();
		// One up click leaves 15, which the exit saves; the minus limit stays untouched at 10.
		Assert.Equal((0, 15, 10), (AppSettings.plus_lower_limit, AppSettings.plus_upper_limit, AppSettings.minus_upper_limit));
	}

	[Fact]
	public void MinusRangeStepsByTheSizeOfTheValueInTheFullBuildAndSavesOnPause()
	{
		AppParameters.Get.releaseType = AppConfig.AB_RELEASE_TYPE_FULL;
		AppSettings.minus_upper_limit = 95;
		SceneSetPlusMin minus = Load<SceneSetPlusMin>("SettingsMinus");
		// The full build hides the trial info.
		Assert.False(minus.m_goTrialInfo.activeSelf);

		minus.OnUpperLimitUpClick();
		// From 95 the first step is 10, giving 105.
		Assert.Contains("m_labSample: 0 .. 105 - B = C", Shown());
		minus.OnUpperLimitUpClick();
		minus.OnUpperLimitDownClick();
		minus.OnUpperLimitDownClick();
		Assert.Contains("m_labUpperLimit: Upper limit :  55", Shown());
		AppSettings.minus_upper_limit = 990;
		minus = Load<SceneSetPlusMin>("SettingsMinus");
		minus.OnUpperLimitUpClick();
		// The step stops at 1000, so 990 goes straight to 1000.
		Assert.Contains("m_labUpperLimit: Upper limit :  1000", Shown());

		PlayerLoop.Pause(true);
		Restart();
		// The pause saves the value; the plus limit was never changed and keeps its initial value.
		Assert.Equal(1000, AppSettings.minus_upper_limit);
		Assert.Equal(AppSettings.INIT_PLUS_MINUS_UPPER_LIMIT, AppSettings.plus_upper_limit);
	}

	[Fact]
	public void PagedTablesKeepTheSelectionOfEveryPageAndSaveOnExit()
	{
		AppParameters.Get.releaseType = AppConfig.AB_RELEASE_TYPE_FULL;
		AppSettings.arrTimesTablesSelection = new List<int> { 2, 45 };
		SceneSetTimesDivide_iOS tables = Load<SceneSetTimesDivide_iOS>("SettingsTimes_iOS");
		// The full build shows twenty tables per page; page one holds tables 1 to 20 and has no
		// previous-page button.
		Assert.Equal(20, TableButtons().Length);
		Assert.Contains("m_PrefabButton: × 2 [selected]", Shown());
		Assert.False(tables.m_butPrevPage.gameObject.activeSelf);

		// On page one, index 4 is table 5.
		TableButtons()[4].OnClick();
		tables.OnNextClick();
		tables.OnNextClick();
		// Two pages on, tables 41 to 60 show 45 still selected from the saved list.
		Assert.Contains("m_PrefabButton: × 45 [selected]", Shown());
		// Here index 0 selects 41; going back and then forward again must keep the choices on
		// every page.
		TableButtons()[0].OnClick();
		tables.OnPrevClick();
		tables.OnNextClick();
		tables.OnNextClick();
		tables.OnNextClick();
		Assert.Contains("m_PrefabButton: × 100 [unselected]", Shown());
		// Three more pages reach the last page, 81 to 100, where the next-page button is hidden.
		Assert.False(tables.m_butNextPage.gameObject.activeSelf);
		tables.OnExitClick();
		PlayerLoop.Frame(0.02f);

		Assert.Equal("SettingsMain1", PlayerLoop.activeScene);
		Restart();
		// The saved selection holds the choices from every page; its order is not asserted, hence
		// the sort.
		Assert.Equal(new[] { 2, 5, 41, 45 }, AppSettings.arrTimesTablesSelection.OrderBy(t => t));
	}

	[Fact]
	public void PagedTablesSelectAllOrNoneAndSaveThePageOnPause()
	{
		SceneSetTimesDivide_iOS tables = Load<SceneSetTimesDivide_iOS>("SettingsDivide_iOS");
		// The limited divide picker shows six tables, all on one page, with table 1 selected by
		// default.
		Assert.Equal(new[] { "Selected", "Unselected", "Unselected", "Unselected", "Unselected", "Unselected" }, TableStates());
		Assert.Contains("m_goTrialInfo: free version: ÷ 1 .. ÷ 6    full version: ÷ 1 .. ÷ 100", Shown());
		Assert.False(tables.m_butNextPage.gameObject.activeSelf);

		tables.OnSelectAllClick();
		Assert.All(TableStates(), s => Assert.Equal("Selected", s));
		tables.OnSelectNoneClick();
		TableButtons()[2].OnClick();
		// After select all and then select none, index 2 selects table 3 alone, and the pause
		// saves it.
		PlayerLoop.Pause(true);

		Restart();
		Assert.Equal(new[] { 3 }, AppSettings.arrDivideTablesSelection);
		tables = Load<SceneSetTimesDivide_iOS>("SettingsDivide_iOS");
		tables.OnSelectNoneClick();
		tables.OnExitClick();
		Restart();
		// An empty selection saved on exit comes back as table 1.
		Assert.Equal(new[] { 1 }, AppSettings.arrDivideTablesSelection);
	}

	[Fact]
	public void PagedTablesAboveSixAreDisabledInTheLimitedBuild()
	{
		AppConfig.Platform = AppConfig.PF_IOS;
		AppParameters.Get.releaseType = AppConfig.AB_RELEASE_TYPE_FREE;
		SceneSetTimesDivide_iOS tables = Load<SceneSetTimesDivide_iOS>("SettingsTimes_iOS");

		// After one page forward, table 7 appears disabled in the free iOS build.
		tables.OnNextClick();

		Assert.Contains("m_PrefabButton: × 7 [disabled]", Shown());
		TableButtons()[0].OnClick();
		Assert.Equal(EToggleState.EToggle_Disabled, TableButtons()[0].GetState());
		// A click leaves the table disabled and keeps the buy sprite on it.
		Assert.Same(tables.m_spriteBuy, TableButtons()[0].GetComponent<Image>().sprite);
	}

	[Fact]
	public void OneGridTablesStartFromTheSavedSelectionAndSaveOnExitAndOnPause()
	{
		AppSettings.arrTimesTablesSelection = new List<int> { 3, 5 };
		SceneSetTimesDivide tables = Load<SceneSetTimesDivide>("SettingsTimes");
		// In the single-grid picker the saved tables 3 and 5 sit at indices 2 and 4.
		Assert.Equal(new[] { "Unselected", "Unselected", "Selected", "Unselected", "Selected", "Unselected" }, TableStates());

		TableButtons()[0].OnClick();
		Input.PressKey(KeyCode.Escape);
		PlayerLoop.Frame(0.02f);

		Assert.Equal("SettingsMain1", PlayerLoop.activeScene);
		Restart();
		// Index 0 adds table 1, Escape saves, and the list comes back in ascending order.
		Assert.Equal(new[] { 1, 3, 5 }, AppSettings.arrTimesTablesSelection);

		Load<SceneSetTimesDivide>("SettingsTimes");
		TableButtons()[1].OnClick();
		PlayerLoop.Pause(true);
		Restart();
		// A pause saves as well; index 1 adds table 2.
		Assert.Equal(new[] { 1, 2, 3, 5 }, AppSettings.arrTimesTablesSelection);
	}

	[Fact]
	public void OneGridTablesSelectAllOrNoneOverAHundredTablesInTheFullBuild()
	{
		AppParameters.Get.releaseType = AppConfig.AB_RELEASE_TYPE_FULL;
		SceneSetTimesDivide tables = Load<SceneSetTimesDivide>("SettingsDivide");
		// In the full build all 100 divide tables sit on one grid.
		Assert.Equal(100, TableButtons().Length);
		Assert.Contains("m_PrefabButton: ÷ 100 [unselected]", Shown());

		tables.OnSelectAllClick();
		// The selection list changes as soon as each handler runs, before anything is saved.
		Assert.Equal(100, AppSettings.arrDivideTablesSelection.Count);
		tables.OnSelectNoneClick();
		Assert.Empty(AppSettings.arrDivideTablesSelection);
		Input.PressKey(KeyCode.Escape);
		PlayerLoop.Frame(0.02f);

		Restart();
		// Selecting none and leaving stores an empty list, which the restart reads back as table
		// 1.
		Assert.Equal(new[] { 1 }, AppSettings.arrDivideTablesSelection);
	}

	[Fact]
	public void SavedSettingsLoadBackAndResetKeepsUsageAndLanguage()
	{
		AppSettings.plus_upper_limit = 50;
		AppSettings.arrOperationSelection = new[] { 0, 1, 1, 0 };
		AppSettings.arrTimesTablesSelection = new List<int> { 7, 9 };
		AppSettings.sound_enabled = false;
		AppSettings.selected_language_code = "de";
		AppSettings.app_usage = 3;
		AppSettings.Save();
		AppSettings.Reset();
		// Reset changes only memory, so the values saved just before it return on restart.
		Assert.Equal((10, true), (AppSettings.plus_upper_limit, AppSettings.sound_enabled));

		Restart();

		Assert.Equal((50, false, "de", 3), (AppSettings.plus_upper_limit, AppSettings.sound_enabled, AppSettings.selected_language_code, AppSettings.app_usage));
		Assert.Equal(new[] { 0, 1, 1, 0 }, AppSettings.arrOperationSelection);
		Assert.Equal(new[] { 7, 9 }, AppSettings.arrTimesTablesSelection);
		AppSettings.Reset();
		// Reset restores the default operations but keeps the language code and the usage count.
		Assert.Equal(new[] { 1, 0, 0, 0 }, AppSettings.arrOperationSelection);
		Assert.Equal(("de", 3), (AppSettings.selected_language_code, AppSettings.app_usage));
	}
}

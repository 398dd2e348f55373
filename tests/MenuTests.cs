/*
 * Tests of the menu scenes: the main menu's texts, links, house ads, language switch and store
 * panels, and the child-lock dialogs that guard links. They also cover string lookup with language
 * fallback, the coin-unlock screen and the licence screen. Each test loads a scene through
 * GameTest, calls the scene's click handlers or pointer methods, and then runs frames. The stubs'
 * recorded URLs, active scene and shown labels are then checked.
 */
using PygmyMonkey.AdvancedBuilder;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void MainMenuShowsItsTextsOpensItsLinksAndPlays()
	{
		SceneMenuMain menu = Load<SceneMenuMain>("MenuMain");

		Assert.Equal("m_butLanguage: English\nm_butMoreApps: More apps\nm_butBuy: Full version\nm_butRateGoogle: Rate", Shown());
		Assert.True(menu.m_panelAndroidGoogle.activeSelf);
		Assert.False(menu.m_panelAndroidAmazon.activeSelf);
		menu.OnButtonRateClick();
		menu.OnButtonMoreAppsClick();
		menu.OnButtonShareClick();
		menu.OnButtonBuyClick();
		// The four links in click order: rate, more apps, share as a mailto link with the Play
		// Store page in its body, and buy the full version.
		Assert.Equal(new[] {
			"market://details?id=com.daltetec.console.maths.trial",
			"market://search?q=pub:Example Publisher",
			"mailto:?subject=A maths game for children&body=http://play.google.com/store/apps/details?id=com.daltetec.console.maths.trial",
			"market://details?id=com.daltetec.goo.maths.v2.full" }, Application.openedURLs);

		menu.OnButtonPlayClick();
		PlayerLoop.Frame(0.02f);
		Assert.Equal("SettingsMain1", PlayerLoop.activeScene);
	}

	[Fact]
	public void MainMenuShowsTheHouseAdsInTurnOnGooglePlay()
	{
		SceneMenuMain menu = Load<SceneMenuMain>("MenuMain");
		Assert.False(menu.m_panelMyAds.activeSelf);

		// The house-ad panel appears only after ad_display_time has passed, and it then replaces
		// the Android logo.
		Frames(AppSettings.ad_display_time + 0.1f);

		Assert.True(menu.m_panelMyAds.activeSelf);
		Assert.False(menu.m_goLogoAndroid.activeSelf);
		Texture ad0 = menu.m_imageMyAd.texture;
		Assert.NotNull(ad0);
		Frames(AppSettings.ad_display_time + 0.1f);
		// ad0 itself cannot change, so this passes only through the engine Object's == reporting
		// the first ad's texture as destroyed once the next ad is shown.
		Assert.True(ad0 == null);
		Assert.NotNull(menu.m_imageMyAd.texture);
	}

	[Fact]
	public void MainMenuLanguageSwitchIsSavedAndBackQuits()
	{
		SceneMenuMain menu = Load<SceneMenuMain>("MenuMain");

		menu.OnButtonLanguageClick();
		Assert.Contains("m_butLanguage: Deutsch", Shown());
		Assert.Contains("m_butBuy: Vollversion", Shown());
		// After Restart the chosen language still reads "de", so the switch was saved. A second
		// click goes back to English.
		Restart();
		Assert.Equal("de", AppSettings.selected_language_code);
		menu.OnButtonLanguageClick();
		Assert.Contains("m_butLanguage: English", Shown());

		Input.PressKey(KeyCode.Escape);
		PlayerLoop.Frame(0.02f);
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void MainMenuOpensTheUnlockScreenAndTheStorePanelsFollowThePlatform()
	{
		Load<SceneMenuMain>("MenuMain").OnButtonLoadUnlockScene();
		PlayerLoop.Frame(0.02f);
		Assert.Equal("MenuUnlock", PlayerLoop.activeScene);
		// Opening the unlock screen from the main menu sets the flag that sends it back there.
		Assert.True(AppSettings.unlock_scene_return_to_mainmenu);

		AppParameters.Get.distributionPlatform = AppConfig.AB_DISTR_PLATFORM_AMAZON;
		SceneMenuMain menu = Load<SceneMenuMain>("MenuMain");
		Assert.True(menu.m_panelAndroidAmazon.activeSelf);
		Assert.Contains("m_butRateAmazon: Rate", Shown());

		// The standalone platform uses the iOS panel, shows an exit button and hides the buy
		// button.
		AppConfig.Platform = AppConfig.PF_STANDALONE;
		menu = Load<SceneMenuMain>("MenuMain");
		Assert.True(menu.m_panelIOS.activeSelf);
		Assert.True(menu.m_butExit.gameObject.activeSelf);
		Assert.False(menu.m_butBuy.gameObject.activeSelf);
		menu.OnButtonExitClick();
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void ChildLockContinuesAfterAThreeSecondHold()
	{
		TestScene test = Load<TestScene>("TestScene");
		test.OnExitClicked();
		Assert.Equal("Child Lock - Waiting for result...", test.m_Text.text);

		PrefTimedButton button = test.m_goChildLockDlg.GetComponentInChildren<PrefTimedButton>();
		// Holding for 3.1 seconds, just over the 3-second limit, and then releasing lets the lock
		// continue and closes the dialog.
		Hold(button, 3.1f);
		button.OnPointerUp(null);

		Assert.Equal("Child Lock - Can Continue", test.m_Text.text);
		Assert.False(test.m_goChildLockDlg.activeSelf);
	}

	[Fact]
	public void ChildLockFailsOnEarlyReleaseOnLeavingAndOnClose()
	{
		TestScene test = Load<TestScene>("TestScene");
		test.OnExitClicked();
		// Released at 2.9 seconds, before the limit, the lock fails.
		Hold(test.m_goChildLockDlg.GetComponentInChildren<PrefTimedButton>(), 2.9f);
		Assert.Equal("Child Lock - Failed", test.m_Text.text);

		test.OnExitClicked();
		PrefTimedButton button = test.m_goChildLockDlg.GetComponentInChildren<PrefTimedButton>();
		button.OnPointerDown(null);
		// Leaving the button while it is held also fails the lock.
		button.OnPointerExit(null);
		Assert.Equal("Child Lock - Failed", test.m_Text.text);
		test.OnExitClicked();
		// Time alone, with nothing pressed, completes nothing; only the close button ends the
		// wait, and it counts as a failure.
		Frames(3.1f);
		Assert.Equal("Child Lock - Waiting for result...", test.m_Text.text);

		test.m_goChildLockDlg.GetComponent<PrefChildLock>().OnButtonCloseClicked();
		Assert.Equal("Child Lock - Failed", test.m_Text.text);
	}

	[Fact]
	public void MenuChildLockOnIOSOpensTheLinkOnlyAfterTheHold()
	{
		AppConfig.Platform = AppConfig.PF_IOS;
		SceneMenuMain menu = Load<SceneMenuMain>("MenuMain");

		menu.OnButtonMoreAppsClick();
		Assert.True(menu.m_goChildLock.activeSelf);
		Assert.Equal("3 seconds", menu.m_goChildLock.GetComponent<PrefChildLockLT>().m_textPressDuration.text);
		// On iOS the more-apps link is held back behind the lock and opens only after the hold
		// completes.
		Assert.Empty(Application.openedURLs);
		PlayerLoop.Frame(0.02f);
		Hold(menu.m_goChildLock.GetComponentInChildren<PrefTimedButton>(), 3.1f);

		Assert.Equal(new[] { AppConfig.MORE_APPS_LINK_IOS }, Application.openedURLs);
		Assert.False(menu.m_goChildLock.activeSelf);
	}

	[Fact]
	public void MultiChildLockFailsOnTheWrongButtonAndContinuesOnTheNamedOne()
	{
		SceneMenuMain menu = Load<SceneMenuMain>("MenuMain");
		// The three names are the methods called for success and for the two other outcomes:
		// opening the rate link, or hiding the dialog.
		menu.ShowChildLockMultiDialog(menu.gameObject, "OpenRateLink", "HideChildLockMultiDialog", "HideChildLockMultiDialog");
		PrefChildLockMulti dialog = menu.m_goChildLockMulti.GetComponent<PrefChildLockMulti>();
		string[] colours = { "yellow", "green", "blue" };
		// Finds which of the three buttons the dialog text names, so the test can press the wrong
		// one or the right one.
		System.Func<int> named = () => System.Array.FindIndex(colours, c => dialog.m_textDialog.text.Contains("the " + c + " button"));

		// The button after the named one is always a wrong one. Pressing it closes the dialog at
		// once and opens nothing.
		dialog.m_arrButtons[(named() + 1) % 3].GetComponent<PrefTimedButton>().OnPointerDown(null);
		Assert.False(menu.m_goChildLockMulti.activeSelf);
		Assert.Empty(Application.openedURLs);

		menu.ShowChildLockMultiDialog(menu.gameObject, "OpenRateLink", "HideChildLockMultiDialog", "HideChildLockMultiDialog");
		PlayerLoop.Frame(0.02f);
		dialog.m_arrButtons[named()].GetComponent<PrefTimedButton>().OnPointerDown(null);
		Frames(3.1f);
		Assert.Single(Application.openedURLs);
	}

	[Fact]
	public void LanguagesFallBackAndWrap()
	{
		AndroidStringsReader.InitLocalization("de");
		Assert.Equal("Bewerten", AndroidStringsReader.GetString("menu_rate"));
		Assert.Equal("Rate", AndroidStringsReader.GetString("en", "menu_rate"));
		Assert.Equal("de", AndroidStringsReader.GetSelectedLanguageCode());

		// With two languages, the next one after de wraps around to en.
		AndroidStringsReader.SetNextLanguage();
		Assert.Equal("en", AndroidStringsReader.GetSelectedLanguageCode());
		Assert.Equal("Rate", AndroidStringsReader.GetString("menu_rate"));

		// Both "fr" and "auto" end up with the English strings here. An unknown key gives the
		// "<?????>" marker instead of null.
		AndroidStringsReader.InitLocalization("fr");
		Assert.Equal("Rate", AndroidStringsReader.GetString("menu_rate"));
		AndroidStringsReader.InitLocalization("auto");
		Assert.Equal("Rate", AndroidStringsReader.GetString("menu_rate"));
		Assert.Equal("<?????>", AndroidStringsReader.GetString("no_such_key"));
	}

	[Fact]
	public void LanguageFileHoldsEveryThemeInEveryLanguage()
	{
		foreach (string sLanguage in new[] { "en", "de" })
		{
			AndroidStringsReader.InitLocalization(sLanguage);
			foreach (string sTheme in AppSettings.arrThemes)
			{
				// Every theme name needs a real string in both languages, neither empty nor the
				// missing-key marker.
				Assert.False(string.IsNullOrEmpty(AndroidStringsReader.GetString(sTheme)));
				Assert.NotEqual("<?????>", AndroidStringsReader.GetString(sTheme));
			}
		}
	}

	[Fact]
	public void UnlockSpendsCoinsAndReturnsWhereItCameFrom()
	{
		AppSettings.coins_collected = 7;
		AppSettings.operation_minus_locked = true;
		AppSettings.operation_divide_locked = true;
		AppSettings.unlock_scene_return_to_mainmenu = false;
		SceneMenuUnlock unlock = Load<SceneMenuUnlock>("MenuUnlock");
		Assert.True(unlock.m_goButUnlockMinus.GetComponent<Button>().interactable);

		// Unlocking minus takes 5 of the 7 coins. With 2 left, the divide button is turned off.
		unlock.OnUnlockMinusClick();

		Assert.Equal(2, AppSettings.coins_collected);
		Assert.False(AppSettings.operation_minus_locked);
		Assert.False(unlock.m_goButUnlockMinus.activeSelf);
		Assert.True(unlock.m_goImageCheckMinus.activeSelf);
		Assert.False(unlock.m_goButUnlockDivide.GetComponent<Button>().interactable);
		// The return flag is false, so exit goes to SettingsMain1 rather than the main menu.
		unlock.OnExitClick();
		PlayerLoop.Frame(0.02f);
		Assert.Equal("SettingsMain1", PlayerLoop.activeScene);
	}

	[Fact]
	public void LicenceInfoPlaysItsSoundAndStaysWhenInformationIsNotPartOfTheProject()
	{
		SceneInfoApacheLic info = Load<SceneInfoApacheLic>("InfoApacheLicense");
		// The button-click sound is played as soon as the scene loads.
		Assert.Same(info.m_audioButtonClick, info.GetComponent<AudioSource>().lastClipPlayed);

		Input.PressKey(KeyCode.Escape);
		PlayerLoop.Frame(0.02f);
		info.OnExitClick();
		PlayerLoop.Frame(0.02f);

		// Neither Escape nor exit changes the scene, since the scene they lead to is not part of
		// the project.
		Assert.Equal("InfoApacheLicense", PlayerLoop.activeScene);
		Assert.Contains("m_label: Apache License, Version 2.0", Shown());
	}
}

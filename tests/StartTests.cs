/*
 * Tests the launch sequence: the pre-startup download of the ad network settings, the consent
 * screen, and the two splash screens. A local ProxyServer answers the config request. The tests
 * check which network and COPPA setting AppConfig ends up with, and when the first scene gives way
 * to Startup. AppSettings.app_usage counts launches from consent onward and decides whether
 * consent is shown.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
	public StartTests()
	{
		// PreStartup keeps its download flags in static fields that would carry over from one test
		// to the next, so they are cleared through reflection.
		foreach (string sField in new[] { "m_bWWWFailed", "m_bWWWFinished" })
		{
			typeof(PreStartup).GetField(sField, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		}
		// Known ad defaults let each test tell whether the download changed them.
		AppConfig.eAdNetwork = AppConfig.EAdNetwork.ADMOB;
		AppConfig.ADMOB_COPPA_ON = true;
	}

	/// <summary>Frames at half of real time, so that a download on this machine beats the
	/// five-second timeout.</summary>
	static float RunUntilStartup(float fDeltaTime)
	{
		// Counting starts at one frame, and 30 simulated seconds bound the loop if the scene never
		// changes.
		float fTime = 0.02f;
		while (PlayerLoop.activeScene == Scenes.FIRST_SCENE && fTime < 30f)
		{
			System.Threading.Thread.Sleep((int)(fDeltaTime * 500));
			PlayerLoop.Frame(fDeltaTime);
			fTime += fDeltaTime;
		}
		return fTime;
	}

	[Fact]
	public void PreStartupAppliesTheAdConfigAndGoesOnAfterTwoSeconds()
	{
		using ProxyServer server = new ProxyServer(ProxyServer.Ok("[AD_NETWORK]\r\nUNITY\r\n\r\n[COPPA]\r\n0\r\n"));
		Load<PreStartup>(Scenes.FIRST_SCENE);

		float fTime = RunUntilStartup(0.1f);

		// The request must go to the configured URL, and the move to Startup must come after more
		// than two seconds.
		Assert.Equal("GET " + AppConfig.GetAdNetworkCfgURL() + " HTTP/1.1", server.requestLine);
		Assert.Equal("http://www.daltetec.com/appconfig/ChimpyMaths_Android_GooglePlay.txt", AppConfig.GetAdNetworkCfgURL());
		Assert.Equal("Startup", PlayerLoop.activeScene);
		Assert.True(fTime > 2f);
		Assert.Equal(AppConfig.EAdNetwork.UNITY, AppConfig.eAdNetwork);
		Assert.False(AppConfig.ADMOB_COPPA_ON);
	}

	[Fact]
	public void PreStartupKeepsTheDefaultsOnAFailedOrUnknownAnswer()
	{
		// A 404 is treated as a failure even though its body would be valid, so the ADMOB default
		// stays.
		using (new ProxyServer("HTTP/1.1 404 Not Found\r\nContent-Length: 19\r\nConnection: close\r\n\r\n[AD_NETWORK]\nUNITY\n"))
		{
			Load<PreStartup>(Scenes.FIRST_SCENE);
			RunUntilStartup(0.1f);
			Assert.Equal("Startup", PlayerLoop.activeScene);
			Assert.Equal(AppConfig.EAdNetwork.ADMOB, AppConfig.eAdNetwork);
		}

		// Cleared again before the second load, as in the constructor.
		typeof(PreStartup).GetField("m_bWWWFinished", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		// Lower-case values, an unknown COPPA value and a trailing section with no value must
		// leave ADMOB in place and COPPA on.
		using (new ProxyServer(ProxyServer.Ok("[AD_NETWORK]\nadmob\n[COPPA]\nyes\n[AD_NETWORK]")))
		{
			Load<PreStartup>(Scenes.FIRST_SCENE);
			RunUntilStartup(0.1f);
			Assert.Equal(AppConfig.EAdNetwork.ADMOB, AppConfig.eAdNetwork);
			Assert.True(AppConfig.ADMOB_COPPA_ON);
		}
	}

	[Fact]
	public void PreStartupGivesUpAfterFiveSecondsWithoutAnswer()
	{
		using ProxyServer server = new ProxyServer(null);
		Load<PreStartup>(Scenes.FIRST_SCENE);

		// The server never answers: at 4.5 s the scene is still waiting, and by 6 s it has given
		// up and kept the defaults.
		Frames(4.5f, 0.5f);
		Assert.Equal(Scenes.FIRST_SCENE, PlayerLoop.activeScene);
		Frames(1.5f, 0.5f);

		Assert.Equal("Startup", PlayerLoop.activeScene);
		Assert.Equal(AppConfig.EAdNetwork.ADMOB, AppConfig.eAdNetwork);
	}

	[Fact]
	public void ConsentShowsTheLicenceAndAgreeingSavesAndGoesToSplash()
	{
		SceneStartup startup = Load<SceneStartup>("Startup");

		Assert.Contains("m_butContinue: I agree", Shown());
		Assert.Contains("m_textScroll: Privacy: This app stores", Shown());
		Assert.Equal(startup.m_colButton, UIColors.button_color);
		Assert.Equal((Color)UIColors.button_color, startup.m_butEULA.GetComponent<Image>().color);
		startup.OnButtonEULAClick();
		startup.OnButtonPrivacyPolicyClick();
		// Each button opens its link, the EULA first and the privacy policy second.
		Assert.Equal(new[] { "http://www.mathapps.example/end-user-licence-agreements-apps/eula_en/", "http://www.mathapps.example/apps-privacy-policy/" }, Application.openedURLs);

		startup.OnButtonContinueClick();
		PlayerLoop.Frame(0.02f);

		Assert.Equal("Splash", PlayerLoop.activeScene);
		Restart();
		// Agreeing leads to Splash and saves a usage count of 1.
		Assert.Equal(1, AppSettings.app_usage);
	}

	[Fact]
	public void ConsentIsSkippedByAReturningPlayerAndLeadsToTheIOSSplashOnIOS()
	{
		AppSettings.app_usage = 1;
		AppSettings.Save();
		AppConfig.Platform = AppConfig.PF_IOS;

		// A saved usage of 1 skips consent as soon as the scene loads; the count rises to 2 and is
		// saved.
		Load<Splash_iOS>("Startup");

		Assert.Equal("Splash_iOS", PlayerLoop.activeScene);
		Restart();
		Assert.Equal(2, AppSettings.app_usage);
	}

	[Fact]
	public void DisagreeingQuits()
	{
		Load<SceneStartup>("Startup").OnButtonQuitClick();

		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void SplashShowsItsImageThenTheMenu()
	{
		Splash splash = Load<Splash>("Splash");
		Assert.NotNull(splash.m_Background.texture);
		// The Splash scene lasts about two seconds, and the Splash_iOS scene about five.
		Frames(1.9f);
		Assert.Equal("Splash", PlayerLoop.activeScene);
		Frames(0.2f);
		Assert.Equal("MenuMain", PlayerLoop.activeScene);

		Load<Splash_iOS>("Splash_iOS");
		Frames(4.9f);
		Assert.Equal("Splash_iOS", PlayerLoop.activeScene);
		Frames(0.2f);
		Assert.Equal("MenuMain", PlayerLoop.activeScene);
	}
}

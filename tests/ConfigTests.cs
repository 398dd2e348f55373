/*
 * Tests of the build settings in AppConfig: the build type, package names, store and share links,
 * ad unit ids and ad choices, the ad network, tablet detection and dev-only logging. Each test
 * changes AppParameters.Get fields, AppConfig.Platform or AppSettings and reads the result back.
 * The first asserts show the base state that GameTest gives every test: a trial build for Android
 * on Google Play with bundle id com.daltetec.console.maths.trial.
 */
using System;
using System.IO;
using PygmyMonkey.AdvancedBuilder;
using Xunit;

public class ConfigTests : GameTest
{
	[Fact]
	public void BuildTypeComesFromTheExactReleaseTypeAndFallsBackToTrial()
	{
		Assert.Equal(AppConfig.EBuildType.TRIAL, AppConfig.GetBuildType());
		Assert.True(AppConfig.IsLimitedVersion());
		// The match is exact and case-sensitive: "full" is not "Full", so it falls back to TRIAL
		// like any unknown release type.
		foreach ((string sRelease, AppConfig.EBuildType type) in new[] { ("Full", AppConfig.EBuildType.FULL), ("Free", AppConfig.EBuildType.FREE),
			("Dev", AppConfig.EBuildType.DEV), ("Lite", AppConfig.EBuildType.LITE), ("full", AppConfig.EBuildType.TRIAL) })
		{
			AppParameters.Get.releaseType = sRelease;
			Assert.Equal(type, AppConfig.GetBuildType());
		}
		// Free on Android is not limited, but iOS counts as limited even for Free, and that build
		// is not the coins version.
		AppParameters.Get.releaseType = AppConfig.AB_RELEASE_TYPE_FREE;
		Assert.False(AppConfig.IsLimitedVersion());
		AppConfig.Platform = AppConfig.PF_IOS;
		Assert.True(AppConfig.IsLimitedVersion());
		Assert.False(AppConfig.ISCoinsVersion());
	}

	[Fact]
	public void PackageNamesChangeTheLastPartAndTakeTheStoreCode()
	{
		// Lite and Free replace only the part after the last dot of the trial id, so
		// "console.maths.trial" becomes "console.maths.lite" or "console.maths.free".
		Assert.Equal("com.daltetec.console.maths.lite", AppConfig.GetPackageNameLite());
		Assert.Equal("com.daltetec.console.maths.free", AppConfig.GetPackageNameFree());
		Assert.Equal(AppConfig.BUNDLE_ID_FULL, AppConfig.GetPackageNameFull());
		// The store code goes in after the second part: "goo" for the Google base state and "sam"
		// for Samsung. An unknown store leaves the id unchanged.
		Assert.Equal("com.daltetec.goo.maths.full", AppConfig.InsertDistributionCode("com.daltetec.maths.full"));
		AppParameters.Get.distributionPlatform = AppConfig.AB_DISTR_PLATFORM_SAMSUNG;
		Assert.Equal("com.daltetec.sam.maths", AppConfig.InsertDistributionCode("com.daltetec.maths"));
		AppParameters.Get.distributionPlatform = "Other";
		Assert.Equal("com.daltetec.maths", AppConfig.InsertDistributionCode("com.daltetec.maths"));
		// An id with no dot has no last part to replace, so it comes back as it is.
		AppParameters.Get.bundleIdentifier = "nodot";
		Assert.Equal("nodot", AppConfig.ChangePackageNameEnding(".lite"));
	}

	[Fact]
	public void StoreAndShareLinksFollowPlatformAndStore()
	{
		Assert.Equal("market://details?id=a.b", AppConfig.GetStoreLinkForApp("a.b"));
		AppParameters.Get.distributionPlatform = AppConfig.AB_DISTR_PLATFORM_AMAZON;
		Assert.Equal("amzn://apps/android?p=com.daltetec.console.maths.trial", AppConfig.GetStoreLinkForApp());
		Assert.Equal("amzn://apps/android?p=com.daltetec.console.maths.trial&showAll=1", AppConfig.GetStoreLinkMoreApps());
		Assert.Equal("amzn://apps/android?p=com.daltetec.console.maths.trial", AppConfig.GetShareLinkApp());

		AppConfig.Platform = AppConfig.PF_IOS;
		// On iOS a null app name also falls back to the bundle id, while a given name goes into
		// the link as it stands.
		Assert.Equal("http://appstore.com/daltetecllp/com.daltetec.console.maths.trial", AppConfig.GetStoreLinkForApp(null));
		Assert.Equal("http://appstore.com/daltetecllp/mathsfull", AppConfig.GetStoreLinkForApp("mathsfull"));
		Assert.Equal("http://appstore.com/daltetecllp/com.daltetec.console.maths.trial", AppConfig.GetShareLinkApp());
		Assert.Equal(AppConfig.MORE_APPS_LINK_IOS, AppConfig.GetStoreLinkMoreApps());

		AppConfig.Platform = AppConfig.PF_WEB;
		// The web platform has no store, so all three links are empty; joining them checks all
		// three in one assert.
		Assert.Equal("", AppConfig.GetStoreLinkForApp("a.b") + AppConfig.GetShareLinkApp() + AppConfig.GetStoreLinkMoreApps());
	}

	[Fact]
	public void AdUnitIdsAndAdDecisionsFollowPlatformBuildAndPurchase()
	{
		Assert.Equal(new[] { AppConfig.ANDROID_GOOGLE_AD_UNIT_ID, AppConfig.ANDROID_GOOGLE_AD_UNIT_ID_INTERSTITIAL }, AppConfig.GetAdmobAdUnitIDs());
		AppParameters.Get.distributionPlatform = AppConfig.AB_DISTR_PLATFORM_SAMSUNG;
		// Samsung gives no AdMob ids at all, so both entries are null.
		Assert.Equal(new string[] { null, null }, AppConfig.GetAdmobAdUnitIDs());
		AppConfig.Platform = AppConfig.PF_WP8;
		Assert.Equal(new[] { AppConfig.WP_AD_UNIT_ID, AppConfig.WP_AD_UNIT_ID_INTERSTITIAL }, AppConfig.GetAdmobAdUnitIDs());
		AppConfig.Platform = AppConfig.PF_IOS;
		Assert.Equal(new[] { AppConfig.IOS_AD_UNIT_ID, AppConfig.IOS_AD_UNIT_ID_INTERSTITIAL }, AppConfig.GetAdmobAdUnitIDs());

		// A trial on Android shows no ads. Free shows Unity ads but not AdMob ones, with no test
		// ads.
		AppConfig.Platform = AppConfig.PF_ANDROID;
		Assert.False(AppConfig.MustShowAds());
		AppParameters.Get.releaseType = AppConfig.AB_RELEASE_TYPE_FREE;
		Assert.True(AppConfig.MustShowUnityAds());
		Assert.False(AppConfig.MustShowAdmobAds());
		Assert.False(AppConfig.UseTestAds());
		// Each of ads_removed and UNITY_SHOW_ADS alone turns ads off; both are set back so later
		// tests start from the values this one began with.
		AppSettings.ads_removed = true;
		Assert.False(AppConfig.MustShowAds());
		AppSettings.ads_removed = false;
		AppConfig.UNITY_SHOW_ADS = false;
		Assert.False(AppConfig.MustShowAds());
		AppConfig.UNITY_SHOW_ADS = true;
	}

	[Fact]
	public void AdNetworkIsSetOnlyByItsExactName()
	{
		// Only the exact upper-case name is taken. "apple" leaves AMAZON in place, and null throws
		// rather than being ignored.
		AppConfig.SetAdNetworkByString("AMAZON");
		Assert.Equal(AppConfig.EAdNetwork.AMAZON, AppConfig.eAdNetwork);
		AppConfig.SetAdNetworkByString("apple");
		Assert.Equal(AppConfig.EAdNetwork.AMAZON, AppConfig.eAdNetwork);
		AppConfig.SetAdNetworkByString("APPLE");
		Assert.Equal(AppConfig.EAdNetwork.APPLE, AppConfig.eAdNetwork);
		Assert.Throws<NullReferenceException>(() => AppConfig.SetAdNetworkByString(null));
	}

	[Fact]
	public void ScreenSizeMakesATabletBetweenSevenAndThirteenInches()
	{
		// The DPI values start at zero here, so no size can be worked out and a 1200×1920 screen
		// stays a phone.
		AppConfig.IsTablet = false;
		UnityEngine.Screen.width = 1200;
		UnityEngine.Screen.height = 1920;
		AppConfig.InitPhysicalScreenSize();
		Assert.False(AppConfig.IsTablet);

		DisplayMetricsAndroid.XDPI = 240;
		DisplayMetricsAndroid.YDPI = 240;
		AppConfig.InitPhysicalScreenSize();
		// The diagonal is √(1200² + 1920²) ≈ 2264.2 pixels, and at 240 dpi that is 9.43 inches,
		// inside the 7–13 inch tablet band.
		Assert.Equal(9.43, AppConfig.dScreenSizeInches, 2);
		Assert.True(AppConfig.IsTablet);

		// At 480 dpi the same pixels make 4.72 inches, too small for a tablet.
		DisplayMetricsAndroid.XDPI = 480;
		DisplayMetricsAndroid.YDPI = 480;
		AppConfig.IsTablet = false;
		AppConfig.InitPhysicalScreenSize();
		Assert.False(AppConfig.IsTablet);
		// Set back to zero DPI and the stub's 1024×600 screen for the tests that follow.
		DisplayMetricsAndroid.XDPI = DisplayMetricsAndroid.YDPI = 0;
		UnityEngine.Screen.width = 1024;
		UnityEngine.Screen.height = 600;
	}

	[Fact]
	public void AppInfoIsLoggedOnlyInTheDevBuild()
	{
		// Console output is captured, and the finally block restores it so that a failing call
		// cannot leave later tests writing into this StringWriter.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			Log.Msg("trial message");
			AppParameters.Get.releaseType = AppConfig.AB_RELEASE_TYPE_DEV;
			Log.Msg_Warning("dev warning");
			AppConfig.LogAppInfo();
		}
		finally
		{
			Console.SetOut(console);
		}

		// The trial build prints nothing from Log.Msg, but once the build is DEV both warnings and
		// the app info lines are printed.
		Assert.DoesNotContain("trial message", output.ToString());
		Assert.Contains("dev warning", output.ToString());
		Assert.Contains("Bundle ID: com.daltetec.console.maths.trial\nBundle ID full version: com.daltetec.goo.maths.v2.full\nVersion type: DEV\nPlatform: Android", output.ToString());
	}
}

using System;
using PygmyMonkey.AdvancedBuilder;
using UnityEngine;

/// <summary>
/// Configuration file with all settings, constants and global variables.
/// This is where you can set AdMob ad unit IDs.
/// </summary>
public static class AppConfig
{
	/// <summary>
	/// Set to what type of ads network you want to use.
	/// </summary>
	public enum EAdNetwork
	{
		/// <summary>
		/// Use the Google AdMob network for Android and iOS 
		/// or the Microsoft AdDuplex network for Windows Phone 8.
		/// </summary>
		ADMOB,
		APPLE,
		UNITY,
		/// <summary>
		/// Use the Amazon mobile ad network ONLY for Android.
		/// </summary>
		AMAZON
	}
	/// <summary>
	/// Enumerator to determine which release type this application is
	/// </summary>
	public enum EBuildType
	{
		FULL,
		FREE,
		TRIAL,
		LITE,
		DEV
	}

	/// <summary>
	/// Determines whether to add coins options to free version.
	/// </summary>
	public const bool USE_COINS_IN_FREE_VERSION = false;

	/// <summary>
	/// The adnetwork type.
	/// </summary>
	public static EAdNetwork eAdNetwork;

	/// <summary>
	/// If using Android, you have to put here your public key for IAP.
	/// You can find it in your Google Wallet Merchant Center account.
	/// </summary>
	public const string GOOGLE_PUBLIC_KEY = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

	// Change this value if you want to modify package name manually
	// Such as if you have already uploaded an app version with
	// different bundle id, and want to apply this bundle id for all
	// platforms (because AdvBuilder will give different names for
	// Android and iOS platforms for example)
	public const bool PATCH_BUNDLE_ID = false;
	/// <summary>
	/// InsertDistributionCode inserts the store code right after this prefix, so every bundle id
	/// must begin with it.
	/// </summary>
	public const string BUNDLE_BASE = "com.daltetec";
	public const string BUNDLE_ID_FULL = "com.daltetec.goo.maths.v2.full";

	/// <summary>
	/// Define iOS executable names
	/// Required for generated iOS ipa files
	/// </summary>
	public const string APP_EXE_NAME_IOS = "ChimpyMaths";
	public const string APP_EXE_NAME_IOS_LITE = "ChimpyMathsFree";

	/// <summary>
	/// Define language file name
	/// </summary>
	public const string APP_LANGUAGE_FILE = "maths_languages";
	
	/// <summary>
	/// Determines whether to show AdMob ads or not.
	/// </summary>
	public static bool ADMOB_SHOW_ADS;
	/// <summary>
	/// Determines whether to show banner ad or not.
	/// </summary>
	public static bool ADMOB_SHOW_BANNERS;
	/// <summary>
	/// Determines whether to show interstitial ads or not.
	/// </summary>
	public static bool ADMOB_SHOW_INTERSTITIALS;
	/// <summary>
	/// COPPA - Children's Online Privacy Protection Act
	/// Only serve ads that are appropriate for children.
	/// </summary>
	public static bool ADMOB_COPPA_ON = true;
	/// <summary>
	/// Designed for Families - a special section of the Google Play Store
	/// that serves ads previously approved for children.
	/// </summary>
	public static bool ADMOB_FOR_FAMALIES = true;

	/// <summary>
	/// Property to get/set which targeted age to use.
	/// </summary>
	public static string ADMOB_TARGET_AGE;

	// Android IDs
	/// <summary>
	/// Your banner ad unit ID for the Android Google AdMob ad network.
	/// </summary>
	public const string ANDROID_GOOGLE_AD_UNIT_ID = "YOUR_ANDROID_GOOGLE_BANNER_AD_UNIT_ID";
	/// <summary>
	/// Your interstitial ad unit ID for the Android Google AdMob ad network.
	/// </summary>
	public const string ANDROID_GOOGLE_AD_UNIT_ID_INTERSTITIAL = "YOUR_ANDROID_GOOGLE_INTERSTITIAL_AD_UNIT_ID";
	/// <summary>
	/// Your banner ad unit ID for the Android Amazon ad network.
	/// </summary>
	public const string ANDROID_AMAZON_AD_UNIT_ID = "YOUR_ANDROID_AMAZON_BANNER_AD_UNIT_ID";
	/// <summary>
	/// Your interstitial ad unit ID for the Android Amazon ad network.
	/// </summary>
	public const string ANDROID_AMAZON_AD_UNIT_ID_INTERSTITIAL = "YOUR_ANDROID_AMAZON_INTERSTITIAL_AD_UNIT_ID";
	// iOS IDs
	/// <summary>
	/// Your banner ad unit ID for the iOS Google AdMob ad network.
	/// </summary>
	public const string IOS_AD_UNIT_ID = "YOUR_IOS_BANNER_AD_UNIT_ID";
	/// <summary>
	/// Your interstitial ad unit ID for the iOS Google AdMob ad network.
	/// </summary>
	public const string IOS_AD_UNIT_ID_INTERSTITIAL = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";
	// WindowsPhone IDs
	/// <summary>
	/// Your banner ad unit ID for the Windows Phone 8 AdMob adDuplex network.
	/// </summary>
	public const string WP_AD_UNIT_ID = "";
	/// <summary>
	/// Your interstitial ad unit ID for the Windows Phone 8 AdMob adDuplex network.
	/// </summary>
	public const string WP_AD_UNIT_ID_INTERSTITIAL = "";

	public const string UNITYADS_ID = "YOUR_UNITY_ADS_GAME_ID";
	/// <summary>
	/// Stored as a double although written with a float literal; 4 converts exactly.
	/// </summary>
	public static double UNITYADS_TIME_BETWEEN_ADS = 4f;
	public static bool UNITY_SHOW_ADS = true;

	/// <summary>
	/// The splash time for WP7 and Android.
	/// </summary>
	public const float SPLASH_TIME = 2f;
	/// <summary>
	/// The splash time for iOS.
	/// </summary>
	public const float SPLASH_TIME_IOS = 5f;

	//! Parameters for Add/Sub lite-version:
	//! - not change it too often, otherwise sample gets confusing
	public const int TRIALORLITE_PLUS_MIN_MAX = 20;
	//! - not change it too often, otherwise sample gets confusing
	public const int TRIALORLITE_TIMES_DIV_MAX = 6;

	/// <summary>
	/// The name of the base of the application for the ios app store.
	/// </summary>
	public const string IOS_APP_NAME_FULL = "mathsfull";

	/// <summary>
	/// Cost in unlocked items minus learning mode.
	/// </summary>
	public const int UNLOCK_MINUS_COST = 5;
	/// <summary>
	/// Cost in unlocked items divide learning mode.
	/// </summary>
	public const int UNLOCK_DIVIDE_COST = 5;
	/// <summary>
	/// Coins for watching ads.
	/// </summary>
	public const int COINS_FOR_WATCHING_AD = 1;
	
	// All scene names
	public const string SCENE_SPLASH = "Splash";
	public const string SCENE_SPLASH_IOS = "Splash_iOS";
	public const string SCENE_STARTUP = "Startup";
	public const string SCENE_IAP = "InAppPurchase";
	public const string SCENE_IAP_LOG = "IAPLog";
	public const string SCENE_LIC_CHECK = "LicenseCheck";
	public const string SCENE_LIC_CHECK_STAN = "LicenseCheckStan";
	public const string SCENE_MENU_MAIN = "MenuMain";
	public const string SCENE_MENU_UNLOCK = "MenuUnlock";
	public const string SCENE_INFO = "Information";
	public const string SCENE_INFO_SIMPLE = "InformationSimple";
	public const string SCENE_INFO_APACHE = "InfoApacheLicense";
	public const string SCENE_SET_GENERAL = "SettingsGeneral";
	public const string SCENE_SET_MAIN = "SettingsMain1";
	public const string SCENE_SET_PLUS = "SettingsPlus";
	public const string SCENE_SET_MINUS = "SettingsMinus";
	public const string SCENE_SET_TIMES = "SettingsTimes";
	public const string SCENE_SET_TIMES_IOS = "SettingsTimes_iOS";
	public const string SCENE_SET_DIVIDE = "SettingsDivide";
	public const string SCENE_SET_DIVIDE_IOS = "SettingsDivide_iOS";
	public const string SCENE_MATH_GAME = "MathGame";

	public const string EULA_URL = "http://www.daltetec.com/end-user-licence-agreements-apps/eula_en/";
	public const string EULA_IOS_URL = "http://www.daltetec.com/end-user-licence-agreements-apps/eula-ios/";
	public const string PRIVACY_URL = "http://www.daltetec.com/apps-privacy-policy/";
	public const string MORE_APPS_LINK_GOOGLE = "market://search?q=pub:Example Publisher";
	public const string MORE_APPS_LINK_AMAZON_FORMAT = "amzn://apps/android?p={0}&showAll=1";
	public const string MORE_APPS_LINK_IOS = "http://appstore.com/daltetecllp";
	public const string BAS_AD_NETWORK_CFG_BASE_URL = "http://www.daltetec.com/appconfig/";
	
	public const string APP_NAME_FORMATTED_ITUNES_FULL = "mathswithchimpyprimaryschoolarithmetic";
	public const string APP_NAME_FORMATTED_ITUNES_FREE = "mathswithchimpyfreeprimaryschoolarithmetic";
	public const string APP_NAME_FORMATTED_ITUNES_LITE = "mathswithchimpylite";
	
	public const string APP_LINK_GOOGLE_FORMAT = "market://details?id={0}";
	public const string APP_LINK_AMAZON_FORMAT = "amzn://apps/android?p={0}";
	public const string APP_LINK_IOS_FORMAT = "http://appstore.com/daltetecllp/{0}";

	public const string SHARE_APP_LINK_GOOGLE_FORMAT = "http://play.google.com/store/apps/details?id={0}";
	public const string SHARE_APP_LINK_AMAZON_FORMAT = "amzn://apps/android?p={0}";
	public const string SHARE_APP_LINK_IOS_FORMAT = "http://appstore.com/daltetecllp/{0}";

	public const int DEV_SCREEN_WIDTH = 1024;
	public const int DEV_SCREEN_HEIGHT = 600;
	/// <summary>
	/// The aspect ratio of the development screen, 1024 / 600; background images are scaled
	/// against it.
	/// </summary>
	public const float DEV_SCREEN_ASPECT_RATIO = 1.7066667f;

	// Release type 
	public const string AB_RELEASE_TYPE_FULL = "Full";
	/// <summary>
	/// These strings must match the release type names configured in Advanced Builder, since
	/// GetBuildType compares them exactly.
	/// </summary>
	public const string AB_RELEASE_TYPE_FREE = "Free";
	public const string AB_RELEASE_TYPE_DEV = "Dev";
	public const string AB_RELEASE_TYPE_TRIAL = "Trial";
	public const string AB_RELEASE_TYPE_LITE = "Lite";

	// Distribution platform 
	public const string AB_DISTR_PLATFORM_GOOGLE = "GooglePlay";
	public const string AB_DISTR_PLATFORM_AMAZON = "AmazonStore";
	public const string AB_DISTR_PLATFORM_SAMSUNG = "SamsungAppStore";
	
	// Platform constants
	public const int PF_UNKNOWN = -1;
	/// <summary>
	/// Platform holds one of these values; the link, ad and screen size helpers test against them.
	/// </summary>
	public const int PF_ANDROID = 0;
	public const int PF_IOS = 1;
	public const int PF_WP8 = 2;
	public const int PF_WEB = 3;
	public const int PF_STANDALONE = 4;

	public static bool bUnityEditor;
	public static int Platform;

	/// <summary>
	/// Is this a Tablet device?
	/// </summary>
	public static bool IsTablet;
	public static double dScreenSizeInches;

    /// <summary>
    /// Whether interstitial ad has been loaded
    /// </summary>
    public static bool InterstitialAdLoaded;

    /// <summary>
    /// Whether the banner ad has been loaded (only first time). Allows repeated fetch ads
    /// </summary>
    public static bool FirstBannerAdLoaded = false;
    /// <summary>
    /// Starts false so the app stays open until something else sets it.
    /// </summary>
    public static bool AppMustClose = false;

    public static EBuildType GetBuildType()
	{
		// Any release type string that matches none of the constants falls back to TRIAL. The
		// comparison is exact and case-sensitive, so "full" is not treated as FULL.
		EBuildType type = EBuildType.TRIAL;
		if (AppParameters.Get.releaseType.Equals(AB_RELEASE_TYPE_FULL))
		{
			type = EBuildType.FULL;
		}
		else if (AppParameters.Get.releaseType.Equals(AB_RELEASE_TYPE_FREE))
		{
			type = EBuildType.FREE;
		}
		else if (AppParameters.Get.releaseType.Equals(AB_RELEASE_TYPE_DEV))
		{
			type = EBuildType.DEV;
		}
		else if (AppParameters.Get.releaseType.Equals(AB_RELEASE_TYPE_TRIAL))
		{
			type = EBuildType.TRIAL;
		}
		else if (AppParameters.Get.releaseType.Equals(AB_RELEASE_TYPE_LITE))
		{
			type = EBuildType.LITE;
		}

		return type;
	}

	public static string GetDistributionPlatform()
	{
		return AppParameters.Get.distributionPlatform;
	}

	public static string GetPackageName()
	{
		return AppParameters.Get.bundleIdentifier;
	}

	public static string GetAppName()
	{
		return AppParameters.Get.productName;
	}

	public static string GetPackageNameLite()
	{
		return (ChangePackageNameEnding(".lite"));
	}

	public static string GetPackageNameFree()
	{
		return ChangePackageNameEnding(".free");
	}

	public static string GetPackageNameFull()
	{
		// BUNDLE_ID_FULL takes precedence; the current bundle id is rewritten only when the
		// constant is empty.
		if (String.IsNullOrEmpty(BUNDLE_ID_FULL))
		{
		    return (ChangePackageNameEnding(".full"));
		}
		return (BUNDLE_ID_FULL);
	}

	public static string ChangePackageNameEnding(string sNewEnding)
	{
		string result = GetPackageName();

		// Only the text after the last dot is replaced. Example: "com.daltetec.maths.full" with
		// ".lite" gives "com.daltetec.maths.lite". A name with no dot, or with a dot only at index
		// 0, is returned unchanged.
		int idx = result.LastIndexOf(".");
		if (idx > 0)
		{
			result = result.Substring(0, idx);
			result += sNewEnding;
		}
		return (result);
	}

	public static string InsertDistributionCode(string sPackageName)
	{
		string sDistrPlatID = String.Empty;
		string sResult = sPackageName;

		if (GetDistributionPlatform() == AB_DISTR_PLATFORM_GOOGLE)
		{
			sDistrPlatID = "goo";
		}
		else if (GetDistributionPlatform() == AB_DISTR_PLATFORM_AMAZON)
		{
			sDistrPlatID = "ama";
		}
		else if (GetDistributionPlatform() == AB_DISTR_PLATFORM_SAMSUNG)
		{
			sDistrPlatID = "sam";
		}

		// Unknown or empty distribution platforms leave the package name unchanged.
		if (!String.IsNullOrEmpty(sDistrPlatID))
		{
			// Inserts the store code right after the BUNDLE_BASE prefix, so the package name must
			// start with BUNDLE_BASE. Example: "com.daltetec.maths.full" on Google Play becomes
			// "com.daltetec.goo.maths.full". A name shorter than the prefix makes Insert throw.
			sResult = sPackageName.Insert(BUNDLE_BASE.Length, "." + sDistrPlatID);
		}

		return (sResult);
	}

	public static string GetStoreLinkMoreApps()
	{
		string sResult = String.Empty;

		// Platforms other than Android and iOS, and Android stores other than Google Play or
		// Amazon, get an empty string.
		if (Platform == AppConfig.PF_ANDROID)
		{
			if (GetDistributionPlatform() == AB_DISTR_PLATFORM_GOOGLE)
			{
				sResult = MORE_APPS_LINK_GOOGLE;
			}
			else if (GetDistributionPlatform() == AB_DISTR_PLATFORM_AMAZON)
			{
				// The Amazon more-apps link is built from this app's own package name.
				sResult = string.Format(MORE_APPS_LINK_AMAZON_FORMAT, GetPackageName());
			}
		}
		else if (Platform == AppConfig.PF_IOS)
		{
			sResult = MORE_APPS_LINK_IOS;
		}

		return (sResult);
	}

	public static string GetStoreLinkForApp(string sPackageNameIn = null)
	{
		string sResult = String.Empty;
		string sPackageName = sPackageNameIn;

		// A null or empty argument falls back to this build's own package name.
		if (String.IsNullOrEmpty(sPackageName))
		{
			sPackageName = GetPackageName();
		}

		if (Platform == AppConfig.PF_ANDROID)
		{
			if (GetDistributionPlatform() == AB_DISTR_PLATFORM_GOOGLE)
			{
				sResult = string.Format(APP_LINK_GOOGLE_FORMAT, sPackageName);
			}
			else if (GetDistributionPlatform() == AB_DISTR_PLATFORM_AMAZON)
			{
				sResult = String.Format(APP_LINK_AMAZON_FORMAT, sPackageName);
			}
		}
		else if (Platform == AppConfig.PF_IOS)
		{
			sResult = String.Format(APP_LINK_IOS_FORMAT,
									sPackageName);
		}
		return (sResult);
	}

	public static string GetShareLinkApp()
	{
		string sResult = String.Empty;

		if (Platform == AppConfig.PF_ANDROID)
		{
			if (GetDistributionPlatform() == AB_DISTR_PLATFORM_GOOGLE)
			{
				sResult = string.Format(SHARE_APP_LINK_GOOGLE_FORMAT, GetPackageName());
			}
			else if (GetDistributionPlatform() == AB_DISTR_PLATFORM_AMAZON)
			{
				sResult = String.Format(SHARE_APP_LINK_AMAZON_FORMAT, GetPackageName());
			}
		}
		else if (Platform == AppConfig.PF_IOS)
		{
			sResult = string.Format(SHARE_APP_LINK_IOS_FORMAT, GetPackageName());
		}

		return (sResult);
	}

	public static string[] GetAdmobAdUnitIDs()
	{
		string[] result = new string[2];

		// Index 0 is the banner unit and index 1 the interstitial unit. On Android with a store
		// other than Google Play or Amazon both entries stay null, not empty.
		if (Platform == AppConfig.PF_ANDROID)
		{
			if (AppParameters.Get.distributionPlatform.Equals(AB_DISTR_PLATFORM_GOOGLE))
			{
				result[0] = ANDROID_GOOGLE_AD_UNIT_ID;
				result[1] = ANDROID_GOOGLE_AD_UNIT_ID_INTERSTITIAL;
			}
			else if (AppParameters.Get.distributionPlatform.Equals(AB_DISTR_PLATFORM_AMAZON))
			{
				result[0] = ANDROID_AMAZON_AD_UNIT_ID;
				result[1] = ANDROID_AMAZON_AD_UNIT_ID_INTERSTITIAL;
			}
		}
		else if (Platform == AppConfig.PF_IOS)
		{
			result[0] = IOS_AD_UNIT_ID;
			result[1] = IOS_AD_UNIT_ID_INTERSTITIAL;
		}
		else if (Platform == AppConfig.PF_WP8)
		{
			result[0] = WP_AD_UNIT_ID;
			result[1] = WP_AD_UNIT_ID_INTERSTITIAL;
		}
		else
		{
			result[0] = String.Empty;
			result[1] = String.Empty;
		}

		return (result);
	}

	public static string GetUnityAdsID()
	{
		return (UNITYADS_ID);
	}

	/// <summary>
	/// Gets the public key full version.
	/// </summary>
	/// <returns>The public key full version.</returns>
	public static string GetPublicKeyFullVersion()
	{
		return GOOGLE_PUBLIC_KEY;
	}

	public static bool IsFreeVersion()
	{		
		return GetBuildType() == EBuildType.FREE;
	}

	public static bool IsFullVersion()
	{
		return GetBuildType() == EBuildType.FULL;
	}

	public static bool IsTrialVersion()
	{
	    return GetBuildType() == EBuildType.TRIAL;
	}

	public static bool IsLiteVersion()
	{
		return GetBuildType() == EBuildType.LITE;
	}

	public static bool IsTrialOrLiteVersion()
	{
		// GetBuildType is evaluated twice here; both calls read the same release type.
		return ((GetBuildType() == EBuildType.TRIAL) || (GetBuildType() == EBuildType.LITE));
	}

	public static bool IsDevVersion()
	{
		return GetBuildType() == EBuildType.DEV;
	}

	public static bool MustShowAdmobAds()
	{
		// MustShowAds already returns false when both switches are off, so this also requires the
		// AdMob switch itself to be on.
		return ((MustShowAds() == true) &&
				(ADMOB_SHOW_ADS == true));
	}

	public static bool MustShowUnityAds()
	{
		return ((MustShowAds() == true) && (UNITY_SHOW_ADS == true));
	}

	public static bool MustShowAds()
	{
		// Both network switches off skips the build-type and platform checks entirely.
		if ((ADMOB_SHOW_ADS == false) && (UNITY_SHOW_ADS == false))
			return false;

		bool result = false;

		// Android and WP8
		if ((Platform == AppConfig.PF_ANDROID) || (Platform == AppConfig.PF_WP8))
		{
			// Ads are only possible on Android and WP8; every other platform returns false. On
			// those two, only FREE and DEV builds qualify, and only while the ads_removed setting
			// is false.
			result = ((IsFullVersion() == false) && (IsTrialVersion() == false) &&
					  (IsLiteVersion() == false) && (AppSettings.ads_removed == false));
		}

		return(result);
	}

	public static bool IsLimitedVersion()
	{
		bool result = false;

		// On iOS the free edition counts as limited as well as trial and lite; on other platforms
		// only trial and lite do.
		if((Platform == PF_IOS) && IsFreeVersion())
		{
			result = true;
		}
		else
		{
			result = IsTrialOrLiteVersion();
		}
		return (result);
	}

	/// <summary>
	/// Always false, regardless of USE_COINS_IN_FREE_VERSION.
	/// </summary>
	public static bool ISCoinsVersion()
	{
		return false;
	}

	public static bool UseTestAds()
	{
		// Only DEV builds use test ads.
		return (GetBuildType() == EBuildType.DEV);
	}

	public static string GetAdNetworkCfgURL()
	{
		// Example: platform "Android" on "GooglePlay" gives BAS_AD_NETWORK_CFG_BASE_URL +
		// "ChimpyMaths_Android_GooglePlay.txt".
		return (BAS_AD_NETWORK_CFG_BASE_URL + "ChimpyMaths_" + AppParameters.Get.platformType + "_" + AppParameters.Get.distributionPlatform + ".txt");
	}

	public static void SetAdNetworkByString(string sAdNetwork)
	{
		// Matches the exact enum member names; any other string, including different case, leaves
		// eAdNetwork unchanged. A null argument throws.
		if (sAdNetwork.Equals(EAdNetwork.ADMOB.ToString()))
		{
			eAdNetwork = EAdNetwork.ADMOB;
		}
		else if (sAdNetwork.Equals(EAdNetwork.APPLE.ToString()))
		{
			eAdNetwork = EAdNetwork.APPLE;
		}
		else if (sAdNetwork.Equals(EAdNetwork.AMAZON.ToString()))
		{
			eAdNetwork = EAdNetwork.AMAZON;
		}
		else if (sAdNetwork.Equals(EAdNetwork.UNITY.ToString()))
		{
			eAdNetwork = EAdNetwork.UNITY;
		}
	}

	/// <summary>
	/// Initi physical screen size, if possible.
	/// </summary>
	public static void InitPhysicalScreenSize()
	{
		// Both DPI values must be positive before dividing; otherwise size and tablet flag keep
		// their previous values.
		if ((Platform == PF_ANDROID) && (DisplayMetricsAndroid.XDPI > 0f) && (DisplayMetricsAndroid.YDPI > 0f))
		{
			// Pixels divided by dots per inch give inches per axis; the diagonal follows from
			// Pythagoras. Example: 1200 x 1920 pixels at 240 DPI gives 5 x 8 inches and a diagonal
			// of about 9.43 inches.
			double gameWidthInches = (double)Screen.width / DisplayMetricsAndroid.XDPI;
			double gameHeightInches = (double)Screen.height / DisplayMetricsAndroid.YDPI;
			double widthInchesSquare = System.Math.Pow(gameWidthInches, 2);
			double heightInchesSquare = System.Math.Pow(gameHeightInches, 2);

			dScreenSizeInches = System.Math.Sqrt(widthInchesSquare + heightInchesSquare);

			// Is this a tablet: should be equal or over 7 inches..
			// But we give it a bit of a margin - better if some phablet (up to 6.9 inches) will use tablet graphics
			// rather than the other way around
			if ((dScreenSizeInches > 6.7) && (dScreenSizeInches < 13))
			{
				// IsTablet is only ever set to true here, never reset to false, so a later call
				// with a smaller size leaves it true.
				IsTablet = true;
			}
		}
	}

	public static void LogAppInfo()
	{
		System.Text.StringBuilder toLog = new System.Text.StringBuilder();
		toLog.Append("******** APP INFO ******** >>>> CLICK HERE <<<<\n");
		toLog.Append(string.Format("Bundle ID: {0}\n",
											AppConfig.GetPackageName()));
		toLog.Append(string.Format("Bundle ID full version: {0}\n",
											AppConfig.GetPackageNameFull()));
		toLog.Append(string.Format("Version type: {0}\n",
											AppConfig.GetBuildType()));
		toLog.Append(string.Format("Platform: {0}\n",
											AppParameters.Get.platformType));
		toLog.Append(string.Format("Distribution platform type: {0}\n\n",
											AppParameters.Get.distributionPlatform));
		// Fetched before logging so both ad unit entries can be printed; either may be null on
		// unmatched Android stores.
		string [] adUnitsAdMob = AppConfig.GetAdmobAdUnitIDs();

		toLog.Append(string.Format("Show ads: {0}\n", MustShowAds()));
		toLog.Append(string.Format("COPPA ads: {0}\n", ADMOB_COPPA_ON));
		toLog.Append(string.Format("Banner ID: {0}\n", adUnitsAdMob[0]));
		toLog.Append(string.Format("Interstitial ID: {0}\n", adUnitsAdMob[1]));
		toLog.Append("******************** END APP INFO ******************");
		Debug.Log(toLog);
	}
}

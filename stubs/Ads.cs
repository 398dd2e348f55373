// Stand-ins for the ad services (AdMob and Unity Ads plug-ins): no ad ever loads, shows or pays.
public class BASAdMob
{
	public static BASAdMob instance = new BASAdMob();

	public void InitAdMob(string sBannerID, string sInterstitialID, bool bCOPPA, bool bTestAds)
	{
	}

	public void InitBannerAd(bool bShow)
	{
	}

	public void InitInterstitialAd()
	{
	}

	public void ShowBannerAd()
	{
	}

	public void HideBannerAd()
	{
	}

	public void LoadInterstitialAd()
	{
	}

	public void ShowInterstitialAd()
	{
	}

	public bool InterstitialLoaded()
	{
		return false;
	}

	public bool InterstitialLoadFailed()
	{
		return true;
	}
}

public class BASUnityAds
{
	public static BASUnityAds instance = new BASUnityAds();

	public void Initialize(string sGameID, double dTimeBetweenAds)
	{
	}

	public void ShowVideoAd()
	{
	}
}

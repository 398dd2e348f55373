using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the splash image for 2 seconds and starts the ad services on Android only.
/// </summary>
public class Splash : MonoBehaviour {

	public RawImage m_Background;
	// count splash time
	private float m_fTimePassed = 0.0f;
	private float m_fSplashTime;

	void Awake()
	{

	}

	// Use this for initialization
	void Start () 
    {
		// Set splash time
		m_fSplashTime = AppConfig.SPLASH_TIME;
		m_fTimePassed = 0.0f;

		// Try to load background image
		Helper.LoadBackgroundImage(AppSettings.SPLASH_NAME, m_Background);

		if (AppConfig.MustShowAdmobAds() == true)
		{
			Debug.Log("Must show Admob Ads");
			if(AppConfig.Platform == AppConfig.PF_ANDROID)
			{
				string[] arrAdUnits = AppConfig.GetAdmobAdUnitIDs();
				Helper.InitAdmobAds(arrAdUnits[0], arrAdUnits[1], AppConfig.ADMOB_COPPA_ON);
			}
		}

		if (AppConfig.MustShowUnityAds() == true)
		{
			Debug.Log("Must show Unity ads");
			if(AppConfig.Platform == AppConfig.PF_ANDROID)
			{
				Helper.InitUnityAds(AppConfig.GetUnityAdsID(), AppConfig.UNITYADS_TIME_BETWEEN_ADS);
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
    {
        // check time passed
        m_fTimePassed += Time.deltaTime;
        // LoadScene is called on every frame after the time runs out, until the scene actually
        // changes.
        if (m_fTimePassed > m_fSplashTime)
        {
			// Load main menu
			Helper.LoadScene(AppConfig.SCENE_MENU_MAIN);
        }
	}

}

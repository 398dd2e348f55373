using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ArabicSupport;

public class SceneMenuMain : MonoBehaviour {

	public Button m_butPlay;
	public Button m_butLanguage;
	public Button m_butSound;
	public Button m_butSettings;
	public Button m_butMoreApps;
	public Button m_butBuy;
	public Button m_butRateGoogle;
	public Button m_butRateAmazon;
	public Button m_butExit;

	public AudioClip m_audioButtonClick;

	public GameObject m_panelIOS;
	public GameObject m_panelAndroidGoogle;
	public GameObject m_panelAndroidAmazon;

	public GameObject m_panelMyAds;
	public GameObject m_goLogoAndroid;

	public GameObject m_goChildLock;
	public GameObject m_goChildLockMulti;

	public GameObject m_ApeLogoGoogle;
	public GameObject m_ApeLogoAmazon;
	public GameObject m_ApeLogoIOS;

	public RawImage m_imageMyAd;

	public GameObject m_labCoins;
	
	// my ad timing
	private int m_iAdIndex = 0;
	private float m_fTimeUsed = 0f;

	// whether to use child lock
	private bool m_bUseChildLock = false;

	private GameObject m_Logo = null;



	void Awake() {

		// on app start only, do not repeat the click sound in childlock
		if (AppSettings.app_is_starting) {
			AppSettings.app_is_starting = false;
		}
		// play the sound only when returning from ohter scenes
		else {
			PlayButtonSound ();
		}

	}


	// Use this for initialization
	void Start () {

		Log.Msg ("Platform code: " +  AppConfig.Platform);
		
		// init
		m_panelAndroidGoogle.gameObject.SetActive (true);
		m_panelAndroidAmazon.gameObject.SetActive (true);
		m_panelIOS.gameObject.SetActive (true);
		
		InitTexts ();

        Helper.SetObjectVisible(m_labCoins, AppConfig.ISCoinsVersion());
		
		m_panelAndroidGoogle.gameObject.SetActive (false);
		m_panelAndroidAmazon.gameObject.SetActive (false);
		m_panelIOS.gameObject.SetActive (false);
		Helper.ShowBannerAd (false);

		// platforms
		if (AppConfig.Platform == AppConfig.PF_ANDROID) {

			if (AppConfig.GetDistributionPlatform().Equals(AppConfig.AB_DISTR_PLATFORM_GOOGLE)) {
				Log.Msg("Activate Google panel");
				m_panelAndroidGoogle.gameObject.SetActive (true);
				m_butBuy.gameObject.SetActive (! AppConfig.IsFullVersion());
				m_Logo = m_ApeLogoGoogle;
			}

			if (AppConfig.GetDistributionPlatform().Equals(AppConfig.AB_DISTR_PLATFORM_AMAZON)) {
				Log.Msg ("Activate Amazon panel");
				m_panelAndroidAmazon.gameObject.SetActive (true);
				m_butBuy.gameObject.SetActive (! AppConfig.IsFullVersion());
				m_Logo = m_ApeLogoAmazon;
			}

		}
		else if(AppConfig.Platform == AppConfig.PF_IOS) {

			Log.Msg ("Activate iOS panel");
			m_panelIOS.gameObject.SetActive (true);
			m_butBuy.gameObject.SetActive (! AppConfig.IsFullVersion());
			m_butExit.gameObject.SetActive (false);
			m_Logo = m_ApeLogoIOS;

		}
		else if(AppConfig.Platform == AppConfig.PF_WEB
		        || AppConfig.Platform == AppConfig.PF_STANDALONE) {

			Log.Msg ("Activate Generic panel");
			m_panelIOS.gameObject.SetActive (true);
			m_butExit.gameObject.SetActive (AppConfig.Platform == AppConfig.PF_STANDALONE);
			m_butBuy.gameObject.SetActive (false);
		}

		Helper.SetObjectVisible (m_panelMyAds, false);
		m_bUseChildLock = (AppConfig.Platform == AppConfig.PF_IOS || AppConfig.IsDevVersion ());
	}

	#if !UNITY_WEBPLAYER
	void OnApplicationPause(bool pauseStatus) {
		
		if(pauseStatus) {
			AppSettings.Save();
		}
	}
	#endif

	/// <summary>
	/// Sets the text.
	/// </summary>
	void InitTexts() {

        Log.Msg("main menu init texts");
        
        // uses atlas: const Right 2 Left result in wrong positioning for right-aligned texts
        Helper.SetChildText(m_butLanguage.gameObject, AndroidStringsReader.GetString("language_name", true), false, false);
		Helper.SetChildText(m_butMoreApps.gameObject, AndroidStringsReader.GetString("menu_more_apps", true), false, false);

		// button buy get 'version_full' from the own dictionary -> must contain this translation as well
		if(AppConfig.IsLimitedVersion()) {
			string buy = Helper.UppercaseFirstChar( AndroidStringsReader.GetString("version_full", true));
			if(m_butBuy.gameObject.activeInHierarchy) {
				Helper.SetChildText(m_butBuy.gameObject, buy, false, false);
			}
		}
		else {
			if(m_butBuy.gameObject.activeInHierarchy) {
				Helper.SetChildText(m_butBuy.gameObject, AndroidStringsReader.GetString("menu_buy", true), false, false);
			}
		}
			
		// rate app buttons
		if(m_butRateGoogle.gameObject.activeInHierarchy) {
			Helper.SetChildText(m_butRateGoogle.gameObject, AndroidStringsReader.GetString("menu_rate", true), false, false);
		}
		if(m_butRateAmazon.gameObject.activeInHierarchy) {
			Helper.SetChildText(m_butRateAmazon.gameObject, AndroidStringsReader.GetString("menu_rate", true), false, false);
		}

        if(AppConfig.ISCoinsVersion())
        {
            Helper.SetChildText(m_labCoins.gameObject, AppSettings.coins_collected.ToString(), true, true);
        }
        
    }

	// Update is called once per frame
	void Update () {
		
		// Escape is mapped to Back Key
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();
		}

		// update my ad
		// see Prefab_9GoogleAppsText
		if(AppConfig.GetDistributionPlatform ().Equals (AppConfig.AB_DISTR_PLATFORM_GOOGLE)) {
			UpdateMyAd(false);
		}
	}

	// play click sound
	private void PlayButtonSound() {

		if(AppSettings.sound_enabled) {
			GetComponent<AudioSource>().PlayOneShot(m_audioButtonClick);
		}
	}
	#region Clickbuttons

	public void OnButtonPlayClick() {
		Log.Msg("OnButtonPlayClick");
		Helper.LoadScene(AppConfig.SCENE_SET_MAIN);
	}


	public void OnButtonLanguageClick() {
		Log.Msg("OnButtonLanguageClick");
		PlayButtonSound ();
		AndroidStringsReader.SetNextLanguage ();
		AppSettings.selected_language_code = AndroidStringsReader.GetSelectedLanguageCode ();
		AppSettings.Save ();
		Helper.InitFont ();
		InitTexts ();
	}
	

	public void OnButtonMoreAppsClick() {
		
		Log.Msg("OnButtonMoreAppsClick");
		PlayButtonSound ();
		if (m_bUseChildLock) {
			ShowChildLockDialogLT(gameObject, "OpenMoreAppsLink", "HideChildLockDialog", "HideChildLockDialog");
		} else {
			OpenMoreAppsLink ();
		}
	}

	
	public void OnButtonBuyClick() {
		
		Log.Msg("OnButtonBuyClick");
		PlayButtonSound ();
		if (m_bUseChildLock) {
			ShowChildLockDialogLT(gameObject, "OpenBuyLink", "HideChildLockDialog", "HideChildLockDialog");
		} else {
			OpenBuyLink ();
		}
	}

	
	public void OnButtonInfoClick() {
		
		Log.Msg("OnButtonInfoClick");
		if (m_bUseChildLock) {
			ShowChildLockDialogLT(gameObject, "OpenAppInfo", "HideChildLockDialog", "HideChildLockDialog");
		} else {
			Helper.LoadScene (AppConfig.SCENE_INFO);
		}
	}

	public void OnButtonRateClick() {
		
		Log.Msg("OnButtonRateClick");
		PlayButtonSound ();
		if (m_bUseChildLock) {
			ShowChildLockDialogLT(gameObject, "OpenRateLink", "HideChildLockDialog", "HideChildLockDialog");
		} else {
			OpenRateLink ();
		}
	}

	public void OnButtonShareClick() {

		Log.Msg("OnButtonShareClick");
		PlayButtonSound ();
		if (m_bUseChildLock) {
			ShowChildLockDialogLT(gameObject, "OpenShareLink", "HideChildLockDialog", "HideChildLockDialog");
		} else {
			OpenShareLink ();
		}
	}

	// exit app
	public void OnButtonExitClick() {
		
		Log.Msg ("Exit App Clicked");
		PlayButtonSound ();
		Application.Quit ();
	}


	// load the unlock scene
	public void OnButtonLoadUnlockScene() {
        AppSettings.unlock_scene_return_to_mainmenu = true;
        Helper.LoadScene(AppConfig.SCENE_MENU_UNLOCK);
	}


	// button
	public void OnMyAdClicked() {
		OnButtonMoreAppsClick ();
	}

	#endregion

	// child lock buttons


	public void OpenAppInfo() {
		Log.Msg ("OpenAppInfo");
		HideChildLockDialog ();
		Helper.LoadScene (AppConfig.SCENE_INFO);
	}
	// open my apps
	public void OpenMoreAppsLink() {
		
		Log.Msg ("OpenMoreAppsLink");
		HideChildLockDialog ();
		Application.OpenURL (AppConfig.GetStoreLinkMoreApps ()); 
	}
	
	// open buy link
	public void OpenBuyLink() {
		
		Log.Msg ("OpenBuyLink");
		HideChildLockDialog ();
		if (AppConfig.Platform == AppConfig.PF_ANDROID) {

			if (AppConfig.GetDistributionPlatform().Equals(AppConfig.AB_DISTR_PLATFORM_GOOGLE)) {
				Application.OpenURL (AppConfig.GetStoreLinkForApp(AppConfig.GetPackageNameFull()));
			}
			else if (AppConfig.GetDistributionPlatform().Equals(AppConfig.AB_DISTR_PLATFORM_AMAZON)) {
				Application.OpenURL (AppConfig.GetStoreLinkForApp(AppConfig.GetPackageNameFull()));
			}
		}
		// iOS wants short name
		else if (AppConfig.Platform == AppConfig.PF_IOS) {
			string appname = AppConfig.APP_NAME_FORMATTED_ITUNES_FULL;
			Log.Msg ("iOS app name: " + appname);
			Application.OpenURL (AppConfig.GetStoreLinkForApp(appname));
		}
	}
	
	// open rate
	public void OpenRateLink() {
		
		Log.Msg ("OpenRateLink");
		HideChildLockDialog ();
		
		if (AppConfig.Platform == AppConfig.PF_IOS) {
			
			string appname = string.Empty;
			if(AppConfig.IsLiteVersion()) {
				appname = AppConfig.APP_NAME_FORMATTED_ITUNES_LITE;
			}
			else if(AppConfig.IsFullVersion()) {
				appname = AppConfig.APP_NAME_FORMATTED_ITUNES_FULL;
			}
			else if(AppConfig.IsFreeVersion()) {
				appname = AppConfig.APP_NAME_FORMATTED_ITUNES_FREE;
			}
			Application.OpenURL (AppConfig.GetStoreLinkForApp(appname));
		}
		else {
			Application.OpenURL (AppConfig.GetStoreLinkForApp(null));
		}
	}

	// open share link
	public void OpenShareLink() {
		
		Log.Msg ("OpenShareLink");
		HideChildLockDialog ();
		
		if (AppConfig.bUnityEditor) {
			Log.Msg ("Cannot open the email client to share the app in the Unity editor");
			return;
		}

		if (AppConfig.Platform == AppConfig.PF_ANDROID) {

			string email = string.Empty;			
			string subject = AndroidStringsReader.GetString("share_subject", true);
			string body = AppConfig.GetShareLinkApp();

			Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
		}
	}


	// show child lock multi
	public void ShowChildLockMultiDialog(GameObject goMessageReceiver, string sFunctionContinue, string sFunctionFailed, string sFunctionClose) {
		
		Helper.SetObjectVisible (m_goChildLockMulti, true);
		string numberpressed = m_goChildLockMulti.GetComponent<PrefChildLockMulti> ().InitAndRandomize ();
		string texttranslated = string.Format ("Ask your parents\n\nPress the {0} button for 3 seconds to continue", numberpressed);
		m_goChildLockMulti.GetComponent<PrefChildLockMulti> ().SetTexts (texttranslated, string.Empty);
		
		// message sent for success
		m_goChildLockMulti.GetComponent<PrefChildLockMulti> ().SetMessageReceiverChildLockContinue (goMessageReceiver, sFunctionContinue);
		// message sent for failure
		m_goChildLockMulti.GetComponent<PrefChildLockMulti> ().SetMessageReceiverChildLockFailed (goMessageReceiver, sFunctionFailed);
		// message sent for close
		m_goChildLockMulti.GetComponent<PrefChildLockMulti> ().SetMessageReceiverChildLockClose (goMessageReceiver, sFunctionClose);
	}
	
	public void HideChildLockMultiDialog() {
		Helper.SetObjectVisible (m_goChildLockMulti, false);
	}


	// show childlock, action to be performed after X seconds pressure on lock	
	public void ShowChildLockDialogLT(GameObject goMessageReceiver, string sFunctionContinue, string sFunctionFailed, string sFunctionClose) {

		Helper.SetObjectVisible (m_goChildLock, true);
		string seconds = AndroidStringsReader.GetString ("seconds", false); // not uppercase
		float time = m_goChildLock.GetComponent<PrefChildLockLT> ().m_TimeToPress;
		string texttoshow = time.ToString () + " " + seconds;
		if (AndroidStringsReader.IsRight2Left) { // reversed dash in arabic language
			texttoshow = ArabicFixer.Fix(texttoshow);
		}
		m_goChildLock.GetComponent<PrefChildLockLT> ().SetTexts (texttoshow);

		// message sent for success
		m_goChildLock.GetComponent<PrefChildLockLT> ().SetMessageReceiverChildLockContinue (goMessageReceiver, sFunctionContinue);
		// message sent for failure
		m_goChildLock.GetComponent<PrefChildLockLT> ().SetMessageReceiverChildLockFailed (goMessageReceiver, sFunctionFailed);
		// message sent for close
		m_goChildLock.GetComponent<PrefChildLockLT> ().SetMessageReceiverChildLockClose (goMessageReceiver, sFunctionClose);
	}


	public void HideChildLockDialog() {
		Helper.SetObjectVisible (m_goChildLock, false);
	}




	// updates my ad texture
	public void UpdateMyAd(bool bStartUp) {

		// beheben checkmark sichtbar ohne ad
		if (AppConfig.IsFullVersion() && bStartUp) {

			Helper.SetObjectVisible(m_imageMyAd.gameObject, false);
		}

		if (!AppConfig.IsFullVersion() && AppConfig.Platform == AppConfig.PF_ANDROID )
		{
			m_fTimeUsed += Time.deltaTime;

			if(m_fTimeUsed > AppSettings.ad_display_time || bStartUp)
			{
				Helper.SetObjectVisible(m_goLogoAndroid, false);
				Helper.SetObjectVisible(m_panelMyAds, true);

                Texture2D t = Helper.LoadCompressedImageToTexture2D("images_my_ads_google/ad_" + m_iAdIndex.ToString());
				if(t != null) {

					if(m_imageMyAd.texture != null) {
						Destroy(m_imageMyAd.texture); // destroy previous image
					}

					m_imageMyAd.texture = t;

					m_fTimeUsed = 0;

					// next image to show
					m_iAdIndex++;
				}
				// max number file index reached? -> start over again by resetting the index
				else {
					m_iAdIndex = 0;
				}
			}
		}
	}
}

/*
 * First scene. Awake loads AppSettings and copies the inspector colours and fonts into the shared
 * UIColors and UIFonts. It then reloads the background and initialises localisation for the saved
 * language and the font. If the app was used before, it continues at once. Otherwise Start fills
 * in the licence and cookie notice texts and the user must agree or quit. ContinueApp raises the
 * usage counter, saves it and loads the splash scene for the platform.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneStartup : MonoBehaviour {

	public PrefBackground m_Background;

	public Text m_textScroll;
	public Text m_textReadLic;

	public Button m_butEULA;
	public Button m_butPrivacy;
	public Button m_butContinue;
	public Button m_butQuit;

	public GameObject m_ScrollView;

	public AudioClip m_audioButtonClick;

	// Scene exported colors
	public Color32 m_colButton;
	public Color32 m_colFlatButton;
	public Color32 m_colExitButton;
	public Color32 m_colGridButton;
	public Color32 m_colLabel;
	// Scene exported fonts	
	public Font m_FontDefault;
	public int m_FontSizeDefault = 10;
	public Font m_FontAlternative;
	public int m_FontSizeAlternative = 10;

	// Use this for initialization
	void Awake() {

		// Init game app settings
		AppSettings.Load();

		// Init app colors
		UIColors.button_color = m_colButton;
		UIColors.flat_button_color = m_colFlatButton;
		UIColors.label_color = m_colLabel;
		UIColors.exit_button_color = m_colExitButton;
		UIColors.grid_button_color = m_colGridButton;

		// Init app fonts
		UIFonts.FontDefault 	    = m_FontDefault;
		UIFonts.FontSizeDefault		= m_FontSizeDefault;
		// The selected font and size start as the default pair before localisation and
		// Helper.InitFont run.
		UIFonts.FontSelected		= UIFonts.FontDefault;
		UIFonts.FontSizeSelected	= UIFonts.FontSizeDefault;
		UIFonts.FontAlternative 	= m_FontAlternative;
		UIFonts.FontSizeAlternative = m_FontSizeAlternative;
		
		// Load background image
		m_Background.ReloadBackgroundImage(null);

		// Log App info on startup
		if (AppConfig.GetBuildType() == AppConfig.EBuildType.DEV)
		{
			// App info is logged only in DEV builds.
			AppConfig.LogAppInfo();
		}

		// Initialize localization
		AndroidStringsReader.InitLocalization(AppSettings.selected_language_code);

		// Init font
		Helper.InitFont();

		// If app has been use at least once continue process
		if (AppSettings.app_usage > 0)
		{
			// app_usage comes from the settings loaded at the top of Awake. Once the user has
			// agreed it is above 0, so later launches skip the licence screen.
			ContinueApp();
		}
	}

	// Use this for initialization
	void Start () {
	
		// init local labels
		string sWarning = AndroidStringsReader.GetString("licinfo_please_read", true);
		Helper.SetChildText(m_textReadLic.gameObject, sWarning, false, false);

		string text = string.Empty;
		// Joins six localized parts into one notice, each followed by a separator, so the text
		// ends with a trailing space.
		text += AndroidStringsReader.GetString("cookie_law_line_header", true) + ": ";
		text += AndroidStringsReader.GetString("cookie_law_line1", true) + " ";
		text += AndroidStringsReader.GetString("cookie_law_line2", true) + " ";
		text += AndroidStringsReader.GetString("cookie_law_line3", true) + " ";
		text += AndroidStringsReader.GetString("cookie_law_line4", true) + " ";
		text += AndroidStringsReader.GetString("cookie_law_line_policy_link", true) + " ";
		
		Helper.SetText(m_textScroll, text, false, true);
		
		Helper.SetChildText(m_butEULA.gameObject, AndroidStringsReader.GetString("licinfo_eula", true), false, false);
		Helper.SetChildText(m_butPrivacy.gameObject, AndroidStringsReader.GetString("licinfo_privacy_policy", true), false, false);
		Helper.SetChildText(m_butContinue.gameObject, AndroidStringsReader.GetString("licinfo_i_agree", true), false, false);
		Helper.SetChildText(m_butQuit.gameObject, AndroidStringsReader.GetString("licinfo_i_do_not_agree", true), false, false);
	}

	void ContinueApp()
	{
		// Raised on every continued launch as well as on first agreement. Saving it is what
		// records that the licence was accepted.
		AppSettings.app_usage++;

		// Save License Agreement read status
		AppSettings.Save();

		// Load menu scene
		if (AppConfig.Platform == AppConfig.PF_IOS)
		{
			Helper.LoadScene(AppConfig.SCENE_SPLASH_IOS);
		}
		else
		{
			Helper.LoadScene(AppConfig.SCENE_SPLASH);
		}
	}

	public void OnButtonEULAClick()
	{
		// The EULA page differs between iOS and other platforms, while the privacy page is the
		// same for all.
		if (AppConfig.Platform == AppConfig.PF_IOS)
		{
			Application.OpenURL("http://www.mathapps.example/end-user-licence-agreements-apps/eula-ios/");
		}
		else
		{
			Application.OpenURL("http://www.mathapps.example/end-user-licence-agreements-apps/eula_en/");
		}
	}

	public void OnButtonPrivacyPolicyClick()
	{
		Application.OpenURL("http://www.mathapps.example/apps-privacy-policy/");
	}

	public void OnButtonContinueClick()
	{
		ContinueApp();
	}

	public void OnButtonQuitClick()
	{
		Application.Quit();
	}

	private void PlayButtonSound() 
	{
		if (AppSettings.sound_enabled == true) 
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(m_audioButtonClick);
		}
	}
}

using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;

public class SceneSetGeneral : MonoBehaviour {

	public PrefBackground m_Background;

	public Button m_butSound;
	public Button m_butTheme;
	public Button m_butExerciseFormat;
	public Button m_butTime;
	
	public Button m_butNrOfExercises;
	public Button m_butMultiplySign;
	public Button m_butDivideSign;
	public Button m_butResetSettings;
	
	public Sprite m_spriteSoundOn;
	public Sprite m_spriteSoundOff;

	public AudioClip m_audioButtonClick;

	private Image m_imageSound;
	
	private string m_sButtonExerciseFormat = string.Empty;
	private string m_sButtonTime = string.Empty;

	// Use this for initialization
	void Awake () {

		// play the sound only when returning from ohter scenes
		PlayButtonSound ();

		
	}

	void Start() {

		UpdateButtonTexts ();
		
		Image[] images = m_butSound.GetComponentsInChildren<Image> ();
		m_imageSound = images [1];
		m_imageSound.overrideSprite = AppSettings.sound_enabled ? m_spriteSoundOn : m_spriteSoundOff;
		
		// no ad
		Helper.ShowBannerAd (false);
	}

	#if !UNITY_WEBPLAYER
	void OnApplicationPause(bool pauseStatus) {
		
		if(pauseStatus) {
			AppSettings.Save();
		}
	}
	#endif
	
	void Update () {
		
		// Escape is mapped to Back Key
		if (Input.GetKeyDown (KeyCode.Escape)) {
			AppSettings.Save();
			Helper.LoadScene(AppConfig.SCENE_SET_MAIN);

		}
	}

	/// <summary>
	/// Updates the button texts.
	/// </summary>
	void UpdateButtonTexts() {

		// order the elements for RTL languages
		bool bRTL = AndroidStringsReader.IsRight2Left;
		Log.Msg("Setting: " + (bRTL ? "RTL" : "LTR"));

		string texttranslated = string.Format("{0} :  {1}", AndroidStringsReader.GetString ("settings_muliply_sign", false), AppSettings.GetMultiplySign ());       
		if (bRTL) {	texttranslated = ArabicFixer.Fix(texttranslated); }   
		Helper.SetChildText (m_butMultiplySign.gameObject, texttranslated, false, false);
		
		texttranslated = string.Format ("{0} :  {1}", AndroidStringsReader.GetString ("settings_divide_sign", false), AppSettings.GetDivideSign ());        
		if (bRTL) {	texttranslated = ArabicFixer.Fix(texttranslated); }            
		Helper.SetChildText (m_butDivideSign.gameObject, texttranslated, false, false);
		
		Helper.SetChildText (m_butResetSettings.gameObject, AndroidStringsReader.GetString ("settings_reset_defaults", true), false, false);
		
		texttranslated = string.Format ("{0} :  {1}", AndroidStringsReader.GetString ("settings_theme", false), AndroidStringsReader.GetString (AppSettings.arrThemes[AppSettings.background_index], true));
		if (bRTL) {	texttranslated = ArabicFixer.Fix(texttranslated, true, true); }
		Helper.SetChildText (m_butTheme.gameObject, texttranslated, false, false);
		
		texttranslated = string.Format ("{0} :  {1}", AndroidStringsReader.GetString ("settings_questions", false), AppSettings.questions_per_test);
		if (bRTL) {	texttranslated = ArabicFixer.Fix(texttranslated, true, true); }
		Helper.SetChildText (m_butNrOfExercises.gameObject, texttranslated, false, false);
		
		
		// exercise format
		switch (AppSettings.sum_variations) {
		case 2:
			m_sButtonExerciseFormat = "A + B = ..";
			break;
		case 0:
			m_sButtonExerciseFormat = ".. + B = C";
			break;
		case 4:
			m_sButtonExerciseFormat = "A + B = ..      &      .. + B = C";
			break;
		}
		
		// time
		if (AppSettings.time_per_question == 0) {
			m_sButtonTime = AndroidStringsReader.GetString ("settings_off", true);
		}
		else if (bRTL) { // reverse for arabic dash
			m_sButtonTime =	AppSettings.time_per_question.ToString () + " " + AndroidStringsReader.GetString ("seconds", true);
			m_sButtonTime = ArabicFixer.Fix(m_sButtonTime, true, true);
		}
		else {
			m_sButtonTime =	AppSettings.time_per_question.ToString () + " s";
		}

		Helper.SetChildText (m_butExerciseFormat.gameObject, m_sButtonExerciseFormat, false, false);
		Helper.SetChildText (m_butTime.gameObject, m_sButtonTime, false, false);
	}



	public void OnButtonSoundClick() {
		
		Log.Msg("OnButtonSoundClick");
		PlayButtonSound ();
		AppSettings.sound_enabled = !AppSettings.sound_enabled;
		m_imageSound.overrideSprite = AppSettings.sound_enabled ? m_spriteSoundOn : m_spriteSoundOff;
		
		AppSettings.Save ();
	}
	
	public void OnButtonTimeClick() {
		
		PlayButtonSound ();
		AppSettings.time_per_question += 2;
		
		if (AppSettings.time_per_question > AppSettings.TIME_PER_QUESTION_LIMIT) {
			AppSettings.time_per_question = 0;
		}
		UpdateButtonTexts ();
	}
	
	public void OnButtonExerciseFormatClick() {
		
		PlayButtonSound ();
		
		if (AppSettings.sum_variations == 2) {
			AppSettings.sum_variations = 0;
		}
		else if (AppSettings.sum_variations == 0) {
			AppSettings.sum_variations = 4;
		}
		else if (AppSettings.sum_variations == 4) {
			AppSettings.sum_variations = 2;
		}
		
		UpdateButtonTexts ();
	}
	
	public void OnButtonNrOfQuestionsClick() {
		
		PlayButtonSound ();
		AppSettings.questions_per_test += 5;
		
		int questions_limit = AppConfig.IsFullVersion() ? AppSettings.QUESTIONS_PER_TEST_LIMIT_FULL : AppSettings.QUESTIONS_PER_TEST_LIMIT_FREE;
		if (AppSettings.questions_per_test > questions_limit) {
			AppSettings.questions_per_test = AppSettings.INIT_QUESTIONS_PER_TEST;
		}
		
		UpdateButtonTexts ();
	}

	public void OnButtonMultiplySignClick() {
		PlayButtonSound ();

		AppSettings.multiply_sign_index++;
		if(AppSettings.multiply_sign_index > AppSettings.MULTIPLY_SIGNS.Length - 1) {
			AppSettings.multiply_sign_index = 0;
		}
		UpdateButtonTexts ();
	}

	public void OnButtonDivideSignClick() {
		PlayButtonSound ();
		AppSettings.divide_sign_index++;
		if(AppSettings.divide_sign_index > AppSettings.DIVIDE_SIGNS.Length - 1) {
			AppSettings.divide_sign_index = 0;
		}
		UpdateButtonTexts ();
	}
	
	
	// resetvalues to default values
	public void OnButtonResetClick() {
		
		PlayButtonSound ();
		AppSettings.Reset ();
		AppSettings.Save ();
		
		m_Background.ReloadBackgroundImage(null);
		
		UpdateButtonTexts ();
	}

	
	public void OnButtonThemeClick() {
		
		PlayButtonSound ();
		AppSettings.background_index++;
		if (AppSettings.background_index > AppSettings.arrBackgrounds.Length - 1) {
			AppSettings.background_index = 0;
		}

		m_Background.ReloadBackgroundImage(null);
		
		UpdateButtonTexts ();
	}
	
	public void OnExitClick() {
		Helper.LoadScene (AppConfig.SCENE_SET_MAIN);

	}

	// plays button sound
	private void PlayButtonSound() {
		
		if(AppSettings.sound_enabled) {
			GetComponent<AudioSource>().PlayOneShot(m_audioButtonClick);
		}
	}
}

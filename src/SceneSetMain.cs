/*
 * Settings hub for the four arithmetic operations. Awake copies the stored flags in
 * AppSettings.arrOperationSelection into the plus, minus, times and divide toggles, and disables
 * and overlays minus and divide while they are locked. The sub-settings buttons, start, exit and
 * the hardware back key first write the toggles back into that array and call AppSettings.Save.
 * The selection is also saved when the app is paused. Start is refused with a warning panel while
 * no operation is selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneSetMain : MonoBehaviour {

	public Image m_imageBackground;

	public Button m_butGenSettings;

	public Button m_butSetPlus;
	public Button m_butSetMinus;
	public Button m_butSetTimes;
	public Button m_butSetDivide;

	public Toggle m_butPlus;
	public Toggle m_butMinus;
	public Toggle m_butTimes;
	public Toggle m_butDivide;

	public GameObject m_labDifficulty;
	public GameObject m_labSelection;

	/// <summary>
	/// Overlay panels that are visible only while minus or divide is locked.
	/// </summary>
	public GameObject m_goPanelLockedMinus;
	public GameObject m_goPanelLockedDivide;

	public Text m_labWarning;
	public GameObject m_panelWarning;


	public Button m_butStart;

	public AudioClip m_audioButtonClick;

	public GameObject m_labCoins;

	/// <summary>
	/// Runs before Start, so the toggles already reflect the saved flags before texts and the
	/// banner ad are set up.
	/// </summary>
	void Awake() 
	{

		PlayButtonSound();

		// Initialize toggles
		m_butPlus.isOn = (AppSettings.arrOperationSelection[0] == 1);
		// A locked operation is shown off even if its stored flag is 1, so the next save writes 0
		// for it.
		m_butMinus.isOn = (!AppSettings.operation_minus_locked && AppSettings.arrOperationSelection[1] == 1);
		m_butTimes.isOn = (AppSettings.arrOperationSelection[2] == 1);
		m_butDivide.isOn = (!AppSettings.operation_divide_locked && AppSettings.arrOperationSelection[3] == 1);

		// Prepare locked operators
		m_butMinus.interactable = !AppSettings.operation_minus_locked;
		// Locked toggles cannot be changed by the user, which keeps them off until they are
		// unlocked.
		m_butDivide.interactable = !AppSettings.operation_divide_locked;

		Helper.SetObjectVisible(m_goPanelLockedMinus, AppSettings.operation_minus_locked);
		Helper.SetObjectVisible(m_goPanelLockedDivide, AppSettings.operation_divide_locked);
	}

	// Use this for initialization
	void Start () {

		m_panelWarning.gameObject.SetActive(false);

		// The coin counter is visible only in the coins build, and InitTexts fills it in under the
		// same check.
		Helper.SetObjectVisible(m_labCoins, AppConfig.ISCoinsVersion());

		InitTexts();

		Helper.ShowBannerAd(true);
	}

	void InitTexts()
	{
		string sWarning = AndroidStringsReader.GetString("settings_warning_selection", true);
		Helper.SetText(m_labWarning, sWarning, false, false);

		Helper.SetChildText(m_butGenSettings.gameObject, AndroidStringsReader.GetString("menu_gen_settings", true), false, false);

		Helper.SetChildText(m_butStart.gameObject, AndroidStringsReader.GetString("start_test", true), false, false);

		Helper.SetChildText(m_labDifficulty.gameObject, AndroidStringsReader.GetString("settings_difficulty", true), false, false);

		Helper.SetChildText(m_labSelection.gameObject, AndroidStringsReader.GetString("settings_operation_selection", true), false, false);

		if (AppConfig.ISCoinsVersion())
		{
			Helper.SetChildText(m_labCoins.gameObject, AppSettings.coins_collected.ToString(), true, true);
		}
	}

	// Update is called once per frame
	void Update () {
	
		// Process hardware back button press
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// The selection is stored before the menu loads because the toggles are gone once the
			// scene changes.
			SaveOperationSelection();
			Helper.LoadScene(AppConfig.SCENE_MENU_MAIN);
		}
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			// Save game params
			SaveOperationSelection();
		}
	}

	/// <summary>
	/// Maps each toggle to 1 when on and 0 when off at fixed indices 0 to 3 (plus, minus, times,
	/// divide), then persists the whole settings store.
	/// </summary>
	public void SaveOperationSelection()
	{
		Log.Msg("In save operation selection");
		// Save operator selection
		AppSettings.arrOperationSelection[0] = (m_butPlus.isOn == true)? 1 : 0;
		AppSettings.arrOperationSelection[1] = (m_butMinus.isOn == true)? 1 : 0;
		AppSettings.arrOperationSelection[2] = (m_butTimes.isOn == true)? 1 : 0;
		AppSettings.arrOperationSelection[3] = (m_butDivide.isOn == true)? 1 : 0;

		AppSettings.Save();
	}

	/// <summary>
	/// Counts entries equal to 1 in the stored array, not in the toggles. It is therefore only
	/// current after SaveOperationSelection, which OnButtonStartClick runs first.
	/// </summary>
	int GetNrOfSelections()
	{
		int iRet = 0;
		for (int i = 0; i < AppSettings.arrOperationSelection.Length; i++)
		{
			if (AppSettings.arrOperationSelection[i] == 1)
			{
				iRet++;
			}
		}

		return iRet;
	}

	public void OnButtonSetPlusClick()
	{
		SaveOperationSelection();
		Log.Msg("OnButtonSetPlusClick");
		Helper.LoadScene(AppConfig.SCENE_SET_PLUS);
	}

	public void OnButtonSetMinusClick()
	{
		SaveOperationSelection();
		Log.Msg("OnButtonSetMinusClick");
		Helper.LoadScene(AppConfig.SCENE_SET_MINUS);
	}

	public void OnButtonSetTimesClick()
	{
		SaveOperationSelection();
		Log.Msg("OnButtonSetTimesClick");
		// iOS SUPPORT
		Helper.LoadScene(AppConfig.SCENE_SET_TIMES_IOS);
	}

	public void OnButtonSetDivideClick()
	{
		SaveOperationSelection();
		Log.Msg("OnButtonSetDivideClick");
		// iOS SUPPORT
		Helper.LoadScene(AppConfig.SCENE_SET_DIVIDE_IOS);
	}

	public void OnButtonSettingsClick()
	{
		SaveOperationSelection();
		Log.Msg("OnButtonSettingsClick");
		Helper.LoadScene(AppConfig.SCENE_SET_GENERAL);
	}

	public void OnButtonStartClick()
	{
		SaveOperationSelection();
		// Example: with all four toggles off the count is 0, so the game scene is not loaded and
		// the warning panel opens instead.
		if (GetNrOfSelections() > 0)
		{
			Log.Msg("Start game");
			Helper.LoadScene(AppConfig.SCENE_MATH_GAME);
		}
		else
		{
			PlayButtonSound();
			m_panelWarning.gameObject.SetActive(true);
		}
    }


	public void OnCloseWaningClick()
	{
		Log.Msg("OnCloseWarningClick");
		m_panelWarning.gameObject.SetActive(false);
	}

	/// <summary>
	/// Clears the return-to-main-menu flag before opening the unlock scene, and does not save the
	/// toggle selection first.
	/// </summary>
	public void OnButtonLoadUnlockScene()
	{
		AppSettings.unlock_scene_return_to_mainmenu = false;
		Helper.LoadScene(AppConfig.SCENE_MENU_UNLOCK);
	}

	public void OnExitClick()
	{
		Helper.LoadScene(AppConfig.SCENE_MENU_MAIN);
		// Save operator selection
		SaveOperationSelection();
	}

	/// <summary>
	/// Plays the click clip only when sound is enabled, and needs an AudioSource on this object.
	/// </summary>
	private void PlayButtonSound() 
	{
		if (AppSettings.sound_enabled == true) 
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(m_audioButtonClick);
		}
	}
}

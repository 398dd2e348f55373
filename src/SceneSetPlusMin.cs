/*
 * Edits the lower and upper limits for either addition or subtraction problems, chosen by
 * m_bPlusSettings. Start copies the matching pair from AppSettings into two private fields. The
 * four step buttons change those fields through incValue and decValue, and UpdateLabelTexts then
 * redraws the labels and a sample equation. The fields are written back and saved on pause and
 * when leaving through exit or the back key. In the limited version a trial notice is shown and
 * increases beyond the trial maximum are refused.
 */
using UnityEngine;
using UnityEngine.UI;

using ArabicSupport;

public class SceneSetPlusMin : MonoBehaviour {
	
	/// <summary>
	/// True edits the plus limits and false the minus limits. The same flag picks which AppSettings
	/// fields are read and saved and which sample is shown.
	/// </summary>
	public bool m_bPlusSettings = true;

	public GameObject m_labUpperLimit;
	public GameObject m_labLowerLimit;
	public GameObject m_labSample;

	public Button m_butUpperLimitUp;
	public Button m_butUpperLimitDown;
	
	public Button m_butLowerLimitUp;
	public Button m_butLowerLimitDown;

	public GameObject m_goTrialInfo;

	public AudioClip m_audioButtonClick;

	/// <summary>
	/// Working copies of the limits. AppSettings only receives them in SaveSettings.
	/// </summary>
	private int m_iLowerLimit;
	private int m_iUpperLimit;
	
	// Use this for initialization
	void Awake () {

		PlayButtonSound();
	}

	void Start ()
	{

		// Init params
		if (m_bPlusSettings == true)
		{
			m_iLowerLimit = AppSettings.plus_lower_limit;
			m_iUpperLimit = AppSettings.plus_upper_limit;
		}
		else
		{
			m_iLowerLimit = AppSettings.minus_lower_limit;
			m_iUpperLimit = AppSettings.minus_upper_limit;
		}

		UpdateLabelTexts();

		Helper.ShowBannerAd(true);
	}

	// Update is called once per frame
	void Update () 
	{
		// Process hardware back button press
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			ExitScene();
		}
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			SaveSettings();
		}
	}

	void SaveSettings()
	{
		// Save params
		if (m_bPlusSettings == true)
		{
			AppSettings.plus_lower_limit = m_iLowerLimit;
			AppSettings.plus_upper_limit = m_iUpperLimit;
		}
		else
		{
			AppSettings.minus_lower_limit = m_iLowerLimit;
			AppSettings.minus_upper_limit = m_iUpperLimit;
		}
		
		AppSettings.Save();
	}
	
	void UpdateLabelTexts()
	{
		
		// trial version info
		Helper.SetObjectVisible(m_goTrialInfo, AppConfig.IsLimitedVersion());
		if (AppConfig.IsLimitedVersion())
		{
			string sText = AndroidStringsReader.GetString("settings_upper_limit", false);
			string sFreeVer = AndroidStringsReader.GetString("version_free", false);
			string sFullVer = AndroidStringsReader.GetString("version_full", false);
			
			// Both ranges start at 0. The free range ends at the trial maximum and the full range
			// at the global upper limit.
			string sTrialInfo = string.Format("{0}:  0 .. {1}   {2}:  0 .. {3}", 
			                                  sFreeVer, 
			                                  AppConfig.TRIALORLITE_PLUS_MIN_MAX,
			                                  sFullVer,
			                                  AppSettings.PLUS_MINUS_UPPER_LIMIT);
			// Right-to-left languages have the finished string passed through ArabicFixer before
			// display.
			if (AndroidStringsReader.IsRight2Left == true)
			{
				sTrialInfo = ArabicFixer.Fix(sTrialInfo, true, true);
			}
			
			Helper.SetChildText(m_goTrialInfo, sTrialInfo, false, false);
		}

		string sUpperLimit = string.Format("{0} :  {1}", AndroidStringsReader.GetString("settings_upper_limit", false), m_iUpperLimit);
		string sLowerLimit = string.Format("{0} :  {1}", AndroidStringsReader.GetString("settings_lower_limit", false), m_iLowerLimit);

		if (AndroidStringsReader.IsRight2Left == true)
		{
			sUpperLimit = ArabicFixer.Fix(sUpperLimit, true, true);
			sLowerLimit = ArabicFixer.Fix(sLowerLimit, true, true);
		}

		Helper.SetChildText(m_labUpperLimit, sUpperLimit, false, false);
		Helper.SetChildText(m_labLowerLimit,  sLowerLimit, false, false);

		string sSample;
		if (m_bPlusSettings == true)
		{
			// For plus the limits bound the sum, while for minus they bound the first operand.
			sSample = string.Format("A + B = {0} .. {1}", 
			                       m_iLowerLimit,
			                       m_iUpperLimit);
		}
		else
		{
			sSample = string.Format("{0} .. {1} - B = C", 
			                       m_iLowerLimit,
			                       m_iUpperLimit);
		}

		Helper.SetChildText(m_labSample, sSample, false, false);
	}

	public void OnUpperLimitUpClick()
	{
		PlayButtonSound();
		
		// No compare value is passed, so the upper limit is capped only by the global maximum and,
		// in the limited version, by the trial maximum.
		m_iUpperLimit = incValue(m_iUpperLimit, AppSettings.PLUS_MINUS_UPPER_LIMIT, int.MaxValue);
		UpdateLabelTexts();
	}

	public void OnUpperLimitDownClick()
	{
		PlayButtonSound();
		
		// The upper limit cannot drop below the initial upper limit, and a step that would reach
		// or pass the lower limit is undone.
		m_iUpperLimit = decValue(m_iUpperLimit, AppSettings.INIT_PLUS_MINUS_UPPER_LIMIT, m_iLowerLimit);
		UpdateLabelTexts();
	}

	public void OnLowerLimitUpClick()
	{
		PlayButtonSound();
		
		// The upper limit is both the cap and the compare value, so the lower limit stays strictly
		// below it. Example: lower 25, upper 30 steps to 30, which equals the upper limit, so it
		// stays 25.
		m_iLowerLimit = incValue(m_iLowerLimit, m_iUpperLimit, m_iUpperLimit);
		UpdateLabelTexts();
	}
	
	public void OnLowerLimitDownClick()
	{
		PlayButtonSound();

		// Only the global minimum applies here, because passing int.MaxValue switches off the
		// comparison.
		m_iLowerLimit = decValue(m_iLowerLimit, AppSettings.PLUS_MINUS_LOWER_LIMIT, int.MaxValue);
		UpdateLabelTexts();
	}

	/// <summary>
	/// The step size depends on the current value: 5 below 30, 10 below 100, and 50 from 100 on.
	/// The result is first raised to iLowerLimit. Then, unless iCompareValue is int.MaxValue, a
	/// result at or below it reverts to the old value. Examples: 28 gives 23, 35 gives 25, 100
	/// gives 50.
	/// </summary>
	private int decValue(int iOldValue, int iLowerLimit, int iCompareValue)
	{
		int iRetValue = 0;
		if (iOldValue < 30)
		{
			iRetValue = (iOldValue - 5);
		}
		else if (iOldValue < 100)
		{
			iRetValue = (iOldValue - 10);
		}
		else
		{
			iRetValue = (iOldValue - 50);
		}
		
		if (iRetValue < iLowerLimit)
		{
			iRetValue = iLowerLimit;
		}
		
		if (iCompareValue != int.MaxValue)
		{
			if (iRetValue <= iCompareValue)
			{
				iRetValue = iOldValue;
			}
		}

		return iRetValue;
	}
	
	/// <summary>
	/// Uses the same step sizes as decValue: 25 gives 30, 30 gives 40, 100 gives 150. The result is
	/// lowered to iUpperLimit, and a result at or above iCompareValue reverts to the old value.
	/// </summary>
	private int incValue(int iOldValue, int iUpperLimit, int iCompareValue)
	{
		int iRetValue = 0;
		if (iOldValue < 30)
		{
			iRetValue = (iOldValue + 5);
		}
		else if (iOldValue < 100)
		{
			iRetValue = (iOldValue + 10);
		}
		else
		{
			iRetValue = (iOldValue + 50);
		}
		
		if (iRetValue > iUpperLimit)
		{
			iRetValue = iUpperLimit;
		}
		
		if (iCompareValue != int.MaxValue)
		{
			if (iRetValue >= iCompareValue)
			{
				iRetValue = iOldValue;
			}
		}
		
		// A result above the trial maximum reverts to the old value instead of being clamped. The
		// value therefore stops at the last step that stays within the maximum, which may be below
		// it.
		if (AppConfig.IsLimitedVersion() == true)
		{
			if (iRetValue > AppConfig.TRIALORLITE_PLUS_MIN_MAX)
			{
				iRetValue = iOldValue;
			}
		}
		
		return iRetValue;
	}

	public void OnExitClick()
	{
		ExitScene();
	}

	/// <summary>
	/// Saves before loading so the edited limits survive the scene change.
	/// </summary>
	public void ExitScene ()
	{
		SaveSettings();
		Helper.LoadScene(AppConfig.SCENE_SET_MAIN);
	}

	private void PlayButtonSound() 
	{
		if (AppSettings.sound_enabled == true) 
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(m_audioButtonClick);
		}
	}
}

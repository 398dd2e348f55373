/*
 * Paged version of the times/divide table selector. A fixed set of m_iPageSize buttons (20, or the
 * trial maximum in the limited version) is reused for every page of the 100 tables. InitPage
 * relabels the buttons for a page and sets their states from the selection list.
 * UpdateSelectionArray writes the current page's states back into that list, so it must run before
 * m_iPageNr changes. Select all and select none edit the list directly and then redraw the page.
 * The list is saved on pause and on leaving, with table 1 added if it is empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SceneSetTimesDivide_iOS : MonoBehaviour {
	
	public bool m_bTimesTablesSelection = false;

	public GameObject m_grid;
	public GameObject m_PrefabButton;
	public GameObject m_goTrialInfo;

	public AudioClip m_audioButtonClick;

	public Button m_butSelectAll;
	public Button m_butSelectNone;

	public Button m_butPrevPage;
	public Button m_butNextPage;

	public Sprite m_spriteOn;
	public Sprite m_spriteOff;
	public Sprite m_spriteBuy;

	private List<GameObject> m_listButtons;

	private List<int> m_listSelection;

	private const string DIV_SIGN = "÷";
	private const string TIMES_SIGN = "×";

	private string m_sSign;

	/// <summary>
	/// Zero-based page index. Page p shows tables p*m_iPageSize+1 to (p+1)*m_iPageSize.
	/// </summary>
	private int m_iPageNr = 0;
	/// <summary>
	/// 20 per page gives 5 pages of 100. In the limited version the size becomes the trial maximum
	/// and the next-page button is hidden.
	/// </summary>
	private int m_iPageSize = 20;

	// Use this for initialization
	void Awake () {

		PlayButtonSound();

		m_sSign = m_bTimesTablesSelection? TIMES_SIGN : DIV_SIGN;
		m_listSelection = (m_bTimesTablesSelection == true)? AppSettings.arrTimesTablesSelection : AppSettings.arrDivideTablesSelection;
		// sanity check
		if (m_listSelection.Count == 0)
		{
			m_listSelection.Add(1);
		}
		
		m_listButtons = new List<GameObject>();

		if (AppConfig.IsLimitedVersion() == true)
		{
			m_iPageSize = AppConfig.TRIALORLITE_TIMES_DIV_MAX;
		}

		// Buttons are created only once here and are only relabelled when the page changes.
		for (int i = 0; i < m_iPageSize; i++)
		{
			GameObject gameButton = Instantiate(m_PrefabButton);
			if(gameButton == null)
			{
				Log.Msg("button is null");
			}
			m_listButtons.Add(gameButton);
			gameButton.transform.SetParent(m_grid.transform, false);
			gameButton.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);

		}

		// init elements
		InitPage(0);

		m_butSelectAll.GetComponent<Image>().color = UIColors.grid_button_color;
		m_butSelectNone.GetComponent<Image>().color = UIColors.grid_button_color;
	}

	// Use this for initialization
	void Start () {

		m_iPageNr = 0;

		Helper.SetObjectVisible(m_goTrialInfo, AppConfig.IsLimitedVersion());
		if (AppConfig.IsLimitedVersion() == true)
		{
			string sFreeVer = AndroidStringsReader.GetString("version_free", false);
			string sFullVer = AndroidStringsReader.GetString("version_full", false);

			// Reads as the free range from sign 1 to sign trial maximum, then the full range from
			// sign 1 to sign 100.
			string sTrialInfo = string.Format("{0}: {1} 1 .. {2} {3}    {4}: {5} {6} .. {7} {8}", 
			                                  sFreeVer, m_sSign, m_sSign, AppConfig.TRIALORLITE_TIMES_DIV_MAX,
			                                  sFullVer, m_sSign, "1", m_sSign, "100");
			if (AndroidStringsReader.IsRight2Left == true)
			{
				sTrialInfo = ArabicSupport.ArabicFixer.Fix(sTrialInfo, true, true);
			}

			Helper.SetChildText(m_goTrialInfo, sTrialInfo, false, false);
		}

		Helper.ShowBannerAd(true);
	}

	void OnEnable()
	{


	}

	void OnDisable()
	{
		// nothing to do here
	}

	void OnDestroy()
	{	
		// make sure all objects are destroyed from memory
		foreach (GameObject item in m_listButtons)
		{
			if(item != null)
			{
				item.transform.SetParent(null);
				Destroy(item.gameObject);
			}
		}
		
		m_listButtons.Clear();
	}

	private void InitPage(int iPage)
	{

		for (int i = 0; i < m_iPageSize; i++)
		{
			GameObject gameButton = m_listButtons[i];

			// Example with 20 per page: on page 2, the third button (i = 2) shows table 2*20+2+1 =
			// 43.
			Helper.SetChildText(gameButton, m_sSign + " " + (iPage*m_iPageSize + i+1).ToString(), true, true);

			// Set button params & init state
			bool bIsSelected = m_listSelection.Contains(iPage*m_iPageSize + i+1);
			PrefToggleButton button = gameButton.gameObject.GetComponent<PrefToggleButton>();

            // In the limited version, tables above the trial maximum are shown disabled and use
            // the buy sprite.
            if (AppConfig.IsLimitedVersion() && iPage * m_iPageSize + i + 1 > AppConfig.TRIALORLITE_TIMES_DIV_MAX)
			{
				button.SetState(EToggleState.EToggle_Disabled);
			}
			else
			{
				button.SetState(bIsSelected == true? EToggleState.EToggle_Selected : EToggleState.EToggle_Unselected);
			}

			button.m_spriteOn = m_spriteOn;
			button.m_spriteOff = m_spriteOff;
			button.m_spriteDisabled = m_spriteBuy;
			button.m_audioSource = gameObject.GetComponent<AudioSource>();
		}

		// Refreshes the visibility of the previous and next buttons for the new page.
		InitPageButtons();
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			// update selection
			UpdateSelectionArray();
			// Sanity check
			if (m_listSelection.Count == 0)
			{
				m_listSelection.Add(1);
			}

			// Save game params
			AppSettings.Save();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Process hardware back button press
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			LeaveScene();
		}
	}

	private void LeaveScene()
	{
		UpdateSelectionArray();
		
		// Sanity check
		if (m_listSelection.Count == 0)
		{
			m_listSelection.Add(1);
		}
		
		AppSettings.Save();
		
		Helper.LoadScene(AppConfig.SCENE_SET_MAIN);
	}
	
	/// <summary>
	/// Touches only this page's tables. Each visible table number is removed and re-added if its
	/// button is selected, so selections on other pages are kept. Re-added numbers go to the end,
	/// so the list is not kept sorted.
	/// </summary>
	private void UpdateSelectionArray()
	{
		for (int i = 0; i < m_listButtons.Count; i++)
		{
            m_listSelection.Remove(m_iPageNr * m_iPageSize + i + 1);

			if (m_listButtons[i].gameObject.GetComponent<PrefToggleButton>().GetState() == EToggleState.EToggle_Selected)
			{
                m_listSelection.Add(m_iPageNr * m_iPageSize + i + 1);
			}
		}
	}

	/// <summary>
	/// Works on the list, not on the buttons. It clears the list and, when selecting, adds 1 to
	/// 100, stopping after the trial maximum in the limited version. Callers then call InitPage so
	/// the buttons match the list.
	/// </summary>
	private void SelectAll(bool bSelect)
	{
		m_listSelection.Clear();
		if (bSelect == true)
		{
			for (int i = 0; i < 100; i++)
			{
				if (AppConfig.IsLimitedVersion() == true && i == AppConfig.TRIALORLITE_TIMES_DIV_MAX)
				{
					break;
				}

				m_listSelection.Add(i+1);
			}
		}
	}

	public void OnExitClick () 
	{
		LeaveScene();
	}

	public void OnSelectAllClick()
	{
		PlayButtonSound();

		SelectAll(true);
        InitPage(m_iPageNr);
	}

	public void OnSelectNoneClick()
	{
		PlayButtonSound();
		
		SelectAll(false);
        InitPage(m_iPageNr);
	}

	/// <summary>
	/// The current page is written into the list before the index changes, because InitPage
	/// overwrites the button states from the list.
	/// </summary>
	public void OnPrevClick()
	{
		if(m_iPageNr > 0)
		{
			UpdateSelectionArray();
			m_iPageNr--;
		}
		InitPage(m_iPageNr);
	}
	
	public void OnNextClick()
	{
        // The last page index is 100 / m_iPageSize - 1, for example 4 with 20 per page.
        if (m_iPageNr < (100 / m_iPageSize) - 1)
		{
			UpdateSelectionArray();
			m_iPageNr++;
		}
		InitPage(m_iPageNr);
	}

	private void InitPageButtons()
	{
		Helper.SetObjectVisible(m_butPrevPage.gameObject, m_iPageNr != 0);
        // The next button is hidden on the last page and always in the limited version.
        Helper.SetObjectVisible(m_butNextPage.gameObject, !AppConfig.IsLimitedVersion() && m_iPageNr != (100 / m_iPageSize) - 1);
	}

	private void PlayButtonSound() 
	{
		if (AppSettings.sound_enabled == true)
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(m_audioButtonClick);
		}
	}
}

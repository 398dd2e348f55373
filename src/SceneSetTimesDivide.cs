/*
 * Grid editor that picks which multiplication or division tables are active, with
 * m_bTimesTablesSelection choosing the times or the divide list in AppSettings. Awake creates one
 * toggle button per table: 100, or the trial maximum in the limited version. Each button is
 * labelled with the sign and its number and marked selected when that number is in the list. The
 * list is rebuilt from the button states on select all or none, on pause and on leaving. Before
 * each save here, an empty list gets table 1 added. OnDestroy detaches and destroys the created
 * buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SceneSetTimesDivide : MonoBehaviour {
	
	public bool m_bTimesTablesSelection = false;

	public GameObject m_grid;
	public GameObject m_PrefabButton;

	public AudioClip m_audioButtonClick;

	public Button m_butSelectAll;
	public Button m_butSelectNone;

	public Sprite m_spriteOn;
	public Sprite m_spriteOff;

	/// <summary>
	/// Buttons in creation order, where index i stands for table i+1.
	/// </summary>
	private List<GameObject> m_listButtons;

	private List<int> m_listSelection;

	private const string DIV_SIGN = "÷";
	private const string TIMES_SIGN = "×";

	private string m_sSign;

	// Use this for initialization
	void Awake () {

		PlayButtonSound();

		m_sSign = m_bTimesTablesSelection? TIMES_SIGN : DIV_SIGN;
		m_listSelection = (m_bTimesTablesSelection == true)? AppSettings.arrTimesTablesSelection : AppSettings.arrDivideTablesSelection;
		// sanity check
		if (m_listSelection.Count == 0)
		{
			// An empty stored list gets table 1, so at least one table is selected.
			m_listSelection.Add(1);
		}
		
		m_listButtons = new List<GameObject>();
		
		// In the limited version only the trial number of buttons is created, so higher tables
		// cannot be picked in this scene.
		int iButtons = 100;
		if (AppConfig.IsLimitedVersion() == true)
		{
			iButtons = AppConfig.TRIALORLITE_TIMES_DIV_MAX;
		}

		for (int i = 0; i < iButtons; i++)
		{
			GameObject gameButton = Instantiate(m_PrefabButton);
			if(gameButton == null)
			{
				Log.Msg("button is null");
			}
			m_listButtons.Add(gameButton);
			// worldPositionStays is false so the button lays out in the grid's local space, and
			// its scale is reset to 1 after parenting.
			gameButton.transform.SetParent(m_grid.transform, false);
			gameButton.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);

			Helper.SetChildText(gameButton, m_sSign + " " + (i+1).ToString(), true, true);

			// Set button params & init state
			PrefToggleButton button = gameButton.gameObject.GetComponent<PrefToggleButton>();
			// Table numbers are 1-based: button index 0 shows and stores table 1.
			button.SetState(m_listSelection.Contains(i+1) ? EToggleState.EToggle_Selected : EToggleState.EToggle_Unselected);
			button.m_spriteOn = m_spriteOn;
			button.m_spriteOff = m_spriteOff;
			button.m_audioSource = gameObject.GetComponent<AudioSource>();

		}

		m_butSelectAll.GetComponent<Image>().color = UIColors.grid_button_color;
		m_butSelectNone.GetComponent<Image>().color = UIColors.grid_button_color;
	}

	// Use this for initialization
	void Start () {
		Helper.ShowBannerAd(true);
	}

	void OnEnable()
	{


	}

	void OnDisable()
	{
		// nothing to do here
	}

	/// <summary>
	/// Each button was parented under the grid at runtime. Each one is detached and destroyed, and
	/// entries already destroyed are skipped.
	/// </summary>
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
	/// Rebuilds the list from scratch: it is cleared, then i+1 is added for each selected button,
	/// so the list is ascending. With no selection it stays empty, which the callers that save then
	/// patch.
	/// </summary>
	private void UpdateSelectionArray()
	{
		m_listSelection.Clear();
		for (int i = 0; i < m_listButtons.Count; i++)
		{
			if (m_listButtons[i].gameObject.GetComponent<PrefToggleButton>().GetState() == EToggleState.EToggle_Selected)
			{
				m_listSelection.Add(i+1);
			}
		}
	}

	/// <summary>
	/// Disabled buttons keep their state and all others are set. The list is then rebuilt from the
	/// buttons.
	/// </summary>
	private void SelectAll(bool bSelect)
	{
		foreach (GameObject gameItem in m_listButtons)
		{
			if (gameItem.gameObject.GetComponent<PrefToggleButton>().GetState() != EToggleState.EToggle_Disabled)
			{
				if (bSelect == true)
				{
					gameItem.gameObject.GetComponent<PrefToggleButton>().SetState(EToggleState.EToggle_Selected);
				}
				else
				{
					gameItem.gameObject.GetComponent<PrefToggleButton>().SetState(EToggleState.EToggle_Unselected);
				}
			}
		}
		
		UpdateSelectionArray();
	}

	public void OnExitClick () 
	{
		LeaveScene();
	}

	public void OnSelectAllClick()
	{
		PlayButtonSound();

		SelectAll(true);
	}

	public void OnSelectNoneClick()
	{
		PlayButtonSound();
		
		SelectAll(false);
	}

	private void PlayButtonSound() 
	{
		if (AppSettings.sound_enabled == true) 
		{
			gameObject.GetComponent<AudioSource>().PlayOneShot(m_audioButtonClick);
		}
	}
}

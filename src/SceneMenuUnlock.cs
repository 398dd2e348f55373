/*
 * Shows the coin balance and the prices for unlocking the minus and divide operations, and lets
 * the player spend coins on them. Init sets every label, button colour, interactable state and
 * visibility from AppSettings and AppConfig. Each unlock handler takes off the cost, clears the
 * lock flag and calls Init again so the screen shows the new balance. Exit goes to one of two
 * scenes, chosen by a flag set before this scene is loaded.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneMenuUnlock : MonoBehaviour {

	public GameObject m_goLabCoins;
        
	public GameObject m_goLabMinusCoins;
	public GameObject m_goLabDivideCoins;
	public GameObject m_goButUnlockMinus;
	public GameObject m_goButUnlockDivide;
	public GameObject m_goImageCheckMinus;
	public GameObject m_goImageCheckDivide;

	private bool m_bButUnlockMinusEnabled = false;
	private bool m_bButUnlockDivideEnabled = false;

	/// <summary>
	/// Fill colours for unlock buttons the balance can pay for (green) and cannot (red).
	/// </summary>
	static Color32 m_ColorGreen = new Color32 (51, 160, 72, 255);
	static Color32 m_ColorRed = new Color32 (190, 32, 38, 255);

	// Use this for initialization
	void Start () {
        
        Init ();
    }


    // Update is called once per frame
    void Update () {

    }

	public void Init() {

		// coins
		Helper.SetObjectVisible (m_goLabMinusCoins, true);
		Helper.SetObjectVisible (m_goLabDivideCoins, true);
		Helper.SetObjectVisible (m_goButUnlockMinus, true);
		Helper.SetObjectVisible (m_goButUnlockMinus, true);

		Helper.SetChildText (m_goLabCoins.gameObject, AppSettings.coins_collected.ToString (), true, true);
		Helper.SetChildText (m_goLabMinusCoins.gameObject, AppConfig.UNLOCK_MINUS_COST.ToString (), true, true);
		Helper.SetChildText (m_goLabDivideCoins.gameObject, AppConfig.UNLOCK_DIVIDE_COST.ToString (), true, true);        	
	
		// The balance only has to reach the cost: with a cost of 10, 10 coins enable the button
		// and 9 leave it red and not clickable.
		m_bButUnlockMinusEnabled = AppConfig.UNLOCK_MINUS_COST <= AppSettings.coins_collected;
		m_goButUnlockMinus.GetComponent<Image> ().color = m_bButUnlockMinusEnabled ? m_ColorGreen : m_ColorRed;            
		m_goButUnlockMinus.GetComponent<Button> ().interactable = m_bButUnlockMinusEnabled;
 
		m_bButUnlockDivideEnabled = AppConfig.UNLOCK_DIVIDE_COST <= AppSettings.coins_collected;
		m_goButUnlockDivide.GetComponent<Image> ().color = m_bButUnlockDivideEnabled ? m_ColorGreen : m_ColorRed;            
		m_goButUnlockDivide.GetComponent<Button> ().interactable = m_bButUnlockDivideEnabled;

		// below level?
		Helper.SetObjectVisible (m_goButUnlockMinus, AppSettings.operation_minus_locked);
		Helper.SetObjectVisible (m_goButUnlockDivide, AppSettings.operation_divide_locked);

		// These calls run last, so the lock flags override the visibility set at the start of
		// Init. An unlocked operation hides its button and price and shows its check image.
		Helper.SetObjectVisible (m_goLabMinusCoins, AppSettings.operation_minus_locked);
		Helper.SetObjectVisible (m_goLabDivideCoins, AppSettings.operation_divide_locked);

		Helper.SetObjectVisible (m_goImageCheckMinus, !AppSettings.operation_minus_locked);
		Helper.SetObjectVisible (m_goImageCheckDivide, !AppSettings.operation_divide_locked);
	}
	
	public void OnExitClick() {
		// Goes to the main menu when the flag is set, otherwise to the set scene.
		Helper.LoadScene(AppSettings.unlock_scene_return_to_mainmenu ? AppConfig.SCENE_MENU_MAIN : AppConfig.SCENE_SET_MAIN);
	}

    public void OnUnlockMinusClick()
    {
        // Relies on Init having disabled this button when coins are short. The Init call then
        // redraws everything with the smaller balance.
        AppSettings.coins_collected -= AppConfig.UNLOCK_MINUS_COST;
        AppSettings.operation_minus_locked = false;
        Init();
    }

    public void OnUnlockDivideClick()
    {
        AppSettings.coins_collected -= AppConfig.UNLOCK_DIVIDE_COST;
        AppSettings.operation_divide_locked = false;
        Init();
    }
}

/*
 * Image button with selected, unselected and disabled states, each with its own sprite; a click
 * plays a sound and flips between selected and unselected, while a disabled button ignores clicks.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrefToggleButton : MonoBehaviour
{
    public Sprite m_spriteOn;
    public Sprite m_spriteOff;
    public Sprite m_spriteDisabled;

    public AudioClip m_audioClip;
    public AudioSource m_audioSource;

	private Image									m_imageButton;

    private EToggleState m_eState = EToggleState.EToggle_Unselected;

    // Use this for initialization
    private void Start()
    {
        // Applies the current state's sprite and colour, so the visuals match even when SetState
        // ran before Start.
        SetState(m_eState);
    }

	public void Toggle()
	{
        if (m_eState != EToggleState.EToggle_Disabled)
        {
            if (m_eState == EToggleState.EToggle_Selected)
            {
                SetState(EToggleState.EToggle_Unselected);
            }
            else
            {
                SetState(EToggleState.EToggle_Selected);
            }
        }
	}

    public EToggleState GetState()
    {
        return m_eState;
    }

    public void SetState(EToggleState eToggleState)
    {
        m_eState = eToggleState;

        // Selected shows at full white; unselected, disabled and any other value use the grid
        // button colour.
        if (m_eState == EToggleState.EToggle_Selected)
        {
			GetComponent<Image>().sprite = m_spriteOn;
			GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        }
        else if (m_eState == EToggleState.EToggle_Unselected)
        {
			GetComponent<Image>().sprite = m_spriteOff;
			GetComponent<Image>().color = UIColors.grid_button_color;
        }
        else
        {
			GetComponent<Image>().sprite = m_spriteDisabled;
			GetComponent<Image>().color = UIColors.grid_button_color;
        }
    }

    public void OnClick()
    {
		// Disabled buttons stay silent as well as unchanged.
		if (m_eState == EToggleState.EToggle_Disabled)
		{
			return;
		}

        PlayButtonSound();
        Toggle();
    }

	private void PlayButtonSound()
	{
        if (AppSettings.sound_enabled)
        {
            // Needs m_audioSource to be set; without it an error is logged and no sound plays.
            if (m_audioSource != null)
            {
                m_audioSource.PlayOneShot(m_audioClip);
            }
            else
            {
                Debug.LogError("No audio source reference");
            }
        }
	}
}

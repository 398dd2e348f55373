/*
 * Represents one selectable game tile. It stores a game type and fills in the icon, name and score
 * images. When clicked while enabled, it sends the configured message to its target with itself as
 * the argument, then plays a click sound if sound is on.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrefGameSelectionItem : MonoBehaviour
{
    EGAME_TYPE m_eGameType;
    string m_sMessageFunction;
    GameObject m_goMessageTarget = null;

    public AudioClip m_audioClip;
    public AudioSource m_audioSource;

    public Image m_imageIcon;
    public Text m_textGameName;
    public Image m_imageScore;

    bool m_bClickEnabled = true;

    // Use this for initialization
    void Start ()
    {
    }

    public void SetGameType(EGAME_TYPE eGameType)
    {
        m_eGameType = eGameType;
    }

    public void SetGameTypeIcon(Sprite spriteIcon)
    {
        m_imageIcon.sprite = spriteIcon;
    }

    public void SetGameText(string sText)
    {
        m_textGameName.text = sText;
    }

    public void SetGameScoreIcon(Sprite spriteScore)
    {
        m_imageScore.sprite = spriteScore;
    }

    public EGAME_TYPE GetGameType()
    {
        return m_eGameType;
    }

    public void SetClickEnabled(bool bEnabled)
    {
        m_bClickEnabled = bEnabled;
    }

    public bool GetClickEnabled()
    {
        return m_bClickEnabled;
    }

    public void SetMessageFunction(string  sMessageFunction, GameObject goMessageTarget)
    {
        m_sMessageFunction = sMessageFunction;
        m_goMessageTarget = goMessageTarget;
    }
    public void SetBackgroundColor(Color32 color)
    {
        GetComponent<Image>().color = color;
        Debug.Log("Color: " + GetComponent<Image>().color.ToString());
    }

    public void OnClick()
    {
        // A disabled item neither sends the message nor plays the sound.
        if(!m_bClickEnabled )
            return;

        // Without a function name or target, the message is skipped, but the sound still plays.
        if (!string.IsNullOrEmpty(m_sMessageFunction) && m_goMessageTarget != null)
        {
           m_goMessageTarget.SendMessage(m_sMessageFunction, this);
        }

        PlayButtonSound();
    }

    private void PlayButtonSound()
    {
        // The global sound setting is checked first, so a missing audio source is logged only
        // while sound is enabled.
        if (AppSettings.sound_enabled == false)
            return;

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

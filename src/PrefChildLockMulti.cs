/*
 * Runs a three-button child lock in which only one randomly chosen button can be held to continue.
 * InitAndRandomize picks that button and sets its hold time. The continue setter then marks every
 * other button to fail as soon as it is pressed, so it must be called after InitAndRandomize. All
 * three buttons get the failure receiver. The close receiver is stored here and messaged on close.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PrefChildLockMulti : MonoBehaviour 
{
    public Text      m_textDialog;
    public Button[]  m_arrButtons;

    string[] arrColors = {"yellow", "green", "blue"};

    GameObject m_goMessageReceiverChildLockClose;
    string m_sFunctionChildLockClose;

    System.Random m_random;
    int m_iSelectedButton;

    public float m_TimeToPress = 3f;

	// Use this for initialization
	void Start ()
    {
	}

    public string InitAndRandomize()
    {
        m_random = new System.Random();
        // Next(3) returns 0, 1 or 2, which indexes both m_arrButtons and arrColors; for example, 1
        // selects the second button and returns "green".
        m_iSelectedButton = m_random.Next(3);

        m_arrButtons[m_iSelectedButton].GetComponent<PrefTimedButton>().SetTimeToPress(m_TimeToPress);
        return arrColors[m_iSelectedButton];
    }

    public void SetMessageReceiverChildLockContinue(GameObject goMessageReceiverChildLockContinue, string sFunctionChildLockContinue)
    {
        // The count is fixed at three, so m_arrButtons needs at least three entries, each with a
        // PrefTimedButton.
        for( int i = 0; i < 3; ++i )
        {
            m_arrButtons[i].GetComponent<PrefTimedButton>().SetMessageReceiverChildLockContinue(goMessageReceiverChildLockContinue, sFunctionChildLockContinue);
            m_arrButtons[i].GetComponent<PrefTimedButton>().SetMustFail(i != m_iSelectedButton);
        }
    }

    public void SetMessageReceiverChildLockFailed(GameObject goMessageReceiverChildLockFailed, string sFunctionChildLockFailed)
    {
        for (int i = 0; i < 3; ++i)
        {
            m_arrButtons[i].GetComponent<PrefTimedButton>().SetMessageReceiverChildLockFailed(goMessageReceiverChildLockFailed, sFunctionChildLockFailed);
        }
    }

    public void SetMessageReceiverChildLockClose(GameObject goMessageReceiverChildLockClose, string sFunctionChildLockClose)
    {
        m_goMessageReceiverChildLockClose = goMessageReceiverChildLockClose;
        m_sFunctionChildLockClose = sFunctionChildLockClose;
    }

    public void SetTexts(string sDlgText, string sButtonText)
    {
        Helper.SetText(m_textDialog, sDlgText);
    }

    public void OnButtonCloseClicked()
    {
        m_goMessageReceiverChildLockClose.SendMessage(m_sFunctionChildLockClose);
    }
}

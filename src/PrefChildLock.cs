/*
 * Configures a child-lock dialog by setting its dialog and button texts. The hold time and the
 * continue and failure receivers go to the first PrefTimedButton on this object or its children.
 * The close receiver is kept here and messaged when the close button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrefChildLock : MonoBehaviour 
{
	// Use this for initialization
	void Start()
    {
        // Applied only once, at Start, so changing m_TimeToPress later does not reach the button.
        GetComponentInChildren<PrefTimedButton>().SetTimeToPress(m_TimeToPress);
	}
	
    public void SetMessageReceiverChildLockContinue(GameObject goMessageReceiverChildLockContinue, string sFunctionChildLockContinue)
    {
        GetComponentInChildren<PrefTimedButton>().SetMessageReceiverChildLockContinue( goMessageReceiverChildLockContinue, sFunctionChildLockContinue );
    }

    public void SetMessageReceiverChildLockFailed(GameObject goMessageReceiverChildLockFailed, string sFunctionChildLockFailed)
    {
        GetComponentInChildren<PrefTimedButton>().SetMessageReceiverChildLockFailed(goMessageReceiverChildLockFailed, sFunctionChildLockFailed);
    }

    public void SetMessageReceiverChildLockClose(GameObject goMessageReceiverChildLockClose, string sFunctionChildLockClose)
    {
        m_goMessageReceiverChildLockClose = goMessageReceiverChildLockClose;
        m_sFunctionChildLockClose = sFunctionChildLockClose;
    }

    public void SetTexts(string sDlgText, string sButtonText)
    {
        m_textDialog.text = sDlgText;
        Helper.SetChildText( m_butContinue.gameObject, sButtonText);
    }

    public void OnButtonCloseClicked()
    {
        // SetMessageReceiverChildLockClose must have been called first; the receiver and method
        // name are used as given.
        m_goMessageReceiverChildLockClose.SendMessage(m_sFunctionChildLockClose);
    }

    public Text m_textDialog;
    public Button m_butContinue;

    GameObject m_goMessageReceiverChildLockClose;
    string m_sFunctionChildLockClose;

    public float m_TimeToPress = 3f;
}

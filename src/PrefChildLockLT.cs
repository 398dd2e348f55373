/*
 * Configures a child-lock variant that shows a press-duration text. The hold time and the continue
 * and failure receivers go to the first PrefTimedButton on this object or its children. The close
 * receiver is stored here and messaged on close.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrefChildLockLT : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Applied only at Start; a later hold time has to be set on the button itself.
        GetComponentInChildren<PrefTimedButton>().SetTimeToPress(m_TimeToPress);
    }

    public void SetMessageReceiverChildLockContinue(GameObject goMessageReceiverChildLockContinue, string sFunctionChildLockContinue)
    {
        GetComponentInChildren<PrefTimedButton>().SetMessageReceiverChildLockContinue(goMessageReceiverChildLockContinue, sFunctionChildLockContinue);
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

    public void SetTexts(string sPressDuration)
    {
        Helper.SetText(m_textPressDuration, sPressDuration);
    }

    public void OnButtonCloseClicked()
    {
        // Requires SetMessageReceiverChildLockClose to have been called first.
        m_goMessageReceiverChildLockClose.SendMessage(m_sFunctionChildLockClose);
    }
    
    public Text m_textPressDuration = null;

    GameObject m_goMessageReceiverChildLockClose;
    string m_sFunctionChildLockClose;

    public float m_TimeToPress = 3f;
}

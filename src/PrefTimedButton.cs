using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A press must be held past m_fTimeToPress on this button to continue; releasing or leaving it
/// before then counts as failure.
/// </summary>
public class PrefTimedButton : MonoBehaviour, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
{
	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(m_bPointerDown)
        {
            m_fTimePassed += Time.deltaTime;
            // Strictly greater: at 60 fps a 3 s hold needs roughly 180 frames.
            if( m_fTimePassed > m_fTimeToPress )
            {
                // Without a continue receiver the timer keeps running and nothing is sent.
                if(m_goForMessageContinue != null)
                {
                    // Reset runs before SendMessage, so the receiver sees the button already
                    // released.
                    Reset();
                    m_goForMessageContinue.SendMessage(m_sReceiverFunctionContinue);
                }
            }
        }
	}

    public void SetTimeToPress(float fTimeToPress)
    {
        m_fTimeToPress = fTimeToPress;
    }

    public void SetMustFail(bool bMustFail)
    {
        m_bMustFail = bMustFail;
    }

    public void SetMessageReceiverChildLockContinue(GameObject go, string sReceiverFunction)
    {
        m_goForMessageContinue    = go;
        m_sReceiverFunctionContinue  = sReceiverFunction;
    }

    public void SetMessageReceiverChildLockFailed(GameObject go, string sReceiverFunction)
    {
        m_goForMessageFailed = go;
        m_sReceiverFunctionFailed = sReceiverFunction;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // A must-fail button reports failure on press and never starts the timer.
        if(m_bMustFail)
        {
            m_goForMessageFailed.SendMessage(m_sReceiverFunctionFailed);
        }
        else
        {
            m_bPointerDown  = true;
        }
    }

    /// <summary>
    /// A release reports failure only while the press is held, so not after the continue message
    /// or after a must-fail press.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        if(m_bPointerDown)
        {
            Reset();
            m_goForMessageFailed.SendMessage(m_sReceiverFunctionFailed);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Leaving the button counts as failure only while it is held.
        if(m_bPointerDown)
        {
            Reset();
            m_goForMessageFailed.SendMessage(m_sReceiverFunctionFailed);
        }
    }

    /// <summary>
    /// Unity also calls a method named Reset in the editor when the component is reset.
    /// </summary>
    void Reset()
    {
        m_bPointerDown = false;
        m_fTimePassed = 0;
    }

    public bool m_bMustFail = false;
    public float m_fTimeToPress = 3f;
    float m_fTimePassed = 0.0f;

    bool m_bPointerDown = false;
    GameObject m_goForMessageContinue;
    string m_sReceiverFunctionContinue;
    GameObject m_goForMessageFailed;
    string m_sReceiverFunctionFailed;
}

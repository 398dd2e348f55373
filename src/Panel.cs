/*
 * Shows or hides a panel through its CanvasGroup's alpha and interactable flag, and records the
 * state it set.
 */
using UnityEngine;

public class Panel : MonoBehaviour
{
    CanvasGroup m_cgForPanel = null;
    bool m_bVisible = true;

	// Use this for initialization
	void Start() 
	{
        m_cgForPanel = GetComponent<CanvasGroup>();
        ShowPanel(m_bVisible);
    }

    public void ShowPanel(bool bShow)
    {
        // Calls made before Start, or on an object with no CanvasGroup, are ignored and leave
        // m_bVisible unchanged.
        if (m_cgForPanel == null)
            return;

        m_cgForPanel.alpha = bShow ? 1 : 0;
        m_cgForPanel.interactable = bShow ? true : false;

        m_bVisible = bShow;
    }

    public bool IsVisible()
    {
        return m_bVisible;
    }
}

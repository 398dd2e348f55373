/*
 * Exercises the child-lock dialog. The dialog starts hidden. The exit handler shows it and
 * registers this object's OnChildLockContinue and OnChildLockFailed as message receivers. Each
 * handler writes the outcome to a text label and hides the dialog again.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestScene : MonoBehaviour {

	public GameObject m_goChildLockDlg;
	public Text m_Text;
	
	// Use this for initialization
	void Start () 
	{
		Helper.SetObjectVisible(m_goChildLockDlg, false);
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	public void OnExitClicked()
	{
		m_Text.text = "Child Lock - Waiting for result...";
		Helper.SetObjectVisible(m_goChildLockDlg, true);

		PrefChildLock childLock = m_goChildLockDlg.GetComponent<PrefChildLock>();
		childLock.SetMessageReceiverChildLockContinue(gameObject, "OnChildLockContinue");
		childLock.SetMessageReceiverChildLockFailed(gameObject, "OnChildLockFailed");
		// Closing the dialog is reported through the failed handler, the same as a failed check.
		childLock.SetMessageReceiverChildLockClose(gameObject, "OnChildLockFailed");
	}

	public void OnChildLockContinue()
	{
		m_Text.text = "Child Lock - Can Continue";
		Helper.SetObjectVisible(m_goChildLockDlg, false);
	}

	public void OnChildLockFailed()
	{
		m_Text.text = "Child Lock - Failed";
		Helper.SetObjectVisible(m_goChildLockDlg, false);
	}
}

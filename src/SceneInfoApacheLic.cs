/*
 * Info screen that plays a click sound on entry and returns to the info scene on the exit button
 * or Escape, which Android's back button also sends.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneInfoApacheLic : MonoBehaviour
{
    public Text m_label;

    public AudioClip m_audioButtonClick;

    private void Awake()
    {
        PlayButtonSound();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Helper.LoadScene(AppConfig.SCENE_INFO);
        }
    }

    public void OnExitClick()
    {
        Helper.LoadScene(AppConfig.SCENE_INFO);
    }


    private void PlayButtonSound()
    {
        Log.Msg("play sound in apache info");

        if (AppSettings.sound_enabled)
        {
            // Needs an AudioSource on the same GameObject.
            GetComponent<AudioSource>().PlayOneShot(m_audioButtonClick);
        }
    }
}

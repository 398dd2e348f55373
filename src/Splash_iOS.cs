using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// iOS splash: shows the image for 5 seconds and starts no ads.
/// </summary>
public class Splash_iOS : MonoBehaviour {
	
	public RawImage m_Background;
	// count splash time
	private float m_fTimePassed = 0.0f;
	private float m_fSplashTime;
	
	void Awake()
	{
		// Set splash time
		m_fSplashTime = AppConfig.SPLASH_TIME_IOS;
		m_fTimePassed = 0.0f;
		
		// Try to load background image
		Helper.LoadBackgroundImage(AppSettings.SPLASH_NAME, m_Background);
	}
	
	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
        // check time passed
        m_fTimePassed += Time.deltaTime;
        if (m_fTimePassed > m_fSplashTime)
        {
			// Load main menu
			Helper.LoadScene(AppConfig.SCENE_MENU_MAIN);
        }
	}
}

/*
 * Splash screen that shows a background, downloads a small ad configuration file and then moves to
 * the startup scene. Start launches the download coroutine; Update waits until that coroutine has
 * finished, by success, error or time-out, and at least 2 seconds have passed. The file is a list
 * of lines where "[KEY]" is followed by its value on the next line.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using System.Text;

public class PreStartup : MonoBehaviour
{

    static bool m_bWWWFailed = false;
    static bool m_bWWWFinished;
    static string m_sWWWData;

    public Text m_text;
    public RawImage m_Background;

    private float m_fTimePassed;
    private List<string> m_listDataRead;

    private void Awake()
    {
        m_fTimePassed = 0.0f;
        Helper.LoadBackgroundImage(AppSettings.SPLASH_NAME, m_Background);
    }

    // Use this for initialization
    void Start()
    {
        LoadAdSettingsFromInternet();
    }

    // Update is called once per frame
    void Update()
    {
        m_fTimePassed += Time.deltaTime;

        //make minumum display time
        if (m_bWWWFinished && m_fTimePassed > 2.0f)
        {
            Helper.LoadScene(AppConfig.SCENE_STARTUP);

        }
    }

    public void OnButtonContinue()
    {

    }

    private void LoadAdSettingsFromInternet()
    {
        StartCoroutine(ThreadLoadAdConfig(AppConfig.GetAdNetworkCfgURL()));
    }

    IEnumerator ThreadLoadAdConfig(string sAdConfigURL)
    {
        WWW www = new WWW(sAdConfigURL);

        float timer = 0.0f;
        float fWWWTimeOut = 5.0f;

        // The 5-second limit sums frame times, so it only advances while frames run.
        while (!www.isDone)
        {
            if (timer > fWWWTimeOut)
            {
                m_bWWWFailed = true;
                break;
            }

            timer += Time.deltaTime;
            yield return null;
        }

        Log.Msg("Bytes downloaded: " + www.bytesDownloaded);

        // After a time-out, or a download error or empty body in the else branch, the ad settings
        // keep their values, yet m_bWWWFinished is still set below so the splash can move on.
        if (m_bWWWFailed)
        {
            www.Dispose();
        }
        else
        {
            if (string.IsNullOrEmpty(www.error) && (www.bytes.Length > 0))
            {
                string sReadData = Encoding.Default.GetString(www.bytes);

                // Handles LF and CRLF endings and drops blank lines, so a blank line between a key
                // and its value is skipped.
                string[] arrData = sReadData.Split(new string[] { "\n", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                List<string> listDataRead = new List<string>(arrData);

                InitAdNetwork(listDataRead);
            }
            www.Dispose();
        }

        m_bWWWFinished = true;
    }

    private void InitAdNetwork(List<string> listDataRead)
    {
        string sAdNetwork = GetDataValue(listDataRead, "AD_NETWORK");
        if (!string.IsNullOrEmpty(sAdNetwork))
        {
            AppConfig.SetAdNetworkByString(sAdNetwork);
        }

        string sCoppa = GetDataValue(listDataRead, "COPPA");
        if (!string.IsNullOrEmpty(sCoppa))
        {
            // Only an exact "1" or "0" changes the setting; any other value leaves it unchanged.
            if (sCoppa.Equals("1"))
            {
                AppConfig.ADMOB_COPPA_ON = true;
            }
            else if (sCoppa.Equals("0"))
            {
                AppConfig.ADMOB_COPPA_ON = false;
            }
        }
    }

    private string GetDataValue(List<string> listStrings, string sKey)
    {
        string sOut = null;
        // Needs an exact line match: lines ["[COPPA]", "1"] give "1", while a key that is absent
        // or on the last line gives null.
        int iIndexItem = listStrings.IndexOf("[" + sKey + "]");

        if ((iIndexItem >= 0) && (iIndexItem + 1 < listStrings.Count))
        {
            sOut = listStrings[iIndexItem + 1];
        }
        return sOut;

    }
}

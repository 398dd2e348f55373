using UnityEngine;

public class PrefBackground : MonoBehaviour
{
    public string sBackgroud = null;

	// Use this for initialization
	void Awake () 
	{
        // Awake loads the serialized name before any Start runs.
        ReloadBackgroundImage(sBackgroud);
    }
	
    public void ReloadBackgroundImage(string sBG = null)
    { 
        // The old texture is destroyed before loading, so the replaced texture is not kept.
        if(GetComponent<UnityEngine.UI.RawImage>().texture != null)
        {
            Destroy(GetComponent<UnityEngine.UI.RawImage>().texture);
            GetComponent<UnityEngine.UI.RawImage>().texture = null;
        }

        // A null or empty argument makes the stored background setting replace sBackgroud;
        // any other name replaces it as given.
        if(string.IsNullOrEmpty(sBG))
        {
            sBackgroud = AppSettings.GetBackground();
        }
        else
        {
            sBackgroud = sBG;
        }
        Helper.LoadBackgroundImage(sBackgroud, GetComponent<UnityEngine.UI.RawImage>());
    }
}

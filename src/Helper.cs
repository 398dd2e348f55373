/*
 * Static helpers shared across scenes: shuffling lists in place, turning image bytes from
 * Resources into textures, sprites and aspect-scaled backgrounds, setting UI text with a
 * language-dependent font, toggling object activity, and passing ad calls to the ad singletons
 * only when AppConfig allows ads. InitFont must run before SetText is used with bUseDefaultFont
 * false, because that path applies UIFonts.FontSelected, which InitFont sets. The image loaders
 * report a missing asset with null or false instead of throwing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Helper
{
    public static void Shuffle<T>(this IList<T> list)
    {
        // Each call seeds a new generator from the millisecond part of the current time, so no
        // state is shared with any caller's generator.
        System.Random rng = new System.Random(DateTime.Now.Millisecond);

        int n = list.Count;
        // Fisher–Yates: n walks down from the last index and each slot n swaps with a random index
        // in 0..n; for 3 items, slot 2 swaps with one of 0..2, then slot 1 with one of 0..1. Lists
        // of 0 or 1 items are left unchanged.
        while (n > 1)
        {
            n--;
            int k = rng.Next(n + 1);
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }

    public static Texture2D LoadCompressedImageToTexture2D(string sPath)
    {
        Log.Msg("LoadCompressedImage path: " + sPath);

        // The image is kept as a TextAsset so its encoded bytes can be read; a missing asset gives
        // null.
        TextAsset txtAsset = Resources.Load<TextAsset>(sPath);
         
        if (txtAsset == null)
        {
            return null;
        }
        // The 1x1 size is temporary: LoadImage resizes the texture to the decoded image and fills
        // its pixels.
        Texture2D tex = new Texture2D(1, 1,TextureFormat.RGB24, false);
        tex.filterMode = FilterMode.Bilinear;
        tex.LoadImage(txtAsset.bytes);

        return tex;
    }

    public static AudioClip LoadAudioClipFromFile(string sPath, string sFileName)
    {
        Log.Msg("LoadAudioClipFromFile path: " + sPath + sFileName);
        return Resources.Load<AudioClip>(sPath + sFileName);
    }

    public static void SetChildText(GameObject obj, string text, bool bUseDefaultFont = false, bool bKeepFontSize = false)
    {
        Text objText = obj.GetComponentInChildren<Text>();
        SetText(objText, text, bUseDefaultFont, bKeepFontSize);
    }

    public static void SetText(Text objText, string text, bool bUseDefaultFont = false, bool bKeepFontSize = false)
    {
        objText.text = text;

        // The default path uses FontDefault, the other path the language-dependent FontSelected
        // set by InitFont; each resets the size to its matching value unless bKeepFontSize is
        // true.
        if (bUseDefaultFont)
        {
            objText.font = UIFonts.FontDefault;
            if (!bKeepFontSize)
            {
                objText.fontSize = UIFonts.FontSizeDefault;
            }
        }
        else
        {
            objText.font = UIFonts.FontSelected;
            if (!bKeepFontSize)
            {
                objText.fontSize = UIFonts.FontSizeSelected;
            }
        }
    }

    public static string GetChildText(GameObject obj)
    {
        Text objText = obj.GetComponentInChildren<Text>();

        return objText.text;
    }

    public static bool LoadCompressedResourceImageToSprite(string sFilename, Image image)
    {
        Texture2D texture = LoadCompressedImageToTexture2D(sFilename);
        if (texture == null)
        {
            Debug.LogWarning("could not find compressed image");
            return false;
        }
        image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));

        return true;
    }

    public static bool SetTextureToImage(Texture2D texture, Image image)
    {
        if (texture == null)
        {
            Debug.LogWarning("texture is null");
            return false;
        }
        image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));

        return true;
    }

    public static void LoadBackgroundImage(string sFilename, RawImage rawImage)
    {
        // Opaque white shows the texture untinted; the scaling below still runs when the texture
        // is missing.
        rawImage.color = new Color32(255, 255, 255, 255);
        rawImage.texture = LoadCompressedImageToTexture2D("images_background/" + sFilename);
        if (rawImage.texture == null)
        {
            Debug.LogWarning("could not find background image");
        }

        float fScreenAspect = (float)Screen.width / Screen.height;
        float fScreenAspectFactor = fScreenAspect / AppConfig.DEV_SCREEN_ASPECT_RATIO;    //compensate screen aspect ratio

        // Scale never drops below 1, so the image only grows. A screen 20% wider than the
        // reference gives factor 1.2 and scale 1.2; one 20% narrower gives 0.8 and scale 1/0.8 =
        // 1.25; an exact match leaves the scale untouched.
        if (fScreenAspectFactor > 1.0f)
        {
            rawImage.rectTransform.localScale = new Vector3(fScreenAspectFactor, fScreenAspectFactor, 1);
        }
        else if (fScreenAspectFactor < 1.0f)
        {
            rawImage.rectTransform.localScale = new Vector3(1.0f / fScreenAspectFactor, 1.0f / fScreenAspectFactor, 1);
        }
    }

    public static void SetObjectVisible(GameObject obj, bool bVisible)
    {
        obj.SetActive(bVisible);
    }

    public static bool IsObjectVisible(GameObject obj)
    {
        // activeInHierarchy is false if any parent is inactive, so this can return false right
        // after SetObjectVisible(obj, true).
        return obj.activeInHierarchy;
    }

    public static string UppercaseFirstChar(string s)
    {
        // Null and empty both give an empty string; "abc" becomes "Abc".
        if (string.IsNullOrEmpty(s))
        {
            return string.Empty;
        }
        return char.ToUpper(s[0]) + s.Substring(1);
    }

    public static void InitFont()
    {
        // Vietnamese, Russian and Polish switch to the alternative font and size; every other
        // language uses the defaults.
        if (AndroidStringsReader.GetSelectedLanguageCode().Equals("vi") || 
           AndroidStringsReader.GetSelectedLanguageCode().Equals("ru") ||
            AndroidStringsReader.GetSelectedLanguageCode().Equals("pl"))
        {
            UIFonts.FontSelected = UIFonts.FontAlternative;
            UIFonts.FontSizeSelected = UIFonts.FontSizeAlternative;
        }
        else
        {
            UIFonts.FontSelected = UIFonts.FontDefault;
            UIFonts.FontSizeSelected = UIFonts.FontSizeDefault;
        }
    }

    public static void ShowBannerAd(bool bSceneMustShowBannerAd)
    {
        // When ads are off, neither show nor hide is called, so the banner is left in whatever
        // state it had.
        if (AppConfig.MustShowAdmobAds() && AppConfig.ADMOB_SHOW_BANNERS)
        {
            if (bSceneMustShowBannerAd)
            {
                BASAdMob.instance.ShowBannerAd();
            }
            else
            {
                BASAdMob.instance.HideBannerAd();
            }
        }
    }
    public static void LoadInterstitialAd()
    {
        if (AppConfig.MustShowAdmobAds() && AppConfig.ADMOB_SHOW_INTERSTITIALS)
        {
            BASAdMob.instance.LoadInterstitialAd();
        }
    }

    public static void ShowVideoAd()
    {
        if (AppConfig.MustShowUnityAds())
        {
            BASUnityAds.instance.ShowVideoAd();
        }
    }

    public static void ShowInterstitialAd()
    {
        if (AppConfig.MustShowAdmobAds() && AppConfig.ADMOB_SHOW_INTERSTITIALS)
        {
            BASAdMob.instance.ShowInterstitialAd();
        }
    }

    public static void InitAdmobAds(string AdUnitBannerID, string AdInterstitialID, bool bCOPPA)
    {
        // The wrapper is initialised with both unit IDs first, then the banner, then the
        // interstitial.
        BASAdMob.instance.InitAdMob(AdUnitBannerID, AdInterstitialID, bCOPPA, false);
        BASAdMob.instance.InitBannerAd(false);
        BASAdMob.instance.InitInterstitialAd();
    }

    public static void InitUnityAds(string AdsID, double dTimeBetweenAds)
    {
        BASUnityAds.instance.Initialize(AdsID, dTimeBetweenAds);
    }

    public static bool InterstitialLoaded()
    {
        return BASAdMob.instance.InterstitialLoaded();
    }
    public static bool InterstitialLoadFailed()
    {
        return BASAdMob.instance.InterstitialLoadFailed();
    }

    public static void LoadScene(string sSceneName)
    {
        SceneManager.LoadScene(sSceneName);
    }

}

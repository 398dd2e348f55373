using UnityEngine;
using System;
using System.Collections.Generic;
using ArabicSupport;

public class AndroidStringsReader
{
	private static string BASE_PATH = "Localization/";
	private static bool LOADED = false;
	private static string LANGUAGE_CODE = "default";
	private static int LANGUAGE_INDEX = 1; // by default 1 is a first translation column index, 0 is a words column index and it's missing the language code in csv

	/// <summary>
	/// Resolved once when the class is first used, so a later change of device language is not
	/// picked up.
	/// </summary>
	private static string systemLangCode = ConvertSystemLangToCode(Application.systemLanguage);

	// languages that are written right-to-left
	private static string[] LanguagesRTL = new string[] { "ar-DZ", "ar","ar-BH","ar-EG","ar-IQ","ar-JO","ar-KW","ar-LB","ar-LY","ar-MA","ar-OM","ar-QA","ar-SA","ar-SY","ar-TN","ar-AE","ar-YE", "he", "ur", "ji"};

	public static bool IsRight2Left = false;

	// read grid - the values in tables
	private static List<List<string>> LanguageGrid;
	// read grid - the codes of languages
	private static List<string> LanguageCodes;

	static bool IsRTL(string Code)
	{
		// Exact, case-sensitive match, so only the listed codes turn on right-to-left shaping.
		return (Array.IndexOf(LanguagesRTL, Code) >= 0);
	}
	
	// Important: call this function if you want change language from 'auto'('system') to custom programmically 
	// in all cases you can set any language 'LanguageSelectorXX' or 'auto' for system language
	public static void InitLocalization(string pLangCode)
	{
		Log.Msg("System language code: "+systemLangCode);

		// Loads only once. A failed load leaves LOADED false and returns, so the next call tries
		// again with fresh lists.
		if(!LOADED)
		{
			LanguageGrid = new List<List<string>>();
			LanguageCodes = new List<string>();

			if(!FillGrid(BASE_PATH+AppConfig.APP_LANGUAGE_FILE))
				return;
			GetLanguageCodes();

			string langs_string = string.Empty;
			foreach (var item in LanguageCodes)
				langs_string +=  item + ", ";

			langs_string = langs_string.TrimEnd(',', ' ');
			Log.Msg("Available languages: " + langs_string);
			Log.Msg("Number of languages: " + (LanguageGrid[0].Count-1));
			Log.Msg("Number of language terms: " + LanguageGrid.Count);
		}

		if(pLangCode.Equals("auto"))
			LANGUAGE_CODE = systemLangCode;
		else
			LANGUAGE_CODE = pLangCode;

		Log.Msg("Selected Language Code: " + pLangCode);

		// Searches the header row. Index 0 means the code matched the term-name header, so it
		// counts as not found too.
		LANGUAGE_INDEX = GetLanguageIndex(LANGUAGE_CODE);

		// if language wasn't found BY pLangCode 
		if(LANGUAGE_INDEX < 1)
		{
			LANGUAGE_INDEX = 1; // by default 1 is a first translation column index, 0 is a words column index and it's missing the language code in csv

			if(pLangCode.Equals("system")||pLangCode.Equals("auto"))
				Log.Msg_Warning("System language with code '"+systemLangCode+"' not found. Default language will be used.");
			else
				Log.Msg_Warning("language with code '"+pLangCode+"' not found. Default language will be used.");
		}
		else
		{
			if(pLangCode.Equals("system")||pLangCode.Equals("auto"))
				Log.Msg("System language with code '"+systemLangCode+"' is found. System language will be used. ");
			else
				Log.Msg("Custom language with code '"+pLangCode+"' is found. Custom language will be used.");
		}

		// Follows the column used, which is column 1 when the requested code was not found.
		IsRight2Left = IsRTL(LanguageGrid[0][LANGUAGE_INDEX]);
	}

	public static string GetSelectedLanguageCode(){
		return LANGUAGE_CODE;
	}

	public static void SetNextLanguage()
	{
		if(!LOADED)
			return;
		LANGUAGE_INDEX++;

		// Wraps past the last column: with header [key, en, ru, ar], Count is 4, so index 3 steps
		// to 4 and goes back to 1.
		if(LANGUAGE_INDEX == LanguageGrid[0].Count)
			LANGUAGE_INDEX = 1; // 1 - this is a first column with translation, 0 - contains words, that identify sentences

		// Passing the header code reruns the lookup, so LANGUAGE_CODE and IsRight2Left follow the
		// new column.
		InitLocalization( LanguageGrid[0][LANGUAGE_INDEX] );
	}
	
	private static int GetLanguageIndex(string sLangCode)
	{
		return LanguageGrid[0].IndexOf(sLangCode);
	}

	// Extract Language codes, aka 'en', 'ru', ... from the first row of the table
	private static int GetLanguageCodes()
	{
		for (int i = 0; i < LanguageGrid[0].Count; i++) {
			if(i > 0) LanguageCodes.Add( LanguageGrid[0][i] );
		}

		return LanguageCodes.Count;
	}

	private static bool FillGrid(string filename)
	{
		try
		{
			LOADED = ReadFile(filename, LanguageGrid);
			return LOADED;
		}
		catch (Exception ex)
		{
			Log.Msg_Error("Error reading language file: " + ex.Message);
		}
		return false;
	}
	
	private static bool ReadFile(string filename, List<List<string>> DataGrid)
	{
		try
		{
			List<string> row = new List<string>();
			using (CsvFile.CsvFileReader reader = new CsvFile.CsvFileReader(filename, CsvFile.EmptyLineBehavior.NoColumns))
			{
				while (reader.ReadRow(row))
				{
					// A blank line reads as a row with no columns and is not stored.
					if (row.Count == 0)
						continue;
					DataGrid.Add(row);
					
					// Each row needs its own list; DataGrid keeps the reference, so reusing one
					// list would make every row the same.
					row = new List<string>();
				}
			}

			return true;
		}
		catch (Exception ex)
		{
			Log.Msg_Error(string.Format("Error reading from {0}.\r\n\r\n{1}", filename, ex.Message));
		}
		return false;
	}
	
	// get a value in the given language
	public static string GetString(string pLangCode, string pName){
		string ret_string = string.Empty;
		string currLang = LANGUAGE_CODE;

		if(pLangCode.Equals(LANGUAGE_CODE))
		{
			ret_string = GetString(pName);
		}
		else
		{
			// Switches the global language only for this lookup and then restores it; each switch
			// logs again.
			InitLocalization(pLangCode);
			ret_string = GetString(pName);

			InitLocalization(currLang);
		}
		return ret_string;
	}
	
	public static string GetString(string pName, bool bFixForRTL = true)
	{
		string ret_ = GetString(pName, false, bFixForRTL);

		// An unknown name returns "<?????>", which is not empty, so it never reaches this
		// fallback.
		if(string.IsNullOrEmpty(ret_))
		{
			Log.Msg_Warning("No translation for word: " + pName + ", language code: " + LANGUAGE_CODE );
			// default translation
			ret_ = GetString(pName, true, false);

			if(string.IsNullOrEmpty(ret_))
				Log.Msg_Error("Error: no deafault translation either for: "+pName);
			else
				Log.Msg_Warning("Default translation will be used for: "+pName);
		}

		return ret_;
	}
	
	private static string GetString(string pName, bool bDefault, bool bFixForRTL)
	{
		if(LanguageGrid == null)
		{
			Log.Msg_Error("Please call the 'loadLocalizationStrings(string pLangCode)' method for custom language selection. Loading 'auto'.");
			// Before any init, LANGUAGE_CODE is "default", which resolves to column 1 unless a
			// header is named that.
			InitLocalization(LANGUAGE_CODE);
		}

		for (int i = 0; i < LanguageGrid.Count; i++)
		{
			// Linear scan that includes the header row; the first row whose column 0 matches wins.
			if (LanguageGrid[i][0].Equals(pName))
			{
				string ret_value = LanguageGrid[i][bDefault ? 1 : LANGUAGE_INDEX];

				// fix Arabic text for Notepad edition
				if(bFixForRTL && IsRight2Left)
					ret_value = ArabicFixer.Fix(ret_value);
				
				return ret_value;
			}
		}

		Log.Msg_Error("There is no string with name: " + pName + ". Check the '" + BASE_PATH+AppConfig.APP_LANGUAGE_FILE+"'");
		return "<?????>";
	}
	
	public static string GetLangCode(){
		return LANGUAGE_CODE;
	}

	// Convert system value of Application.systemLanguage to 2-letter ISO code
	private static string ConvertSystemLangToCode(SystemLanguage lang)
	{
		switch (lang){
		case SystemLanguage.Afrikaans: return "af";
		case SystemLanguage.Arabic: return "ar";
		case SystemLanguage.Basque: return "eu";
		case SystemLanguage.Belarusian: return "be";
		case SystemLanguage.Bulgarian: return "bg";
		case SystemLanguage.Catalan: return "ca";
		// Generic Chinese maps to the traditional code, not "zh".
		case SystemLanguage.Chinese: return "zh-TW";
		case SystemLanguage.ChineseSimplified: return "zh";
		case SystemLanguage.ChineseTraditional: return "zh-TW";
		case SystemLanguage.Czech: return "cs";
		case SystemLanguage.Danish: return "da";
		case SystemLanguage.Dutch: return "nl";
		case SystemLanguage.English: return "en";
		case SystemLanguage.Estonian: return "et";
		case SystemLanguage.Faroese: return "fo";
		case SystemLanguage.Finnish: return "fi";
		case SystemLanguage.French: return "fr";
		case SystemLanguage.German: return "de";
		case SystemLanguage.Greek: return "el";
		case SystemLanguage.Hebrew: return "he";
		case SystemLanguage.Hungarian: return "hu";
		case SystemLanguage.Icelandic: return "is";
		case SystemLanguage.Indonesian: return "id";
		case SystemLanguage.Italian: return "it";
		case SystemLanguage.Japanese: return "ja";
		case SystemLanguage.Korean: return "ko";
		case SystemLanguage.Latvian: return "lv";
		case SystemLanguage.Lithuanian: return "lt";
		case SystemLanguage.Norwegian: return "no";
		case SystemLanguage.Polish: return "pl";
		case SystemLanguage.Portuguese: return "pt";
		case SystemLanguage.Romanian: return "ro";
		case SystemLanguage.Russian: return "ru";
		case SystemLanguage.SerboCroatian: return "sh";
		case SystemLanguage.Slovak: return "sk";
		case SystemLanguage.Slovenian: return "sl";
		case SystemLanguage.Spanish: return "es";
		case SystemLanguage.Swedish: return "sv";
		case SystemLanguage.Thai: return "th";
		case SystemLanguage.Turkish: return "tr";
		case SystemLanguage.Ukrainian: return "uk";
		case SystemLanguage.Vietnamese: return "vi";
		// Unlisted languages become "default", which resolves to column 1 unless the header has
		// that code.
		default: return "default";
		};
	}

}

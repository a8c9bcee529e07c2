/*
 * Chooses the language used for text lookups. The enum numbers JA as 0 and the other languages
 * from 1 upward, and the name array lists column names in the same order, so a language value
 * indexes its name directly. g_lang is set once when the class is first used: from an Android Java
 * helper if it answers, otherwise from Unity's system language. ChangeLang can override that
 * choice. GetLanguageName returns the matching name and falls back to EN when the stored value is
 * out of range.
 */
using UnityEngine;

public class RenterixLanguage
{
  //言語の定数
  public enum RENTERIX_LANGUAGE
  {
    /// <summary>
    /// Each value is the index of its column name in the name array, so both lists must change
    /// together.
    /// </summary>
    RENTERIX_LANGUAGE_AF = 1,
    RENTERIX_LANGUAGE_AM = 2,
    RENTERIX_LANGUAGE_IT = 3,
    RENTERIX_LANGUAGE_ID_IN = 4,
    RENTERIX_LANGUAGE_UK = 5,
    RENTERIX_LANGUAGE_ET= 6,
    RENTERIX_LANGUAGE_NL = 7,
    RENTERIX_LANGUAGE_CA = 8,
    RENTERIX_LANGUAGE_EL = 9,
    RENTERIX_LANGUAGE_HR = 10,
    RENTERIX_LANGUAGE_SV	= 11,
    RENTERIX_LANGUAGE_ZU	= 12,
    RENTERIX_LANGUAGE_ES = 13,
    RENTERIX_LANGUAGE_SK	= 14,
    RENTERIX_LANGUAGE_SL	= 15,
    RENTERIX_LANGUAGE_SW	= 16,
    RENTERIX_LANGUAGE_SR	= 17,
    RENTERIX_LANGUAGE_TH = 18,
    RENTERIX_LANGUAGE_CS	= 19,
    RENTERIX_LANGUAGE_DA	= 20,
    RENTERIX_LANGUAGE_DE	= 21,
    RENTERIX_LANGUAGE_TR	= 22,
    RENTERIX_LANGUAGE_NO	= 23,
    RENTERIX_LANGUAGE_HU	= 24,
    RENTERIX_LANGUAGE_HI = 25,
    RENTERIX_LANGUAGE_FIL = 26,
    RENTERIX_LANGUAGE_FI = 27,
    RENTERIX_LANGUAGE_FR	= 28,
    RENTERIX_LANGUAGE_BG = 29,
    RENTERIX_LANGUAGE_PL	= 30,
    RENTERIX_LANGUAGE_PT	= 31,
    RENTERIX_LANGUAGE_MS	= 32,
    RENTERIX_LANGUAGE_LV	= 33,
    RENTERIX_LANGUAGE_LT	= 34,
    RENTERIX_LANGUAGE_RO	= 35,
    RENTERIX_LANGUAGE_RU	= 36,
    RENTERIX_LANGUAGE_EN = 37,
    RENTERIX_LANGUAGE_KO	= 38,
    RENTERIX_LANGUAGE_ZH1	= 39,
    RENTERIX_LANGUAGE_ZH2	= 40,
    RENTERIX_LANGUAGE_AR	= 41,


    /// <summary>
    /// JA is 0 to match name[0]; NON is -1 and marks that no override is active.
    /// </summary>
    RENTERIX_LANGUAGE_JA = 0,
    RENTERIX_LANGUAGE_NON = -1,
  };

  /// <summary>
  /// Holds 42 entries, indexes 0 through 41, one per enum value other than NON.
  /// </summary>
  public static readonly string[] name = {
    "JA",
    "AF",
    "AM",
    "IT",
    "ID_IN",
    "UK",
    "ET",
    "NL" ,
    "CA",
    "EL" ,
    "HR" ,
    "SV" ,
    "ZU" ,
    "ES" ,
    "SK" ,
    "SL" ,
    "SW" ,
    "SR" ,
    "TH" ,
    "CS" ,
    "DA" ,
    "DE" ,
    "TR" ,
    "NO" ,
    "HU" ,
    "HI" ,
    "FIL" ,
    "FI" ,
    "FR" ,
    "BG" ,
    "PL" ,
    "PT" ,
    "MS" ,
    "LV" ,
    "LT" ,
    "RO" ,
    "RU" ,
    "EN" ,
    "KO" ,
    "ZH1" ,
    "ZH2" ,
    "AR" ,
  };

  /// <summary>
  /// Static initializer: SetLanguage runs once, the first time the class is used.
  /// </summary>
  public static RENTERIX_LANGUAGE g_lang = SetLanguage();
  private static RENTERIX_LANGUAGE g_changeLang = RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_NON;

  //デバック中のための強制言語指定
  public static void ChangeLang(RENTERIX_LANGUAGE lang)
  {
    g_changeLang = lang;
  }
  public static RENTERIX_LANGUAGE GetChangeLang() { return g_changeLang; }
  public static string GetLanguageName()
  {
    if (g_changeLang != RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_NON)
    {
      // An override is used without a range check, so it must be one of the defined languages.
      return name[(int)g_changeLang];
    }
    // Guards g_lang, which can hold any non-negative number the Java helper returned; e.g. 50
    // gives EN.
    if (g_lang < 0 || (int)g_lang >= name.Length)
    {
      return "EN";
    }
    return name[(int)g_lang];
  }
  public static RENTERIX_LANGUAGE SetLanguage()
  {
    try
    {
      // If creating or calling the Java helper throws, the exception is swallowed and the system
      // language decides.
      var obj = new AndroidJavaObject("com.ValtaNor.language.languagelibrary.LanguageClass");
      if (obj != null)
      {
        int lang = obj.CallStatic<int>("GetLanguage");
        // A negative value counts as no answer and falls through to the system language.
        if (lang >= 0)
        {
          // A helper value of 26, the FIL slot, becomes EN; any other non-negative value is cast
          // straight to the enum.
          if (lang == 26) { return RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_EN; } //台湾用対応
          return (RENTERIX_LANGUAGE)lang;
        }
      }
    }
    catch (System.Exception) { }

    // Languages without a case here, such as AM, ZU, SW, SR, HI, FIL and MS, can only come from
    // the Java helper or ChangeLang; system languages with no case become EN.
    switch (Application.systemLanguage)
    {
      case SystemLanguage.Afrikaans:
        return RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_AF;
      case SystemLanguage.Italian:
        return RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_IT;
      case SystemLanguage.Indonesian:
        return RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_ID_IN;
      case SystemLanguage.Ukrainian:
        return RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_UK;
      case SystemLanguage.Estonian:
        return RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_ET;
      case SystemLanguage.Dutch:
        return RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_NL;
      case SystemLanguage.Catalan:
        return RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_CA;
      case SystemLanguage.Greek:
        return RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_EL;
      case SystemLanguage.SerboCroatian:
        return RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_HR;
      case SystemLanguage.Swedish:
        return RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_SV;
      case SystemLanguage.Spanish:
        return RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_ES;
      case SystemLanguage.Slovak:
        return RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_SK;
      case SystemLanguage.Slovenian:
        return RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_SL;
      case SystemLanguage.Thai:
        return RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_TH;
      case SystemLanguage.Czech:
        return RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_CS;
      case SystemLanguage.Danish:
        return RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_DA;
      case SystemLanguage.German:
        return RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_DE;
      case SystemLanguage.Turkish:
        return RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_TR;
      case SystemLanguage.Norwegian:
        return RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_NO;
      case SystemLanguage.Hungarian:
        return RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_HU;
      case SystemLanguage.Finnish:
        return RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_FI;
      case SystemLanguage.French:
        return RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_FR;
      case SystemLanguage.Bulgarian:
        return RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_BG;
      case SystemLanguage.Polish:
        return RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_PL;
      case SystemLanguage.Portuguese:
        return RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_PT;
      case SystemLanguage.Latvian:
        return RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_LV;
      case SystemLanguage.Lithuanian:
        return RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_LT;
      case SystemLanguage.Romanian:
        return RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_RO;
      case SystemLanguage.Russian:
        return RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_RU;
      case SystemLanguage.English:
        return RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_EN;
      case SystemLanguage.Korean:
        return RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_KO;
      // Traditional Chinese maps to ZH1, while generic and simplified Chinese share ZH2.
      case SystemLanguage.ChineseTraditional:
        return RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_ZH1;
      case SystemLanguage.Chinese:
      case SystemLanguage.ChineseSimplified:
        return RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_ZH2;
      case SystemLanguage.Arabic:
        return RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_AR;
      case SystemLanguage.Japanese:
        return RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_JA;
      default:
        return RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_EN;
    }
  }
};

/*
 * Keeps the game-wide state in static fields: a string table loaded through RenterixJsonString and
 * one SaveData holding flags and settings. Init resets the save data, narrows the language to
 * Japanese or English, and starts the string load; GetStringData returns "" until IsLoad turns
 * true. Flags are bits in SaveData.m_flag, read and set through RenterixMain's bit helpers.
 * SaveData turns itself into a fixed block of 4-byte ints and back, and SetSaveData swaps the
 * whole object in.
 */
using UnityEngine;

//////////////////////////////////////////////////
//ゲーム全体で持つデータ (文字列、フラグ、設定、セーブ)
//////////////////////////////////////////////////
public static class GlobalData
{
	//フラグ一覧 (X_OPEN の次は必ず X_ITEM : BG017/BG025 が open + 1 で item を求める)
	public enum FLAG_ID
	{
		/// <summary>
		/// FLAG_ID_NON is 0 so that IsFlag and SetFlag can treat it as no flag. Each value is used
		/// as a bit index into the saved m_flag, so inserting a member in the middle shifts every
		/// later id and changes what existing save files mean.
		/// </summary>
		FLAG_ID_NON = 0,	//フラグなし
		FLAG_ID_BG001_CLEAR,
		FLAG_ID_BG001_CLEAR2,
		FLAG_ID_BG002_SET_ITEM,
		FLAG_ID_BG003_OPEN,
		FLAG_ID_BG003_ITEM,
		FLAG_ID_BG003_OPEN2,
		FLAG_ID_BG003_ITEM2,
		FLAG_ID_BG004_CLEAR,
		FLAG_ID_BG004_CLEAR2,
		FLAG_ID_BG005_SET_ITEM,
		FLAG_ID_BG009_SET_ITEM,
		FLAG_ID_BG011_ITEM,
		FLAG_ID_BG012_CLEAR,
		FLAG_ID_BG013_SET_ITEM,
		FLAG_ID_BG014_SET_ITEM,
		FLAG_ID_BG016_ITEM,
		FLAG_ID_BG017_BOTTOM_OPEN,
		FLAG_ID_BG017_BOTTOM_ITEM,
		FLAG_ID_BG017_CENTER_OPEN,
		FLAG_ID_BG017_CENTER_ITEM,
		FLAG_ID_BG017_CENTER_OPEN2,
		FLAG_ID_BG017_CENTER_ITEM2,
		FLAG_ID_BG017_TOP_OPEN,
		FLAG_ID_BG017_TOP_ITEM,
		FLAG_ID_BG018_CLEAR,
		FLAG_ID_BG019_CLEAR,
		FLAG_ID_BG019_CLEAR2,
		FLAG_ID_BG020_CLEAR,
		FLAG_ID_BG021_ITEM,
		FLAG_ID_BG021_ITEM2,
		FLAG_ID_BG025_BOTTOM_OPEN,
		FLAG_ID_BG025_BOTTOM_ITEM,
		FLAG_ID_BG025_CENTER_OPEN,
		FLAG_ID_BG025_CENTER_ITEM,
		FLAG_ID_BG025_CENTER_OPEN2,
		FLAG_ID_BG025_CENTER_ITEM2,
		FLAG_ID_BG025_TOP_OPEN,
		FLAG_ID_BG025_TOP_ITEM,
		FLAG_ID_BG025_TOP_OPEN2,
		FLAG_ID_BG025_TOP_ITEM2,
		FLAG_ID_BG027_SET_ITEM,
		FLAG_ID_BG029_OPEN,
		FLAG_ID_BG029_ITEM,
		FLAG_ID_BG029_OPEN2,
		FLAG_ID_BG029_ITEM2,
		FLAG_ID_BG030_CLEAR,
		FLAG_ID_BG030_CLEAR2,
		FLAG_ID_BG033_CLEAR,
		FLAG_ID_BG033_CLEAR2,
		FLAG_ID_BG034_SET_ITEM,
		FLAG_ID_BG035_SET_ITEM,
		FLAG_ID_BG036_ITEM,
		FLAG_ID_BG036_SET_ITEM,
		FLAG_ID_BG037_OPEN,
		FLAG_ID_BG037_ITEM,
		FLAG_ID_BG038_CLEAR,
		FLAG_ID_BG040_ITEM,
		FLAG_ID_BG041_ITEM,
		FLAG_ID_BG044_BOTTOM_OPEN,
		FLAG_ID_BG044_BOTTOM_ITEM,
		FLAG_ID_BG044_BOTTOM_OPEN2,
		FLAG_ID_BG044_BOTTOM_ITEM2,
		FLAG_ID_BG044_OVEN_OPEN,
		FLAG_ID_BG044_TOP_L_OPEN,
		FLAG_ID_BG044_TOP_L_ITEM,
		FLAG_ID_BG044_TOP_L_OPEN2,
		FLAG_ID_BG044_TOP_L_ITEM2,
		FLAG_ID_BG044_TOP_R_OPEN,
		FLAG_ID_BG044_TOP_R_ITEM,
		FLAG_ID_BG045_CLEAR,
		FLAG_ID_BG045_CLEAR2,
		FLAG_ID_BG046_SET_ITEM,
		FLAG_ID_BG047_CLEAR,
		FLAG_ID_BG047_CLEAR2,
		FLAG_ID_BG048_CLEAR,
		FLAG_ID_BG049_ITEM,
		FLAG_ID_BG050_CLEAR,
		FLAG_ID_BG051_ITEM,
		FLAG_ID_BG051_SET_ITEM,
		FLAG_ID_BG053_CLEAR,
		FLAG_ID_BG053_SET_ITEM,
		FLAG_ID_BG054_CLEAR,
		FLAG_ID_BG055_OPEN,
		FLAG_ID_BG055_ITEM,
		FLAG_ID_BG055_OPEN2,
		FLAG_ID_BG055_ITEM2,
		FLAG_ID_BG056_CLEAR,
		FLAG_ID_BG056_CLEAR2,
		FLAG_ID_BG057_SET_ITEM,
		FLAG_ID_BG060_CLEAR,
		FLAG_ID_BG060_CLEAR2,
		FLAG_ID_BG061_CLEAR,
		FLAG_ID_BG062_CLEAR,
		FLAG_ID_BG063_CLEAR,
		FLAG_ID_CLEAR,
		FLAG_ID_DENCHI_SET,
		FLAG_ID_DRIVER_GET,
		FLAG_ID_GLASS_WATER,
		FLAG_ID_SCRIPT_001,
		FLAG_ID_SCRIPT_002,
		FLAG_ID_SCRIPT_003,
		FLAG_ID_SCRIPT_004,
		FLAG_ID_SCRIPT_005,
		FLAG_ID_SCRIPT_SP_001,
		FLAG_ID_SCRIPT_SP_002,
	}

	//文字列データ
	static RenterixJsonString m_stringData;
	//セーブするデータ
	static SaveData m_saveData = new SaveData();

	//初期化 (データを初期値にして文字列の読み込みを始める)
	public static void Init()
	{
		// Defaults replace whatever was held, so a loaded save must be applied with SetSaveData
		// after Init, not before it.
		m_saveData = new SaveData();
		//文字列は日本語と英語だけ持っているので、日本語以外は英語にする
		if (RenterixLanguage.g_lang != RenterixLanguage.RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_JA)
		{
			RenterixLanguage.g_lang = RenterixLanguage.RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_EN;
		}
		RenterixLanguage.ChangeLang(RenterixLanguage.RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_NON);
		LoadString();
	}

	//文字列読み込み開始
	static void LoadString()
	{
		// A new RenterixJsonString is made on every call, so IsLoad from then on reports only on
		// the new one; ChangeLanguage relies on this to reload the strings.
		m_stringData = new RenterixJsonString("StringData");
	}

	//文字列の読み込みが終わったか
	public static bool IsLoad()
	{
		return (m_stringData != null && m_stringData.IsInit());
	}

	//文字列取得
	public static string GetStringData(string id)
	{
		if (!IsLoad())
		{
			// Before the strings are ready, or while they reload, every id reads as "" and never
			// as null.
			return "";
		}
		return m_stringData.GetStringData(id);
	}

	//****フラグ****
	public static bool IsFlag(FLAG_ID id)
	{
		if (id == FLAG_ID.FLAG_ID_NON)
		{
			return false;
		}
		// The enum value is the bit index, e.g. FLAG_ID_BG001_CLEAR is bit 1.
		return RenterixMain.GetBitArray(m_saveData.m_flag, (int)id);
	}
	public static void SetFlag(FLAG_ID id)
	{
		if (id == FLAG_ID.FLAG_ID_NON)
		{
			return;
		}
		RenterixMain.SetBitArray(m_saveData.m_flag, (int)id);
	}

	//****設定****
	//BGM ON/OFF
	public static bool GetBGM() { return m_saveData.m_bgm; }
	public static void SetBGM(bool on) { m_saveData.m_bgm = on; }
	//SE ON/OFF
	public static bool GetSE() { return m_saveData.m_se; }
	public static void SetSE(bool on) { m_saveData.m_se = on; }
	//fps (0〜3 : vSyncCount - 1)
	public static int GetFps() { return m_saveData.m_fps; }
	public static void SetFps(int fps) { m_saveData.m_fps = fps; }
	//スクリプトを飛ばす
	public static bool IsScriptSkip() { return m_saveData.m_scriptSkip; }
	public static void SetScriptSkip(bool skip) { m_saveData.m_scriptSkip = skip; }

	//言語を選んでいるか (選んでいなければ端末の言語)
	public static bool IsLangChange()
	{
		return (m_saveData.m_lang != RenterixLanguage.RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_NON);
	}
	public static RenterixLanguage.RENTERIX_LANGUAGE GetLangChange() { return m_saveData.m_lang; }
	//選んだ言語を記録する (NON で端末の言語に戻す)
	public static void SetLangChange(RenterixLanguage.RENTERIX_LANGUAGE lang) { m_saveData.m_lang = lang; }

	//言語を変えて文字列を読み直す
	public static void ChangeLanguage(RenterixLanguage.RENTERIX_LANGUAGE lang)
	{
		// The string table is rebuilt after the language switch, so texts read in between come
		// back as "" until the new load finishes.
		RenterixLanguage.ChangeLang(lang);
		LoadString();
	}

	//****セーブ****
	public static byte[] GetSaveBin()
	{
		return m_saveData.GetByte();
	}
	public static void SetSaveData(SaveData data)
	{
		// The reference is kept as given, so later SetFlag and setting calls write into this same
		// object.
		m_saveData = data;
	}
}

//////////////////////////////////////////////////
//セーブデータ (save.bin の中身)
//////////////////////////////////////////////////
public class SaveData
{
	const int SAVE_MAGIC = 0x41303145;	// "E10A"
	const int SAVE_VERSION = 1;
	/// <summary>
	/// SAVE_SIZE works out to (2 + 8 + 5) * 4 = 60 bytes; changing FLAG_ARRAY_NUM changes it, so
	/// older files then fail the length check and load as null.
	/// </summary>
	const int FLAG_ARRAY_NUM = 8;		// 256 フラグ分
	// magic, version, flag[8], bgm, se, fps, skip, lang (int 4byte ずつ)
	const int SAVE_SIZE = (2 + FLAG_ARRAY_NUM + 5) * 4;

	public int[] m_flag = new int[FLAG_ARRAY_NUM];
	public bool m_bgm = true;
	public bool m_se = true;
	public int m_fps = 0;
	public bool m_scriptSkip = false;
	public RenterixLanguage.RENTERIX_LANGUAGE m_lang = RenterixLanguage.RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_NON;

	public byte[] GetByte()
	{
		// Offsets are fixed: magic 0, version 4, flags 8 to 39, bgm 40, se 44, fps 48, skip 52,
		// lang 56; SaveDataFromByte reads the same order, so both must change together.
		byte[] bin = new byte[SAVE_SIZE];
		int pos = 0;
		RenterixMain.SetByteFromInt(bin, SAVE_MAGIC, pos); pos += 4;
		RenterixMain.SetByteFromInt(bin, SAVE_VERSION, pos); pos += 4;
		for (int i = 0; i < FLAG_ARRAY_NUM; i++)
		{
			RenterixMain.SetByteFromInt(bin, m_flag[i], pos); pos += 4;
		}
		RenterixMain.SetByteFromInt(bin, m_bgm ? 1 : 0, pos); pos += 4;
		RenterixMain.SetByteFromInt(bin, m_se ? 1 : 0, pos); pos += 4;
		RenterixMain.SetByteFromInt(bin, m_fps, pos); pos += 4;
		RenterixMain.SetByteFromInt(bin, m_scriptSkip ? 1 : 0, pos); pos += 4;
		// This is the last field, so pos is not advanced.
		RenterixMain.SetByteFromInt(bin, (int)m_lang, pos);
		return bin;
	}

	//セーブデータでなければ null
	public static SaveData SaveDataFromByte(byte[] bin)
	{
		// A block with the wrong length, magic or version gives null instead of partly read data;
		// a null bin is not checked and throws on Length.
		if (bin.Length != SAVE_SIZE ||
			RenterixMain.GetByteToInt(bin, 0) != SAVE_MAGIC ||
			RenterixMain.GetByteToInt(bin, 4) != SAVE_VERSION)
		{
			return null;
		}
		SaveData data = new SaveData();
		int pos = 8;
		for (int i = 0; i < FLAG_ARRAY_NUM; i++)
		{
			data.m_flag[i] = RenterixMain.GetByteToInt(bin, pos); pos += 4;
		}
		// Any nonzero int reads as true, not only 1.
		data.m_bgm = (RenterixMain.GetByteToInt(bin, pos) != 0); pos += 4;
		data.m_se = (RenterixMain.GetByteToInt(bin, pos) != 0); pos += 4;
		data.m_fps = RenterixMain.GetByteToInt(bin, pos); pos += 4;
		data.m_scriptSkip = (RenterixMain.GetByteToInt(bin, pos) != 0); pos += 4;
		// The int is cast without a range check, so a language number outside the enum is kept as
		// it is.
		data.m_lang = (RenterixLanguage.RENTERIX_LANGUAGE)RenterixMain.GetByteToInt(bin, pos);
		return data;
	}
}

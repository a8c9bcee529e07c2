/*
 * Base MonoBehaviour for the game's scenes. In Start it finds shared scene objects by name, and
 * its wrappers pass fade, ad, banner, scene change, BGM/SE, dialog and save calls to those
 * objects. Each wrapper does nothing, or returns a fixed default, when its target was not found.
 * Update handles two polled jobs: a delayed sound requested by script and the answer to a
 * review-request dialog. ScriptInit registers this class's handlers on a RenterixScript by
 * function id; each handler reads an int array of arguments and returns a code that tells the
 * script how to proceed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParentScene : MonoBehaviour
{
	//****開発情報****
	public const RENTERIX_PLATFORM g_Platform = RENTERIX_PLATFORM.RENTERIX_PLATFORM_ANDROID;
	/// <summary>
	/// Identifier passed to the own-banner object by MyBannerStart.
	/// </summary>
	public const string HTML_ID = "Escape10A";

	private const bool m_debug = false;
	const bool m_free = true;
	const bool m_google = true;
	const bool m_review = true;

	//****スクリプトSE****
	int m_scriptSeNo = -1;
	/// <summary>
	/// Countdown in seconds for the delayed script sound; it only counts down while m_scriptSeNo is
	/// 0 or more, and -1 means nothing is pending.
	/// </summary>
	float m_scriptSeTimer;

	//****共通****
	protected bool m_scriptSkip;

	/// <summary>
	/// Set by PleaseReview and polled by Update until the dialog returns button 0 or 1.
	/// </summary>
	protected bool m_reviewCheck;

	public enum BGM_NO
	{
        BGM_TITLE = 0,
	};
	public enum RENTERIX_PLATFORM
	{
		RENTERIX_PLATFORM_UNKNOWN,
		RENTERIX_PLATFORM_WINDOWS,
		RENTERIX_PLATFORM_ANDROID,
		RENTERIX_PLATFORM_IOS,
	};
	protected BOMatScript m_bo;
	protected MainSceneClass m_main_scene;
	protected PurposeWindow m_purposeWindow;
	protected RenterixFile m_file;
	protected MyBanner m_myBanner;

	//白黒フェード
	protected void BWIn(float timer = 0.5f)
	{
		if (m_bo != null)
		{
			m_bo.In(timer);
		}
	}
	protected void BlackOut(float timer = 0.5f)
	{
		if (m_bo != null)
		{
			m_bo.BlackOut(timer);
		}
	}
	protected void WhiteOut(float timer = 0.5f)
	{
		if (m_bo != null)
		{
			m_bo.WhiteOut(timer);
		}
	}

	//フェード終了チェック
	public bool IsBWOIEnd()
	{
		if (m_bo != null)
		{
			return m_bo.IsEnd();
		}
		// With no fade object the fade counts as finished, so code that waits on it does not
		// stall.
		return true;
	}

	//レビューを行うかどうか
	public static bool IsReview()
	{
		return m_review;
	}

	//****広告関連****
	protected void AdInit()
	{
		// Does nothing if MainSceneCamera was not found in Start; otherwise it passes the IDs with
		// both labelled flags false, then calls SetRelease right after init.
		if (m_main_scene != null)
		{
			string adfuriteAppID = "YOUR_ADFURIKUN_APP_ID";
			string admobAppID = "YOUR_ADMOB_APP_ID";
			string admobBannerID = "YOUR_ADMOB_BANNER_ID";
			string admobInterstitialID = "YOUR_ADMOB_INTERSTITIAL_ID";
			string atKey = "YOUR_AT_KEY";
			string atkeyIOS = "YOUR_AT_KEY_IOS";

            m_main_scene.AdInit(true, adfuriteAppID, atKey, atkeyIOS, "", "", false /*5アプリフラグ*/ , false/*アダプテスト*/ , admobAppID, admobBannerID, admobInterstitialID);
			m_main_scene.SetRelease();
		}
	}

	public void BannerStart()
	{
		if (m_main_scene != null)
		{
			m_main_scene.BannerStart();
		}
	}
	public void TopBannerStart()
	{
		if (m_main_scene != null)
		{
			m_main_scene.TopBannerStart();
		}
	}
	public void BannerStop()
	{
		if (m_main_scene != null)
		{
			m_main_scene.BannerStop();
		}
	}

	public void MyBannerStart()
	{
		if (m_myBanner != null)
		{
			m_myBanner.BannerStart(ParentScene.HTML_ID);
		}
	}
	public void MyBannerStop()
	{
		if (m_myBanner != null)
		{
			m_myBanner.BannerStop();
		}
	}
	public bool IsMyBannerStop()
	{
		if (m_myBanner != null)
		{
			return m_myBanner.IsStop();
		}
		// A missing own-banner reports "not stopped" here but "success" below, so callers that
		// check the two need to allow for that mix.
		return false;
	}
	//マイバナー表示成功したかどうか
	public bool IsMyBannerSuccess()
	{
		if (m_myBanner != null)
		{
			return m_myBanner.IsSuccess();
		}
        return true;
	}

	//動画広告再生
	public void StartAd()
	{
		if (m_main_scene != null)
		{
			m_main_scene.StartAd();
		}
	}
    //再生が終了したかどうか
    public bool IsStopAd()
    {
		if (m_main_scene != null)
		{
			return m_main_scene.IsStopAd();
		}
		// With no main scene, ad playback counts as both finished and successful, so a flow that
		// waits for the ad moves on at once.
		return true;
    }
    //再生が成功したかどうか
    public bool IsSuccessAd()
    {
		if (m_main_scene != null)
		{
			return m_main_scene.IsSuccessAd();
		}
		return true;
    }
    //****シーン切り替え****
    protected void NextScene(SCENE_NO scene)
	{
		if (m_main_scene != null)
		{
			// The enum is turned into a scene name by GetSceneString before the main scene loads
			// it.
			m_main_scene.NextScene(GetSceneString(scene));
		}
	}
	//ローディング表示非表示
	protected void SetLoadingVisible(bool visible)
	{
		if (m_main_scene != null)
		{
			m_main_scene.SetLoadingVisible(visible);
		}
	}

	//****サウンド****
	//BGM
	public bool IsBGMPlay()
	{
		if (m_main_scene != null)
		{
			return m_main_scene.IsBGMPlay();
		}
		return false;
	}
	public void SetDebugText(string text)
	{
		if (m_main_scene != null)
		{
			m_main_scene.SetDebugText(text);
		}
	}
	public void BGMPlay(int no)
	{
		if (m_main_scene != null)
		{
			m_main_scene.BGMPlay(no);
		}
	}
	public void BGMPlay(AudioClip clip)
	{
		if (m_main_scene != null)
		{
			m_main_scene.BGMPlay(clip);
		}
	}
	public void BGMStop()
	{
		if (m_main_scene != null)
		{
			m_main_scene.BGMStop();
		}
	}
	public void BGMPause(bool pause)
	{
		if (m_main_scene != null)
		{
			m_main_scene.BGMPause(pause);
		}
	}
	public void SetBGMVolume(float vol)
	{
		if (m_main_scene != null)
		{
			m_main_scene.SetBGMVolume(vol);
		}
	}
	//SE
	public bool IsSePlay(int no)
	{
		if (m_main_scene != null)
		{
			return m_main_scene.IsSePlay(no);
		}
		return false;
	}
	public bool IsAllSePlay()
	{
		if (m_main_scene != null)
		{
			return m_main_scene.IsAllSePlay();
		}
		return false;
	}
	public void SEPlay(int no, AudioClip clip)
	{
		if (m_main_scene != null)
		{
			m_main_scene.SEPlay(no, clip);
		}
	}
	public void SEPlay(int no, GLOBAL_SE_DEFINE seNo)
	{
		if (m_main_scene != null)
		{
			// The enum value is used directly as the int SE index on the main scene.
			m_main_scene.SEPlay(no, (int)seNo);
		}
	}
	public bool SEPlay(AudioClip clip)
	{
		if (m_main_scene != null)
		{
			return m_main_scene.SEPlay(clip);
		}
		return false;
	}
	public bool SEPlay(GLOBAL_SE_DEFINE seNo)
	{
		if (m_main_scene != null)
		{
			return m_main_scene.SEPlay((int)seNo);
		}
		return false;
	}
	public bool SEPlay(GLOBAL_SE_DEFINE seNo, bool loop)
	{
		if (m_main_scene != null)
		{
			return m_main_scene.SEPlay((int)seNo, loop);
		}
		return false;
	}
	public int GetSeNo()
	{
		if (m_main_scene != null)
		{
			return m_main_scene.GetSeNo();
		}
		return -1;
	}
	public void SeAllLoopStop()
	{
		if (m_main_scene != null)
		{
			m_main_scene.SeAllLoopStop();
		}
	}
	//汎用SE
	public void CancelSePlay()
	{
		SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_CANCEL_NO);
	}
	public void KetteiSePlay()
	{
		SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO);
	}
	public void ClearSePlay()
	{
		SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_CLEAR_NO);
	}
	public void CursorSePlay()
	{
		SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_CURSOR_NO);
	}

	//BGMを変える
	public void BGMFadePlay(BGM_NO no)
	{
		BGMFadePlay((int)no);
	}
	public void BGMFadePlay(int no)
	{
		if (m_main_scene != null)
		{
			//同じ曲だったら変えない
			if (m_main_scene.GetBgmNo() != no)
			{
				// Both BGM fades, in and out, last 0.5 seconds.
				m_main_scene.BGMFadePlay(no, 0.5f);
			}
		}
	}
	public void BGMFadeStop()
	{
		if (m_main_scene != null)
		{
			m_main_scene.BGMFadeStop(0.5f);
		}
	}
	//SEのボリューム調整
	public void SetSEVolume(float vol)
	{
		if (m_main_scene != null)
		{
			m_main_scene.SetSEVolume(vol);
		}
	}

	//PurposeWindow_SEPlay
	public void PurposeWindowSePlay(int no)
	{
		// Callback set on the purpose window in Start: button 0 plays the OK sound, and any other
		// index plays the cancel sound.
		if (no == 0)
		{
			SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO);
		}
		else
		{
			SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_CANCEL_NO);
		}
	}

	//vSync設定
	public void SetFps(int fps)
	{
		// Clamps fps into 0..3 and sets vSyncCount to fps+1; for example 5 becomes 3 and gives
		// vSyncCount 4, and -2 becomes 0 and gives vSyncCount 1.
		if (fps < 0)
		{
			fps = 0;
		}
		if (fps >= 4)
		{
			fps = 3;
		}
		GlobalData.SetFps(fps);
		QualitySettings.vSyncCount = (fps + 1);
	}

	//ファイル
	protected void StartLoadData()
	{
		// Replaces m_file with a new reader; it must run before CheckLoadData, which reads m_file.
		m_file = new RenterixFile();
		m_file.LoadFileData("save.bin");
	}
	public void StartSaveData()
	{
		m_file = new RenterixFile();
		m_file.SaveFileData("save.bin", GlobalData.GetSaveBin());
	}
	/// <summary>
	/// Poll each frame: 0 means still loading, 1 means done (no file keeps the defaults, or the
	/// data was applied to GlobalData), and -1 means the bytes could not be parsed.
	/// </summary>
	protected int CheckLoadData()
	{
		if (m_file.IsEnd())
		{
			byte[] data = m_file.GetData();
			if (data == null)
			{
				//データーが無かったDefaultのまま
				return 1;
			}
			else
			{
				// SaveDataFromByte returning null is treated as corrupt data, and GlobalData is
				// left untouched.
				SaveData saveData = SaveData.SaveDataFromByte(data);
				if (saveData == null)
				{
					//データーが異常
					return -1;
				}
				else
				{
					GlobalData.SetSaveData(saveData);
					return 1;
				}
			}
		}
		return 0;
	}

	//****共通処理****

	//ウィンドウ
	protected void Start()
	{
		// Each object is looked up by its scene name; a lookup that throws jumps to the catch
		// before the later fields are set.
		try
		{
			m_myBanner = GameObject.Find("MyBannerCanvas").GetComponent<MyBanner>();
			m_myBanner.InitPos(540, 960);
			m_bo = GameObject.Find("BOMat").GetComponent<BOMatScript>();
			m_main_scene = GameObject.Find("MainSceneCamera").GetComponent<MainSceneClass>();
			m_purposeWindow = GameObject.Find("PurposeWindow").GetComponent<PurposeWindow>();
			m_purposeWindow.SetSePlay(PurposeWindowSePlay);
		}
		catch (System.Exception)
		{
			// On failure these three are cleared so their wrappers turn into no-ops.
			m_purposeWindow = null;
			m_bo = null;
			m_main_scene = null;
		}
	}

	//ウィンドウ表示
	public void StartWindow(string text, int buttonNum = 0, string[] buttonText = null)
	{
		if (m_purposeWindow != null)
		{
			m_purposeWindow.StartWindow(text, buttonNum, buttonText);
		}
	}
	//はいいいえ
	public void StartYNWindow(string text)
	{
		// Yes is button 0 and No is button 1; Update's review check depends on this order.
		StartWindow(text, 2, new string[] { GlobalData.GetStringData("ST_YES"), GlobalData.GetStringData("ST_NO") });
	}

	//押したボタン取得
	public int GetWindowSelectButton()
	{
		if (m_purposeWindow != null)
		{
			return m_purposeWindow.GetWindowSelectButton();
		}
		// With no window the result is 1, the No slot, so a pending review check is cleared on the
		// next Update.
		return 1;
	}

	protected void Update()
	{
		//スクリプトのSE
		if (m_scriptSeNo >= 0)
		{
			// When the timer drops below zero the stored number plays once as a GLOBAL_SE_DEFINE
			// and the slot resets to -1.
			m_scriptSeTimer -= Time.deltaTime;
			if (m_scriptSeTimer < 0)
			{
				SEPlay((GLOBAL_SE_DEFINE)m_scriptSeNo);
				m_scriptSeNo = -1;
			}
		}

		if (m_reviewCheck)
		{
			// Any result other than 0 or 1 means no answer yet, so the check stays on for the next
			// frame.
			int select = GetWindowSelectButton();
			if (select == 0)
			{
				//レビュー移動
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.ValtaNor.Escape10A");
				m_reviewCheck = false;
			}
			else if (select == 1)
			{
				//そのまま
				m_reviewCheck = false;
			}
		}
	}

	//シーンリストの文字列取得
	private string GetSceneString(SCENE_NO scene)
	{
		// Scene names are looked up by enum; values not listed return an empty name.
		switch (scene)
		{
			case SCENE_NO.BOOT_SCENE_ID:
				return "BootScene";
			case SCENE_NO.TITLE_SCENE_ID:
				return "TitleScene";
			case SCENE_NO.GAME_MAIN_SCENE_ID:
				return "GameMainScene";
			case SCENE_NO.RANKING_SCENE_ID:
				return "RankingScene";
			case SCENE_NO.CREDIT_SCENE_ID:
				return "CreditScene";
			case SCENE_NO.HELP_SCENE_ID:
				return "HelpScene";
		}
		return "";
	}

	//文字列をセットする
	public static void SetText(string nodeName, string textId)
    {
		// Static helper: it finds the node by name, takes its Text component and puts in the
		// localized string for textId.
		SetText(GameObject.Find(nodeName).GetComponent<Text>(), textId);
    }
    //文字列をセットする
    public static void SetText(Text text, string textId)
    {
		text.text = GlobalData.GetStringData(textId);
    }

    //****スクリプト関係****
    protected void ScriptInit(RenterixScript script)
	{
		//立ち絵並び替え
		script.SetFunction(ScriptCharaOrderFunc, (int)RenterixScript.ADV_FUNC.ADV_FUNC_CHARA_ORDER, script);
		//立ち絵アニメ
		script.SetFunction(ScriptCharaAnimFunc, (int)RenterixScript.ADV_FUNC.ADV_FUNC_START_CHARA_ANIM, script);
		//アニメチェック
		script.SetFunction(ScriptCheckAnimFunc, (int)RenterixScript.ADV_FUNC.ADV_FUNC_CHARA_ANIM, script);
		//シーン切り替え
		script.SetFunction(ScriptChangeSceneFunc, (int)RenterixScript.ADV_FUNC.ADV_FUNC_CHANGE_SCENE, script);
		//BGM
		script.SetFunction(ScriptStartBGM, (int)RenterixScript.ADV_FUNC.ADV_FUNC_START_BGM, script);
		script.SetFunction(ScriptStopBGM, (int)RenterixScript.ADV_FUNC.ADV_FUNC_STOP_BGM, script);

		//SE
		script.SetFunction(ScriptStartSe, (int)RenterixScript.ADV_FUNC.ADV_FUNC_START_SE, script);

		//日本語チェック
		script.SetFunction(ScriptCheckLanguageJp, (int)RenterixScript.ADV_FUNC.ADV_FUNC_CHECK_LANGUAGE_JP, script);
		//GOOGLEチェック
		script.SetFunction(ScriptCheckGoogle, (int)RenterixScript.ADV_FUNC.ADV_FUNC_CHECK_GOOGLE, script);
		//レビューお願い
		script.SetFunction(PleaseReview, (int)RenterixScript.ADV_FUNC.ADV_FUNC_PLEASE_REVIEW, script);

		//共通白黒フェード処理
		script.SetBwoiNode(m_bo);

		//共通SE
		script.SetSeFunc(ScriptSePlay);
		// Clears any pending delayed SE; SetBwoiNode above receives m_bo as it is now, and Start
		// is what fills it.
		m_scriptSeNo = -1;
	}
    //スクリプト用条件チェック
    public int CheckScriptCond(object setData, object scliptData)
    {
        // Turns the bool result into the int the script expects: 1 means the condition holds and 0
        // means skip.
        if (_CheckScriptCond((RenterixScript.ConditonFuncData)setData, scliptData))
        {
            //成立
            return 1;
        }
        else
        {
            //実行しない
            return 0;
        }
    }
	//スクリプト用条件チェック
	public bool _CheckScriptCond(RenterixScript.ConditonFuncData setData, object scliptData, bool checkNext = false)
    {
		int type = setData.f;
		int other = setData.n;
		int cond = setData.c;

		// Only type 1000 is handled; every other type returns false.
		if (type == 1000)
		{
			//キャラチェック
			if (checkNext)
            {
				//さきだと成立している
				return true;
			}
			// The value compared is 0 in GameMainScene and -1 in any other scene; for example, in
			// GameMainScene with n=0 and an EQ condition, IsCond(0,0,EQ) is true.
			int charaNo = -1;
			if (this is GameMainScene)
			{
				charaNo = 0;
			}
			return IsCond(charaNo, other, cond);
		}

		//その他条件
		return false;
	}
	public bool IsCond(int a, int b, int cond)
    {
		// Compares a against b; for example IsCond(3,2,ABOVE) is true, and a condition code not
		// listed gives false.
		switch ((RenterixScript.ADV_CONDITON)cond)
		{
			case RenterixScript.ADV_CONDITON.ADV_CONDITION_EQ:
				return (a == b);
			case RenterixScript.ADV_CONDITON.ADV_CONDITION_NOT_EQ:
				return (a != b);
			case RenterixScript.ADV_CONDITON.ADV_CONDITION_ABOVE:
				return (a > b);
			case RenterixScript.ADV_CONDITON.ADV_CONDITION_ABOVE_EQ:
				return (a >= b);
			case RenterixScript.ADV_CONDITON.ADV_CONDITION_BELOW:
				return (a < b);
			case RenterixScript.ADV_CONDITON.ADV_CONDITION_BELOW_EQ:
				return (a <= b);
		}
		return false;
	}

	//立ち絵出力順変更
	public int ScriptCharaOrderFunc(object setData, object scliptData)
	{
		// data[0] is the character index handed to the script's reorder.
		int[] data = (int[])setData;
		int charaNo = data[0];
		//順番入れ替え
		((RenterixScript)scliptData).ChangeCharaOrder(charaNo);

		//終了
		return (int)RenterixScript.RENTERIX_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_CONTINUE;
	}
    //立ち絵アニメ
    public int ScriptCharaAnimFunc(object setData, object scliptData)
    {
		// data[0] picks the character and data[1] the animation to start on it.
		int[] data = (int[])setData;
		int charaNo = data[0];
		int anim = data[1];
		((RenterixScript)scliptData).GetCharaData(charaNo).SetAnim(anim);

		//終了
		return (int)RenterixScript.RENTERIX_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_CONTINUE;
	}

    //アニメチェック
    public int ScriptCheckAnimFunc(object setData, object scliptData)
    {
		int[] data = (int[])setData;
		int charaNo = data[0];
		int animNo = data[1];
		bool isEnd = ((RenterixScript)scliptData).GetCharaData(charaNo).CheckAnim(animNo);

		// The script is told to stop when CheckAnim returns true, and to continue otherwise.
		if (isEnd)
        {
			return (int)RenterixScript.RENTERIX_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_STOP;
		}
		else
        {
			//終了
			return (int)RenterixScript.RENTERIX_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_CONTINUE;
		}
	}

	//シーン切り替え
	public virtual int ScriptChangeSceneFunc(object setData, object scliptData)
    {
		// Scene-change hook: the base version only continues, and subclasses can override it
		// because it is virtual.
		return (int)RenterixScript.RENTERIX_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_CONTINUE;
	}

	//SE
	public int ScriptStartSe(object setData, object scliptData)
    {
		int[] data = (int[])setData;
		// Two arguments mean a delay: data[1] is in milliseconds, so {3, 500} plays SE 3 after 0.5
		// seconds via Update. A new delayed request overwrites one still pending.
		if (data.Length > 1)
        {
			//SE再生遅延
			m_scriptSeNo = data[0];
			m_scriptSeTimer = (data[1] / 1000.0f);
		}
		else
        {
			//即時
			SEPlay((GLOBAL_SE_DEFINE)data[0]);
		}

		return (int)RenterixScript.RENTERIX_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_CONTINUE;
	}
	//BGM
	public int ScriptStartBGM(object setData, object scliptData)
	{
		int[] data = (int[])setData;
		// data[0] is cast to BGM_NO, and the fade is skipped if that track is already playing.
		BGMFadePlay((BGM_NO)data[0]);
		return (int)RenterixScript.RENTERIX_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_CONTINUE;
	}
	//BGM
	public int ScriptStopBGM(object setData, object scliptData)
	{
		BGMFadeStop();
		return (int)RenterixScript.RENTERIX_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_CONTINUE;
	}

	//言語
	public int ScriptCheckLanguageJp(object setData, object scliptData)
	{
		int[] data = (int[])setData;
		// A language set in GlobalData takes precedence over the default in
		// RenterixLanguage.g_lang.
		RenterixLanguage.RENTERIX_LANGUAGE lang = RenterixLanguage.g_lang;
		if (GlobalData.IsLangChange())
		{
			lang = GlobalData.GetLangChange();
		}
		if (lang == RenterixLanguage.RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_JA)
		{
			// For Japanese, the script's own value data[0] is returned in place of the continue
			// code.
			return data[0];
		}
		return (int)RenterixScript.RENTERIX_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_CONTINUE;
	}
	//アプリチェック
	public int ScriptCheckGoogle(object setData, object scliptData)
	{
		int[] data = (int[])setData;
		// IsReview returns the constant m_review, which is true, so data[0] is returned only when
		// FLAG_ID_SCRIPT_SP_001 is set.
		if ((!IsReview()) || (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_SP_001)))
		{
			return data[0];
		}
		return (int)RenterixScript.RENTERIX_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_CONTINUE;
	}

	public int PleaseReview(object setData, object scliptData)
    {
		// Shows a Yes/No dialog and returns at once; the answer is handled later in Update, where
		// Yes opens the store page with Application.OpenURL.
		m_reviewCheck = true;
		StartYNWindow(GlobalData.GetStringData("ST_GAME001"));
		return (int)RenterixScript.RENTERIX_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_CONTINUE;
    }


	//共通SE処理
	public int ScriptSePlay(object setData, object scliptData)
	{
		int[] data = (int[])setData;
		// The button-select sound plays even while skipping, because it comes before the
		// m_scriptSkip check.
		if (data[0] == RenterixScript.BUTTON_SELECT_SE)
		{
			//選択肢SE
			KetteiSePlay();
		}
		if (m_scriptSkip)
		{
			return 0;
		}
		// The page sound plays only when not skipping, the id is TEXT_SKIP_SE and data[1] is 0.
		if ((data[0] == RenterixScript.TEXT_SKIP_SE) && (data[1] == 0))
		{
			//IsNext
			SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_PAGE_NO);
		}

		// This handler returns 0 on every path.
		return 0;
	}
}

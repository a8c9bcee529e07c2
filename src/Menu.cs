/*
 * Runs the settings menu and the how-to-play screen for a ParentScene handed in by MenuStart or
 * InfoStart, and one of these must be called before any button is used. Each toggle flips a value
 * in GlobalData, applies it through the scene, saves, and redraws the labels. A language change
 * instead waits in Update until GlobalData reports the new strings loaded. The title and answer
 * buttons, shown only in game, treat the scene as a GameMainScene.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu : MonoBehaviour
{
	/// <summary>
	/// メニュー画面
	/// </summary>
	public GameObject m_menuBG;

	/// <summary>
	/// 遊び方画面
	/// </summary>
	public GameObject m_infoBG;
	public Text m_infoText;

	/// <summary>
	/// 設定の表示
	/// </summary>
	public Text m_bgmText;
	public Text m_seText;
	public Text m_fpsText;
	public Text m_skipText;
	public Text m_langText;

	/// <summary>
	/// ゲーム中だけ表示するボタン（タイトルへ・答え）
	/// </summary>
	public GameObject[] m_gameButton;

	/// <summary>
	/// 答え画面
	/// </summary>
	public GameObject m_answerBG;

	private ParentScene m_scene;

	// 言語の読み込み待ち
	private bool m_langWait;

	//================================================================================
	// 初期化型
	//================================================================================
	/// <summary>
	/// メニュー画面スタート
	/// </summary>
	public void MenuStart(ParentScene scene, bool inGame)
	{
		m_scene = scene;
		for( int i = 0; i < m_gameButton.Length; i ++ ){
			m_gameButton[ i ].SetActive( inGame );
		}
		m_answerBG.SetActive( false );
		DrawSetting();
		m_menuBG.SetActive( true );
	}

	/// <summary>
	/// 遊び方画面スタート
	/// </summary>
	public void InfoStart(ParentScene scene)
	{
		m_scene = scene;
		ParentScene.SetText( m_infoText, "ST_MENU031" );
		m_infoBG.SetActive( true );
	}

	void Update()
	{
		// 言語を切り替えたら文字列の読み込み後に表示し直す
		if( m_langWait && GlobalData.IsLoad() ){
			m_langWait = false;
			DrawSetting();
		}
	}

	/// <summary>
	/// 設定の表示
	/// </summary>
	void DrawSetting()
	{
		m_bgmText.text = "BGM " + OnOffString( GlobalData.GetBGM() );
		m_seText.text = "SE " + OnOffString( GlobalData.GetSE() );
		// Fps settings 0 to 3 read as 60, 30, 20 and 15. For example, setting 2 gives 60 / 3 = 20
		// FPS.
		m_fpsText.text = ( 60 / ( GlobalData.GetFps() + 1 ) ) + " FPS";
		m_skipText.text = GlobalData.GetStringData( "ST_MENU027" ) + " " + OnOffString( GlobalData.IsScriptSkip() );
		m_langText.text = GlobalData.GetStringData( "ST_MENU030" );
	}
	string OnOffString(bool on)
	{
		return GlobalData.GetStringData( on ? "ST_MENU028" : "ST_MENU029" );
	}

	/// <summary>
	/// いま表示している言語
	/// </summary>
	RenterixLanguage.RENTERIX_LANGUAGE GetLang()
	{
		// A choice stored by SetLangChange counts ahead of RenterixLanguage.g_lang, so OnLangClick
		// toggles from the last pick.
		if( GlobalData.IsLangChange() ){
			return GlobalData.GetLangChange();
		}
		return RenterixLanguage.g_lang;
	}

	// 設定を保存して表示し直す
	void SaveSetting()
	{
		m_scene.StartSaveData();
		DrawSetting();
	}

	//================================================================================
	// ボタン
	//================================================================================
	public void OnBGMClick()
	{
		m_scene.KetteiSePlay();
		GlobalData.SetBGM( ! GlobalData.GetBGM() );
		m_scene.SetBGMVolume( GlobalData.GetBGM() ? 1.0f : 0.0f );
		SaveSetting();
	}

	public void OnSEClick()
	{
		GlobalData.SetSE( ! GlobalData.GetSE() );
		m_scene.SetSEVolume( GlobalData.GetSE() ? 1.0f : 0.0f );
		// The sound is played after the toggle and volume change, so it is heard when SE is turned
		// on and is silent when SE is turned off.
		m_scene.KetteiSePlay();
		SaveSetting();
	}

	public void OnFpsClick()
	{
		m_scene.KetteiSePlay();
		// 60 → 30 → 20 → 15 → 60
		m_scene.SetFps( ( GlobalData.GetFps() + 1 ) % 4 );
		SaveSetting();
	}

	public void OnSkipClick()
	{
		m_scene.KetteiSePlay();
		GlobalData.SetScriptSkip( ! GlobalData.IsScriptSkip() );
		SaveSetting();
	}

	public void OnLangClick()
	{
		m_scene.KetteiSePlay();
		// 日本語 ⇔ 英語
		RenterixLanguage.RENTERIX_LANGUAGE lang = RenterixLanguage.RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_JA;
		// Only Japanese switches to English. English or any other language switches to Japanese.
		if( GetLang() == RenterixLanguage.RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_JA ){
			lang = RenterixLanguage.RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_EN;
		}
		GlobalData.SetLangChange( lang );
		GlobalData.ChangeLanguage( lang );
		// DrawSetting is left to Update, because the labels read the string table that
		// ChangeLanguage reloads.
		m_langWait = true;
		m_scene.StartSaveData();
	}

	/// <summary>
	/// タイトルへ戻る（ゲーム中）
	/// </summary>
	public void OnTitleClick()
	{
		// No sound plays here, unlike the other buttons. The cast to GameMainScene relies on this
		// button being active only when MenuStart got inGame.
		m_menuBG.SetActive( false );
		((GameMainScene)m_scene).ToTitle();
	}

	/// <summary>
	/// 答え画面（ゲーム中）
	/// </summary>
	public void OnAnswerClick()
	{
		m_scene.KetteiSePlay();
		m_answerBG.SetActive( true );
		((GameMainScene)m_scene).AnswerStart();
	}
	public void OnAnswerCloseClick()
	{
		m_scene.CancelSePlay();
		m_answerBG.SetActive( false );
	}

	/// <summary>
	/// 遊び方
	/// </summary>
	public void OnInfoClick()
	{
		m_scene.KetteiSePlay();
		// Calls InfoStart with the scene the menu already has. The menu itself is not hidden.
		InfoStart( m_scene );
	}
	public void OnInfoCloseClick()
	{
		m_scene.CancelSePlay();
		m_infoBG.SetActive( false );
	}

	public void OnCloseClick()
	{
		m_scene.CancelSePlay();
		m_menuBG.SetActive( false );
	}
}

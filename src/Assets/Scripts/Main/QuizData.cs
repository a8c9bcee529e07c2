/*
 * Switches between background screens numbered from 1, each stored at index number minus 1, and
 * keeps only the current one active. Each screen's m_leftBG, m_rightBG and m_backBG numbers drive
 * the arrow and back buttons, where 0 hides the button. Button clicks go through the scene's
 * ChangeBG rather than calling this class's ChangeBG directly.
 */
using UnityEngine;

/// <summary>
/// クイズ（背景の画面）の管理
/// </summary>
public class QuizData : MonoBehaviour
{
	/// <summary>
	/// 背景の画面 [BG番号 - 1]
	/// </summary>
	public QuizBG[] m_bg;

	/// <summary>
	/// 最初に表示するBG
	/// </summary>
	public int m_startBG = 2;

	GameMainScene m_scene;
	int m_bgNo;

	//================================================================================
	// 初期化型
	//================================================================================
	public void SetScene( GameMainScene scene )
	{
		m_scene = scene;
		for( int i = 0; i < m_bg.Length; i ++ ){
			m_bg[ i ].SetScene( scene );
		}
		// The scene must be stored first, because ChangeBG calls back into it.
		ChangeBG( m_startBG );
	}

	/// <summary>
	/// 表示しているBG番号
	/// </summary>
	public int GetBgNo()
	{
		return m_bgNo;
	}
	public QuizBG GetBG()
	{
		// Valid only while m_bgNo is between 1 and m_bg.Length.
		return m_bg[ m_bgNo - 1 ];
	}

	/// <summary>
	/// BG の 切り替え
	/// </summary>
	public void ChangeBG( int no )
	{
		m_bgNo = no;
		for( int i = 0; i < m_bg.Length; i ++ ){
			// Example: no 3 activates only m_bg[2] and hides every other screen.
			m_bg[ i ].gameObject.SetActive( i == no - 1 );
		}
		// 謎を解いた後などのクリック不可を解除してから表示
		m_scene.ClickNG( false );
		QuizBG bg = GetBG();
		bg.StartDraw();

		// 左右・戻る・ヒントボタン
		m_scene.SetLeftButtonActive( bg.m_leftBG != 0 );
		m_scene.SetRightButtonActive( bg.m_rightBG != 0 );
		m_scene.SetBackButtonActive( bg.m_backBG != 0 );
		m_scene.SetHintBtn( no );
	}

	/// <summary>
	/// 左右ボタン押下
	/// </summary>
	public void OnLRButtonClick( bool left )
	{
		QuizBG bg = GetBG();
		m_scene.ChangeBG( left ? bg.m_leftBG : bg.m_rightBG );
	}

	/// <summary>
	/// 戻るボタン押下
	/// </summary>
	public void OnBackButtonClick()
	{
		m_scene.ChangeBG( GetBG().m_backBG );
	}
}

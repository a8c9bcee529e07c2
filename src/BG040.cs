/*
 * Screen with three click areas. StartDraw resets the drawer helper and closes the lid, and after
 * FLAG_ID_CLEAR it draws m_kan. Click 0 moves to screen 41, and click 2 moves to screen 43 or 42;
 * each is blocked by a different flag depending on FLAG_ID_CLEAR. Click 1 hands the lid to
 * Hikidashi with BG040_ITEM and FLAG_ID_CLEAR as its flags, KANANOKO as both items, and 0 as the
 * final argument.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 40:ハチ
/// </summary>
public class BG040 : QuizBG
{
	protected HikidashiData m_hikidashi = new HikidashiData();
	public GameObject m_huta = null;				// フタ
	public GameObject m_item = null;				// フタの中
	public GameObject m_kan = null;				// かんのこ

	public override void StartDraw()
	{
		base.StartDraw();

		m_hikidashi.Reset();
		m_huta.SetActive(false);
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR) == true)
		{	// クリア後
			SetDrawObject(m_kan);
		}
	}

	/// <summary>
	/// クリック時
	/// </summary>
	public void OnClick(int no)
	{
		switch (no)
		{
			case 0:
				// クリックと解決
				if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR) == true)
				{	// クリア済み
					if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG041_ITEM) == true)
					{	// クリック不能
						return;
					}
				}
				else
				{
					if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG050_CLEAR) == true)
					{	// クリック不可
						return;
					}
				}
				m_scene.ChangeBG(41);           // 41：冷蔵庫（開いた状態）
				break;

			case 1:
				if (m_hikidashi.Hikidashi(m_scene, 1, GlobalData.FLAG_ID.FLAG_ID_BG040_ITEM, GlobalData.FLAG_ID.FLAG_ID_CLEAR, m_item, m_huta, GameMainScene.ITEM_ID.ITEM_ID_KANANOKO,
					GLOBAL_SE_DEFINE.GLOBAL_SE_TANA_OPEN_NO, GLOBAL_SE_DEFINE.GLOBAL_SE_TANA_CLOSE_NO, GameMainScene.ITEM_ID.ITEM_ID_KANANOKO, 0) == false)
				{	// 次の画面にいかない
					// A false result from Hikidashi skips the decision sound.
					return;
				}
				break;

			case 2:
				// クリックと解決
				if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR) == true)
				{	// クリア済み
					if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG004_CLEAR2) == true)
					{	// クリック不能
						return;
					}
					m_scene.ChangeBG(43);           // 43:いきもの３変更後
				}
				else
				{
					if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG056_CLEAR) == true)
					{	// クリック不可
						return;
					}
					m_scene.ChangeBG(42);           // 42:いきもの３
				}
				break;
		}
		m_scene.KetteiSePlay();
	}
}

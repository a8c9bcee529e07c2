/*
 * Shows the opened refrigerator, whose door the player toggles. StartDraw closes the door. After
 * FLAG_ID_CLEAR, it draws m_kan and m_kanNo, hides the card once BG041_ITEM is set, and turns off
 * every m_touch object. Click 1 takes the card or closes the door. Clicks 2 and 3 move to screens
 * 64 and 65 until BG050_CLEAR is set.
 */
using UnityEngine;

/// <summary>
/// 41:冷蔵庫(開いた状態)
/// </summary>
public class BG041 : QuizBG
{
	public GameObject m_huta = null;				// 戸
	public GameObject m_kanNo = null;				// 数字
	public GameObject m_card = null;				// カード
	public GameObject m_kan = null;				// かんのこ
	public BG050 m_bg = null;
	public GameObject[] m_touch = null;					// クリック


	public override void StartDraw()
	{
		base.StartDraw();

		// 戸は閉じている
		m_huta.SetActive(false);

		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR) == true)
		{	// クリア後
			SetDrawObject(m_kan);
			SetDrawObject(m_kanNo);
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG041_ITEM) == true)
			{	// アイテム取得済み
				m_card.SetActive(false);
			}
			for (int i = 0; i < m_touch.Length; i++)
			{
				m_touch[i].SetActive(false);
			}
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
				// The door sounds stand in for the decision sound, so this case returns before
				// reaching it.
				if (m_huta.activeSelf == true)
				{	// 開いている
					m_huta.SetActive(false);
					m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_REIZOUKO_CLOSE_NO);
				}
				else
				{	// 閉じている
					m_huta.SetActive(true);
					// SE
					m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_REIZOUKO_OPEN_NO);
					// Script 4 and m_bg.NumberReset() run on each opening until FLAG_ID_SCRIPT_004
					// is set.
					if (GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_SCRIPT_004) == false)
					{
						m_scene.StartScript(4);
						m_bg.NumberReset();
					}
				}
				return;
			case 1:
				// Any other state, including before clear, closes the door instead of taking the
				// card.
				if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR) == true && GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG041_ITEM) == false)
				{	// クリア後で、アイテムもってない
					HikidashiData.GetItem(m_scene, GlobalData.FLAG_ID.FLAG_ID_BG041_ITEM, m_card, GameMainScene.ITEM_ID.ITEM_ID_CARD, GameMainScene.ITEM_ID.ITEM_ID_NON);
				}
				else
				{	// 隠されている奴がとれない
					// 戸を閉じる
					m_huta.SetActive(false);
					m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_REIZOUKO_CLOSE_NO);
					return;
				}
				break;
			case 2:
				if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG050_CLEAR) == true)
				{	// クリック不可
					return;
				}
				m_scene.ChangeBG(64);            // 64：引き出し４（マメ有り）
				break;
			case 3:
				if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG050_CLEAR) == true)
				{	// クリック不可
					return;
				}
				m_scene.ChangeBG(65);            // 65：引き出し５（入口）
				break;
		}
		m_scene.KetteiSePlay();
		
	}
}

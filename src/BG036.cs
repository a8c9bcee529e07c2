/*
 * Shows a lidless box holding a glass that the player fills and takes. StartDraw picks what is
 * drawn from two flags. After BG036_ITEM, neither glass shows. After only BG036_SET_ITEM, the
 * filled glass replaces the empty one. Click 1 follows the same states. With the spoon selected,
 * it starts the UseItem that sets BG036_SET_ITEM. With a filled glass, it calls m_bg.NumberReset()
 * and then GetItem. Otherwise it shows text 108. The other clicks go to screen 37 or open the
 * BOOK2 detail window, unless their flags block them.
 */
using UnityEngine;

/// <summary>
/// 36:フタのない箱
/// </summary>
public class BG036 : QuizBG
{
	public GameObject m_glass = null;        // ガラス
	public GameObject m_glass2 = null;       // ガラス花いけてる
	public GameObject m_flower = null;       // 花

	public GameObject m_tyoumi = null;       // 蝶見

	public BG062 m_bg = null;

	public override void StartDraw()
	{
		base.StartDraw();

		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR) == true)
		{
			SetDrawObject(m_tyoumi);
			m_flower.SetActive(false);
		}

		// クリック前
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG036_ITEM) == true)
		{	// クリック済
			m_glass2.SetActive(false);
			m_glass.SetActive(false);
		}
		else
		{	// クリック前
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG036_SET_ITEM) == true)
			{	// 花を指した状態
				SetDrawObject(m_glass2);
				m_glass.SetActive(false);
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
				if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG037_ITEM) == true && GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG056_CLEAR) == true)
				{
					// Each early return here skips the decision sound at the end as well as the
					// screen change.
					return;
				}
				m_scene.ChangeBG(37);			// 37:棚（開いた状態）
				break;

			case 1:
				if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG036_ITEM) == true)
				{	// クリック済
					return;
				}
				else
				{	// クリック前
					if (m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_SPOON)
					{	// スプーンで水すくう
						m_scene.ClickNG(true);
						StartUseItem(new UseItem("Start", GameMainScene.ITEM_ID.ITEM_ID_SPOON, GlobalData.FLAG_ID.FLAG_ID_BG036_SET_ITEM, 0, null, 0f, true));
					}
					else 
					{	// クリック済
						if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG036_SET_ITEM) == true)
						{	// 花を指した状態
							m_bg.NumberReset();
							HikidashiData.GetItem(m_scene, GlobalData.FLAG_ID.FLAG_ID_BG036_ITEM, m_glass2, GameMainScene.ITEM_ID.ITEM_ID_GLASS, GameMainScene.ITEM_ID.ITEM_ID_GLASS);
						}
						else
						{
							SetInfoText(108);
						}
					}
				}
				break;

			case 2:
				if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG048_CLEAR) == true)
				{	// クリック不可
					return;
				}
				else
				{
					m_scene.StartDetailWindow(GameMainScene.ITEM_ID.ITEM_ID_BOOK2);
				}
				break;
		}
		m_scene.KetteiSePlay();
	}
}

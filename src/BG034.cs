using UnityEngine;

/// <summary>
/// 34:鉄扉
/// </summary>
public class BG034 : QuizBG
{
	public BG047 m_bg = null;

	/// <summary>
	/// 描画初期化
	/// </summary>
	public override void StartDraw()
	{	// 音再生
		base.StartDraw();
	}

	/// <summary>
	/// クリック時
	/// </summary>
	public void OnClick()
	{
		if (m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_KEY3)
		{	// 鍵３を使う
			// ジングル
			m_scene.ClickNG(true);
			m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_KEY_NO);
			// Passes FLAG_ID_BG034_SET_ITEM, the flag BG033.StartDraw checks to play the iron door
			// opening, and 33 as the scene number.
			StartUseItem(new UseItem("Start", GameMainScene.ITEM_ID.ITEM_ID_KEY3, GlobalData.FLAG_ID.FLAG_ID_BG034_SET_ITEM, 33, m_bg, 0.5f, false));
		}
		else
		{	// ちがうアイテム
			SetInfoText(105);
		}
		m_scene.KetteiSePlay();
	}
}

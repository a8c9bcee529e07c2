using UnityEngine;

/// <summary>
/// 35:木扉
/// </summary>
public class BG035 : QuizBG
{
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
		if (m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_KEY4)
		{	// 鍵４を使う
			// ジングル
			m_scene.ClickNG(true);
			m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_KEY_NO);
			// Works like BG034 but with key 4. BG033.StartDraw checks FLAG_ID_BG035_SET_ITEM for
			// the wooden door.
			StartUseItem(new UseItem("Start", GameMainScene.ITEM_ID.ITEM_ID_KEY4, GlobalData.FLAG_ID.FLAG_ID_BG035_SET_ITEM, 33, null, 0.5f, false));
		}
		else
		{	// ちがうアイテム
			SetInfoText(105);
		}
		m_scene.KetteiSePlay();
	}
}

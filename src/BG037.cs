/*
 * Shows the opened shelf, whose lid is run by a HikidashiData helper. StartDraw resets the helper
 * and closes the lid. After BG038_CLEAR, it queues one automatic opening until BG037_OPEN is set.
 * Update passes the lid, that flag and the shelf sound to the helper every frame. Click 0 hands
 * the lid to Hikidashi with screen 38 as its last argument. Click 1 moves to screen 39 only before
 * FLAG_ID_CLEAR and while BG056_CLEAR is unset.
 */
using UnityEngine;

/// <summary>
/// 37:棚（開いた状態）
/// </summary>
public class BG037 : QuizBG
{
	protected HikidashiData m_hikidashi = new HikidashiData();
	public GameObject m_huta = null;		// フタ
	public GameObject m_item = null;        // フタのアイテム
	public GameObject m_flower = null;      // 花

	/// <summary>
	/// 描画初期化
	/// </summary>
	public override void StartDraw()
	{	// 音再生
		base.StartDraw();

		m_hikidashi.Reset();
		m_huta.SetActive(false);

		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR) == true)
		{
			m_flower.SetActive(false);
		}
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG038_CLEAR) == true)
		{	// 棚クイズ
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG037_OPEN) == false)
			{	// 一回だけフタが開く
				m_hikidashi.SetAutoOpen( 1);
			}
		}
	}


	/// <summary>
	/// 更新
	/// </summary>
	public void Update()
	{
		base.Update();
		m_hikidashi.Update(m_scene, m_huta, GlobalData.FLAG_ID.FLAG_ID_BG037_OPEN, GLOBAL_SE_DEFINE.GLOBAL_SE_TANA_OPEN_NO);
	}

	/// <summary>
	/// クリック時
	/// </summary>
	public void OnClick(int no)
	{
		switch (no)
		{
			case 0:
				if (m_hikidashi.Hikidashi(m_scene, 1, GlobalData.FLAG_ID.FLAG_ID_BG037_ITEM, GlobalData.FLAG_ID.FLAG_ID_BG037_OPEN, m_item, m_huta,
					GameMainScene.ITEM_ID.ITEM_ID_CHAIR, GLOBAL_SE_DEFINE.GLOBAL_SE_TANA_OPEN_NO, GLOBAL_SE_DEFINE.GLOBAL_SE_TANA_CLOSE_NO,
					GameMainScene.ITEM_ID.ITEM_ID_CHAIR, 38) == false)
				{	// 次の画面にいかない
					// A false result from Hikidashi skips the decision sound.
					return;
				}
				break;

			case 1:
				if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR) == false)
				{
					if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG056_CLEAR) == true)
					{
						return;
					}
					m_scene.ChangeBG(39);			// 39:棚
				}
				break;

			default:
				// ここに来る事はない
				break;
		}
		m_scene.KetteiSePlay();
	}
}

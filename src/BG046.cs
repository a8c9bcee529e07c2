/*
 * Shows the screen where water is poured once key 5 is set. StartDraw sets the water rect to zero
 * height and makes every glass image fully transparent. It also hides m_top once BG046_SET_ITEM is
 * set. Before that flag, only KEY5 works: it starts the "Start" UseItem that sets the flag and
 * passes m_bg. After the flag, the kabin, pod and glass-water items each play the water sound and
 * start "Start1", "Start2" or "Start3" with no item or flag. Any other selection shows text 109
 * after the flag or 105 before it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 46:
/// </summary>
public class BG046 : QuizBG
{
	public GameObject m_top = null;
	public Image[] m_glass = null;      // 透過させるガラス上、中、下
	public RectTransform m_water = null;

	public BG062 m_bg = null;


	/// <summary>
	/// 描画初期化
	/// </summary>
	public override void StartDraw()
	{
		base.StartDraw();
		// ブタ貯金箱にいった水

		// 最初は何もないようにみせたいとき
		Vector2 size = m_water.sizeDelta;
		size.y = 0f;
		m_water.sizeDelta = size;
		for (int i = 0; i < m_glass.Length; i++)
		{
			Color c1 = m_glass[i].color;
			c1.a = 0f;
			m_glass[i].color = c1;
		}

		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG046_SET_ITEM) == true)
		{   // 鍵５をセット済み
			m_top.SetActive(false);
		}
	}

	/// <summary>
	/// クリック時
	/// </summary>
	public void OnClick()
	{
		// クリックと解決
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG046_SET_ITEM) == true)
		{   // 鍵５をセット済み
			if (m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_KABIN)
			{	// かびんをつかう
				m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_WATER_NO);
				// Each item branch returns, so the water or key sound plays instead of the
				// decision sound.
				StartUseItem(new UseItem("Start1", GameMainScene.ITEM_ID.ITEM_ID_NON, GlobalData.FLAG_ID.FLAG_ID_NON, 0, null, 0f, false));
				return;
			}
			else if (m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_POD)
			{	// やかんをつかう
				m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_WATER_NO);
				StartUseItem(new UseItem("Start2", GameMainScene.ITEM_ID.ITEM_ID_NON, GlobalData.FLAG_ID.FLAG_ID_NON, 0, null, 0f, false));
				return;
			}
			else if (m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_GLASS_WATER)
			{	// ガラスにいれた水をつかう
				m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_WATER_NO);
				StartUseItem(new UseItem("Start3", GameMainScene.ITEM_ID.ITEM_ID_NON, GlobalData.FLAG_ID.FLAG_ID_NON, 0, null, 0f, false));
				return;
			}
			else
			{
				// 別のアイテムか、使う物を選んでない
				SetInfoText(109);
			}
		}
		else
		{	// セットしてない
			if (m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_KEY5)
			{	// 鍵５を使う
				m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_KEY_NO);
				m_scene.ClickNG(true);
				StartUseItem(new UseItem("Start", GameMainScene.ITEM_ID.ITEM_ID_KEY5, GlobalData.FLAG_ID.FLAG_ID_BG046_SET_ITEM, 0, m_bg, 0f, true));
				return;
			}
			else
			{	// ちがうアイテム
				SetInfoText(105);
			}
		}
		m_scene.KetteiSePlay();
	}
}

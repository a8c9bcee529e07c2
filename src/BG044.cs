/*
 * Shows a unit of four drawer doors, each paired with a HikidashiData helper, plus m_hikidashi2, a
 * second bottom drawer used after FLAG_ID_CLEAR. StartDraw creates the helpers, closes every
 * drawer, and swaps items for cards by FLAG_ID_CLEAR. It also queues an automatic opening for each
 * drawer whose puzzle is cleared but whose open flag is not yet set. Update drives the helpers
 * each frame with each drawer's object, open flag and sound. OnClick treats indexes below the
 * drawer count as drawers and keeps only one open; indexes 4 and 5 move to screens 46 and 49.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 44:引き出し
/// </summary>
public class BG044 : QuizBG
{
	public GameObject[] m_hikidashi = null;				// 引き出し
	public GameObject[] m_hikidashiItem = null;			// 引き出しの中
	/// <summary>
	/// One helper per entry of m_hikidashi; StartDraw allocates it because its size comes from that
	/// array.
	/// </summary>
	protected HikidashiData[] m_hikidashiData;
	public GameObject[] m_hikidashiCard = null;			// カード
	public GameObject m_hikidashi2 = null;				// 引き出し
	public GameObject m_clearTouch = null;				// クリック


	public override void StartDraw()
	{
		base.StartDraw();

		// 引き出しは閉じている
		if (m_hikidashiData == null)
		{
			// m_hikidashi may hold at most four drawers, since the flag, sound, item and screen
			// tables below have four entries each.
			m_hikidashiData = new HikidashiData[m_hikidashi.Length];
		}
		for (int i = 0; i < m_hikidashi.Length; i++)
		{
			if (m_hikidashiData[i] == null)
			{
				m_hikidashiData[i] = new HikidashiData();
			}
			m_hikidashi[i].SetActive(false);
			m_hikidashiData[i].Reset();
		}
		m_hikidashi2.SetActive(false);

		bool clear = GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR);
		// カードとクリック判定
		m_hikidashiItem[0].SetActive(!clear);
		m_hikidashiCard[0].SetActive(clear);
		m_clearTouch.SetActive(clear);


		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG047_CLEAR) == true)
		{   // 上段左クリア＆コード7オープン
			if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG044_TOP_L_OPEN) == false)
			{
				// The SetAutoOpen number is the drawer index plus one, the same number OnClick
				// passes to Hikidashi. For example, the bottom drawer at index 2 uses 3.
				m_hikidashiData[0].SetAutoOpen(1);
			}
		}

		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG048_CLEAR) == true)
		{   // 上段右クリア＆コード6オープン
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG044_TOP_R_OPEN) == false)
			{
				m_hikidashiData[1].SetAutoOpen(2);
			}
		}

		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG045_CLEAR) == true)
		{   // 下段クリア＆コード5オープン
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG044_BOTTOM_OPEN) == false)
			{
				m_hikidashiData[2].SetAutoOpen(3);
			}
		}

		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG050_CLEAR) == true)
		{   // 天板クイズクリア＆コード8オープン
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG044_OVEN_OPEN) == false)
			{
				m_hikidashiData[3].SetAutoOpen(4);
			}
		}

		// The second-round flags reuse drawers 0 and 2, the only drawers handled after clear.
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG047_CLEAR2) == true)
		{   // 上段左クリア２
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG044_TOP_L_OPEN2) == false)
			{
				m_hikidashiData[0].SetAutoOpen(1);
			}
		}

		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG045_CLEAR2) == true)
		{   // 下段クリア２
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG044_BOTTOM_OPEN2) == false)
			{
				m_hikidashiData[2].SetAutoOpen(3);
			}
		}
	}

	public void Update()
	{
		base.Update();

		if (m_hikidashiData != null)
		{
			if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR) == true)
			{   // クリア後
				// After clear, drawer 2's helper works on m_hikidashi2 with BOTTOM_OPEN2 instead
				// of its first-round door.
				m_hikidashiData[0].Update(m_scene, m_hikidashi[0], GlobalData.FLAG_ID.FLAG_ID_BG044_TOP_L_OPEN2, GLOBAL_SE_DEFINE.GLOBAL_SE_TANA_OPEN_NO);
				m_hikidashiData[2].Update(m_scene, m_hikidashi2, GlobalData.FLAG_ID.FLAG_ID_BG044_BOTTOM_OPEN2, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO);
			}
			else
			{	// クリア前
				GlobalData.FLAG_ID[] flag =
				{
					// 1〜4
					GlobalData.FLAG_ID.FLAG_ID_BG044_TOP_L_OPEN ,GlobalData.FLAG_ID.FLAG_ID_BG044_TOP_R_OPEN ,GlobalData.FLAG_ID.FLAG_ID_BG044_BOTTOM_OPEN ,GlobalData.FLAG_ID.FLAG_ID_BG044_OVEN_OPEN
				};
				GLOBAL_SE_DEFINE[] se =
				{
					// 1〜4
					GLOBAL_SE_DEFINE.GLOBAL_SE_TANA_OPEN_NO ,GLOBAL_SE_DEFINE.GLOBAL_SE_TANA_OPEN_NO ,GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO ,GLOBAL_SE_DEFINE.GLOBAL_SE_OVEN_OPEN_NO
				};

				// Index i picks the same position in both tables. For example, i = 3 drives the
				// oven door with OVEN_OPEN and the oven sound.
				for (int i = 0; i < m_hikidashiData.Length; i++)
				{
					m_hikidashiData[i].Update(m_scene, m_hikidashi[i], flag[i], se[i]);
				}
			}
		}
	}
	/// <summary>
	/// クリック時
	/// </summary>
	public void OnClick(int no)
	{
		if (no < m_hikidashi.Length)
		{   // 引き出し
			if (m_hikidashiData != null)
			{
				if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR) == true)
				{   // クリア後
					bool error = true;
					if (no == 0)
					{   // 上左を開けた
						// Opening one of the two drawers first closes the other, so at most one is
						// open.
						m_hikidashiData[2].Reset();
						m_hikidashi2.SetActive(false);
						error = m_hikidashiData[0].Hikidashi(m_scene, 1, GlobalData.FLAG_ID.FLAG_ID_BG044_TOP_L_ITEM2, GlobalData.FLAG_ID.FLAG_ID_BG044_TOP_L_OPEN2, m_hikidashiCard[0], m_hikidashi[0],
							GameMainScene.ITEM_ID.ITEM_ID_CARD, GLOBAL_SE_DEFINE.GLOBAL_SE_TANA_OPEN_NO, GLOBAL_SE_DEFINE.GLOBAL_SE_TANA_CLOSE_NO, GameMainScene.ITEM_ID.ITEM_ID_NON, 47);
					}
					else if (no == 2)
					{   // 引き出し２を開けた
						m_hikidashiData[0].Reset();
						m_hikidashi[0].SetActive(false);
						error = m_hikidashiData[2].Hikidashi(m_scene, 3, GlobalData.FLAG_ID.FLAG_ID_BG044_BOTTOM_ITEM2, GlobalData.FLAG_ID.FLAG_ID_BG044_BOTTOM_OPEN2, m_hikidashiCard[1], m_hikidashi2,
						GameMainScene.ITEM_ID.ITEM_ID_CARD, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_CLOSE_NO, GameMainScene.ITEM_ID.ITEM_ID_NON, 45);
					}
					else
					{	// 見られない
						// Other drawers stay shut after clear, and this returns without the
						// decision sound.
						return;
					}
					if (error == false)
					{	// 次の画面にいかない
						return;
					}
				}
				else
				{	// クリア前
					bool error = true;
					// Every drawer except the clicked one is reset and closed, so error holds only
					// the clicked drawer's result. For example, no = 1 passes 2, TOP_R_ITEM,
					// TOP_R_OPEN, KEY3 twice, the shelf sounds and screen 48.
					for (int i = 0; i < m_hikidashiData.Length; i++)
					{
						if (i == no)
						{
							GlobalData.FLAG_ID[] flag =
							{
								// 1〜4
								GlobalData.FLAG_ID.FLAG_ID_BG044_TOP_L_OPEN ,GlobalData.FLAG_ID.FLAG_ID_BG044_TOP_R_OPEN ,GlobalData.FLAG_ID.FLAG_ID_BG044_BOTTOM_OPEN ,GlobalData.FLAG_ID.FLAG_ID_BG044_OVEN_OPEN
							};
							// The oven, the fourth entry, gets FLAG_ID_NON as its item flag.
							GlobalData.FLAG_ID[] getFlag =
							{
								// 1〜4
								GlobalData.FLAG_ID.FLAG_ID_BG044_TOP_L_ITEM ,GlobalData.FLAG_ID.FLAG_ID_BG044_TOP_R_ITEM ,GlobalData.FLAG_ID.FLAG_ID_BG044_BOTTOM_ITEM ,GlobalData.FLAG_ID.FLAG_ID_NON
							};
							GLOBAL_SE_DEFINE[] se1 =
							{
								// 1〜4
								GLOBAL_SE_DEFINE.GLOBAL_SE_TANA_OPEN_NO ,GLOBAL_SE_DEFINE.GLOBAL_SE_TANA_OPEN_NO ,GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO ,GLOBAL_SE_DEFINE.GLOBAL_SE_OVEN_OPEN_NO
							};
							GLOBAL_SE_DEFINE[] se2 =
							{
								// 1〜4
								GLOBAL_SE_DEFINE.GLOBAL_SE_TANA_CLOSE_NO ,GLOBAL_SE_DEFINE.GLOBAL_SE_TANA_CLOSE_NO ,GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_CLOSE_NO ,GLOBAL_SE_DEFINE.GLOBAL_SE_OVEN_CLOSE_NO
							};
							GameMainScene.ITEM_ID[] item =
							{
								GameMainScene.ITEM_ID.ITEM_ID_KEY5 ,GameMainScene.ITEM_ID.ITEM_ID_KEY3 ,GameMainScene.ITEM_ID.ITEM_ID_SPOON ,GameMainScene.ITEM_ID.ITEM_ID_BOOK3
							};
							int[] nextTo =
							{
								47, 48, 45, 50
							};
							error = m_hikidashiData[i].Hikidashi(m_scene, 1 + i, getFlag[i], flag[i], m_hikidashiItem[i], m_hikidashi[i], item[i], se1[i], se2[i], item[i], nextTo[i]);
						}
						else
						{   // どちらかひとつしか開かない
							m_hikidashiData[i].Reset();
							m_hikidashi[i].SetActive(false);
						}
					}
					// A false result keeps this screen and skips the decision sound.
					if (error == false)
					{	// 次の画面にいかない
						return;
					}
				}
			}
			else
			{   // 引き出しがセットされていない
				return;
			}
		}
		else
		{
			switch (no)
			{
				case 4:
					// クリックと解決
					if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG062_CLEAR) == true)
					{	// クリック不可
						return;
					}
        	        m_scene.ChangeBG(46);           // 46:オーブン
					break;
				case 5:
					// クリックと解決
					if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR) == true)
					{	// クリア後
						if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG049_ITEM) == true)
						{	// クリック不能
							return;
						}
					}
					else
					{	// クリア前
						// Screen 49 opens only after clear and until BG049_ITEM is set.
						return;
					}
					m_scene.ChangeBG(49);           // 49:テレビ棚２
					break;
			}
		}
		m_scene.KetteiSePlay();
	}
}

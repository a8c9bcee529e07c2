/*
 * Runs a drawer-order puzzle. A click toggles that drawer and closes the rest, and each opening
 * records its index in an eight-slot QuizRenzokuData. When the slots match this round's answer
 * (6,1,3,4,2,0,5,7 before FLAG_ID_CLEAR, 3,5,6,7,4,2,1,0 after), the clear sound plays and clicks
 * lock. One second later, Update sets BG045_CLEAR or BG045_CLEAR2 and returns to screen 44, where
 * that flag queues the bottom drawer's automatic opening. StartDraw closes all drawers and shows
 * m_can and m_kusshon only after clear.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 45:鏡餅
/// </summary>
public class BG045 : QuizBG
{
	public GameObject[] m_hikidashi = null;
	public GameObject m_can = null;		// 缶
	public GameObject m_kusshon = null;		// 厚紙
	private bool m_ok;
	private float m_timer;

	public override void StartDraw()
	{
		base.StartDraw();

		for (int i = 0; i < m_hikidashi.Length; i++)
		{
			m_hikidashi[i].SetActive(false);
		}

		bool clear = GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR);
		m_can.SetActive(clear);
		m_kusshon.SetActive(clear);
	}
	
	public void Update()
	{
		base.Update();
		if (m_ok == true)
		{
			m_timer += Time.deltaTime;
			if (m_timer >= 1f)
			{
				if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR) == true)
				{
					GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_BG045_CLEAR2);
				}
				else
				{
					GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_BG045_CLEAR);
				}
				m_scene.ChangeBG(44);           // 44：引き出し
				m_ok = false;
			}
		}
	}

	/// <summary>
	/// クリック時
	/// </summary>
	public void OnClick(int no)
	{
		for (int i = 0; i < m_hikidashi.Length; i++)
		{
			if (i == no)
			{	// 引き出し開ける
				if (m_hikidashi[i].activeSelf == true)
				{   // 開いている
					// Closing a drawer leaves m_qsData untouched; only openings are recorded.
					m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_CLOSE_NO);
					m_hikidashi[i].SetActive(false);
				}
				else
				{   // 開いていない
					m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO);
					m_hikidashi[i].SetActive(true);

					// 数字がクリアかチェック
					m_qsData.OnClick(no);
					if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR) == true)
					{	// クリア済み
						if (m_qsData.m_num[0] == 3 && m_qsData.m_num[1] == 5 && m_qsData.m_num[2] == 6 && m_qsData.m_num[3] == 7 &&
							m_qsData.m_num[4] == 4 && m_qsData.m_num[5] == 2 && m_qsData.m_num[6] == 1 && m_qsData.m_num[7] == 0)
						{	// 正解
	            			m_ok = true;
			            }
					}
					else
					{	// 未クリア
						if (m_qsData.m_num[0] == 6 && m_qsData.m_num[1] == 1 && m_qsData.m_num[2] == 3 && m_qsData.m_num[3] == 4 &&
							m_qsData.m_num[4] == 2 && m_qsData.m_num[5] == 0 && m_qsData.m_num[6] == 5 && m_qsData.m_num[7] == 7)
						{	// 正解
							m_ok = true;
						}
					}
					if (m_ok == true)
					{   // 正解
						m_scene.ClearSePlay();
						m_timer = 0f;
						m_scene.ClickNG(true);
					}
				}
			}
			else
			{	// 引き出しどれかひとつだけ有効
				m_hikidashi[i].SetActive(false);
			}
		}
	}
	/// <summary>
	/// Created with the component; StartDraw does not reset it.
	/// </summary>
	private QuizRenzokuData m_qsData = new QuizRenzokuData(8);
}

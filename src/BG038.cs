/*
 * Runs a three-slot letter selector that QuizSelectData builds over m_text and m_num. Each click
 * plays the cursor sound and updates the selector. When the slots read 5, 2 and 7, the clear sound
 * plays and clicks lock. One second later, Update sets BG038_CLEAR and returns to screen 37.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 38:こわれた棚
/// </summary>
public class BG038 : QuizBG
{
	private bool m_ok = false;
	private float m_timer = 0f;

	public Text[] m_text = null;
	private QuizSelectData m_qsData = null;
	private string[] m_num = new string[]
	{
		"C", "I", "L", "M", "O", "S", "X", "Y", "Z"
	};

	/// <summary>
	/// 描画初期化
	/// </summary>
	public override void StartDraw()
	{
		base.StartDraw();

		// Built on the first draw only; later draws reuse it and just reset it.
		if (m_qsData == null)
		{
			m_qsData = new QuizSelectData(m_text, m_num);
		}
		m_qsData.Reset();
	}

	public void Update()
	{
		base.Update();
		if (m_ok == true)
		{
			m_timer += Time.deltaTime;
			if (m_timer >= 1f)
			{
				GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_BG038_CLEAR);
				m_scene.ChangeBG(37);			// 37:棚（開いた状態）
				m_ok = false;
			}
		}
	}

	/// <summary>
	/// クリック時
	/// </summary>
	public void OnClick(int no)
	{
		m_scene.CursorSePlay();
		m_qsData.OnClick(no);

		if (m_qsData.m_num[0] == 5 && m_qsData.m_num[1] == 2 && m_qsData.m_num[2] == 7)
		{
			m_scene.ClearSePlay();
			m_timer = 0f;
			m_ok = true;
			m_scene.ClickNG(true);
		}
	}
}

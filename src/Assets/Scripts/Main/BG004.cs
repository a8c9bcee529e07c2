/*
 * Code-entry puzzle over four selectable digits held by QuizSelectData. OnClick advances a digit
 * and checks for the target code, which depends on FLAG_ID_CLEAR. On a match it plays the clear
 * sound. Update then waits one second, sets the matching clear flag and opens background 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class BG004 : QuizBG
{
	public GameObject[] m_hint;
	public GameObject[] m_img;
	private QuizSelectData m_qsData;
	private bool m_ok;
	private float m_timer;

	//================================================================================
	// 初期化型
	//================================================================================
	public override void StartDraw()
	{
		base.StartDraw();
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) == true )
		{
			// Only one hint is shown: hint 1 after clear, hint 0 before.
			m_hint[0].SetActive(false);
		}
		else
		{
			m_hint[1].SetActive(false);
		}
		// Created on first draw only; each draw resets its digits.
		if( m_qsData == null ){ m_qsData = new QuizSelectData( m_img ); }
		m_qsData.Reset();
	}

	// Update is called once per frame
	public void Update () {
		base.Update();
		if( m_ok == true )
		{
			m_timer += Time.deltaTime;
			// m_timer is zeroed in OnClick, so this is a one-second delay after the match.
			if( m_timer >= 1.0f )
			{
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) == true )
				{
					GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_BG004_CLEAR2);
				}
				else
				{
					GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_BG004_CLEAR);
				}
				m_scene.ChangeBG(3);
				// Clearing m_ok makes the flag and the scene change happen only once.
				m_ok = false;
			}
		}
	}

	public override void NumberReset()
	{
		if( m_qsData != null ){ m_qsData.NumberReset(); }
	}

	public void OnClick(int no)
	{
		m_scene.CursorSePlay();
		m_qsData.OnClick(no);
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) == true )
		{
			// After clear the code is 5,7,4,6; before clear it is 0,3,5,3.
			if( m_qsData.m_num[0] == 5 && m_qsData.m_num[1] == 7 && m_qsData.m_num[2] == 4 && m_qsData.m_num[3] == 6 ){ m_ok = true; }
		}
		else
		{
			if( m_qsData.m_num[0] == 0 && m_qsData.m_num[1] == 3 && m_qsData.m_num[2] == 5 && m_qsData.m_num[3] == 3 ){ m_ok = true; }
		}
		if( m_ok == true )
		{
			m_scene.ClearSePlay();
			m_timer = 0.0f;
            m_scene.ClickNG(true);
        }
	}
}

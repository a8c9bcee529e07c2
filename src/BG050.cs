/*
 * Runs a selection puzzle with at least five values. A match while SCRIPT_004 is set starts a
 * one-second delay, then Update resets the linked BG048 puzzle, sets BG050_CLEAR and switches to
 * background 44.
 */
using UnityEngine;
using UnityEngine.UI;

public class BG050 : QuizBG
{
	private bool m_ok;
	private float m_timer;
	public BG048 m_bg;
	public GameObject[] m_img;
	private QuizSelectData m_qsData;
	public override void StartDraw()
	{
		base.StartDraw();

		if(m_qsData==null){
			m_qsData = new QuizSelectData(m_img);
		}

		m_qsData.Reset();
	}

	public override void NumberReset()
	{
		if(m_qsData!=null){
			m_qsData.NumberReset();
		}
	}

	public new void Update()
	{
		base.Update();

		if(m_ok){
			m_timer+=Time.deltaTime;
			if(m_timer>=1.0f){
				m_bg.NumberReset();
				GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_BG050_CLEAR);
				m_scene.ChangeBG(44);
				m_ok=false;
			}
		}
	}

    public void OnClick(int no)
	{
		m_scene.CursorSePlay();
		m_qsData.OnClick(no);
		if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_004)){
			// The target is 5,6,3,1,0 in slots 0 to 4. It is checked after every click, so
			// whichever click completes it triggers success.
			if(m_qsData.m_num[0]==5 && m_qsData.m_num[1]==6 && m_qsData.m_num[2]==3 && m_qsData.m_num[3]==1 && m_qsData.m_num[4]==0){
				m_scene.ClearSePlay();
				m_timer = 0;
				m_ok = true;
				m_scene.ClickNG(true);
			}
		}
	}
}

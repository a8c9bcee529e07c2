/*
 * Runs a selection puzzle over text fields, checking slots 0 to 3. With BG009_SET_ITEM set, the
 * values 1,6,1,4 start a one-second delay, then Update sets BG061_CLEAR and returns to background
 * 25.
 */
using UnityEngine;
using UnityEngine.UI;

public class BG061 : QuizBG
{
	private bool m_ok;
	private float m_timer;
	public UnityEngine.UI.Text[] m_text;
	private QuizSelectData m_qsData;
	public override void StartDraw()
	{
		base.StartDraw();

		if(m_qsData==null){
			m_qsData = new QuizSelectData(m_text);
		}

		// Reset runs on every draw, while the data object itself is kept.
		m_qsData.Reset();
	}
	public new void Update()
	{
		base.Update();

		if(m_ok){
			m_timer+=Time.deltaTime;
			if(m_timer>=1.0f){
				GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_BG061_CLEAR);
				m_scene.ChangeBG(25);
				m_ok=false;
			}
		}
	}
	public override void NumberReset()
	{
		if(m_qsData!=null){
			m_qsData.NumberReset();
		}
	}
    public void OnClick(int no)
	{
		m_scene.CursorSePlay();
		m_qsData.OnClick(no);
		if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG009_SET_ITEM)){
			if(m_qsData.m_num[0]==1 && m_qsData.m_num[1]==6 && m_qsData.m_num[2]==1 && m_qsData.m_num[3]==4){
				m_ok = true;
				m_scene.ClearSePlay();
				m_timer = 0;
				m_scene.ClickNG(true);
			}
		}
	}
}

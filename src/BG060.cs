/*
 * Runs a sequence puzzle whose length is fixed when StartDraw first creates it: 6 slots after
 * CLEAR, or 9 before. On a match with the round's BG001 flag set, Update waits one second, sets
 * the round's BG060 clear flag and goes to background 25.
 */
using UnityEngine;
using UnityEngine.UI;

public class BG060 : QuizBG
{
	private bool m_ok;
	private float m_timer;
	private QuizRenzokuData m_qsData;

	public override void StartDraw()
	{
		base.StartDraw();

		// Created lazily, so the CLEAR flag at the first draw decides the size. The round checks
		// read up to slot 5 and slot 8 respectively.
		if(m_qsData==null){
			if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
				m_qsData = new QuizRenzokuData(6);
			}else{
				m_qsData = new QuizRenzokuData(9);
			}
		}
	}
	public new void Update()
	{
		base.Update();

		if(m_ok){
			m_timer+=Time.deltaTime;
			if(m_timer>=1.0f){
				if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
					GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_BG060_CLEAR2);
				}else{
					GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_BG060_CLEAR);
				}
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
		if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
			if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG001_CLEAR2)){
				// The second-round target is 1,1,0,0,1,0. The first-round target below is
				// 1,0,1,1,1,0,1,1,0.
				if(m_qsData.m_num[0]==1 && m_qsData.m_num[1]==1 && m_qsData.m_num[2]==0 && m_qsData.m_num[3]==0 && m_qsData.m_num[4]==1 && m_qsData.m_num[5]==0){
					m_ok = true;
				}
			}
		}else{
			if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG001_CLEAR)){
				if(m_qsData.m_num[0]==1 && m_qsData.m_num[1]==0 && m_qsData.m_num[2]==1 && m_qsData.m_num[3]==1 && m_qsData.m_num[4]==1 && m_qsData.m_num[5]==0 && m_qsData.m_num[6]==1 && m_qsData.m_num[7]==1 && m_qsData.m_num[8]==0){
					m_ok = true;
				}
			}
		}
		// Both rounds share these success steps: the clear sound, restarting the one-second timer
		// and ClickNG(true).
		if(m_ok){
			m_scene.ClearSePlay();
			m_timer = 0;
			m_scene.ClickNG(true);
		}
	}
}

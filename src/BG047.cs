/*
 * Runs a four-slot selection puzzle whose starting order and winning order both depend on the
 * CLEAR flag. StartDraw builds the QuizSelectData once and seeds m_num, and OnClick checks for the
 * winning order after every click. Once the order matches, Update waits one second, sets the flag
 * for the current round and switches to background 44.
 */
using UnityEngine;
using UnityEngine.UI;

public class BG047 : QuizBG
{
	/// <summary>
	/// Set by OnClick when the order matches. Update polls it and clears it after firing, so the
	/// flag and background change happen once.
	/// </summary>
	private bool m_ok;
	private float m_timer;
	public GameObject[] m_img;
	private QuizSelectData m_qsData;
	public override void StartDraw()
	{
		base.StartDraw();

		// Seeding happens only on the first draw, so later draws keep the player's arrangement.
		// NumberReset reapplies the same seeds.
		if(m_qsData==null){
			m_qsData = new QuizSelectData(m_img);
			if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
				m_qsData.m_num[0] = 1;
				m_qsData.m_num[1] = 0;
				m_qsData.m_num[2] = 3;
				m_qsData.m_num[3] = 2;
			}else{
				m_qsData.m_num[0] = 0;
				m_qsData.m_num[1] = 1;
				m_qsData.m_num[2] = 2;
				m_qsData.m_num[3] = 3;
			}
		}

		m_qsData.Reset();
	}
	public new void Update()
	{
		base.Update();

		if(m_ok){
			m_timer+=Time.deltaTime;
			// Example: at 60 frames per second this fires on about the 60th frame after success.
			if(m_timer>=1.0f){
				if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
					GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_BG047_CLEAR2);
				}else{
					GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_BG047_CLEAR);
				}
				m_scene.ChangeBG(44);
				m_ok=false;
			}
		}
	}
	public override void NumberReset()
	{
		if(m_qsData!=null){
			if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
				m_qsData.m_num[0] = 1;
				m_qsData.m_num[1] = 0;
				m_qsData.m_num[2] = 3;
				m_qsData.m_num[3] = 2;
			}else{
				m_qsData.m_num[0] = 0;
				m_qsData.m_num[1] = 1;
				m_qsData.m_num[2] = 2;
				m_qsData.m_num[3] = 3;
			}
		}
	}

    public void OnClick(int no)
	{
		m_scene.CursorSePlay();
		m_qsData.OnClick(no);
		// Success needs a prerequisite flag as well as the order. With CLEAR set, BG057_SET_ITEM
		// must be set and the target is 3,2,0,1, starting from 1,0,3,2. Otherwise BG033_CLEAR must
		// be set and the target is 1,0,3,2, starting from 0,1,2,3.
		if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
			if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG057_SET_ITEM)){
				if(m_qsData.m_num[0]==3 && m_qsData.m_num[1]==2 && m_qsData.m_num[2]==0 && m_qsData.m_num[3]==1){
					m_ok = true;
				}
			}
		}else{
			if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG033_CLEAR)){
				if(m_qsData.m_num[0]==1 && m_qsData.m_num[1]==0 && m_qsData.m_num[2]==3 && m_qsData.m_num[3]==2){
					m_ok = true;
				}
			}
		}
		if(m_ok){
			m_scene.ClearSePlay();
			m_timer = 0;
			m_scene.ClickNG(true);
		}
	}
}

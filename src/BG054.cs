/*
 * Runs an eight-slot sequence puzzle. When BG002_SET_ITEM is set and the values match, a
 * one-second delay sets BG054_CLEAR and returns to background 53, whose next draw reacts to that
 * flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class BG054 : QuizBG
{
	private bool m_ok;
	private float m_timer;
	/// <summary>
	/// Created along with the field rather than on the first draw, so NumberReset and OnClick can
	/// use it before any StartDraw.
	/// </summary>
	private QuizRenzokuData m_qsData = new QuizRenzokuData(8);
	public override void StartDraw()
	{
		base.StartDraw();
	}
	public new void Update()
	{
		base.Update();

		if(m_ok){
			m_timer+=Time.deltaTime;
			if(m_timer>=1.0f){
				GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_BG054_CLEAR);
				m_scene.ChangeBG(53);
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
		// Checked after each click, but only while BG002_SET_ITEM is set. The target is
		// 1,1,0,1,1,0,0,0 across slots 0 to 7.
		if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG002_SET_ITEM)){
			//水道
			if(m_qsData.m_num[0]==1 && m_qsData.m_num[1]==1 && m_qsData.m_num[2]==0
				&& m_qsData.m_num[3]==1 && m_qsData.m_num[4]==1 && m_qsData.m_num[5]==0
				&& m_qsData.m_num[6]==0 && m_qsData.m_num[7]==0){
				m_ok = true;
				m_scene.ClearSePlay();
				m_timer = 0;
				m_scene.ClickNG(true);
			}
		}
	}
}

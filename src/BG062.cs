/*
 * Runs a selection puzzle over text fields, checking slots 0 to 2, with the data built from the
 * four labels in m_num. It accepts an answer only when the GLASS_WATER, BG021_ITEM2, BG051_ITEM
 * and BG046_SET_ITEM flags are all set. On success, Update removes the KABIN, POD and GLASS_WATER
 * items, sets BG062_CLEAR and goes to background 25.
 */
using UnityEngine;
using UnityEngine.UI;

public class BG062 : QuizBG
{
	private bool m_ok;
	private float m_timer;
	public UnityEngine.UI.Text[] m_text;
	private QuizSelectData m_qsData;
	private string[] m_num = {"0.5","1.0","1.5","1.7"};
	public override void StartDraw()
	{
		base.StartDraw();

		if(m_qsData==null){
			m_qsData = new QuizSelectData(m_text,m_num);
		}

		m_qsData.Reset();
	}
	public new void Update()
	{
		base.Update();

		if(m_ok){
			m_timer+=Time.deltaTime;
			if(m_timer>=1.0f){
				m_scene.UnsetItemList(GameMainScene.ITEM_ID.ITEM_ID_KABIN);
				m_scene.UnsetItemList(GameMainScene.ITEM_ID.ITEM_ID_POD);
				m_scene.UnsetItemList(GameMainScene.ITEM_ID.ITEM_ID_GLASS_WATER);
				GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_BG062_CLEAR);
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
		if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_GLASS_WATER) && GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG021_ITEM2)
			&& GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG051_ITEM) && GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG046_SET_ITEM)){
			// The target is 0,3,2. BG051 and BG053 call NumberReset when they set one of the
			// required flags.
			if(m_qsData.m_num[0]==0 && m_qsData.m_num[1]==3 && m_qsData.m_num[2]==2){
				m_ok = true;
				m_scene.ClearSePlay();
				m_timer = 0;
				m_scene.ClickNG(true);
			}
		}
	}
}

/*
 * Holds two switch states that BG015 reads through the getters. m_onOff toggles on click 1.
 * m_circle cycles through m_circleSwitch, but only once the switch item is placed. Both states
 * live only in these fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class BG014 : QuizBG
{
	public GameObject m_onOffSwitch;
	public GameObject[] m_circleSwitch;
	public BG018 m_bg;
	private bool m_onOff;
	private int m_circle;

	public bool GetOnOff()
	{
		return m_onOff;
	}

	public int GetCircle()
	{
		return m_circle;
	}

	//================================================================================
	// 初期化型
	//================================================================================
	public override void StartDraw()
	{
		base.StartDraw();
		m_onOffSwitch.SetActive(m_onOff);
		for(int i=0;i<m_circleSwitch.Length;i++)
		{
			m_circleSwitch[i].SetActive(false);
		}
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG014_SET_ITEM ) == true )
		{
			// m_circle must stay below m_circleSwitch.Length; OnClick wraps it.
			m_circleSwitch[m_circle].SetActive(true);
		}
	}

	public void OnClick( int no )
	{
		switch( no )
		{
		case 0:
			if( m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_SWITCH )
			{
				m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_SWITCH_NO);
				GlobalData.SetFlag( GlobalData.FLAG_ID.FLAG_ID_BG014_SET_ITEM );
				m_scene.UnsetItemList(GameMainScene.ITEM_ID.ITEM_ID_SWITCH);
				// Placing the switch resets BG018's numbers and shows the current position.
				m_bg.NumberReset();
				m_circleSwitch[m_circle].SetActive(true);
				m_scene.StartGameSave();
				return;
			}
			else if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG014_SET_ITEM ) == true )
			{
				m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_SWITCH_NO);
				m_circleSwitch[m_circle].SetActive(false);
				m_circle++;
				// Wraps around: with three positions, m_circle goes 0, 1, 2, 0.
				if( m_circle >= m_circleSwitch.Length ){ m_circle = 0; }
				m_circleSwitch[m_circle].SetActive(true);
				return;
			}
			else
			{
				SetInfoText(106);
			}
			break;
		case 1:
			m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_SWITCH_NO);
			m_onOff = !m_onOff;
			m_onOffSwitch.SetActive(m_onOff);
			// Toggling returns early, so only the switch sound plays.
			return;
		}
		m_scene.KetteiSePlay();
	}
}

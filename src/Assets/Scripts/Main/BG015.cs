/*
 * Mirrors BG014's switches. The lamp follows the on/off state, and only the light matching the
 * circle index is lit. Clicks 0 and 1 open backgrounds 16 and 17 unless a blocking flag is set;
 * FLAG_ID_CLEAR decides which flag that is.
 */
using UnityEngine;
using UnityEngine.UI;

public class BG015 : QuizBG
{
	public GameObject m_lightP;
	public GameObject[] m_light;
	public BG014 m_bg;

	//================================================================================
	// 初期化型
	//================================================================================
	public override void StartDraw()
	{
		base.StartDraw();
		m_lightP.SetActive(m_bg.GetOnOff());
		int circle = m_bg.GetCircle();
		for(int i=0;i<m_light.Length;i++)
		{
			// If circle is beyond m_light's length, every light stays off.
			m_light[i].SetActive(( i == circle ));
		}
	}

	public void OnClick(int no)
	{
		switch( no )
		{
		case 0:
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) == false )
			{
				// Blocked routes return early and skip the decision sound.
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG004_CLEAR ) == true ){ return; }
			}
			else
			{
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG016_ITEM ) == true ){ return; }
			}
			m_scene.ChangeBG(16);
			break;
		case 1:
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) == false )
			{
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG017_CENTER_ITEM ) == true ){ return; }
			}
			else
			{
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG017_CENTER_ITEM2 ) == true ){ return; }
			}
			m_scene.ChangeBG(17);
			break;
		}
		m_scene.KetteiSePlay();
	}
}

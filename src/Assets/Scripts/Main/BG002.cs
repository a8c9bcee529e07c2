/*
 * Hub scene. Click 0 either uses the chair item or, once the chair is placed, opens background 7.
 * Clicks 1-5 open other backgrounds unless a flag for that route is already set. For cases 2-5,
 * FLAG_ID_CLEAR decides which flag blocks the route. Handled clicks end with the decision sound,
 * but early returns skip it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BG002 : QuizBG
{
	public GameObject m_chair;
	public BG054 m_bg;

	//================================================================================
	// 初期化型
	//================================================================================
	public override void StartDraw()
	{
		base.StartDraw();
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG002_SET_ITEM ) == true )
		{
			// The chair stays visible on each redraw once the placement flag is set.
			SetDrawObject(m_chair);
		}
	}

	public void OnClick(int no)
	{
		switch( no )
		{
		case 0:
			if( m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_CHAIR )
			{
				// Using the chair starts an item use that sets FLAG_ID_BG002_SET_ITEM and targets
				// m_bg.
				m_scene.ClickNG(true);
				StartUseItem(new UseItem("Start" , GameMainScene.ITEM_ID.ITEM_ID_CHAIR , GlobalData.FLAG_ID.FLAG_ID_BG002_SET_ITEM , 0 , m_bg , 0, true));
			}
			else if ( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG002_SET_ITEM ) == false )
			{
				SetInfoText(101);
			}
			else
			{
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG054_CLEAR ) == true )
				{
					// The route is closed once BG054 is cleared; returning here also skips the
					// decision sound.
					return;
				}
				m_scene.ChangeBG(7);
			}
			break;
		case 1:
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG056_CLEAR ) == true )
			{
				return;
			}
			m_scene.ChangeBG(6);
			break;
		case 2:
			// Example: for case 2 before clear, BG030_CLEAR blocks the route; after clear,
			// BG056_CLEAR2 blocks it.
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) == false )
			{
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG030_CLEAR ) == true )
				{
					return;
				}
			}
			else
			{
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG056_CLEAR2 ) == true )
				{
					return;
				}
			}
			m_scene.ChangeBG(5);
			break;
		case 3:
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) == false )
			{
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG060_CLEAR ) == true )
				{
					return;
				}
			}
			else
			{
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG060_CLEAR2 ) == true )
				{
					return;
				}
			}
			m_scene.ChangeBG(1);
			break;
		case 4:
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) == false )
			{
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG003_ITEM ) == true )
				{
					return;
				}
			}
			else
			{
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG003_ITEM2 ) == true )
				{
					return;
				}
			}
			m_scene.ChangeBG(3);
			break;
		case 5:
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) == false )
			{
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG056_CLEAR ) == true )
				{
					return;
				}
			}
			else
			{
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG063_CLEAR ) == true )
				{
					return;
				}
			}
			m_scene.ChangeBG(8);
			break;
		}
		// Reached only through a break; every blocked route has already returned.
		m_scene.KetteiSePlay();
	}
}

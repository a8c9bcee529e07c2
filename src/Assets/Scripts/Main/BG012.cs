/*
 * An area with two exits. StartDraw shows m_switch once BG014_SET_ITEM is set. It shows m_door
 * directly if BG012_CLEAR is set; otherwise, when BG013_SET_ITEM is set, it plays the door sound
 * and starts a use-item sequence that passes BG012_CLEAR. Exit 0 leads to scene 13 or 36 depending
 * on BG012_CLEAR, and exit 1 leads to scene 14.
 */
using UnityEngine;
using UnityEngine.UI;

public class BG012 : QuizBG
{
	public GameObject m_door;
	public GameObject m_switch;

	//================================================================================
	// 初期化型
	//================================================================================
	public override void StartDraw()
	{
		base.StartDraw();
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG014_SET_ITEM ) == true )
		{
			m_switch.SetActive(true);
		}
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG012_CLEAR ) == true )
		{
			SetDrawObject(m_door);
		}
		else
		{
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG013_SET_ITEM ) == true )
			{
				m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_DOOR_OPEN_NO);
				// The flag passed here is BG012_CLEAR, so later visits take the SetDrawObject
				// branch above.
				StartUseItem(new UseItem("Start" , GameMainScene.ITEM_ID.ITEM_ID_NON , GlobalData.FLAG_ID.FLAG_ID_BG012_CLEAR , 0 , null , 0.5f, true));
			}
		}
	}

	public void OnClick(int no)
	{
		switch( no )
		{
		case 0:
			// Before the clear, exit 0 closes once BG062_CLEAR is set.
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) == false )
			{
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG062_CLEAR ) == true ){ return; }
			}
			else
			{
				// After the clear, exit 0 closes only when all seven nested flags are set; any
				// single missing flag keeps it open.
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG019_CLEAR2 ) == true )
				{
					if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG041_ITEM ) == true )
					{
						if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG049_ITEM ) == true )
						{
							if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG004_CLEAR2 ) == true )
							{
								if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG030_CLEAR2 ) == true )
								{
									if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG044_BOTTOM_ITEM2 ) == true )
									{
										if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG044_TOP_L_ITEM2 ) == true )
										{
											return;
										}
									}
								}
							}
						}
					}
				}
			}
			// The same exit leads to scene 13 until BG012_CLEAR is set, then to scene 36.
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG012_CLEAR ) == false )
			{
				m_scene.ChangeBG(13);
			}
			else
			{
				m_scene.ChangeBG(36);
			}
			break;
		case 1:
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG018_CLEAR ) == true )
			{
				return;
			}
			m_scene.ChangeBG(14);
			break;
		}
		m_scene.KetteiSePlay();
	}
}

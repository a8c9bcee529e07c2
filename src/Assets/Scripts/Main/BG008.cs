/*
 * A room with three exits whose state follows global flags. StartDraw shows m_huku after the clear
 * and hides m_paper once BG011_ITEM is held. It removes m_door after SCRIPT_002, or opens the door
 * when BG009_SET_ITEM is set. When that door-opening use-item sequence ends, script 2 starts.
 * OnClick maps each exit to a scene index and refuses it based on progress flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class BG008 : QuizBG
{
	public GameObject m_door;
	public GameObject m_paper;
	public GameObject m_huku;

	//================================================================================
	// 初期化型
	//================================================================================
	public override void StartDraw()
	{
		base.StartDraw();
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) == true )
		{
			m_huku.SetActive(true);
		}
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG011_ITEM ) == true )
		{
			m_paper.SetActive(false);
		}
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_SCRIPT_002 ) == true )
		{
			m_door.SetActive(false);
		}
		else
		{
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG009_SET_ITEM ) == true )
			{
				m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_DOOR_OPEN_NO);
				// No item or flag is passed, so this step only plays the "Start" sequence;
				// UseItemEndFunc then runs script 2.
				StartUseItem(new UseItem("Start" , GameMainScene.ITEM_ID.ITEM_ID_NON , GlobalData.FLAG_ID.FLAG_ID_NON , 0 , null , 0.5f, true));
            }
		}
	}

	//================================================================================
	// 通常処理
	//================================================================================
	protected override void UseItemEndFunc()
	{
		m_scene.StartScript(2);
	}

	public void OnClick(int no)
	{
		switch( no )
		{
		// Exit 0 is open only before BG009_SET_ITEM is set; exits 1 and 2 need that flag.
		case 0:
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG009_SET_ITEM ) == true )
			{
				return;
			}
			m_scene.ChangeBG(9);
			break;
		case 1:
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG009_SET_ITEM ) == false )
			{
				return;
			}
			// Exit 1 closes once that playthrough's puzzle is solved: BG061 before the clear,
			// BG063 after it.
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) == false )
			{
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG061_CLEAR ) == true ){ return; }
			}
			else
			{
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG063_CLEAR ) == true ){ return; }
			}
			m_scene.ChangeBG(10);
			break;
		case 2:
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG009_SET_ITEM ) == false )
			{
				return;
			}
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG056_CLEAR ) == true ){ return; }
			m_scene.ChangeBG(11);
			break;
		}
		// Any refused exit returns before this sound. A no outside 0 to 2 changes no scene but
		// still plays it.
		m_scene.KetteiSePlay();
	}
}

/*
 * A drawer scene driven by a HikidashiData whose behavior depends on the game-wide clear flag.
 * Each playthrough uses its own open flag and item flag, and its own item object and item ID.
 * StartDraw resets the drawer, closes m_huta and hides the item that belongs to the other
 * playthrough. It asks for an automatic open when the matching BG004 puzzle is cleared but its
 * drawer has not yet been opened. Update and OnClick pass the open flag for the current
 * playthrough to m_hikidashi.
 */
using UnityEngine;
using UnityEngine.UI;

public class BG003 : QuizBG
{
	public GameObject m_huta;
	public GameObject m_item;
	public GameObject m_item2;
	protected HikidashiData m_hikidashi = new HikidashiData();

	//================================================================================
	// 初期化型
	//================================================================================
	public override void StartDraw()
	{
		base.StartDraw();
		m_hikidashi.Reset();
		m_huta.SetActive(false);
		// Only the item for the current playthrough stays visible: m_item before the clear,
		// m_item2 after it.
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) == true )
		{
			m_item.SetActive(false);
		}
		else
		{
			m_item2.SetActive(false);
		}
		//自動で開く系
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG004_CLEAR ) && !GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG003_OPEN ) )
		{
			m_hikidashi.SetAutoOpen(1);
		}
		// Both checks request the same auto-open; at most one applies, because each pairs a
		// playthrough's BG004 clear with that playthrough's open flag.
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG004_CLEAR2 ) && !GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG003_OPEN2 ) )
		{
			m_hikidashi.SetAutoOpen(1);
		}
	}

	// Update is called once per frame
	public void Update () {
		base.Update();
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) == true )
		{
			m_hikidashi.Update(m_scene , m_huta , GlobalData.FLAG_ID.FLAG_ID_BG003_OPEN2 , GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO);
		}
		else
		{
			m_hikidashi.Update(m_scene , m_huta , GlobalData.FLAG_ID.FLAG_ID_BG003_OPEN , GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO);
		}
	}

	public void OnClick()
	{
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) == true )
		{
			if( m_hikidashi.Hikidashi( m_scene , 1 , GlobalData.FLAG_ID.FLAG_ID_BG003_ITEM2 , GlobalData.FLAG_ID.FLAG_ID_BG003_OPEN2 , m_item2 , m_huta , GameMainScene.ITEM_ID.ITEM_ID_CARD , GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO , GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO , GameMainScene.ITEM_ID.ITEM_ID_NON , 4 , null , null ) == false )
			{
				return;
			}
		}
		else
		{
			// The pre-clear call passes ITEM_ID_DRIVER_BOU in two argument slots, where the
			// cleared call passes ITEM_ID_CARD and ITEM_ID_NON.
			if( m_hikidashi.Hikidashi( m_scene , 1 , GlobalData.FLAG_ID.FLAG_ID_BG003_ITEM , GlobalData.FLAG_ID.FLAG_ID_BG003_OPEN , m_item , m_huta , GameMainScene.ITEM_ID.ITEM_ID_DRIVER_BOU , GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO , GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO , GameMainScene.ITEM_ID.ITEM_ID_DRIVER_BOU , 4 , null , null ) == false )
			{
				return;
			}
		}
		// Reached only when Hikidashi returns true; a false result returns early without this
		// sound.
		m_scene.KetteiSePlay();
	}
}

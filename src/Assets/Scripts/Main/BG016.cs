/*
 * After the game-wide clear, a bed scene runs a HikidashiData that holds a card. StartDraw resets
 * it and hides m_bed. Before the clear, OnClick does nothing. After it, the first click while the
 * drawer is open plays the "Start" sequence and sets m_cape. Until then each click shows info text
 * 115 and tries the drawer. Once m_cape is set, clicks go straight to the drawer.
 */
using UnityEngine;
using UnityEngine.UI;

public class BG016 : QuizBG
{
	public GameObject m_bed;
	public GameObject m_card;
	protected HikidashiData m_hikidashi = new HikidashiData();
	/// <summary>
	/// Stays true for the life of this component, because StartDraw does not clear it.
	/// </summary>
	private bool m_cape;

	//================================================================================
	// 初期化型
	//================================================================================
	public override void StartDraw()
	{
		base.StartDraw();
		m_hikidashi.Reset();
		m_bed.SetActive(false);

	}

	public void OnClick()
	{
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) == false ){ return; }
		if( m_cape == false )
		{
			if( m_hikidashi.IsOpen() )
			{
				m_scene.SetInfoText(116,0.0f);
				// Clicks are blocked while the "Start" sequence runs.
				m_scene.ClickNG(true);
				StartUseItem(new UseItem("Start" , GameMainScene.ITEM_ID.ITEM_ID_NON , GlobalData.FLAG_ID.FLAG_ID_NON , 0 , null , 0f, true));
				m_cape = true;
			}
			else
			{
				m_scene.SetInfoText(115,0.0f);
				// FLAG_ID_CLEAR is passed in the argument slot where BG003 passes its open flag.
				if( m_hikidashi.Hikidashi( m_scene , 1 , GlobalData.FLAG_ID.FLAG_ID_BG016_ITEM , GlobalData.FLAG_ID.FLAG_ID_CLEAR , m_card , m_bed , GameMainScene.ITEM_ID.ITEM_ID_CARD , GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO , GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO , GameMainScene.ITEM_ID.ITEM_ID_NON , 0 , null , null ) == false ){ return; }
			}
		}
		else
		{
			if( m_hikidashi.Hikidashi( m_scene , 1 , GlobalData.FLAG_ID.FLAG_ID_BG016_ITEM , GlobalData.FLAG_ID.FLAG_ID_CLEAR , m_card , m_bed , GameMainScene.ITEM_ID.ITEM_ID_CARD , GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO , GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO , GameMainScene.ITEM_ID.ITEM_ID_NON , 0 , null , null ) == false ){ return; }
		}
		m_scene.KetteiSePlay();
	}
}

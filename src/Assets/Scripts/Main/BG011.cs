/*
 * Gives the paper item once. A click while FLAG_ID_BG011_ITEM is unset hands the item over through
 * HikidashiData.GetItem, then resets BG001's numbers. StartDraw hides the object after the flag is
 * set.
 */
using UnityEngine;
using UnityEngine.UI;

public class BG011 : QuizBG
{
	public GameObject m_item;
	public BG001 m_bg;

	//================================================================================
	// 初期化型
	//================================================================================
	public override void StartDraw()
	{
		base.StartDraw();
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG011_ITEM ) == true ){ m_item.SetActive(false); }
	}

	public void OnClick()
	{
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG011_ITEM ) == false )
		{
			HikidashiData.GetItem( m_scene , GlobalData.FLAG_ID.FLAG_ID_BG011_ITEM , m_item , GameMainScene.ITEM_ID.ITEM_ID_PAPER , GameMainScene.ITEM_ID.ITEM_ID_PAPER );
			m_bg.NumberReset();
			m_scene.KetteiSePlay();
		}
	}
}

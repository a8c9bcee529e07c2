/*
 * StartDraw turns m_item on when FLAG_ID_CLEAR is set, and never turns it off.
 */
using UnityEngine;
using UnityEngine.UI;

public class BG010 : QuizBG
{
	public GameObject m_item;

	//================================================================================
	// 初期化型
	//================================================================================
	public override void StartDraw()
	{
		base.StartDraw();
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) == true )
		{
			m_item.SetActive(true);
		}
	}
}

/*
 * Lock that accepts KEY1. Using it plays the key sound and starts an item use that sets
 * FLAG_ID_BG009_SET_ITEM, passing 8, m_bg and 0.5f. Any other item shows info 105. The decision
 * sound plays in both cases.
 */
using UnityEngine;
using UnityEngine.UI;

public class BG009 : QuizBG
{
	public BG061 m_bg;

	//================================================================================
	// 初期化型
	//================================================================================
	public override void StartDraw()
	{
		base.StartDraw();
	}

	public void OnClick()
	{
		if( m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_KEY1 ){
			m_scene.ClickNG(true);
			m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_KEY_NO);
			StartUseItem(new UseItem("Start" , GameMainScene.ITEM_ID.ITEM_ID_KEY1 , GlobalData.FLAG_ID.FLAG_ID_BG009_SET_ITEM , 8 , m_bg , 0.5f, false));
		}
		else
		{
			SetInfoText(105);
		}
		m_scene.KetteiSePlay();
	}
}

/*
 * Lock that accepts KEY2. It sets FLAG_ID_BG013_SET_ITEM through an item use with 12 and no target
 * background. Other items show info 105, and the decision sound always plays.
 */
using UnityEngine;
using UnityEngine.UI;

public class BG013 : QuizBG
{

	//================================================================================
	// 初期化型
	//================================================================================
	public override void StartDraw()
	{
		base.StartDraw();
	}

	public void OnClick()
	{
		if( m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_KEY2 ){
			m_scene.ClickNG(true);
			m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_KEY_NO);
			StartUseItem(new UseItem("Start" , GameMainScene.ITEM_ID.ITEM_ID_KEY2 , GlobalData.FLAG_ID.FLAG_ID_BG013_SET_ITEM , 12 , null , 0.5f, false));
		}
		else
		{
			SetInfoText(105);
		}
		m_scene.KetteiSePlay();
	}
}

/*
 * Shows a scene with a cutting spot and two arrows. After CLEAR, using KANANOKO on the spot sets
 * BG057_SET_ITEM. That flag draws m_sen here, and BG047, passed as the UseItem target, requires it
 * for its second-round answer.
 */
using UnityEngine;
using UnityEngine.UI;

public class BG057 : QuizBG
{
	public GameObject m_sen;
	public BG047 m_bg;
	public override void StartDraw()
	{
		base.StartDraw();

		if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG057_SET_ITEM)){
			SetDrawObject(m_sen);
		}
	}
    public void OnClick(int no)
	{
		switch(no){
			case 0://糸がけ
				if(!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)){return;}
				if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG057_SET_ITEM)){return;}
				// Any other selected item shows info text 113.
				if(m_scene.GetSelectItem()==GameMainScene.ITEM_ID.ITEM_ID_KANANOKO){
					m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_NOKOGIRI_NO);
					m_scene.ClickNG(true);
					StartUseItem(new UseItem("Start", GameMainScene.ITEM_ID.ITEM_ID_KANANOKO, GlobalData.FLAG_ID.FLAG_ID_BG057_SET_ITEM, 0, m_bg));
				}else{
					SetInfoText(113);
				}
				break;
			case 1://左矢印
				m_scene.ChangeBG(58);
				break;
			case 2://右矢印
				m_scene.ChangeBG(59);
				break;
		}
		m_scene.KetteiSePlay();
	}
}

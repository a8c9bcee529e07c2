/*
 * Handles a scene with a pickup item, a planter that takes the flower item, a back arrow and a
 * book. Flags decide what is drawn: the item is hidden once taken. After CLEAR the flower group is
 * shown, and each flower is drawn through SetDrawObject once the planter flag is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class BG051 : QuizBG
{
	public GameObject m_item;//ポットアイテム
	public GameObject m_flowerAll;
	public GameObject[] m_flower;
	public BG062 m_bg;
	public BG030 m_bg2;
	public override void StartDraw()
	{
		base.StartDraw();

		if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG051_ITEM)){
			m_item.SetActive(false);
		}
		if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
			m_flowerAll.SetActive(true);
			if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG051_SET_ITEM)){
				for(int i=0;i<m_flower.Length;i++){
					SetDrawObject(m_flower[i]);
				}
			}
		}
	}
    public void OnClick(int no)
	{
		switch(no){
			case 0://ポットアイテム
			// Taking the item also resets the linked BG062 puzzle, whose answer check requires
			// BG051_ITEM.
			if(!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG051_ITEM)){
					HikidashiData.GetItem(m_scene, GlobalData.FLAG_ID.FLAG_ID_BG051_ITEM, m_item, GameMainScene.ITEM_ID.ITEM_ID_POD, GameMainScene.ITEM_ID.ITEM_ID_POD);
					m_bg.NumberReset();
				}else{return;}
				break;
			case 1://植木鉢
				if(!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG051_SET_ITEM)){
					// Only the FLOWER item works here, and BG030 is passed as the UseItem target.
					// Any other item shows info text 110.
					if(m_scene.GetSelectItem()==GameMainScene.ITEM_ID.ITEM_ID_FLOWER){
						m_scene.ClickNG(true);
						StartUseItem(new UseItem("Start", GameMainScene.ITEM_ID.ITEM_ID_FLOWER, GlobalData.FLAG_ID.FLAG_ID_BG051_SET_ITEM, 0, m_bg2));
					}else{
						SetInfoText(110);
					}
				}else{return;}
				break;
			case 2://戻る
				m_scene.ChangeBG(21);
				break;
			case 3://本
				// Once BG048 is cleared the book no longer opens, and no sound plays.
				if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG048_CLEAR)){
	                return;
	            }
				m_scene.StartDetailWindow(GameMainScene.ITEM_ID.ITEM_ID_BOOK1);
				break;
		}
		// Cases that return skip this sound. A number matching no case still plays it.
		m_scene.KetteiSePlay();
	}
}

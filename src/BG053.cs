/*
 * Drives a watering scene in stages kept in flags. Using PENCHI hides m_waiyaa and sets
 * BG053_SET_ITEM, and solving the puzzle at background 54 sets BG054_CLEAR. The next draw here
 * then plays a sound and runs the Start2 step that sets BG053_CLEAR. After that, clicking the tap
 * with the glass swaps it for GLASS_WATER and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class BG053 : QuizBG
{
	public GameObject m_waiyaa;
	public GameObject m_water;

	public BG062 m_bg;

	public override void StartDraw()
	{
		base.StartDraw();

		if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG053_SET_ITEM)){
			m_waiyaa.SetActive(false);
		}

		// BG053_CLEAR is tested first, so Start2 runs only on the first draw after BG054 is
		// solved. Later draws just show the water.
		if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG053_CLEAR)){
			SetDrawObject(m_water);
		}else if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG054_CLEAR)){
				m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_BATH_NO);
				StartUseItem(new UseItem("Start2", default(GameMainScene.ITEM_ID), GlobalData.FLAG_ID.FLAG_ID_BG053_CLEAR));
		}
	}
	public void OnClick(int no)
	{
		switch(no){
			case 0://ジョウロ
				if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG054_CLEAR)){
	                return;
	            }
				// Once BG053_SET_ITEM is set, the click opens the puzzle at background 54. Before
				// that, only PENCHI is accepted.
				if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG053_SET_ITEM)){
					m_scene.ChangeBG(54);
				}else{
					if(m_scene.GetSelectItem()==GameMainScene.ITEM_ID.ITEM_ID_PENCHI){
						m_scene.ClickNG(true);
						m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_WAIYAA_NO);
						StartUseItem(new UseItem("Start", GameMainScene.ITEM_ID.ITEM_ID_PENCHI, GlobalData.FLAG_ID.FLAG_ID_BG053_SET_ITEM));
						// This return skips the confirm sound, since the wire sound was already
						// played above.
						return;
					}else{
						SetInfoText(111);
					}
				}
				break;
			case 1://蛇口
				if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG053_CLEAR)){
					if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_GLASS_WATER)){
		                return;
		            }
					if(m_scene.GetSelectItem()==GameMainScene.ITEM_ID.ITEM_ID_GLASS){
						GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_GLASS_WATER);
						m_scene.UnsetItemList(GameMainScene.ITEM_ID.ITEM_ID_GLASS);
						m_scene.SetItemList(GameMainScene.ITEM_ID.ITEM_ID_GLASS_WATER);
						m_scene.StartDetailWindow(GameMainScene.ITEM_ID.ITEM_ID_GLASS_WATER);
						// BG062's answer check requires GLASS_WATER, so its selection is reset
						// once that flag is set, and the game is then saved.
						m_bg.NumberReset();//組み合わせ変更
	            	    m_scene.StartGameSave();
					}else{
						SetInfoText(112);
					}
				}else{return;}
				break;
		}
		m_scene.KetteiSePlay();
	}
}

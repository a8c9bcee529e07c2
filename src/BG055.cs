/*
 * Runs a drawer scene with two rounds, chosen by the CLEAR flag. The first round gives PENCHI from
 * m_item and the second gives the card from m_card, each with its own item flag and open flag.
 * StartDraw resets the drawer and hides the object the current round does not use. It queues an
 * automatic open when a BG056 clear flag is set but the matching open flag is not. Update passes
 * the round's open flag to the drawer helper every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class BG055 : QuizBG
{
	public GameObject m_huta;
	public GameObject m_item;
	public GameObject m_card;
	public override void StartDraw()
	{
		base.StartDraw();

		m_hikidashi.Reset();
		m_huta.SetActive(false);
		if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
			m_item.SetActive(false);
		}else{
			m_card.SetActive(false);
		}
		// Both checks call SetAutoOpen(1). They test separate flag pairs, so either one alone is
		// enough to trigger the automatic open.
		if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG056_CLEAR) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG055_OPEN)){
			m_hikidashi.SetAutoOpen(1);
		}
		if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG056_CLEAR2) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG055_OPEN2)){
			m_hikidashi.SetAutoOpen(1);
		}
	}
	public new void Update()
	{
		base.Update();

		// The open flag passed here matches the one OnClick passes for the same round and the one
		// StartDraw tests before auto-opening.
		if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
			m_hikidashi.Update(m_scene, m_huta, GlobalData.FLAG_ID.FLAG_ID_BG055_OPEN2, GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO);
		}else{
			m_hikidashi.Update(m_scene, m_huta, GlobalData.FLAG_ID.FLAG_ID_BG055_OPEN, GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO);
		}

	}

	protected HikidashiData m_hikidashi = new HikidashiData();
    public void OnClick(int no)
	{
		switch(no){
			case 0://引き出し
				if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
					if(!m_hikidashi.Hikidashi(
                        m_scene,
                        1,
						GlobalData.FLAG_ID.FLAG_ID_BG055_ITEM2,
						GlobalData.FLAG_ID.FLAG_ID_BG055_OPEN2,
						m_card,
						m_huta,
						GameMainScene.ITEM_ID.ITEM_ID_CARD,//取得アイテム
                        GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO,//開く音
                        GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO,//閉じる音
						default(GameMainScene.ITEM_ID),//チェックするアイテム
                        67,//吹出しのID
						null,//セットするアイテム
                        null //全部取ったら戻るBG
						)){return;}
				}else{
					// The first round passes PENCHI as the item to check and 56 as the id. The
					// second round passes no check item and 67.
					if(!m_hikidashi.Hikidashi(
                        m_scene,
                        1,
						GlobalData.FLAG_ID.FLAG_ID_BG055_ITEM,
						GlobalData.FLAG_ID.FLAG_ID_BG055_OPEN,
						m_item,
						m_huta,
						GameMainScene.ITEM_ID.ITEM_ID_PENCHI,//取得アイテム
						GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO,//開く音
                        GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO,//閉じる音
						GameMainScene.ITEM_ID.ITEM_ID_PENCHI,//チェックするアイテム
                        56,//吹出しのID
						null,//セットするアイテム
                        null //全部取ったら戻るBG
						)){return;}
				}
				break;
			case 1://戻る
			// Back is blocked once the current round's BG047 puzzle is solved. Otherwise it goes
			// to background 57.
			if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
				if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG047_CLEAR2)){
	                return;
				}
			}else{
				if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG047_CLEAR)){
	                return;
				}
			}
				m_scene.ChangeBG(57);
				break;
		}
		m_scene.KetteiSePlay();
	}
}

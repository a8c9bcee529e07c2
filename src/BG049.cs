/*
 * Shows a drawer that gives out the card item through HikidashiData, but only once CLEAR is set.
 * Each draw resets the drawer helper and hides m_pan.
 */
using UnityEngine;
using UnityEngine.UI;

public class BG049 : QuizBG
{
	public GameObject m_pan;
	public GameObject m_card;
	public override void StartDraw()
	{
		base.StartDraw();

		m_hikidashi.Reset();
		m_pan.SetActive(false);
	}

	protected HikidashiData m_hikidashi = new HikidashiData();
    public void OnClick()
	{
		// Before CLEAR the click does nothing and plays no sound. A false return from Hikidashi
		// also skips the confirm sound at the end.
		if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
			if(!m_hikidashi.Hikidashi(
                m_scene,
                1,
				GlobalData.FLAG_ID.FLAG_ID_BG049_ITEM,//取得フラグ
				GlobalData.FLAG_ID.FLAG_ID_CLEAR,//トリガーフラグ
				m_card,//引き出しの中のオブジェ
				m_pan,//引き出し本体
                GameMainScene.ITEM_ID.ITEM_ID_CARD,//取得アイテム
                GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO,//開く音
                GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO,//閉じる音
				default(GameMainScene.ITEM_ID),//チェックするアイテム
                0,//吹出しのID
				null,//セットするアイテム
                null //全部取ったら戻るBG
				)){return;}
		}else{
			return;
		}
		m_scene.KetteiSePlay();
	}
}

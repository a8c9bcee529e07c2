/*
 * Opens a detail window in place rather than changing background, showing ITEM_ID_NOTE2 when
 * FLAG_ID_CLEAR is set and ITEM_ID_NOTE otherwise.
 */
using UnityEngine;

/**
 * 追加背景031 左の段ボール、右
 */
public class BG031 : QuizBG
{
    /**
     * クリックされた時の処理
     * その場に出るやつ
     */
    public void OnClick()
    {
        if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR))
        {
            m_scene.StartDetailWindow(GameMainScene.ITEM_ID.ITEM_ID_NOTE2);
        }
        else
        {
            m_scene.StartDetailWindow(GameMainScene.ITEM_ID.ITEM_ID_NOTE);
        }
		m_scene.KetteiSePlay();
    }
}

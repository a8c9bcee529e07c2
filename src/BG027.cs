/*
 * Bolt spot that accepts the driver item. With the driver selected, it calls ClickNG(true), plays
 * a sound and starts a UseItem linking the driver to FLAG_ID_BG027_SET_ITEM, background 26 and the
 * linked BG019.
 */
using UnityEngine;

/**
 * 追加背景027 右の窓、下
 */
public class BG027 : QuizBG
{
    /** 画像 */
    public GameObject m_img;
    
    /** BG019参照 */
    public BG019 m_bg;

    /**
     * 出現時の処理
     */
    public override void StartDraw()
    {
        base.StartDraw();
        if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG027_SET_ITEM))
        {
			//ネジ対応済
			m_img.SetActive(false);
        }
    }
    
    /**
     * クリックされた時の処理
     */
    public void OnClick()
    {
        // Once the flag is set the spot does nothing, and StartDraw keeps m_img hidden.
        if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG027_SET_ITEM))
        {
			//ネジ済なので何もしない
	        return;
        }
		if (m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_DRIVER)
		{
			m_scene.ClickNG(true);
			//ドライバーを外す
        	m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_NEJI_NO);
			StartUseItem(new UseItem("Start", GameMainScene.ITEM_ID.ITEM_ID_DRIVER, GlobalData.FLAG_ID.FLAG_ID_BG027_SET_ITEM, 26, m_bg, 0.5f, true));
		}
		else
		{
			// Any other selected item shows info text 107.
			SetInfoText(107);
		}
        m_scene.KetteiSePlay();
    }
}

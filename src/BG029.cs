/*
 * Runs a single box lid through one HikidashiData. StartDraw closes the lid, hides the item that
 * belongs to the other lap, and queues an automatic opening once view 30's puzzle has been cleared
 * in the current lap. Update and OnClick choose between first-lap and second-lap flags according
 * to the game-clear flag.
 */
using UnityEngine;

/**
 * 追加背景029 左の段ボール、中
 */
public class BG029 : QuizBG
{
    /** 引き出し */
    protected HikidashiData m_hikidashi = new HikidashiData();

    /** フタ */
    public GameObject m_huta;

    /** アイテム */
    public GameObject m_item;

    /** アイテム2 */
    public GameObject m_item2;

    /**
     * 出現時の処理
     */
    public override void StartDraw()
    {
        base.StartDraw();
        // The HikidashiData is created with the field, so unlike in the drawer views, Update and
        // OnClick work even before StartDraw has run.
        m_hikidashi.Reset();
        m_huta.SetActive(false);   //閉じた状態
        if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR))
        {
            m_item.SetActive(false);   //クリア後は1周目のアイテムを隠す
        }
        else
        {
            m_item2.SetActive(false);   //クリア前は2周目のアイテムを隠す
        }
        //再開時自然と開く - BG030クリアの場合引き出し
        if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG030_CLEAR) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG029_OPEN))
        {
            // This fires only while the lid's open flag is still unset, so showing the view again
            // does not repeat the automatic opening.
            m_hikidashi.SetAutoOpen(1);
        }
        //再開時自然と開く - BG030クリアの場合引き出し
        if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG030_CLEAR2) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG029_OPEN2))
        {
            m_hikidashi.SetAutoOpen(1);
        }
    }

    /**
     * 毎フレーム処理
     */
    new public void Update()
    {
        base.Update();
        if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR))
        {
            m_hikidashi.Update(m_scene, m_huta, GlobalData.FLAG_ID.FLAG_ID_BG029_OPEN2, GLOBAL_SE_DEFINE.GLOBAL_SE_NON_NO);
        }
        else
        {
            m_hikidashi.Update(m_scene, m_huta, GlobalData.FLAG_ID.FLAG_ID_BG029_OPEN, GLOBAL_SE_DEFINE.GLOBAL_SE_NON_NO);
        }
    }

    /**
     * クリックされた時の処理
     */
    public void OnClick()
    {
        if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR))
        {
            // After clear the lid gives the card and passes 66 where the first-lap call passes 30.
            // A false result from either call skips the decision sound.
            if (!m_hikidashi.Hikidashi(m_scene, 1, GlobalData.FLAG_ID.FLAG_ID_BG029_ITEM2, GlobalData.FLAG_ID.FLAG_ID_BG029_OPEN2, m_item2, m_huta, GameMainScene.ITEM_ID.ITEM_ID_CARD, GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO, GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO, GameMainScene.ITEM_ID.ITEM_ID_NON, 66))
            {
                return;
            }
        }
        else if (!m_hikidashi.Hikidashi(m_scene, 1, GlobalData.FLAG_ID.FLAG_ID_BG029_ITEM, GlobalData.FLAG_ID.FLAG_ID_BG029_OPEN, m_item, m_huta, GameMainScene.ITEM_ID.ITEM_ID_KEY2, GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO, GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO, GameMainScene.ITEM_ID.ITEM_ID_KEY2, 30))
        {
            return;
        }
        m_scene.KetteiSePlay();
    }
}

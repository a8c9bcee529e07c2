/*
 * Shows m_img on display once FLAG_ID_CLEAR is set; nothing here hides it again.
 */
using UnityEngine;

/**
 * 追加背景back032 左段ボール左
 */
public class BG032 : QuizBG
{
    /** おまじないのやつ */
    public GameObject m_img;

    public override void StartDraw()
    {
        base.StartDraw();
        if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR))
        {
            m_img.SetActive(true);
        }
    }
}

/*
 * Curtain view that reacts only when FLAG_ID_CLEAR is set: slot 0 toggles m_makura, and slot 1
 * leads to background 24 only while m_makura is visible, which it never is on entry.
 */
using UnityEngine;

/**
 * 追加背景023 カーテン左
 */
public class BG023 : QuizBG
{
    public GameObject m_makura;

    /**
     * 出現時の処理
     */
    public override void StartDraw()
    {
        base.StartDraw();
        m_makura.SetActive(false);
    }

    /**
     * クリックされた時の処理
     */
    public void OnClick(int no)
    {
        if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR))
        {
            switch (no)
            {
                case 0:
                    // A second click hides it again, which blocks slot 1.
                    m_makura.SetActive(!m_makura.activeSelf);
                    break;
                case 1:
                    if (m_makura.activeSelf)
                    {
                        m_scene.ChangeBG(24);
                    }
                    break;
            }
            m_scene.KetteiSePlay();
        }
    }
}

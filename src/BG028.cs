/*
 * Sends clicks on a box view to backgrounds 33, 32, 29 and 31 for slots 0 to 3. Slot 0 always
 * opens. Each other slot checks a flag chosen by FLAG_ID_CLEAR and returns silently when it is
 * set, so finished areas stop responding. The confirm sound plays only when no branch returned.
 */
using UnityEngine;

/**
 * 追加背景028 左の段ボール
 */
public class BG028 : QuizBG
{
    /** クリックされた時の処理
     * 0,1,2,3 そのまま
     */
    public void OnClick(int no)
    {
        switch (no)
        {
            case 0:
                m_scene.ChangeBG(33);
                break;
            case 1:
                // Slots 1 and 3 share FLAG_ID_BG001_CLEAR2 in the cleared state but differ
                // otherwise: slot 1 uses FLAG_ID_BG048_CLEAR and slot 3 uses FLAG_ID_BG001_CLEAR.
                if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR))
                {
                    if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG001_CLEAR2))
                    {
                        return;
                    }
                }
                else if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG048_CLEAR))
                {
                    return;
                }
                m_scene.ChangeBG(32);
                break;
            case 2:
                if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR))
                {
                    // Example: uncleared with FLAG_ID_BG029_ITEM set, slot 2 does nothing;
                    // FLAG_ID_BG029_ITEM2 is checked only when FLAG_ID_CLEAR is set.
                    if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG029_ITEM2))
                    {
                        return;
                    }
                }
                else if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG029_ITEM))
                {
                    return;
                }
                m_scene.ChangeBG(29);
                break;
            case 3:
                if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR))
                {
                    if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG001_CLEAR2))
                    {
                        return;
                    }
                }
                else if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG001_CLEAR))
                {
                    return;
                }
                m_scene.ChangeBG(31);
                break;
        }
        m_scene.KetteiSePlay();
    }
}

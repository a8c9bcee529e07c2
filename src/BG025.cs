/*
 * Runs the centre three-drawer view with the same per-drawer HikidashiData scheme as the
 * right-hand view. StartDraw shuts every drawer, shows cards instead of items in the top two
 * drawers once the game-clear flag is set, and queues automatic openings for drawers whose linked
 * puzzle view has been cleared. Update advances each drawer with the open flag of the current lap.
 * OnClick opens the clicked drawer, shuts the others and plays the decision sound unless Hikidashi
 * returns false. Before clear all three drawers respond; after clear the bottom drawer stays shut.
 */
using UnityEngine;

/**
 * 追加背景025 中央
 */
public class BG025 : QuizBG
{
    /** 引き出し */
    public GameObject[] m_hikidashi;

    /** 引き出しアイテム */
    public GameObject[] m_hikidashiItem;

    /** 引き出しID */
    protected HikidashiData[] m_hikidashiData;

    /** 引き出しカード */
    public GameObject[] m_hikidashiCard;

    /**
     * 出現時の処理
     */
    public override void StartDraw()
    {
        base.StartDraw();
        // The drawer state is created once and reused on later appearances. Until this runs,
        // Update and OnClick do nothing.
        if (m_hikidashiData == null)
        {
            m_hikidashiData = new HikidashiData[m_hikidashi.Length];
        }
        for (int i = 0; i < m_hikidashi.Length; ++i)
        {
            if (m_hikidashiData[i] == null)
            {
                m_hikidashiData[i] = new HikidashiData();
            }
            m_hikidashiData[i].Reset();
            m_hikidashi[i].SetActive(false);    //引き出しは閉じたまま
        }
        // Only drawers 0 and 1 have cards, which matches the post-clear branches below: they never
        // open drawer 2.
        bool clear = GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR);
        m_hikidashiItem[0].SetActive(!clear);
        m_hikidashiCard[0].SetActive(clear);
        m_hikidashiItem[1].SetActive(!clear);
        m_hikidashiCard[1].SetActive(clear);
        //再開時自然と開く - BG060クリアの場合上引き出し
        if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG060_CLEAR) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG025_TOP_OPEN))
        {
            // A first-lap auto-open fires only while the linked clear flag is set and the drawer's
            // open flag is still unset. The argument is the drawer index plus one, as OnClick
            // passes 1 + i.
            m_hikidashiData[0].SetAutoOpen(1);
        }
        //再開時自然と開く - BG061クリアの場合中の引き出し
        if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG061_CLEAR) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG025_CENTER_OPEN))
        {
            m_hikidashiData[1].SetAutoOpen(2);
        }
        //再開時自然と開く - BG062クリアの場合下引き出し
        if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG062_CLEAR) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG025_BOTTOM_OPEN))
        {
            m_hikidashiData[2].SetAutoOpen(3);
        }
        //再開時自然と開く - BG060クリアの場合上引き出し
        if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG060_CLEAR2) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG025_TOP_OPEN2))
        {
            // Second-lap auto-opens use the ...2 flags. The top drawer again follows view 60,
            // while the centre drawer follows view 63 instead of 61, matching the post-clear
            // nextBG values in OnClick.
            m_hikidashiData[0].SetAutoOpen(1);
        }
        //再開時自然と開く - BG063クリアの場合中の引き出し
        if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG063_CLEAR) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG025_CENTER_OPEN2))
        {
            m_hikidashiData[1].SetAutoOpen(2);
        }
    }

    /**
     * 毎フレーム処理
     */
    new public void Update()
    {
        base.Update();
        if (m_hikidashiData != null)
        {
            if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR))
            {
                // After clear the bottom drawer is not advanced at all.
                m_hikidashiData[0].Update(m_scene, m_hikidashi[0], GlobalData.FLAG_ID.FLAG_ID_BG025_TOP_OPEN2, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO);
                m_hikidashiData[1].Update(m_scene, m_hikidashi[1], GlobalData.FLAG_ID.FLAG_ID_BG025_CENTER_OPEN2, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO);
            }
            else
            {
                GlobalData.FLAG_ID[] flag = new GlobalData.FLAG_ID[]
                {
                    GlobalData.FLAG_ID.FLAG_ID_BG025_TOP_OPEN,
                    GlobalData.FLAG_ID.FLAG_ID_BG025_CENTER_OPEN,
                    GlobalData.FLAG_ID.FLAG_ID_BG025_BOTTOM_OPEN,
                };
                for (int i = 0; i < m_hikidashiData.Length; ++i)
                {
                    m_hikidashiData[i].Update(m_scene, m_hikidashi[i], flag[i], GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO);
                }
            }
        }
    }
    /**
     * クリックされた時の処理
     */
    public void OnClick(int no)
    {
        if (m_hikidashiData != null)
        {
            if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR))
            {
                // This return comes before the loop, so the other drawers stay as they are and no
                // sound plays.
                if (no == 2)
                {
                    //下開かない
                    return;
                }
                // The loop visits every drawer, so drawer 2 is also reset and shut when drawer 0
                // or 1 is clicked. The two-entry flag array is indexed only when i == no, which is
                // 0 or 1 here.
                bool hikidashi = true;
                for (int i = 0; i < m_hikidashiData.Length; ++i)
                {
                    if (i == no)
                    {
                        GlobalData.FLAG_ID[] flag = new GlobalData.FLAG_ID[]
                        {
                            GlobalData.FLAG_ID.FLAG_ID_BG025_TOP_OPEN2,
                            GlobalData.FLAG_ID.FLAG_ID_BG025_CENTER_OPEN2,
                        };
                        int nextBG;
                        switch (no)
                        {
                            case 0:
                                nextBG = 60;
                                break;
                            case 1:
                                nextBG = 63;
                                break;
                            default:
                                return;
                        }
                        // Each drawer hands out a card, with ITEM_ID_NON in the slot where the
                        // pre-clear call repeats the item. The third argument is the open flag
                        // plus one; for example, a click on drawer 0 passes
                        // FLAG_ID_BG025_TOP_OPEN2 + 1. FLAG_ID must keep that ordering.
                        hikidashi = m_hikidashiData[i].Hikidashi(m_scene, 1 + i, (GlobalData.FLAG_ID)((int)flag[i] + 1), flag[i], m_hikidashiCard[i], m_hikidashi[i], GameMainScene.ITEM_ID.ITEM_ID_CARD, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_CLOSE_NO, GameMainScene.ITEM_ID.ITEM_ID_NON, nextBG);
                    }
                    else
                    {
                        m_hikidashiData[i].Reset();
                        m_hikidashi[i].SetActive(false);
                    }
                }
                if (!hikidashi)
                {
                    return;
                }
            }
            else
            {
                // If no matches none of the drawers, all of them are shut and the decision sound
                // still plays.
                bool hikidashi = true;
                for (int i = 0; i < m_hikidashiData.Length; ++i)
                {
                    if (i == no)
                    {
                        GlobalData.FLAG_ID[] flag = new GlobalData.FLAG_ID[]
                        {
                            GlobalData.FLAG_ID.FLAG_ID_BG025_TOP_OPEN,
                            GlobalData.FLAG_ID.FLAG_ID_BG025_CENTER_OPEN,
                            GlobalData.FLAG_ID.FLAG_ID_BG025_BOTTOM_OPEN,
                        };
                        GameMainScene.ITEM_ID item;
                        int nextBG;
                        // ITEM_ID_REMOCON pairs with view 60, ITEM_ID_DENCHI with 61 and
                        // ITEM_ID_KEY4 with 62. These are the views whose clear flags StartDraw
                        // checks for the top, centre and bottom drawers.
                        switch (no)
                        {
                            case 0:
                                item = GameMainScene.ITEM_ID.ITEM_ID_REMOCON;
                                nextBG = 60;
                                break;
                            case 1:
                                item = GameMainScene.ITEM_ID.ITEM_ID_DENCHI;
                                nextBG = 61;
                                break;
                            case 2:
                                item = GameMainScene.ITEM_ID.ITEM_ID_KEY4;
                                nextBG = 62;
                                break;
                            default:
                                return;
                        }
                        hikidashi = m_hikidashiData[i].Hikidashi(m_scene, 1 + i, (GlobalData.FLAG_ID)((int)flag[i] + 1), flag[i], m_hikidashiItem[i], m_hikidashi[i], item, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_CLOSE_NO, item, nextBG);
                    }
                    else
                    {
                        // Shutting every drawer that was not clicked keeps at most one drawer open
                        // at a time.
                        m_hikidashiData[i].Reset();
                        m_hikidashi[i].SetActive(false);
                    }
                }
                if (!hikidashi)
                {
                    return;
                }
            }
        }
        else
        {
            return;
        }
        m_scene.KetteiSePlay();
    }
}

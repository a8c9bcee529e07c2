/*
 * Runs the right-hand three-drawer view. Each time it appears it sets its light objects from
 * BG014's on/off and circle values, shuts every drawer, and queues automatic openings for drawers
 * whose linked puzzle view has been cleared. Each drawer's state lives in one HikidashiData that
 * Update advances every frame and OnClick drives on a click. Before the game-clear flag all three
 * drawers respond; after it only the centre drawer does, and it now holds a card.
 */
using UnityEngine;

/**
 * 追加背景017 右：引き出し、オルゴール、念力スイッチ
 */
public class BG017 : QuizBG
{
    /** ライト点灯オブジェクト P */
	public GameObject m_lightP;

    /** ライトオブジェクト */
	public GameObject[] m_light;

    /** BG014参照 */
    public BG014 m_bg;

    /** 引き出し */
    public GameObject[] m_hikidashi;

    /** 引き出しアイテム */
    public GameObject[] m_hikidashiItem;

    /** 引き出しカード */
    public GameObject m_hikidashiCard;

    /** 引き出しID */
    protected HikidashiData[] m_hikidashiData;


    /**
     * 出現時の処理
     */
    public override void StartDraw()
	{
		base.StartDraw();
        //電源のON/OFF、ライトの位置はスタート時に更新する
		m_lightP.SetActive(m_bg.GetOnOff());
        // Only the light whose index equals BG014's circle value is shown, so a value outside 0 to
        // m_light.Length - 1 leaves every light off.
        int no = m_bg.GetCircle();
        for (int i = 0; i < m_light.Length; ++i)
        {
            m_light[i].SetActive(i == no);
        }
        // The drawer state is created once and kept across later appearances. Until this runs,
        // Update and OnClick find null and do nothing.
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
        // Drawer 1 shows its first-lap item before the clear flag and the card after it. This
        // matches the post-clear OnClick branch, which serves only drawer 1.
        bool clear = GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR);
        m_hikidashiItem[1].SetActive(!clear);
        m_hikidashiCard.SetActive(clear);
		//再開時自然と開く - BG020クリアの場合上引き出し
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG020_CLEAR) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG017_TOP_OPEN))
		{
            // An auto-open fires only while the linked clear flag is set and the drawer's open
            // flag is still unset, so it happens once. The argument is the drawer index plus one,
            // the same value OnClick passes as 1 + i.
            m_hikidashiData[0].SetAutoOpen(1);
		}
		//再開時自然と開く - BG019クリアの場合中の引き出し
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG019_CLEAR) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG017_CENTER_OPEN))
		{
            m_hikidashiData[1].SetAutoOpen(2);
		}
		//再開時自然と開く - BG018クリアの場合下引き出し
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG018_CLEAR) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG017_BOTTOM_OPEN))
		{
            m_hikidashiData[2].SetAutoOpen(3);
		}
		//再開時自然と開く - BG019クリアの場合中の引き出し
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG019_CLEAR2) && !GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG017_CENTER_OPEN2))
		{
            // Second-lap counterpart of the centre case, keyed on the ...2 flags that the
            // post-clear branches of Update and OnClick use.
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
                m_hikidashiData[1].Update(m_scene, m_hikidashi[1], GlobalData.FLAG_ID.FLAG_ID_BG017_CENTER_OPEN2, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO);
            }
            else
            {
                GlobalData.FLAG_ID[] flag = new GlobalData.FLAG_ID[]
                {
                    GlobalData.FLAG_ID.FLAG_ID_BG017_TOP_OPEN,
                    GlobalData.FLAG_ID.FLAG_ID_BG017_CENTER_OPEN,
                    GlobalData.FLAG_ID.FLAG_ID_BG017_BOTTOM_OPEN,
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
                // After clear, a click on drawer 0 or 2 does nothing and plays no sound.
                if (no != 1)
                {
                    return;
                }
                // A false result skips the decision sound at the end. The value 68 sits in the
                // slot where the pre-clear call passes nextBG.
                if (!m_hikidashiData[1].Hikidashi(m_scene, 2, GlobalData.FLAG_ID.FLAG_ID_BG017_CENTER_ITEM2, GlobalData.FLAG_ID.FLAG_ID_BG017_CENTER_OPEN2, m_hikidashiCard, m_hikidashi[1], GameMainScene.ITEM_ID.ITEM_ID_CARD, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_CLOSE_NO, GameMainScene.ITEM_ID.ITEM_ID_NON, 68))
                {
                    return;
                }
            }
            else
            {
                // Stays true unless the clicked drawer's Hikidashi returns false. If no matches no
                // drawer (for example no = 5 with three drawers), every drawer is shut and the
                // decision sound still plays.
                bool hikidashi = true;
                for (int i = 0; i < m_hikidashiData.Length; ++i)
                {
                    if (i == no)
                    {
                        GlobalData.FLAG_ID[] flag = new GlobalData.FLAG_ID[]
                        {
                            GlobalData.FLAG_ID.FLAG_ID_BG017_TOP_OPEN,
                            GlobalData.FLAG_ID.FLAG_ID_BG017_CENTER_OPEN,
                            GlobalData.FLAG_ID.FLAG_ID_BG017_BOTTOM_OPEN,
                        };
                        GameMainScene.ITEM_ID item;
                        int nextBG;
                        // ITEM_ID_SWITCH pairs with view 20, ITEM_ID_KEY1 with 19 and
                        // ITEM_ID_DRIVER_MOCHITE with 18. These are the views whose clear flags
                        // StartDraw checks for the top, centre and bottom drawers.
                        switch (no)
                        {
                            case 0:
                                item = GameMainScene.ITEM_ID.ITEM_ID_SWITCH;
                                nextBG = 20;
                                break;
                            case 1:
                                item = GameMainScene.ITEM_ID.ITEM_ID_KEY1;
                                nextBG = 19;
                                break;
                            case 2:
                                item = GameMainScene.ITEM_ID.ITEM_ID_DRIVER_MOCHITE;
                                nextBG = 18;
                                break;
                            default:
                                return;
                        }
                        // The third argument is the open flag's enum value plus one, in the slot
                        // where the post-clear call passes an ...ITEM2 flag. FLAG_ID must
                        // therefore declare each open flag directly before that companion. For
                        // example, no = 2 passes FLAG_ID_BG017_BOTTOM_OPEN + 1 with index 3.
                        hikidashi = m_hikidashiData[i].Hikidashi(m_scene, 1 + i, (GlobalData.FLAG_ID)((int)flag[i] + 1), flag[i], m_hikidashiItem[i], m_hikidashi[i], item, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_OPEN_NO, GLOBAL_SE_DEFINE.GLOBAL_SE_HIKIDASHI_CLOSE_NO, item, nextBG);
                    }
                    else
                    {
                        // Every drawer that was not clicked is reset and shut, so at most one
                        // drawer is open after a click.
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

/*
 * Routes clicks on a window view. Slot 0 hands out the flower and then the vase through
 * HikidashiData.GetItem. Slots 1 to 4 open backgrounds 22, 23, 25 and 26 unless progress flags
 * show that area is finished. StartDraw hides item objects whose pickup flags are already set.
 * Clicks that return early stay silent.
 */
using UnityEngine;

/**
 * 追加背景021 左の窓
 */
public class BG021 : QuizBG
{
	/** 花 */
	public GameObject m_item;

	/** カビン */
	public GameObject m_item2;

    /** BG062 */
    public BG062 m_bg;

    /** 出現時の処理 */
    public override void StartDraw()
	{
		base.StartDraw();
        //#22
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG021_ITEM))
		{
            m_item.SetActive(false);
		}
        if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG021_ITEM2))
        {
            m_item2.SetActive(false);
		}
	}

    /** クリックされた時の処理 */
    public void OnClick(int no)
    {
        switch (no)
        {
            case 0:
                //#22 花拡大
                if (!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG021_ITEM))
                {
					HikidashiData.GetItem(m_scene, GlobalData.FLAG_ID.FLAG_ID_BG021_ITEM, m_item, GameMainScene.ITEM_ID.ITEM_ID_FLOWER, GameMainScene.ITEM_ID.ITEM_ID_FLOWER);
                }
				else if (!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG021_ITEM2))
                {
					// Calls NumberReset on the linked BG062 just before the vase is handed out.
					m_bg.NumberReset();
					HikidashiData.GetItem(m_scene, GlobalData.FLAG_ID.FLAG_ID_BG021_ITEM2, m_item2, GameMainScene.ITEM_ID.ITEM_ID_KABIN, GameMainScene.ITEM_ID.ITEM_ID_KABIN);
				}
				else
				{
					// Both items are taken, so nothing is left here and no sound plays.
					return;
				}
                break;
            case 1:
                if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG038_CLEAR))
                {
                    //#38クリアで無反応
                    return;
                }
                else
                {
                    m_scene.ChangeBG(22);
                }
                break;
            case 2:
                // When FLAG_ID_CLEAR is set, the check uses FLAG_ID_BG045_CLEAR2 instead of
                // FLAG_ID_BG045_CLEAR.
                if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR))
                {
                    if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG045_CLEAR2))
                    {
                        return;
                    }
                }
                else if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG045_CLEAR))
                {
                    return;
                }
                m_scene.ChangeBG(23);
                break;
            case 3:
                if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR))
                {
                    // In the cleared state this closes only when both the top and center second
                    // items are taken; otherwise the bottom item flag alone closes it.
                    if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG025_TOP_ITEM2)
                        && GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG025_CENTER_ITEM2))
                    {
                        return;
                    }
                }
                else if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG025_BOTTOM_ITEM))
                {
                    return;
                }
                m_scene.ChangeBG(25);
                break;
            case 4:
                // Checks FLAG_ID_BG019_CLEAR whether or not FLAG_ID_CLEAR is set.
                if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG019_CLEAR))
                {
                    //#19クリアで無反応
                    return;
                }
                else
                {
                    m_scene.ChangeBG(26);
                }
                break;
        }
        // Reached after any branch that did not return; click numbers outside 0 to 4 also fall
        // through here and play the sound.
        m_scene.KetteiSePlay();
    }
}

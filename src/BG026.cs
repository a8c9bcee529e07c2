/*
 * Window view driven by FLAG_ID_BG027_SET_ITEM. Before it is set, every click opens background 27.
 * After it is set, clicks show one m_img picture at a time and start a looping sound for picture 0
 * or 3. StartDraw hides the bolt once the flag is set and always hides every picture.
 */
using UnityEngine;

/**
 * 追加背景026 右の窓
 */
public class BG026 : QuizBG
{
	/** ネジ */
    public GameObject m_bolt;

	/** 画像 0:雨、1:葉っぱ、2:雲、3:雷 */
	public GameObject[] m_img;

    /**
     * 出現時の処理
     */
    public override void StartDraw()
    {
        base.StartDraw();
        if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG027_SET_ITEM))
        {
            m_bolt.SetActive(false);    //ネジ無し
        }
        for (int i = 0; i < m_img.Length; ++i)
        {
            m_img[i].SetActive(false);  //画像は一度消す（開いたら出現する）
        }
    }

    /**
     * クリックされた時の処理
     */
    public void OnClick(int no)
    {
        if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG027_SET_ITEM))
        {
            bool plus = false;
            for (int i = 0; i < m_img.Length; ++i)
            {
                // Clicking the picture already shown turns it off, so all pictures end up hidden
                // and plus stays false.
                if (i == no && !m_img[no].activeSelf)
                {
                    plus = true;
                    m_img[i].SetActive(true);
                }
                else
                {
                    m_img[i].SetActive(false);
                }
            }
            // Stops any earlier loop before a new one may start, so only one loop plays.
            m_scene.SeAllLoopStop();
            if (plus)
            {
                if (no == 0)
                {
                    m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_RAIN_NO, true);
                }
                else if (no == 3)
                {
                    m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_THUNDER_NO, true);
                }
            }
            //カーテン開く
            m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_CURTAIN_NO);
            // Returns before the confirm sound, so the curtain sound plays instead.
            return;
        }
        else
        {
            m_scene.ChangeBG(27);
        }
        m_scene.KetteiSePlay();
    }
}

/*
 * Runs a four-slot selection puzzle with one target. Clicks feed a QuizSelectData built from
 * m_img. When its m_num reads 1,2,3,0, the clear sound plays, ClickNG(true) is called, and Update
 * waits one second before setting FLAG_ID_BG020_CLEAR and switching to background 17.
 */
using UnityEngine;

/**
 * 追加背景020 左5ツ目：謎解き3
 */
public class BG020 : QuizBG
{
    private bool m_ok;
    private float m_timer;
    private QuizSelectData m_qsData;

    /** 画像 */
    public GameObject[] m_img;

    /**
     * 出現時の処理
     */
    public override void StartDraw()
	{
		base.StartDraw();
        if (m_qsData == null)
        {
            // Created on first display only, so StartDraw must run before OnClick uses it.
            m_qsData = new QuizSelectData(m_img);
        }
		m_qsData.Reset();
	}

    /**
     * 毎フレーム処理
     */
    new public void Update()
    {
        base.Update();
        if (m_ok)
        {
            m_timer += Time.deltaTime;
            if (m_timer >= 1f)
            {
                GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_BG020_CLEAR);
                m_scene.ChangeBG(17);
                // Cleared so the flag is set and the scene changes only once.
                m_ok = false;
            }
        }
    }

    /**
     * クリックされた時の処理
     */
    public void OnClick(int no)
    {
        m_scene.CursorSePlay();
        //クイズ選択肢処理
        m_qsData.OnClick(no);
        //謎解き判定
        if (m_qsData.m_num[0] == 1
            && m_qsData.m_num[1] == 2
            && m_qsData.m_num[2] == 3
            && m_qsData.m_num[3] == 0)
        {
            m_scene.ClearSePlay();
            m_timer = 0f;
            m_ok = true;
            m_scene.ClickNG(true);
        }
    }
}

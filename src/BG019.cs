/*
 * Runs a four-slot selection puzzle. Each click goes to a QuizSelectData built from m_img, and its
 * m_num values are then checked against one of two target orders, chosen by FLAG_ID_CLEAR. A match
 * plays the clear sound, calls ClickNG(true) and arms a one-second timer. Update then sets a clear
 * flag and switches to background 17. StartDraw must run before OnClick, because m_qsData is
 * created there.
 */
using UnityEngine;

/**
 * 追加背景019 左4ツ目：謎解き2
 */
public class BG019 : QuizBG
{
    /// <summary>
    /// Set on a correct answer, and stays true until Update has counted one second and changed the
    /// background.
    /// </summary>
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
        // The selection data is built once on first display and reused, so later displays only
        // reset it.
        if (m_qsData == null)
        {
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
            // Accumulates real frame time, so the switch happens about one second after the match
            // whatever the frame rate.
            m_timer += Time.deltaTime;
            if (m_timer >= 1f)
            {
                // The same puzzle records a different clear flag depending on whether
                // FLAG_ID_CLEAR is set.
                if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR))
                {
                    GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_BG019_CLEAR2);
                }
                else
                {
                    GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_BG019_CLEAR);
                }
                m_scene.ChangeBG(17);
                // Cleared so the flag and the background change happen once per solve.
                m_ok = false;
            }
        }
    }
    
    /**
     * ナンバーリセット
     */
    public override void NumberReset()
    {
        // Null until StartDraw has run; then there is nothing to reset.
        if (m_qsData != null)
        {
            m_qsData.NumberReset();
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
        if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR))
        {
            // With FLAG_ID_CLEAR set, the target across the four slots is 3,2,1,0.
            if (m_qsData.m_num[0] == 3 && m_qsData.m_num[1] == 2 && m_qsData.m_num[2] == 1 && m_qsData.m_num[3] == 0)
            {
                m_ok = true;
            }
        }
        else
        {
            // Otherwise the target is 0,2,3,1, and it counts only once FLAG_ID_BG027_SET_ITEM is
            // set.
            if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG027_SET_ITEM)
                && m_qsData.m_num[0] == 0
                && m_qsData.m_num[1] == 2
                && m_qsData.m_num[2] == 3
                && m_qsData.m_num[3] == 1)
            {
                m_ok = true;
            }
        }
        if (m_ok)
        {
            m_scene.ClearSePlay();
            // Restarting from zero gives the full one-second delay before Update acts.
            m_timer = 0f;
            m_ok = true;
            m_scene.ClickNG(true);
        }
    }
}

/*
 * Drives a detail pop-up that shows one child item panel at a time and tracks its opening and
 * closing animations through a small status machine. Start collects the ItemDetailObject children
 * of m_itemParent, hides them and assigns their ids, so it must run before SetScene or StartWindow
 * use the array. StartWindow shows only the panel with the matching id and raises the Animator's
 * WindowIn flag. Update then advances the status until the clip finishes and the status reaches
 * WAIT. EndWindow acts only in WAIT, lowering the flag, and Update returns the status to NON once
 * the closing clip completes.
 */
using UnityEngine;

public class DetailWindow : MonoBehaviour
{
    public GameObject m_itemParent;
    public const int WINDOW_WIDTH = 496;

    ItemDetailObject[] m_itemObject;

    public int GetItemId()
    {
        return (m_status != DETAIL_STATUS.DETAIL_STATUS_NON ? m_itemId : -1);
    }

    public void SetScene(GameMainScene scene)
    {
        for (int i = 0; i < m_itemObject.Length; i++)
        {
            m_itemObject[i].SetScene(scene);
        }
    }

    int m_itemId = -1;
    Animator m_anim;
    DETAIL_STATUS m_status;
    enum DETAIL_STATUS
    {
        DETAIL_STATUS_NON,
        DETAIL_STATUS_START_ANIM,
        /// <summary>
        /// The gaps leave room for the waiting steps that Update moves into: START_ANIM (1) to 2,
        /// and END_ANIM (10) to 11.
        /// </summary>
        DETAIL_STATUS_WAIT = 5,
        DETAIL_STATUS_END_ANIM = DETAIL_STATUS_WAIT * 2,
    };

    DetailWindowCloseSePlay m_seFunc;

    public delegate void DetailWindowCloseSePlay();

    public void SetCloseSePlayFunc(DetailWindowCloseSePlay func)
    {
        m_seFunc = func;
    }

    void Start()
    {
        m_anim = GetComponent<Animator>();
        m_itemObject = new ItemDetailObject[m_itemParent.transform.childCount];
        for (int i = 0; i < m_itemObject.Length; i++)
        {
            m_itemObject[i] = m_itemParent.transform.GetChild(i).GetComponent<ItemDetailObject>();
            m_itemObject[i].gameObject.SetActive(false);
            m_itemObject[i].SetId();
        }
    }

    public void Reset()
    {
        EndWindow();
    }

    public void StartWindow(int itemId)
    {
        m_itemId = itemId;
        for (int i = 0; i < m_itemObject.Length; i++)
        {
            // Calling this while the window is already open swaps the visible panel without
            // restarting the opening animation, because the status check below only fires from
            // NON.
            m_itemObject[i].gameObject.SetActive(m_itemObject[i].GetId() == itemId);
            if (m_itemObject[i].GetId() == itemId)
            {
                m_itemObject[i].StartDraw();
            }
        }
        if (m_status == DETAIL_STATUS.DETAIL_STATUS_NON)
        {
            m_status = DETAIL_STATUS.DETAIL_STATUS_START_ANIM;
            GetComponent<Animator>().SetBool("WindowIn", true);
        }
        return;
    }

    public void EndWindow(bool se = false)
    {
        // Outside WAIT the call is ignored, so Reset during the opening or closing animation
        // leaves the status unchanged.
        if (m_status == DETAIL_STATUS.DETAIL_STATUS_WAIT)
        {
            if (se == true && m_seFunc != null)
            {
                m_seFunc();
            }
            m_itemId = -1;
            m_status = DETAIL_STATUS.DETAIL_STATUS_END_ANIM;
            GetComponent<Animator>().SetBool("WindowIn", false);
        }
        return;
    }

    public bool IsOpen()
    {
        return (m_status != DETAIL_STATUS.DETAIL_STATUS_NON ? true : false);
    }
    
    public bool IsDraw()
    {
        return (m_status == DETAIL_STATUS.DETAIL_STATUS_WAIT ? true : false);
    }

    public bool IsCloseAnim()
    {
        // True for both END_ANIM (10) and its waiting step 11.
        return (m_status >= DETAIL_STATUS.DETAIL_STATUS_END_ANIM ? true : false);
    }

    void Update()
    {
        switch (m_status)
        {
            case DETAIL_STATUS.DETAIL_STATUS_START_ANIM:
                // Waiting one frame before reading normalizedTime gives the Animator time to
                // switch to the clip that the WindowIn change triggers.
                m_status++;
                break;
            case DETAIL_STATUS.DETAIL_STATUS_START_ANIM + 1:
                AnimatorStateInfo stateInfo = m_anim.GetCurrentAnimatorStateInfo(0);
                if (stateInfo.normalizedTime >= 1.0f)
                {
                    m_status = DETAIL_STATUS.DETAIL_STATUS_WAIT;
                }
                break;
            case DETAIL_STATUS.DETAIL_STATUS_END_ANIM:
                m_status++;
                break;
            case DETAIL_STATUS.DETAIL_STATUS_END_ANIM + 1:
                {
                    AnimatorStateInfo stateInfo2 = m_anim.GetCurrentAnimatorStateInfo(0);
                    if (stateInfo2.normalizedTime >= 1.0f)
                    {
                        m_itemId = -1;
                        m_status = DETAIL_STATUS.DETAIL_STATUS_NON;
                    }
                    break;
                }
        }
        return;
    }
}

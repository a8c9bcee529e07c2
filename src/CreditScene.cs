/*
 * Runs a credits screen as a small phase machine. Start fills three text elements from keys, hides
 * the loading display and begins BWIn, and Update then waits for IsBWOIEnd before it accepts the
 * back button. OnBackClick only raises a flag; Update turns that flag into a BlackOut and, once
 * IsBWOIEnd is true again, into a move to the title scene. OnLinkClick plays a sound and opens the
 * web page that matches the link ID it gets.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditScene : ParentScene
{
    private CREDIT_SCENE_PHASE m_phase;

    protected void Start()
    {
        base.Start();
        SetText("PresentedText", "ST_CREDIT001");
        SetText("ImageText", "ST_CREDIT002");
        SetText("SoundText", "ST_CREDIT004");

        // The first phase makes Update wait for IsBWOIEnd after BWIn(0.5f), so back clicks are
        // ignored until the opening transition ends.
        m_phase = CREDIT_SCENE_PHASE.CREDIT_SCENE_BI_WAIT_PHASE;

        SetLoadingVisible(false);

        BWIn(0.5f);
    }

    protected void Update()
    {
        // Phases only move forward: wait for IsBWOIEnd, wait for m_backClick, then wait for
        // IsBWOIEnd again. The same IsBWOIEnd check covers both the opening BWIn and the closing
        // BlackOut.
        switch (m_phase)
        {
            case CREDIT_SCENE_PHASE.CREDIT_SCENE_BI_WAIT_PHASE:
                if (IsBWOIEnd())
                {
                    m_phase = CREDIT_SCENE_PHASE.CREDIT_SCENE_BUTTON_WAIT_PHASE;
                }
                break;
            case CREDIT_SCENE_PHASE.CREDIT_SCENE_BUTTON_WAIT_PHASE:
                if (m_backClick)
                {
                    // BlackOut starts only once, because the phase changes in the same frame and
                    // m_backClick is not read again.
                    BlackOut(0.5f);
                    m_phase = CREDIT_SCENE_PHASE.CREDIT_SCENE_EXIT_BO_WAIT_PHASE;
                }
                break;
            case CREDIT_SCENE_PHASE.CREDIT_SCENE_EXIT_BO_WAIT_PHASE:
                if (IsBWOIEnd())
                {
                    // The phase stays the same after this, so NextScene is called on every frame
                    // while IsBWOIEnd is true.
                    NextScene(SCENE_NO.TITLE_SCENE_ID);
                }
                break;
        }
        return;
    }

    /// <summary>
    /// Update and OnBackClick only test these values for equality, so the gaps between 0, 10 and
    /// 100 have no effect here.
    /// </summary>
    private enum CREDIT_SCENE_PHASE
    {
        CREDIT_SCENE_BI_WAIT_PHASE,
        CREDIT_SCENE_BUTTON_WAIT_PHASE = 10,
        CREDIT_SCENE_EXIT_BO_WAIT_PHASE = 100,
    };

    /// <summary>
    /// Never cleared. Update reads it only in the button-wait phase.
    /// </summary>
    private bool m_backClick;

    /// <summary>
    /// The integer is cast to CREDIT_LINK_ID. The sound plays for any value, and a value with no
    /// matching case opens no page.
    /// </summary>
    public void OnLinkClick(int no)
    {
        SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO);
        switch ((CREDIT_LINK_ID)no)
        {
            case CREDIT_LINK_ID.CREDIT_LINK_VALTANOR_ID:
                Application.OpenURL("https://www.studio-site.example");
                break;
            case CREDIT_LINK_ID.CREDIT_LINK_VALTANOR_TWITTER_ID:
                Application.OpenURL("http://www.twitter.com/ExampleStudio");
                break;
            case CREDIT_LINK_ID.CREDIT_LINK_AC_ID:
                Application.OpenURL("https://www.ac-illust.com");
                break;
            case CREDIT_LINK_ID.CREDIT_LINK_PIPOYA_ID:
                Application.OpenURL("http://pixel-chara.example/");
                break;
            case CREDIT_LINK_ID.CREDIT_LINK_RII_ID:
                Application.OpenURL("http://font-maker.example/font/");
                break;
            case CREDIT_LINK_ID.CREDIT_LINK_TYPE_LABO_ID:
                Application.OpenURL("http://www.type-labo.jp/");
                break;
            case CREDIT_LINK_ID.CREDIT_LINK_MINIKURU_ID:
                Application.OpenURL("http://mini-chara.example/");
                break;
            case CREDIT_LINK_ID.CREDIT_LINK_KAKURE_ID:
                Application.OpenURL("http://hidden-sprites.example/");
                break;
            case CREDIT_LINK_ID.CREDIT_LINK_KRACHWARE_ID:
                Application.OpenURL("http://sprite-works.example/");
                break;
            case CREDIT_LINK_ID.CREDIT_LINK_ETORIE_ID:
                Application.OpenURL("http://icon-atelier.example/index.html");
                break;
            case CREDIT_LINK_ID.CREDIT_LINK_ILLUSTRAIN_ID:
                Application.OpenURL("http://illustrain.com/");
                break;
            case CREDIT_LINK_ID.CREDIT_LINK_SOZAI_GOOD_ID:
                Application.OpenURL("https://sozai-good.com/");
                break;
            case CREDIT_LINK_ID.CREDIT_LINK_NEKOBOLT_ID:
                Application.OpenURL("http://cat-assets.example/");
                break;
            case CREDIT_LINK_ID.CREDIT_LINK_TURBOSQUID_ID:
                Application.OpenURL("https://www.turbosquid.com/");
                break;
            case CREDIT_LINK_ID.CREDIT_LINK_UNITY_STORE_ID:
                Application.OpenURL("https://assetstore.unity.com/");
                break;
            case CREDIT_LINK_ID.CREDIT_LINK_BACH_ID:
                Application.OpenURL("http://bgm-composer.example/");
                break;
            case CREDIT_LINK_ID.CREDIT_LINK_BASTET_TAIL_ID:
                Application.OpenURL("http://music-tail.example/");
                break;
            case CREDIT_LINK_ID.CREDIT_LINK_PR_MUSIC_ID:
                Application.OpenURL("http://pr-music.example");
                break;
            case CREDIT_LINK_ID.CREDIT_LINK_KOMORIDAIRA_ID:
                Application.OpenURL("http://sound-archive.example/");
                break;
            case CREDIT_LINK_ID.CREDIT_LINK_FREE_SOUND_EFFECT_ID:
                Application.OpenURL("http://free-se.example/");
                break;
            case CREDIT_LINK_ID.CREDIT_LINK_SE_LABO_ID:
                Application.OpenURL("https://soundeffect-lab.info/");
                break;
            case CREDIT_LINK_ID.CREDIT_LINK_SE_JITENN_ID:
                Application.OpenURL("https://sounddictionary.info/");
                break;
            case CREDIT_LINK_ID.CREDIT_LINK_THE_MATCHMAKERS_ID:
                Application.OpenURL("http://loop-music.example/m2/index.html");
                break;
            case CREDIT_LINK_ID.CREDIT_LINK_POCKET_SOUND_ID:
                Application.OpenURL("https://pocket-se.info/");
                break;
            case CREDIT_LINK_ID.CREDIT_LINK_BITTER_SEET_ENTERTAINMANT_ID:
                Application.OpenURL("http://www.bitter-sweet.jp/");
                break;
        }
    }

    /// <summary>
    /// Clicks outside the button-wait phase play no sound and do not request an exit.
    /// </summary>
    public void OnBackClick()
    {
        if (m_phase == CREDIT_SCENE_PHASE.CREDIT_SCENE_BUTTON_WAIT_PHASE)
        {
            SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO);
            m_backClick = true;
        }
    }
}

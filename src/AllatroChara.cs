/*
 * Fades the alpha of every image in m_image to a target, either at once or linearly over a number
 * of seconds. SetAlpha starts a fade, Update moves it on each frame, and TextSkip jumps straight
 * to the target.
 */
using UnityEngine;
using UnityEngine.UI;

public class AllatroChara : RenterixScriptChara
{
    public Image[] m_image;
    public void SetAlpha(float alpha, float t)
    {
        if (t == 0)
        {
            m_cAlpha = m_alpha = alpha;
            for (int i = 0; i < m_image.Length; ++i)
            {
                Color col = m_image[i].color;
                col.a = alpha;
                m_image[i].color = col;
            }
            return;
        }
        else
        {
            // The fade starts from the previous target, not from the alpha on screen now, so a
            // call made mid-fade restarts from that target.
            m_alpha = m_cAlpha;
            m_cAlpha = alpha;
        }
        m_alphaTimeMax = t;
        m_alphaTime = 0;
    }
    void Update()
    {
        if (m_cAlpha != m_alpha && m_alphaTimeMax != 0)
        {
            m_alphaTime += Time.deltaTime;
            if (m_alphaTime > m_alphaTimeMax)
            {
                m_alphaTime = m_alphaTimeMax;
                m_alpha = m_cAlpha;
            }
            // Linear blend, for example from 1 to 0 over 2 seconds: at 0.5 seconds alpha is 1 -
            // 1*0.5/2 = 0.75.
            float alpha = m_alpha - (m_alpha - m_cAlpha) * m_alphaTime / m_alphaTimeMax;
            for (int i = 0; i < m_image.Length; ++i)
            {
                Color col = m_image[i].color;
                col.a = alpha;
                m_image[i].color = col;
            }
        }
    }
    
    float m_alphaTime;
    float m_alphaTimeMax;

    float m_alpha = 1.0f;
    float m_cAlpha = 1.0f;

    public override void TextSkip()
    {
        if (m_cAlpha != m_alpha)
        {
            m_alpha = m_cAlpha;
            for (int i = 0; i < m_image.Length; ++i)
            {
                Color col = m_image[i].color;
                col.a = m_alpha;
                m_image[i].color = col;
            }
        }
        return;
    }

}

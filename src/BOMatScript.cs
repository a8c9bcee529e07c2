/*
 * Fades a full-screen Image's alpha over a set time. Out, BlackOut and WhiteOut make it opaque
 * from transparent and block raycasts, while In fades it back out and stops blocking once it is
 * invisible. IsEnd reports when the current direction has finished.
 */
using UnityEngine;
using UnityEngine.UI;

public class BOMatScript : MonoBehaviour {
    Image m_sprite = null;
    float m_alpha = 1.0f;
    float m_timeMax;
    float m_timer;
    bool m_in;



	// Use this for initialization
	void Start () {
        m_sprite = this.GetComponent<Image>();
	}

    //処理開始
    public void In(float timer){
        m_timeMax = timer;
        m_timer = 0.0f;
        m_in = true;
    }
    public void BlackOut(float timer){
        Out(timer,0.0f,0.0f,0.0f);
    }
    public void WhiteOut(float timer){
        Out(timer, 1.0f, 1.0f, 1.0f);
    }

    //処理開始
    public void Out(float timer,float r,float g,float b){
        m_sprite.raycastTarget = true;
        m_timeMax = timer;
        m_timer = 0.0f;
        m_sprite.color = new Color(r,g,b,0.0f);
        m_alpha = 0.0f;
        m_in = false;
    }

    public bool IsEnd(){
        if (m_in && m_alpha <= 0.0f || m_in == false && m_alpha >= 1.0f){
            return true;
        }
        return false;
    }
	
	// Update is called once per frame
	void Update () {
        // Does nothing once the fade has reached its limit. The starting alpha of 1 with m_in
        // false keeps it idle until the first call.
        if (m_in &&  m_alpha <=0.0f||m_in == false && m_alpha >= 1.0f){
            return;
        }
        m_timer += Time.deltaTime;
        if(m_timeMax<=0.0f){
            m_alpha = 1.0f;
        }else{
            // Progress is elapsed time over total time, so 0.25 s into a 0.5 s fade gives 0.5. A
            // zero or negative time jumps straight to the end.
            m_alpha = m_timer / m_timeMax;
            if(m_alpha>1.0f){
                m_alpha = 1.0f;
            }
        }

        if(m_in){
            m_alpha = 1.0f - m_alpha;
            if(m_alpha<=0.0f){
                m_sprite.raycastTarget = false;
            }
        }

        Color col = m_sprite.color;
        col.a = m_alpha;
        m_sprite.color = col;
	}
}

/*
 * Shows a set of choice buttons through an Animator parameter and records which one is clicked.
 * Once the closing animation ends, it passes the choice to the RenterixScript given to SetScript.
 */
using UnityEngine;
using UnityEngine.UI;

public class RenterixScriptSelectButton : MonoBehaviour {
    //選択ボタンのテキストデータ
    public Text[] m_buttonText;    //表示するテキスト

    int m_selectNo = -1;
    RenterixScript m_script = null;
    bool m_animWait;

    public void SetScript(RenterixScript script){
        m_script = script;
    }

    public void StartButton(string[] text){
        m_selectNo = -1;
        for (int ii = 0; ii < m_buttonText.Length; ii++){
            if(text.Length > ii){
                m_buttonText[ii].text = text[ii];
            }
        }
        // The Button parameter carries the number of choices. Texts beyond the button array are
        // ignored.
        this.GetComponent<Animator>().SetInteger("Button", text.Length);
    }

    public void OnClick(int no){
        m_animWait = true;
        m_selectNo = no;
        this.GetComponent<Animator>().SetInteger("Button", 0);
    }

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if(m_selectNo>=0){
            // The first frame after a click is skipped so that the state read below reflects the
            // transition started by setting Button to 0.
            if(m_animWait){
                m_animWait = false;
            }else{
                AnimatorStateInfo info = this.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
                if(1.0f<=info.normalizedTime){
                    m_script.OnSelectButtonClick(m_selectNo);
                    this.GetComponent<Animator>().SetInteger("Button", -1);
                    m_selectNo = -1;
                }
            }
        }
	}
}

/*
 * Controls one character image in a UI: its local position, its sibling order, which face child is
 * shown, and its animator triggers. Start finds the first descendant named face by depth-first
 * search and collects its children face1, face2 and so on into an array indexed from zero, then
 * shows face1. SetAnim and CheckAnim together let a caller wait until a triggered animation has
 * played out.
 */
using UnityEngine;

public class RenterixScriptChara : MonoBehaviour {
    //使用促進用
    private RectTransform m_rect = null;
    private Vector3 m_pos;
    private int m_animTime;
    private GameObject[] m_face = new GameObject[7];

    public enum CHARA_FACE {
        CHARA_FACE_NORMAL = 1,		        //通常
        CHARA_FACE_OKORI,			        //怒り
        CHARA_FACE_KANASIMI1,		        //悲しみ
        CHARA_FACE_HOHOEMI,			        //微笑み
        CHARA_FACE_NIRAMI,			        //睨み
        CHARA_FACE_ODOROKI,			        //驚き
        CHARA_FACE_NAYAMI,			        //悩み
        CHARA_FACE_MAX,
    };

	// Use this for initialization
	void Start () {
        m_rect = this.GetComponent<RectTransform>();
        m_pos = m_rect.localPosition;
        Transform trans = GetFace(this.transform);
        if(trans!=null){
            int max = (int)CHARA_FACE.CHARA_FACE_MAX;
            // CHARA_FACE_MAX is 8, so face1 to face7 are looked up by default. With 8 or more
            // children the count grows to match, so 10 children reads face1 to face10.
            if(trans.childCount >= max){
                max = trans.childCount+1;
            }
            m_face = new GameObject[max];
            for (int ii = 1; ii < max; ii++){
                Transform face = trans.Find("face" + ii);
                if(face!=null){
                    m_face[ii - 1] = face.gameObject;
                }else{
                    m_face[ii - 1] = null;
                }
            }
        }
        SetFace(1);
	}

    //顔を探す
    private Transform GetFace(Transform trans)
    {
        for (int ii = 0; ii < trans.childCount; ii++)
        {
            Transform child = trans.GetChild(ii);
            if(child.name=="face"){
                return child;
            }
            Transform face = GetFace(child);
            if(face!=null){
                return face;
            }
        }
        return null;
    }

    //表示・非表示
    public void SetVisible(bool visible)
    {
        this.transform.GetChild(0).gameObject.SetActive(visible);
    }

    //X座標
    public void SetX(float x){
        m_pos.x = x;
        // The component is fetched here as well because positions may be set before Start runs.
        if(m_rect==null){
            m_rect = this.GetComponent<RectTransform>();
        }
        m_rect.localPosition = m_pos;
    }
    //Y座標
    public void SetY(float y)
    {
        m_pos.y = y;
        if (m_rect == null)
        {
            m_rect = this.GetComponent<RectTransform>();
        }
        m_rect.localPosition = m_pos;
    }

    //座標取得
    public float GetX(){
        return m_pos.x;
    }
    public float GetY(){
        return m_pos.y;
    }

    //位置を変える
    public void MovePos(int pos){
        if(pos<0){
            // A negative value becomes the parent's child count, an index past every sibling.
            // Sibling order decides which UI elements draw on top.
            pos = this.transform.parent.childCount;
        }
        this.transform.SetSiblingIndex(pos);
    }

    //表情を設定
    public virtual void SetFace(int no)
    {
        // Face numbers are 1-based, so 3 activates m_face[2] and hides the rest. A value of 0 acts
        // like 1, and a negative number hides every face.
        if(no>0){
            no--;
        }
        for (int ii = 0; ii < m_face.Length; ii++){
            if (m_face[ii] != null){
                m_face[ii].SetActive(ii == no);
            }
        }
    }

    //アニメーションを設定する
    public void SetAnim(int no)
    {
        Animator animator = this.GetComponent<Animator>();
        if(animator!=null){
            animator.SetTrigger("Start" + no);
        }
        // Update counts this down once per frame, so CheckAnim reports busy for the next 10 frames
        // before it consults the animator state.
        m_animTime = 10;
    }

    //アニメーションを使っているか
    public bool CheckAnim(int no)
    {
        // Animation numbers map to layers starting from 1, so no 1 reads layer 0. A looping state
        // counts as finished, and a one-shot state counts as busy until its normalized time
        // reaches 1.
        no--;
        Animator animator = this.GetComponent<Animator>();
        if(m_animTime>0){
            return true;
        }else if (animator!=null&&no < animator.layerCount&&no>=0){
          AnimatorStateInfo info=  animator.GetCurrentAnimatorStateInfo(no);
            if(info.loop){
                return false;
            }
            if(1.0f>info.normalizedTime){
                return true;
            }
        }
        return false;
    }

    //未定義
    public virtual void TextSkip()
    {
        
    }

	// Update is called once per frame
	void Update () {
        if(m_animTime>0){
            m_animTime--;

        }
	}
}

/*
 * Runs an answer screen with tabs. Start fills the tab labels from string data. SetAnswerSub
 * attaches an AnswerSub under m_subParent. DrawStart and OnTagClikc show one tab background and
 * pass the stored answer number and the tab index to that AnswerSub.
 */
using UnityEngine;
using UnityEngine.UI;

public class Answer : MonoBehaviour
{

	public GameObject[] m_drawBG;
	public Transform m_subParent;
	public Text[] m_kindText;

	private ParentScene m_scene;
	private AnswerSub m_answerSub;
	private int m_drawNo;

	//================================================================================
	// 初期化型
	//================================================================================
	public void SetScene(ParentScene scene)
	{
		m_scene = scene;
	}

	void Start()
	{
		for(int i=0;i<m_kindText.Length;i++)
		{
			// Keys are built as "ST_ANSWER_INDEX_00" plus i+1, so i=0 reads ..._001.
			m_kindText[i].text = GlobalData.GetStringData("ST_ANSWER_INDEX_00"+(i+1));
		}
	}

	public void SetAnswerSub(GameObject sub)
	{
		// With false, the sub keeps its local layout rather than its world position.
		sub.transform.SetParent(m_subParent,false);
		m_answerSub = sub.GetComponent<AnswerSub>();
	}

	public void DrawStart(int no)
	{
		for(int i=0;i<m_drawBG.Length;i++)
		{
			m_drawBG[i].SetActive(( i == 0 ) );
		}
		// Stored so that later tab clicks resend the same answer number.
		m_drawNo = no;
		if( m_answerSub != null )
		{
			m_answerSub.OnClickNo(m_drawNo,0);
		}
	}

	public void OnTagClikc(int no)
	{
		if( m_scene != null )
		{
			m_scene.CursorSePlay();
		}
		for(int i=0;i<m_drawBG.Length;i++)
		{
			m_drawBG[i].SetActive(( i == no ) );
		}
		if( m_answerSub != null )
		{
			m_answerSub.OnClickNo(m_drawNo,no);
		}
	}
}

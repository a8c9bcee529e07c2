/*
 * Shows one child panel per answer number and, inside it, one of three kind sub-panels. Start runs
 * its setup only while m_textNo is nonzero: it hides every child and fills m_drawText from string
 * data.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnswerSub : MonoBehaviour
{

	public Text[] m_drawText;
	public int m_textNo;
	private int m_drawNo;

	//================================================================================
	// 初期化型
	//================================================================================
	void Start()
	{
		if( m_textNo == 0 ){ return; }
		for(int i=0;i<this.transform.childCount;i++)
		{
			this.transform.GetChild(i).gameObject.SetActive(false);
		}
		for(int i=0;i<m_drawText.Length;i++)
		{
			// The index comes from RenterixMain.RenterixNumberString(i+1,3,10), appended after
			// "ST_ANSWER", m_textNo and "_".
			m_drawText[i].text = GlobalData.GetStringData("ST_ANSWER"+m_textNo+"_"+RenterixMain.RenterixNumberString(i+1,3,10));
		}
		// Zeroing m_textNo makes every later call to Start return at once, so the setup runs only
		// once.
		m_textNo = 0;
	}

	public void OnClickNo(int no,int kind)
	{
		if( no >= this.transform.childCount ){ return; }
		// Runs the setup here as well, in case this is called before Unity has run Start.
		Start();
		this.transform.GetChild(m_drawNo).gameObject.SetActive(false);
		m_drawNo = no;
		GameObject draw = this.transform.GetChild(m_drawNo).gameObject;
		draw.SetActive(true);
		for(int i=0;i<3;i++)
		{
			// Each answer panel needs at least three children; a kind outside 0-2 hides all three.
			draw.transform.GetChild(i).gameObject.SetActive(( i == kind ));
		}
	}
}

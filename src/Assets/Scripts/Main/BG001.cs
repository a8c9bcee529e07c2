/*
 * A four-slot code panel whose behavior depends on whether the game-wide clear flag is set.
 * StartDraw sets which of the two buttons is usable. It then hides m_passBG if this playthrough's
 * code is already solved; otherwise it prepares a QuizSelectData over m_text. OnClick passes each
 * slot press to that data and compares the four values to a combination that depends on the clear
 * flag. A match starts the "PassStart" use-item step with the matching clear flag. OnBtnClick
 * fires an Animator trigger only after that playthrough's code is solved.
 */
using UnityEngine;
using UnityEngine.UI;

public class BG001 : QuizBG
{
	public GameObject m_passBG;
	public GameObject m_snsBG;
	public GameObject m_ytBG;
	public GameObject m_snsBtnNG;
	public GameObject m_ytBtnNG;
	public Button m_snsButton;
	public Button m_ytButton;
	public Text[] m_text;
	public Text m_changeText;
	public BG060 m_bg;
	/// <summary>
	/// Labels handed to QuizSelectData together with m_text.
	/// </summary>
	private string[] m_num = new string[]{"A","B","C","D","E","M","N","O","S","T"};
	private QuizSelectData m_qsData;

	//================================================================================
	// 初期化型
	//================================================================================
	public override void StartDraw()
	{
		base.StartDraw();
		m_changeText.text = GlobalData.GetStringData("ST_INFO_100");
		m_ytBG.SetActive(false);
		m_snsBG.SetActive(false);
		m_ytBtnNG.SetActive(false);
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) )
		{
			m_snsBtnNG.SetActive(true);
			m_ytBtnNG.SetActive(false);
			m_snsButton.interactable = false;
			m_ytButton.interactable = true;
		}
		else
		{
			m_snsBtnNG.SetActive(false);
			m_ytBtnNG.SetActive(true);
			m_snsButton.interactable = true;
			m_ytButton.interactable = false;
		}
		// The panel is hidden only when BG001_CLEAR is set and either the game is not cleared or
		// BG001_CLEAR2 is also set. For example, after a clear with only BG001_CLEAR set, the
		// panel shows again for the second code.
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG001_CLEAR ) == true && ( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) == false || GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG001_CLEAR2 ) == true ) )
		{
			m_passBG.SetActive( false );
		}
		else
		{
			// Created once on first need and reused on later StartDraw calls; Reset restores its
			// starting state each time.
			if( m_qsData == null ){ m_qsData = new QuizSelectData( m_text , m_num ); }
			m_qsData.Reset();
		}
	}

	// Update is called once per frame
	public void Update () {
		base.Update();
	}

	public override void NumberReset()
	{
		if( m_qsData != null ){ m_qsData.NumberReset(); }
	}

	public void OnClick(int no)
	{
        GlobalData.FLAG_ID flagId;
        bool clear = false;
		m_scene.CursorSePlay();
		m_qsData.OnClick(no);
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) == true )
		{
			// The cleared playthrough expects the values 2, 7, 3, 4 in the four slots.
			if( m_qsData.m_num[0] == 2 && m_qsData.m_num[1] == 7 && m_qsData.m_num[2] == 3 && m_qsData.m_num[3] == 4 ){ clear = true; }
            flagId = GlobalData.FLAG_ID.FLAG_ID_BG001_CLEAR2;
        }
        else 
		{
			// Before the clear, the third value must be 5 instead, and the match also needs
			// BG011_ITEM. ITEM_ID_PAPER is then removed from the item list.
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG011_ITEM ) == true && m_qsData.m_num[0] == 2 && m_qsData.m_num[1] == 7 && m_qsData.m_num[2] == 5 && m_qsData.m_num[3] == 4 )
			{
				m_scene.UnsetItemList(GameMainScene.ITEM_ID.ITEM_ID_PAPER);
				clear = true;
			}
            flagId = GlobalData.FLAG_ID.FLAG_ID_BG001_CLEAR;
        }
		if( clear == true )
		{
            clear = false;
			m_scene.ClearSePlay();
            // Clicks are blocked before the use-item sequence starts.
            m_scene.ClickNG(true);
            StartUseItem(new UseItem("PassStart" , GameMainScene.ITEM_ID.ITEM_ID_NON , flagId , 0 , m_bg , 0, true));
        }
	}

	public void OnBtnClick(int no)
	{
		if( no == 0 )
		{
			// Button 0 is usable only in the first playthrough after its code is solved; button 1
			// is usable only after a clear with BG001_CLEAR2 set.
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) == false && GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG001_CLEAR ) == true )
			{
				m_scene.KetteiSePlay();
				GetComponent<Animator>().SetTrigger("SNSStart");
			}
		}
		else
		{
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) == true && GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG001_CLEAR2 ) == true )
			{
				m_scene.KetteiSePlay();
				GetComponent<Animator>().SetTrigger("YTStart");
			}
		}
	}
}

/*
 * TV scene. Before the TV flag is set, clicking with the remote selected sets the flag, but only
 * if batteries are in. It then removes the remote, resets BG030's numbers, shows the TV and saves.
 * After clear, an info text is also shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class BG005 : QuizBG
{
	public GameObject m_tv;
	public Text m_text;
	public BG030 m_bg;

	//================================================================================
	// 初期化型
	//================================================================================
	public override void StartDraw()
	{
		base.StartDraw();
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) == true )
		{
			m_text.text = GlobalData.GetStringData("ST_INFO_102");
			m_text.gameObject.SetActive(true);
		}
		else
		{
			m_text.gameObject.SetActive(false);
		}
		m_tv.SetActive( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG005_SET_ITEM ) );
	}

	public void OnClick()
	{
		// Once the TV is on, clicks do nothing and play no sound.
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG005_SET_ITEM ) == false )
		{
			if( m_scene.GetSelectItem() == GameMainScene.ITEM_ID.ITEM_ID_REMOCON )
			{
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_DENCHI_SET ) == true )
				{
					m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_TV_NO);
					GlobalData.SetFlag( GlobalData.FLAG_ID.FLAG_ID_BG005_SET_ITEM );
					m_scene.UnsetItemList(GameMainScene.ITEM_ID.ITEM_ID_REMOCON);
					m_bg.NumberReset();
					m_tv.SetActive(true);
					m_scene.StartGameSave();
				}
				else
				{
					// Info 104 means the remote has no batteries; info 103 is shown for any other
					// item.
					SetInfoText(104);
				}
			}
			else
			{
				SetInfoText(103);
			}
			m_scene.KetteiSePlay();
		}
	}
}

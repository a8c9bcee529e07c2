/*
 * Runs the title screen as a phase machine. It fades in, waits for the start or credit button,
 * then fades out and asks for the next scene. Exit ignores clicks outside the button-wait phase,
 * so a double tap cannot start two transitions.
 */
using UnityEngine;
using UnityEngine.UI;

//////////////////////////////////////////////////
//タイトル画面 (ゲーム開始、クレジット)
//////////////////////////////////////////////////
public class TitleScene : ParentScene
{
	private TITLE_SCENE_PHASE m_phase;
	private SCENE_NO m_nextScene;

	private enum TITLE_SCENE_PHASE
	{
		TITLE_SCENE_BI_WAIT_PHASE = 0,		//フェードイン待ち
		TITLE_SCENE_BUTTON_WAIT_PHASE = 10,	//ボタン待ち
		TITLE_SCENE_EXIT_BO_WAIT_PHASE = 100,	//フェードアウト待ち
	}

	protected new void Start()
	{
		base.Start();
		SetText("StartText", "ST_TITLE001");
		SetText("CreditText", "ST_TITLE002");

		SetLoadingVisible(false);
		BGMFadePlay(BGM_NO.BGM_TITLE);
		BWIn(0.5f);
		m_phase = TITLE_SCENE_PHASE.TITLE_SCENE_BI_WAIT_PHASE;
	}

	protected new void Update()
	{
		base.Update();
		switch (m_phase)
		{
			case TITLE_SCENE_PHASE.TITLE_SCENE_BI_WAIT_PHASE:
				if (IsBWOIEnd())
				{
					m_phase = TITLE_SCENE_PHASE.TITLE_SCENE_BUTTON_WAIT_PHASE;
				}
				break;
			case TITLE_SCENE_PHASE.TITLE_SCENE_EXIT_BO_WAIT_PHASE:
				if (IsBWOIEnd())
				{
					if (m_nextScene == SCENE_NO.GAME_MAIN_SCENE_ID)
					{
						// Only the switch to the game main scene shows the loading display.
						SetLoadingVisible(true);
					}
					NextScene(m_nextScene);
					// Moving on to 101 gives a value that no case handles, so Update does nothing
					// more while the scene changes.
					m_phase++;
				}
				break;
		}
	}

	//ゲーム開始ボタン
	public void OnStartClick()
	{
		Exit(SCENE_NO.GAME_MAIN_SCENE_ID);
	}

	//クレジットボタン
	public void OnCreditClick()
	{
		Exit(SCENE_NO.CREDIT_SCENE_ID);
	}

	void Exit(SCENE_NO scene)
	{
		if (m_phase != TITLE_SCENE_PHASE.TITLE_SCENE_BUTTON_WAIT_PHASE)
		{
			return;
		}
		KetteiSePlay();
		m_nextScene = scene;
		BlackOut(0.5f);
		m_phase = TITLE_SCENE_PHASE.TITLE_SCENE_EXIT_BO_WAIT_PHASE;
	}
}

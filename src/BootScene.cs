/*
 * Boots the game. Start runs ad and global data setup, then Update steps through numbered phases.
 * Once global data reports loaded, it starts loading save data. With no save, it shows a window
 * and writes a new save after button 0 is picked; after a successful load, it applies any pending
 * language change instead. Both paths then wait for the fade to end, apply the BGM, SE and
 * frame-rate settings, and move to the title scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class BootScene : ParentScene
{
    private BOOT_SCENE_PHASE m_phase;

    private enum BOOT_SCENE_PHASE
    {
        BOOT_SCENE_INIT_PHASE = 0, //最初のターン
        BOOT_SCENE_LOAD_WAIT_PHASE = 1, //ロード終了待ち
        BOOT_SCENE_END_CHECK_WAIT_PHASE = 50,
    }

    // Use this for initialization
    protected void Start()
    {
        base.Start();
		AdInit();
		GlobalData.Init();
		
        m_phase = BOOT_SCENE_PHASE.BOOT_SCENE_INIT_PHASE;
    }

    // Update is called once per frame
    protected void Update()
    {
        switch (m_phase)
        {
            case BOOT_SCENE_PHASE.BOOT_SCENE_INIT_PHASE:
				if(GlobalData.IsLoad())
				{
					SetText("InitText","ST_TITLE003");
					StartLoadData();
                    m_phase++;
                }
                break;
            //ロード終了判定
            case BOOT_SCENE_PHASE.BOOT_SCENE_LOAD_WAIT_PHASE:
                {
					// A result of -1 takes the no-save path and 1 the loaded path. Any other value
					// leaves the phase unchanged, so polling continues next frame.
					int a=CheckLoadData();
					if(a==-1)
					{
						//ロードなくても新規に始まる
						SetLoadingVisible(false);
						StartWindow(GlobalData.GetStringData("ST_BOOT001"),0);
						m_phase++;
						BWIn(0.5f);
	                }
					else if(a==1){
						if(GlobalData.IsLangChange()){
							GlobalData.ChangeLanguage(GlobalData.GetLangChange());
						}
						// Skips the window phase and goes straight to the fade wait, phase 3.
						m_phase = BOOT_SCENE_PHASE.BOOT_SCENE_LOAD_WAIT_PHASE + 2;
					}
                }
                break;
			case BOOT_SCENE_PHASE.BOOT_SCENE_LOAD_WAIT_PHASE + 1:
                {
					if(GetWindowSelectButton()==0)
					{
						StartSaveData();
						BlackOut(0.5f);
                        m_phase++;
                    }
                }
                break;
			case BOOT_SCENE_PHASE.BOOT_SCENE_LOAD_WAIT_PHASE + 2:
                {
					if(IsBWOIEnd())
					{
						bool a=GlobalData.GetBGM();
						// The stored booleans map to full volume or zero volume.
						SetBGMVolume(a==true ? 1.0f:0.0f);
						a=GlobalData.GetSE();
						SetSEVolume(a==true ? 1.0f:0.0f);
						SetFps(GlobalData.GetFps());
						NextScene(SCENE_NO.TITLE_SCENE_ID);
						// Moves to phase 4, which matches no case, so the default branch idles
						// after the scene change is requested.
						m_phase++;
					}
                }
                break;
            default:
                {
                    break;
                }
        }
    }
}

/*
 * Shows the outside of two doors and drives their opening. StartDraw handles each door on its own:
 * a cleared door is drawn open, and a door whose set-item flag (BG034 or BG035) is on plays the
 * door sound and starts a UseItem that sets this screen's clear flag. Clicks lead to screens 52,
 * 34 or 35, or, once the second door is cleared, play "Start3" and arm m_clear so that Update
 * starts script 6 when that animation ends.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 33:気ての扉（外）
/// </summary>
public class BG033 : QuizBG
{
	public GameObject m_door = null;			// 扉
	public GameObject m_door2 = null;			// 扉
	/// <summary>
	/// Step counter for Update: 0 is idle, 1 is set by a click, and 2 means waiting on the
	/// animation.
	/// </summary>
	private int m_clear = 0;

	/// <summary>
	/// 描画初期化
	/// </summary>
	public override void StartDraw()
	{
		base.StartDraw();

		// クリア判定
		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG033_CLEAR) == true)
		{	// クリア後
			SetDrawObject(m_door);
		}
		else if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG034_SET_ITEM) == true)
		{	// アイテムセット済み
			m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_DOOR_OPEN_NO);
			StartUseItem(new UseItem("Start", GameMainScene.ITEM_ID.ITEM_ID_NON, GlobalData.FLAG_ID.FLAG_ID_BG033_CLEAR, 0, null, 0.5f, true));
		}

		if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG033_CLEAR2) == true)
		{	// クリア後
			SetDrawObject(m_door2);
		}
		else if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG035_SET_ITEM) == true)
		{	// アイテムセット済み
			m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_DOOR_OPEN_NO);
			StartUseItem(new UseItem("Start2", GameMainScene.ITEM_ID.ITEM_ID_NON, GlobalData.FLAG_ID.FLAG_ID_BG033_CLEAR2, 0, null, 0.5f, true));
		}

	}

	public void Update()
	{
		base.Update();

		switch (m_clear)
		{
			case 0:
				break;
			case 1:
				// Spends one frame here so the animator has had an update to act on the "Start3"
				// trigger before its state is read at step 2.
				m_clear++;
				break;
			case 2:
				{
					AnimatorStateInfo info = GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);	// 0は、Layerの番号
					// normalizedTime reaches 1 when the current layer-0 state has played through
					// once. Resetting to 0 first means script 6 starts only once.
					if (info.normalizedTime >= 1f)
					{
						m_clear = 0;
						m_scene.StartScript(6);
					}
				}
				break;
		}
	}


	/// <summary>
	/// クリック時
	/// </summary>
	public void OnClick(int no)
	{
		switch (no)
		{
			case 0:
				// Which pair of flags ends the click here, with no sound and no screen change,
				// depends on FLAG_ID_CLEAR.
				if (GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR) ==true)
				{
					if (GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG055_ITEM2) == true && GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG047_CLEAR2) == true)
					{	// ここにはこない
						return;
					}
				}
				else if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_GLASS_WATER) == true && GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG047_CLEAR) == true)
				{
					return;
				}
				if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG033_CLEAR) == true)
				{	// クリア後
					m_scene.ChangeBG(52);           // 53：気ての扉（中）
				}
				else
				{	// クリア前
					m_scene.ChangeBG(34);			// 34：鉄扉
				}
				break;

			case 1:
				if (GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG033_CLEAR2) == true)
				{	// クリア後
					m_scene.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_DOOR_OPEN_NO);
					m_scene.ClickNG(true);
					m_clear = 1;
					GetComponent<Animator>().SetTrigger("Start3");
				}
				else
				{	// クリア前
					m_scene.ChangeBG(35);			// 35：木扉
				}
				break;
		}
		m_scene.KetteiSePlay();
	}
}

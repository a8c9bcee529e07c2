/*
 * Shows a scene whose flower, wire and water objects are toggled from flags on every draw. Its two
 * hotspots lead to backgrounds 53 and 55 unless the work there is done.
 */
using UnityEngine;
using UnityEngine.UI;

public class BG052 : QuizBG
{
	public GameObject  m_waiyaa;
	public GameObject  m_water;
	public GameObject m_flower;

	public override void StartDraw()
	{
		base.StartDraw();

		m_flower.SetActive(!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR));
		m_waiyaa.SetActive(!GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG053_SET_ITEM));
        m_water.SetActive(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG053_CLEAR));
	}
	public void OnClick(int no)
	{
		switch(no){
			case 0://植木
				// Once the glass holds water, the click is ignored and plays no sound.
				if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_GLASS_WATER)){
	                return;
	            }
				m_scene.ChangeBG(53);
				break;
			case 1://棚
				// Each round blocks the shelf only when both its item flag and its BG047 clear
				// flag are set. CLEAR chooses the second-round pair.
				if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR)){
					if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG055_ITEM2) && GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG047_CLEAR2)){
		                return;
		            }
				}else{
					if(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG055_ITEM) && GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG047_CLEAR)){
		                return;
		            }
				}
				m_scene.ChangeBG(55);
				break;
		}
		m_scene.KetteiSePlay();
	}
}

// Stand-in for the studio's own banner service (the studio's page of its other apps, which can't be reached here):
// like the ad SDK stand-ins, every start answers that no banner came (the panel stays hidden, not a success, stopped).
using UnityEngine;

//////////////////////////////////////////////////
//自社バナー (MyBannerCanvas の下のパネルを出す)
//////////////////////////////////////////////////
public class MyBanner : MonoBehaviour
{
	//バナーのパネル (シーンには非表示で置く)
	public RectTransform m_panel;

	//画面サイズに合わせて画面の下に置く
	public void InitPos(int width, int height)
	{
		Vector2 size = m_panel.sizeDelta;
		size.x = width;
		m_panel.sizeDelta = size;
		m_panel.localPosition = new Vector3(0.0f, (size.y - height) / 2.0f, 0.0f);
	}

	//表示開始 (id はアプリの ID) : 自社バナーは来ない
	public void BannerStart(string id)
	{
		BannerStop();
	}

	public void BannerStop()
	{
		m_panel.gameObject.SetActive(false);
	}

	//バナーは出ないので常に止まっている
	public bool IsStop()
	{
		return true;
	}

	//表示できたか
	public bool IsSuccess()
	{
		return false;
	}
}

using UnityEngine;

/// <summary>
/// 引き出し（箱・フタ・棚）一つ分の状態
/// トリガーフラグが立つまではカギが掛かっていて、クリックで開けるための画面（nextBG）へ
/// 立った後は クリックで 開く → 中のアイテムを取る → 閉じる
/// </summary>
public class HikidashiData
{
	// 開いている引き出しの番号（0:閉じている）
	int m_openNo;

	// 次の Update で自動で開く引き出しの番号（0:なし）
	int m_autoOpenNo;

	/// <summary>
	/// 閉じた状態に戻す（画面の出現時）
	/// </summary>
	public void Reset()
	{
		m_openNo = 0;
		m_autoOpenNo = 0;
	}

	/// <summary>
	/// 開いているか
	/// </summary>
	public bool IsOpen()
	{
		return (m_openNo != 0);
	}

	/// <summary>
	/// 謎を解いて戻ってきた時に一回だけ自動で開く
	/// </summary>
	public void SetAutoOpen(int no)
	{
		m_autoOpenNo = no;
	}

	/// <summary>
	/// 毎フレーム処理：自動で開く（開いたフラグ、音、セーブ）
	/// </summary>
	public void Update(GameMainScene scene, GameObject hikidashi, GlobalData.FLAG_ID openFlag, GLOBAL_SE_DEFINE se)
	{
		if (m_autoOpenNo == 0)
		{
			return;
		}
		m_openNo = m_autoOpenNo;
		m_autoOpenNo = 0;
		hikidashi.SetActive(true);
		GlobalData.SetFlag(openFlag);
		scene.SEPlay(se);
		scene.StartGameSave();
	}

	/// <summary>
	/// 引き出しをクリックした
	/// 戻り値 true : 画面を移った・アイテムを取った・見た（部屋側で決定音を鳴らす）
	///        false: 何も起きない、または開け閉めの音をここで鳴らした
	/// </summary>
	/// <param name="no">引き出しの番号（1〜）</param>
	/// <param name="getFlag">取得フラグ（NON:見るだけ）</param>
	/// <param name="triggerFlag">トリガーフラグ（立っていないとカギが掛かっている）</param>
	/// <param name="item">引き出しの中のオブジェ</param>
	/// <param name="hikidashi">引き出し本体（開いた絵）</param>
	/// <param name="getItem">取得アイテム</param>
	/// <param name="openSe">開く音</param>
	/// <param name="closeSe">閉じる音</param>
	/// <param name="checkItem">詳しく見る画面で見せるアイテム（NON:見せない）</param>
	/// <param name="nextBG">カギが掛かっている時に移る画面（0:移らない）</param>
	/// <param name="setItem">セットするアイテム（どの部屋も null）</param>
	/// <param name="backBG">全部取ったら戻るBG（どの部屋も null）</param>
	public bool Hikidashi(GameMainScene scene, int no, GlobalData.FLAG_ID getFlag, GlobalData.FLAG_ID triggerFlag,
		GameObject item, GameObject hikidashi, GameMainScene.ITEM_ID getItem, GLOBAL_SE_DEFINE openSe, GLOBAL_SE_DEFINE closeSe,
		GameMainScene.ITEM_ID checkItem, int nextBG, GameObject setItem = null, QuizBG backBG = null)
	{
		// カギが掛かっている
		if (GlobalData.IsFlag(triggerFlag) == false)
		{
			if (nextBG == 0)
			{
				return false;
			}
			scene.ChangeBG(nextBG);
			return true;
		}

		// 開く
		if (m_openNo != no)
		{
			m_openNo = no;
			hikidashi.SetActive(true);
			item.SetActive(getFlag == GlobalData.FLAG_ID.FLAG_ID_NON || GlobalData.IsFlag(getFlag) == false);
			scene.SEPlay(openSe);
			return false;
		}

		// 見るだけ
		if (getFlag == GlobalData.FLAG_ID.FLAG_ID_NON)
		{
			scene.StartDetailWindow(checkItem);
			return true;
		}

		// 中のアイテムを取る
		if (GlobalData.IsFlag(getFlag) == false)
		{
			GetItem(scene, getFlag, item, getItem, checkItem);
			return true;
		}

		// 閉じる
		m_openNo = 0;
		hikidashi.SetActive(false);
		scene.SEPlay(closeSe);
		return false;
	}

	/// <summary>
	/// アイテムを取る：フラグ、絵を消す、カードは枚数・それ以外はアイテム欄へ、詳しく見る画面、セーブ
	/// </summary>
	public static void GetItem(GameMainScene scene, GlobalData.FLAG_ID flag, GameObject obj, GameMainScene.ITEM_ID itemId, GameMainScene.ITEM_ID detailItemId)
	{
		GlobalData.SetFlag(flag);
		obj.SetActive(false);
		if (itemId == GameMainScene.ITEM_ID.ITEM_ID_CARD)
		{
			scene.AddCardNum();
		}
		else
		{
			scene.SetItemList(itemId);
		}
		if (detailItemId != GameMainScene.ITEM_ID.ITEM_ID_NON)
		{
			scene.StartDetailWindow(detailItemId);
		}
		scene.StartGameSave();
	}
}

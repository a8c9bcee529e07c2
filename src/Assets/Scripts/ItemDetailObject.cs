/*
 * Represents one item shown in the detail window. Its item ID is parsed from the GameObject name,
 * and a click combines it with the item selected in the item bar. Either the ITEM_ID_DRIVER_BOU
 * and ITEM_ID_DRIVER_MOCHITE pair merges into ITEM_ID_DRIVER, or ITEM_ID_DENCHI is set into
 * ITEM_ID_REMOCON; then the confirm sound plays and the game saves.
 */
using UnityEngine;

/// <summary>
/// 詳しく見る画面のアイテム一つ分（DetailWindow.m_itemParent の子）
/// アイテムIDはオブジェクト名の末尾二桁（"Item07" → 7）
/// </summary>
public class ItemDetailObject : MonoBehaviour
{
	int m_id;
	GameMainScene m_scene;

	/// <summary>
	/// オブジェクト名からIDを取る
	/// </summary>
	public void SetId()
	{
		// Parses the last two characters, so "Item07" gives 7; a name shorter than two characters
		// or not ending in digits makes int.Parse throw.
		m_id = int.Parse(gameObject.name.Substring(gameObject.name.Length - 2));
	}

	public int GetId()
	{
		return m_id;
	}

	public void SetScene(GameMainScene scene)
	{
		m_scene = scene;
	}

	/// <summary>
	/// 表示開始（絵は固定なので何もしない）
	/// </summary>
	public void StartDraw()
	{
	}

	/// <summary>
	/// 表示中のアイテムをクリック：アイテム欄で選んでいるアイテムと組み合わせる
	/// ドライバーの棒＋持ち手 → ドライバー、電池をリモコンに入れる
	/// </summary>
	public void OnClick()
	{
		GameMainScene.ITEM_ID id = (GameMainScene.ITEM_ID)m_id;
		GameMainScene.ITEM_ID select = m_scene.GetSelectItem();
		// The pair matches in either order, whichever of the two is shown and whichever is
		// selected. Both parts leave the list before ITEM_ID_DRIVER is added, so there is a free
		// slot for it.
		if ((id == GameMainScene.ITEM_ID.ITEM_ID_DRIVER_BOU && select == GameMainScene.ITEM_ID.ITEM_ID_DRIVER_MOCHITE) ||
			(id == GameMainScene.ITEM_ID.ITEM_ID_DRIVER_MOCHITE && select == GameMainScene.ITEM_ID.ITEM_ID_DRIVER_BOU))
		{
			m_scene.UnsetItemList(GameMainScene.ITEM_ID.ITEM_ID_DRIVER_BOU);
			m_scene.UnsetItemList(GameMainScene.ITEM_ID.ITEM_ID_DRIVER_MOCHITE);
			m_scene.SetItemList(GameMainScene.ITEM_ID.ITEM_ID_DRIVER);
			GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_DRIVER_GET);
			m_scene.StartDetailWindow(GameMainScene.ITEM_ID.ITEM_ID_DRIVER);
		}
		else if ((id == GameMainScene.ITEM_ID.ITEM_ID_REMOCON && select == GameMainScene.ITEM_ID.ITEM_ID_DENCHI) ||
			(id == GameMainScene.ITEM_ID.ITEM_ID_DENCHI && select == GameMainScene.ITEM_ID.ITEM_ID_REMOCON))
		{
			// Only ITEM_ID_DENCHI leaves the list; ITEM_ID_REMOCON stays, and FLAG_ID_DENCHI_SET
			// records the change.
			m_scene.UnsetItemList(GameMainScene.ITEM_ID.ITEM_ID_DENCHI);
			GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_DENCHI_SET);
			m_scene.StartDetailWindow(GameMainScene.ITEM_ID.ITEM_ID_REMOCON);
		}
		else
		{
			// With no matching pair, no sound plays and nothing is saved.
			return;
		}
		m_scene.KetteiSePlay();
		m_scene.StartGameSave();
	}
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// アイテム欄の枠ひとつ
/// </summary>
public class ItemListObject : MonoBehaviour
{
	public Image m_image;			// アイテムの画像
	public GameObject m_select;		// 選択枠

	ItemList m_list;
	int m_itemId;					// 0 は空

	public int GetId()
	{
		return m_itemId;
	}

	/// <summary>
	/// 表示するアイテムを設定 0 は空
	/// </summary>
	public void SetItem( ItemList list, int itemId, Sprite sprite )
	{
		m_list = list;
		m_itemId = itemId;
		m_image.sprite = sprite;
		m_image.enabled = ( itemId != 0 );
	}

	public void SetSelect( bool select )
	{
		m_select.SetActive( select );
	}

	/// <summary>
	/// 枠のボタン押下
	/// </summary>
	public void OnClick()
	{
		m_list.OnClick( this );
	}
}

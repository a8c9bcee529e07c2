/*
 * Keeps the item bar as a row of slots packed from the left, where a slot ID of 0 means empty. An
 * added item fills the first empty slot, and removing one shifts the later slots left. One
 * selected item ID is tracked: a first click on a slot selects it with the cursor sound, and a
 * second click on the same item opens the detail window. Clicks need the scene stored by SetScene,
 * which also empties every slot.
 */
using UnityEngine;

/// <summary>
/// アイテム欄
/// </summary>
public class ItemList : MonoBehaviour
{
	/// <summary>
	/// アイテム欄の枠（左から順につめて表示）
	/// </summary>
	public ItemListObject[] m_itemObject;

	/// <summary>
	/// アイテムの画像 [ITEM_ID]
	/// </summary>
	public Sprite[] m_itemSprite;

	GameMainScene m_scene;
	int m_selectId;		// 選択しているアイテム 0 はなし

	//================================================================================
	// 初期化型
	//================================================================================
	public void SetScene( GameMainScene scene )
	{
		m_scene = scene;

		// 枠を空にする
		for( int i = 0; i < m_itemObject.Length; i ++ ){
			m_itemObject[ i ].SetItem( this, 0, null );
			m_itemObject[ i ].SetSelect( false );
		}
	}

	/// <summary>
	/// アイテムを追加
	/// </summary>
	public void AddItemList( int itemId )
	{
		for( int i = 0; i < m_itemObject.Length; i ++ ){
			if( m_itemObject[ i ].GetId() == 0 ){
				// m_itemSprite is indexed by item ID, so it needs an entry for every ID used; when
				// every slot is full the item is dropped without notice.
				m_itemObject[ i ].SetItem( this, itemId, m_itemSprite[ itemId ] );
				return;
			}
		}
	}

	/// <summary>
	/// アイテムを削除（後ろをつめる）
	/// </summary>
	public void DeleteItemList( int itemId )
	{
		ItemListObject obj = GetItemListObject( itemId );
		if( obj == null ){
			return;
		}
		// Deselecting before the shift keeps the frame of a removed item from being left on a
		// slot.
		if( m_selectId == itemId ){
			Select( 0 );
		}
		int no = System.Array.IndexOf( m_itemObject, obj );
		// Example with slots [3,5,8,0], removing 5: no is 1, slot 1 takes 8, slot 2 takes 0 and
		// the last slot is cleared, giving [3,8,0,0].
		for( int i = no; i < m_itemObject.Length - 1; i ++ ){
			int nextId = m_itemObject[ i + 1 ].GetId();
			m_itemObject[ i ].SetItem( this, nextId, m_itemSprite[ nextId ] );
			// The selection frame moves along with the item it belongs to.
			m_itemObject[ i ].SetSelect( nextId != 0 && nextId == m_selectId );
		}
		m_itemObject[ m_itemObject.Length - 1 ].SetItem( this, 0, null );
		m_itemObject[ m_itemObject.Length - 1 ].SetSelect( false );
	}

	/// <summary>
	/// 選択しているアイテム 0 はなし
	/// </summary>
	public int GetSelectId()
	{
		return m_selectId;
	}

	/// <summary>
	/// アイテムの枠を取得 持っていなければ null
	/// </summary>
	public ItemListObject GetItemListObject( int itemId )
	{
		for( int i = 0; i < m_itemObject.Length; i ++ ){
			if( m_itemObject[ i ].GetId() == itemId ){
				return m_itemObject[ i ];
			}
		}
		return null;
	}

	/// <summary>
	/// 枠をクリック 選択中のアイテムをもう一度押すと詳しく見る
	/// </summary>
	public void OnClick( ItemListObject obj )
	{
		int itemId = obj.GetId();
		if( itemId == 0 ){
			return;
		}
		if( m_selectId == itemId ){
			// The confirm sound plays only when the scene reports that the window opened.
			if( m_scene.StartDetailWindow( (GameMainScene.ITEM_ID)itemId ) ){
				m_scene.KetteiSePlay();
			}
		}else{
			m_scene.CursorSePlay();
			Select( itemId );
		}
	}

	void Select( int itemId )
	{
		m_selectId = itemId;
		for( int i = 0; i < m_itemObject.Length; i ++ ){
			// The itemId != 0 check stops Select(0) from framing every empty slot, since empty
			// slots also have ID 0.
			m_itemObject[ i ].SetSelect( itemId != 0 && m_itemObject[ i ].GetId() == itemId );
		}
	}
}

/*
 * Holds one cycling index per slot and draws it in one of three ways, chosen by the constructor.
 * It either activates the matching child of a GameObject, shows the matching string from m_label,
 * or shows the number itself as text.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// クリックで切り替わる組み合わせ（画像・数字・文字）
/// </summary>
public class QuizSelectData
{
	public int[] m_num;		// 各欄の番号

	GameObject[] m_img;		// 子の m_num 番目を表示する
	Text[] m_text;			// 数字か m_label の文字を表示する
	string[] m_label;

	public QuizSelectData( GameObject[] img )
	{
		m_img = img;
		m_num = new int[ img.Length ];
	}
	public QuizSelectData( Text[] text, string[] label = null )
	{
		m_text = text;
		m_label = label;
		m_num = new int[ text.Length ];
	}

	/// <summary>
	/// 表示しなおす
	/// </summary>
	public void Reset()
	{
		for( int i = 0; i < m_num.Length; i ++ ){
			Draw( i );
		}
	}

	/// <summary>
	/// 番号を０にする
	/// </summary>
	public void NumberReset()
	{
		for( int i = 0; i < m_num.Length; i ++ ){
			m_num[ i ] = 0;
		}
	}

	/// <summary>
	/// no 番目の欄を次へ
	/// </summary>
	public void OnClick( int no )
	{
		m_num[ no ] ++;
		// Wraps to 0 at the maximum: with three children, clicks give 0, 1, 2, 0.
		if( GetMax( no ) <= m_num[ no ] ){
			m_num[ no ] = 0;
		}
		Draw( no );
	}

	int GetMax( int no )
	{
		if( m_img != null ){
			return m_img[ no ].transform.childCount;
		}
		if( m_label != null ){
			return m_label.Length;
		}
		// Plain number text cycles from 0 to 9.
		return 10;
	}

	void Draw( int no )
	{
		if( m_img != null ){
			Transform parent = m_img[ no ].transform;
			for( int i = 0; i < parent.childCount; i ++ ){
				parent.GetChild( i ).gameObject.SetActive( i == m_num[ no ] );
			}
		}else if( m_label != null ){
			m_text[ no ].text = m_label[ m_num[ no ] ];
		}else{
			m_text[ no ].text = ""+m_num[ no ];
		}
	}
}

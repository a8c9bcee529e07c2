/*
 * Keeps ten 64 by 64 pages of hand-drawn notes as colour arrays and shows the current page through
 * one shared texture. The arrays are made lazily, all white, by the first call to GetBuffer,
 * SetBuffer or MemoStart, so save code can fill a page before the screen ever opens. While the
 * screen is active, Update turns touches into black strokes, and closing asks the scene to save.
 */
using UnityEngine;
using UnityEngine.UI;

public class Memo : MonoBehaviour
{
	/// <summary>
	/// ページ数と１ページの大きさ（memo0..9.bin の大きさもこれで決まる）
	/// </summary>
	public const int MEMO_PAGE_MAX = 10;
	public const int MEMO_WIDTH = 64;
	public const int MEMO_HEIGHT = 64;

	/// <summary>
	/// メモ画面
	/// </summary>
	public GameObject m_memoBG;

	/// <summary>
	/// 書く場所
	/// </summary>
	public RawImage m_drawImage;

	/// <summary>
	/// ページ番号
	/// </summary>
	public Text m_pageText;

	/// <summary>
	/// 閉じたときにセーブを頼むシーン
	/// </summary>
	public GameMainScene m_scene;

	Color[][] m_buffer;
	Texture2D m_texture;
	int m_page;

	// 書いている途中か
	bool m_drawing;
	Vector2 m_lastPos;

	//================================================================================
	// 初期化型
	//================================================================================
	void InitBuffer()
	{
		// Runs only once, so later calls keep the pages drawn so far and the texture already set
		// on the image.
		if( m_buffer != null ){ return; }
		m_buffer = new Color[ MEMO_PAGE_MAX ][];
		for( int i = 0; i < MEMO_PAGE_MAX; i ++ ){
			m_buffer[ i ] = new Color[ MEMO_WIDTH * MEMO_HEIGHT ];
			for( int j = 0; j < m_buffer[ i ].Length; j ++ ){
				m_buffer[ i ][ j ] = Color.white;
			}
		}
		m_texture = new Texture2D( MEMO_WIDTH, MEMO_HEIGHT );
		m_drawImage.texture = m_texture;
	}

	/// <summary>
	/// ページの色バッファ（セーブ・ロードで直接読み書きされる）
	/// </summary>
	public Color[] GetBuffer(int page)
	{
		InitBuffer();
		return m_buffer[ page ];
	}

	/// <summary>
	/// 読み込んだページを表示に反映する
	/// </summary>
	public void SetBuffer()
	{
		InitBuffer();
		DrawPage();
	}

	/// <summary>
	/// メモ画面スタート
	/// </summary>
	public void MemoStart(int bgNo)
	{
		InitBuffer();
		m_drawing = false;
		DrawPage();
		m_memoBG.SetActive( true );
	}

	void DrawPage()
	{
		m_texture.SetPixels( m_buffer[ m_page ] );
		m_texture.Apply();
		m_pageText.text = ( m_page + 1 ) + " / " + MEMO_PAGE_MAX;
	}

	void Update()
	{
		if( ! m_memoBG.activeSelf ){
			return;
		}
		// A fresh touch starts a stroke as a single dot. After that, while IsTouch(-1) holds, each
		// frame joins the last point to the new one, so fast moves leave no gaps.
		if( RenterixTouch.IsTouch() ){
			// 書き始め
			m_drawing = true;
			m_lastPos = GetDrawPos();
			DrawLine( m_lastPos, m_lastPos );
		}else if( m_drawing && RenterixTouch.IsTouch( -1 ) ){
			Vector2 pos = GetDrawPos();
			DrawLine( m_lastPos, pos );
			m_lastPos = pos;
		}else{
			m_drawing = false;
		}
	}

	/// <summary>
	/// タッチ位置をページのピクセル座標にする（CameraAwake の画面合わせは RenterixTouch がする）
	/// </summary>
	Vector2 GetDrawPos()
	{
		Vector2 pos = RenterixTouch.ChangeScreenPos( RenterixTouch.GetTouchPos( -1 ) );
		Vector2 center = RenterixTouch.ChangeGamePos( m_drawImage.gameObject );
		Rect rect = m_drawImage.rectTransform.rect;
		// The touch is measured from the image centre, scaled from the rect size to 64 pixels, and
		// shifted so the centre lands on pixel 32. With a rect 256 wide, a touch 64 to the right
		// gives 64 / 256 * 64 + 32 = 48.
		pos.x = ( pos.x - center.x ) / rect.width * MEMO_WIDTH + MEMO_WIDTH / 2.0f;
		pos.y = ( pos.y - center.y ) / rect.height * MEMO_HEIGHT + MEMO_HEIGHT / 2.0f;
		return pos;
	}

	/// <summary>
	/// 線を書く（ページの外は書かない）
	/// </summary>
	void DrawLine(Vector2 from, Vector2 to)
	{
		Color[] buffer = m_buffer[ m_page ];
		// Samples step + 1 points along the line. From (0,0) to (3,1), step is 4 and the points
		// land on x = 0, 0, 1, 2, 3. A dot, where from equals to, gives step 1.
		int step = (int)Mathf.Max( Mathf.Abs( to.x - from.x ), Mathf.Abs( to.y - from.y ) ) + 1;
		for( int i = 0; i <= step; i ++ ){
			Vector2 pos = Vector2.Lerp( from, to, (float)i / step );
			int x = Mathf.FloorToInt( pos.x );
			int y = Mathf.FloorToInt( pos.y );
			if( 0 <= x && x < MEMO_WIDTH && 0 <= y && y < MEMO_HEIGHT ){
				buffer[ y * MEMO_WIDTH + x ] = Color.black;
			}
		}
		m_texture.SetPixels( buffer );
		m_texture.Apply();
	}

	//================================================================================
	// ボタン
	//================================================================================
	public void OnNextClick()
	{
		ChangePage( 1 );
	}
	public void OnPrevClick()
	{
		ChangePage( -1 );
	}
	void ChangePage(int add)
	{
		// Clamped, so Prev on the first page or Next on the last one plays no sound and changes
		// nothing.
		int page = Mathf.Clamp( m_page + add, 0, MEMO_PAGE_MAX - 1 );
		if( page == m_page ){ return; }
		m_scene.CursorSePlay();
		m_page = page;
		DrawPage();
	}

	public void OnCloseClick()
	{
		m_scene.CancelSePlay();
		m_memoBG.SetActive( false );
		// memo0..9.bin に保存
		m_scene.StartMemoSave();
	}
}

/*
 * Runs the main game scene as a phase machine that Update steps through once per frame. An init
 * phase rebuilds the inventory and card count from GlobalData flags and starts an Addressables
 * instance of the answer object. Memo-load phases then read each memo page from disk, and
 * afterwards the scene either waits for player input or plays a numbered adventure script. Button
 * handlers forward to the Inspector-wired child components, while StartScript, ToTitle and the
 * script-end branch redirect m_phase. The inherited m_file is shared by memo loading, memo saving
 * and game saving, so saves only start when no file operation is running.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AddressableAssets;	// アドレッサブル
using UnityEngine.ResourceManagement.AsyncOperations;	// アドレッサブル

/// <summary>
/// Inherits m_file, m_scriptSkip, m_reviewCheck and the fade, sound, banner and scene helpers from
/// ParentScene. Start and Update here hide the base versions with new rather than overriding them,
/// so each one calls its base version explicitly.
/// </summary>
public class GameMainScene : ParentScene
{
	/// <summary>
	/// ゲームシーンの中の状況
	/// </summary>
	enum GAME_PARENT_SCENE_PHASE {
		/// <summary>
		/// Update switches on these values. The memo-load sequence uses 50, 51 and 52 and the
		/// script sequence uses 600, 601 and 602, reached with ++, -- and += 2, so the values just
		/// after those bases must stay free. After switching scenes, END_BO_WAIT steps to 301,
		/// which has no case, so Update stops doing phase work.
		/// </summary>
		GAME_PARENT_SCENE_INIT_PHASE = 0,
		GAME_PARENT_SCENE_MEMO_LOAD_PHASE = 50,
		GAME_PARENT_SCENE_BI_WAIT_PHASE = 10,
		GAME_PARENT_SCENE_WAIT_PHASE = 100,
		GAME_PARENT_SCENE_END_ANIM_WAIT_PHASE = 200,
		GAME_PARENT_SCENE_ALL_END_ANIM_WAIT_PHASE = 250,
		GAME_PARENT_SCENE_END_BO_WAIT_PHASE = 300,
		GAME_PARENT_SCENE_RETRY_BO_WAIT_PHASE = 400,
		GAME_PARENT_SCENE_NEXT_BO_WAIT_PHASE = 500,
		GAME_PARENT_SCENE_SCRIPT_WAIT_PHASE = 600,
	}
	/// <summary>
	/// Set to INIT in Start and changed afterwards only by Update, StartScript and ToTitle.
	/// </summary>
	GAME_PARENT_SCENE_PHASE m_phase;

	/// <summary>
	/// ヒントボタンを表示するBG
	/// </summary>
	readonly int[] m_hintBGNo = new int[]{
		8,	// おもちゃ2
		12,	// おかし入れ
		13,	// おかし入れの上部
		14,	// つくえの上
		26,	// 本棚
		27,	// いちばん上
		28,	// 上
		29,	// 上の段
		39,	// 本棚左
		42,	// 本棚右
		36,	// 絵の裏
		49,	// BGM
		50,	// スピーカーの左
		51,	// スピーカーの右
		52,	// スピーカーの裏
		53,	// 画面
		55,	// 資料室
		56,	// 資料室カーペット
		57,	// 資料室ゴミ箱
		58,	// 資料室壁際
		20,	// ベッド枕
	};

	/// <summary>
	/// 詳しく見る画面
	/// </summary>
	public DetailWindow m_detailWindow;

	/// <summary>
	/// アイテム欄
	/// </summary>
	public ItemList m_itemList;

	/// <summary>
	/// メニュー画面クラス
	/// </summary>
	public Menu m_menu;

	/// <summary>
	/// 左右ボタン
	/// </summary>
	public GameObject m_leftButton;
	/// <summary>
	/// Shown and hidden through SetRightButtonActive and SetBackButtonActive, in the same way as
	/// the left button.
	/// </summary>
	public GameObject m_rightButton;
	public GameObject m_backButton;

	/// <summary>
	/// 文字組み替え
	/// </summary>
	public Text[] m_changeText;

	/// <summary>
	/// アドベンチャー部分のスクリプト
	/// </summary>
	public RenterixScript m_script;

	/// <summary>
	/// アドベンチャー部分のキャラ
	/// </summary>
	public RenterixScriptChara[] m_chara;

	/// <summary>
	/// アドベンチャー部分のBG
	/// </summary>
	public GameObject[] m_scriptBg;

    /// <summary>
    /// メモクラス
    /// </summary>
    public Memo m_memo;

	/// <summary>
	/// クイズクラス
	/// </summary>
	public QuizData m_quiz;

	/// <summary>
	/// CLICKしていいか
	/// </summary>
	public GameObject m_clickNgObject;

	/// <summary>
	/// インフォテキスト
	/// </summary>
	public Text m_infoText;
	/// <summary>
	/// Number of the script to play, or -1 until StartScript sets it. The script phases build the
	/// resource names adv&lt;n&gt; and text&lt;n&gt; from it and pick the end-of-script flag by it.
	/// </summary>
	int m_scriptNo = -1;

	/// <summary>
	/// 回答編 カード
	/// </summary>
	public GameObject m_card;
	public Text m_cardNumText;
	/// <summary>
	/// Count of found cards. The init phase rebuilds it from eleven flags and AddCardNum raises it;
	/// once it reaches 11, the wait phase plays script 8.
	/// </summary>
	int m_cardNum;

	/// <summary>
	/// 閉じ込められたマスク画像
	/// </summary>
	public GameObject m_scriptMaskBG;
	/// <summary>
	/// Enabled only between ScriptStartMask and ScriptMaskOFF, and the script phase disables it
	/// again before each script starts.
	/// </summary>
	public Image m_scriptMask;

	/// <summary>
	/// エンディング
	/// </summary>
	public Answer m_answer;

	/// <summary>
	/// ヒントボタン
	/// </summary>
	public GameObject m_hintButton;

	/// <summary>
	/// ワープ画面
	/// </summary>
	public GameObject m_warpBG;
	/// <summary>
	/// OnWarpButton never hides index 0; it shows index 1 once script 3 has been seen and index 2
	/// once script 5 has been seen.
	/// </summary>
	public GameObject[] m_warpButtonGroup;

	/// <summary>
	/// ワープのスクロールサイズ
	/// </summary>
	public RectTransform m_warpContent;

    /// <summary>
    /// ワープのスクロール
    /// </summary>
	public WarpScroll m_warpScroll;

	/// <summary>
	/// Memo のヒント
	/// </summary>
	public GameObject m_memoHint;
	/// <summary>
	/// 回答編 自分のかいとうがわ
	/// </summary>
	GameObject m_answerObject;

	// ファイル用
    ResourceRequest m_request;
    // 取得したオブジェクト
	GameObject m_quizObject = null; 

	// セーブをするか
	bool m_saveGameData = false;

	// メモをセーブするか
	bool m_saveMemoData = false;
	/// <summary>
	/// Page index shared by the one-page-per-frame memo save in Update and by the page-by-page memo
	/// load phases.
	/// </summary>
	int m_memoSaveNo = 0;

    // 説明表示用
    float m_infoTimer = 0;	// 経過時間
	/// <summary>
	/// Seconds the current info text stays visible; 0 keeps it until SetInfoText(0) is called.
	/// </summary>
	float m_infoMaxTime = 0;	// 説明文を表示する時間

    /// <summary>
    /// アイテム一覧
    /// </summary>
	public enum ITEM_ID {
		/// <summary>
		/// 0 means no item: GetSelectItem yields it when nothing is selected, and SetInfoText(0)
		/// clears the text. The values go as ints to the item list, the detail window and the
		/// info-text lookup, so renumbering changes which entries they pick.
		/// </summary>
		ITEM_ID_NON = 0,
		ITEM_ID_KEY1 = 1,
		ITEM_ID_KEY2,
		ITEM_ID_KEY3,
		ITEM_ID_KEY4,
		ITEM_ID_KEY5,
		ITEM_ID_SWITCH,
		ITEM_ID_DRIVER_BOU,
		ITEM_ID_DRIVER_MOCHITE,
		ITEM_ID_DRIVER,
		ITEM_ID_PAPER,
		ITEM_ID_DENCHI,
		ITEM_ID_REMOCON,
		ITEM_ID_CHAIR,
		ITEM_ID_BOOK1,
		ITEM_ID_BOOK2,
		ITEM_ID_BOOK3,
		ITEM_ID_CUP,
		ITEM_ID_KABIN,
		ITEM_ID_SPOON,
		ITEM_ID_POD,
		ITEM_ID_GLASS,
		ITEM_ID_GLASS_WATER,
		ITEM_ID_FLOWER,
		ITEM_ID_KANANOKO,
		ITEM_ID_NOTE,
		ITEM_ID_NOTE2,
		ITEM_ID_PENCHI,
		ITEM_ID_CARD,
	}

	/// <summary>
	/// スクリプト前にゲームデータを保存する
	/// </summary>
	public void StartGameSave()
	{
		// Only raises a flag. Update runs the save on the first frame where no file operation is
		// pending, so it can come several frames later.
		m_saveGameData = true;
	}

	/// <summary>
	/// メモのセーブを行う
	/// </summary>
	public void StartMemoSave()
	{
		// Restarts from page 0 so every page is written again; Update then writes one page per
		// idle frame.
		m_memoSaveNo = 0;
		m_saveMemoData = true;
	}

	// Start is called before the first frame update
	protected new void Start()
	{
		// Required because new hides ParentScene.Start instead of overriding it; without this call
		// the base setup would never run.
		base.Start();

		// スクリプトの初期化
		ScriptInit(m_script);
		// SetFunction で指定しているのはこのシーンで呼ばれるメソッド
		// 登録している番号は AllatroData に定義されているもの
		m_script.SetFunction(ScriptSetCharaAlpha, 19, m_script);	// SET_CHARA_ALPHA はAnimation で使用させるため使用できない
		// Each SetFunction binds a script command number to a handler of shape (object setData,
		// object scriptData) returning a RENTERIX_SCRIPT_FUNCTION_RETURN value cast to int. The
		// handlers that read setData cast it to int[].
		m_script.SetFunction(ScriptStartMask, 21, m_script);
		m_script.SetFunction(ScriptCheckMask, 22, m_script);
		m_script.SetFunction(ScriptMaskOFF, 23, m_script);
		m_script.SetFunction(ScriptBGAnim, 24, m_script);
		m_script.SetFunction(ScriptCheckBGAnim, 25, m_script);
		m_script.SetFunction(ScriptOpeningAnim, 26, m_script);

		// 文字組み替え
		SetText(m_changeText[0], "ST_GAME002");
		SetText(m_changeText[1], "ST_MENU004");
		SetText(m_changeText[2], "ST_MENU022");
		SetText(m_changeText[3], "ST_MENU024");
		// The warp panel stays hidden until OnWarpButton builds and shows it.
		m_warpBG.SetActive(false);
		
		// ヒントボタンを表示しない
		m_hintButton.SetActive(false);
		// Only MemoButtonClick shows the memo hint again.
		m_memoHint.SetActive(false);

		// 詳しく見る画面のクローズがAndroidの戻るとかぶるため、２回押しできないように
		// アニメーションMETHODを登録する形を取っている
		m_detailWindow.SetCloseSePlayFunc(CancelSePlay);

		// スタートフェーズに代入する
		m_phase = GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_INIT_PHASE;
	}

	/// <summary>
	/// メニュー画面呼び出し
	/// </summary>
	public void MenuButtonClick()
	{
		KetteiSePlay();

		// メニュー画面スタート
		m_menu.MenuStart(this, true);
	}

	/// <summary>
	/// メモ画面呼び出し
	/// </summary>
	public void MemoButtonClick()
	{
		KetteiSePlay();

		// The hint appears only on BG 5 once FLAG_ID_BG005_SET_ITEM is set and before
		// FLAG_ID_CLEAR. Every other case hides it explicitly, so it cannot linger from an earlier
		// opening on another BG.
		if( m_quiz.GetBgNo() == 5 && 
			GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG005_SET_ITEM ) &&
			! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR )
		){
			m_memoHint.SetActive( true );
		}else{
			m_memoHint.SetActive( false );
		}

		// メモ画面スタート
		m_memo.MemoStart( m_quiz.GetBgNo() );
	}

	/// <summary>
	/// カード追加
	/// </summary>
	public void AddCardNum()
	{
		m_cardNum ++;
		// Keeps the label in step with the counter that the wait phase compares against 11.
		m_cardNumText.text = ""+m_cardNum;
	}

	/// <summary>
	/// 再描画
	/// </summary>
	protected new void Update()
	{
		// Called explicitly because new hides the base Update rather than overriding it.
		base.Update();	// Back key を押下した際の処理が入っている

		// Saving runs only when m_file is absent or finished, so the memo loads, the game save and
		// each memo page save never overlap on it. If both saves are pending, the game save runs
		// first and the memo pages follow on later frames.
		if( m_file == null || m_file.IsEnd() ){
			if( m_saveGameData ){
				StartSaveData();
				m_saveGameData = false;
			}else if( m_saveMemoData ){
				// A new RenterixFile is created per page and replaces m_file, which is why the
				// next page waits for IsEnd.
				m_file = new RenterixFile();
				Color[] colBuffer = m_memo.GetBuffer( m_memoSaveNo );
				// Stores three bytes per pixel in r, g, b order and drops alpha. Each channel is
				// scaled by 255 and truncated: 0.5 becomes 127, which loads back as 127/255 ≈
				// 0.498.
				byte[] buffer = new byte[ colBuffer.Length * 3 ];
				for( int i = 0; i < colBuffer.Length; i ++ ){
					buffer[ i * 3 + 0 ] = (byte)( 255 * colBuffer[ i ].r );
					buffer[ i * 3 + 1 ] = (byte)( 255 * colBuffer[ i ].g );
					buffer[ i * 3 + 2 ] = (byte)( 255 * colBuffer[ i ].b );
				}
				m_file.SaveFileData("memo"+m_memoSaveNo+".bin", buffer );
				m_memoSaveNo ++;
				// Stops after page MEMO_PAGE_MAX - 1. With MEMO_PAGE_MAX at 3, for example, pages
				// 0, 1 and 2 go to memo0.bin, memo1.bin and memo2.bin on three separate idle
				// frames.
				if( Memo.MEMO_PAGE_MAX <= m_memoSaveNo ){
					m_saveMemoData = false;
				}
			}
		}

		switch( m_phase ){
		case GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_INIT_PHASE:	// ロード中
			// Runs once, then moves to the memo-load phase. Inventory and cards are derived from
			// progress flags here rather than read from a stored list.
			BannerStart();
			TopBannerStart();

			// アイテムリストにシーンを適用
			m_quiz.SetScene( this );
			m_itemList.SetScene( this );

			// 詳しく見る画面にシーンを適用
			m_detailWindow.SetScene( this );

			// 回答欄にシーンを適用
			m_answer.SetScene( this );

			// 自分のかいとう欄にシーンを適用
			if( ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) ){
				// Instantiation is asynchronous, and FLAG_ID_CLEAR decides which prefab is loaded.
				// The callback fills m_answerObject, and phase 51 will not finish until that field
				// is non-null, so memo loading also waits for this object.
				Addressables.Instantiate("Answer1", null, false).Completed += (op) => {
					GameObject obj = op.Result;
					// ここに読み込み完了後に行いたい処理を実装
					m_answer.SetAnswerSub( obj );
					m_answerObject = obj;
				};
			}else{
				Addressables.Instantiate("Answer2", null, false).Completed += (op) => {
					GameObject obj = op.Result;
					// ここに読み込み完了後に行いたい処理を実装
					m_answer.SetAnswerSub( obj );
					m_answerObject = obj;
				};
			}

			// カードを０に設定
			m_cardNum = 0;

			// アイテムを持たせる
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG017_TOP_ITEM ) && ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG014_SET_ITEM ) ){
				SetItemList( ITEM_ID.ITEM_ID_SWITCH );
			}
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG003_ITEM ) && ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_DRIVER_GET ) ){
				SetItemList( ITEM_ID.ITEM_ID_DRIVER_BOU );
			}
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG017_BOTTOM_ITEM ) && ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_DRIVER_GET ) ){
				SetItemList( ITEM_ID.ITEM_ID_DRIVER_MOCHITE );
			}
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_DRIVER_GET ) && ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG027_SET_ITEM ) ){
				SetItemList( ITEM_ID.ITEM_ID_DRIVER );
			}
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG017_CENTER_ITEM ) && ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG009_SET_ITEM ) ){
				SetItemList( ITEM_ID.ITEM_ID_KEY1 );
			}
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG011_ITEM ) && ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG001_CLEAR ) ){
				SetItemList( ITEM_ID.ITEM_ID_PAPER );
			}
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG025_CENTER_ITEM ) && ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_DENCHI_SET ) ){
				SetItemList( ITEM_ID.ITEM_ID_DENCHI );
			}
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG025_TOP_ITEM ) && ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG005_SET_ITEM ) ){
				SetItemList( ITEM_ID.ITEM_ID_REMOCON );
			}
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG029_ITEM ) && ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG013_SET_ITEM ) ){
				SetItemList( ITEM_ID.ITEM_ID_KEY2 );
			}
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG037_ITEM ) && ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG002_SET_ITEM ) ){
				SetItemList( ITEM_ID.ITEM_ID_CHAIR );
			}
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG044_TOP_R_ITEM ) && ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG034_SET_ITEM ) ){
				SetItemList( ITEM_ID.ITEM_ID_KEY3 );
			}
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG044_TOP_L_ITEM ) && ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG046_SET_ITEM ) ){
				SetItemList( ITEM_ID.ITEM_ID_KEY5 );
			}
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG055_ITEM ) && ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG053_SET_ITEM ) ){
				SetItemList( ITEM_ID.ITEM_ID_PENCHI );
			}
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG021_ITEM2 ) && ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG062_CLEAR ) ){
				SetItemList( ITEM_ID.ITEM_ID_KABIN );
			}
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG051_ITEM ) && ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG062_CLEAR ) ){
				SetItemList( ITEM_ID.ITEM_ID_POD );
			}
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG044_BOTTOM_ITEM ) && ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG036_SET_ITEM ) ){
				SetItemList( ITEM_ID.ITEM_ID_SPOON );
			}
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG036_ITEM ) && ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_GLASS_WATER ) ){
				SetItemList( ITEM_ID.ITEM_ID_GLASS );
			}
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_GLASS_WATER ) && ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG062_CLEAR ) ){
				SetItemList( ITEM_ID.ITEM_ID_GLASS_WATER );
			}
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG025_BOTTOM_ITEM ) && ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG035_SET_ITEM ) ){
				SetItemList( ITEM_ID.ITEM_ID_KEY4 );
			}
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG021_ITEM ) && ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG051_SET_ITEM ) ){
				SetItemList( ITEM_ID.ITEM_ID_FLOWER );
			}
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG040_ITEM ) && ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG057_SET_ITEM ) ){
				SetItemList( ITEM_ID.ITEM_ID_KANANOKO );
			}

			// 隠されているアイテムのカード
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG016_ITEM ) ){
				m_cardNum ++;
			}
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG049_ITEM ) ){
				m_cardNum ++;
			}
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG017_CENTER_ITEM2 ) ){
				m_cardNum ++;
			}
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG041_ITEM ) ){
				m_cardNum ++;
			}
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG003_ITEM2 ) ){
				m_cardNum ++;
			}
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG025_TOP_ITEM2 ) ){
				m_cardNum ++;
			}
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG025_CENTER_ITEM2 ) ){
				m_cardNum ++;
			}
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG029_ITEM2 ) ){
				m_cardNum ++;
			}
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG044_BOTTOM_ITEM2 ) ){
				m_cardNum ++;
			}
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG044_TOP_L_ITEM2 ) ){
				m_cardNum ++;
			}
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG055_ITEM2 ) ){
				m_cardNum ++;
			}

			// カードの表示
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) ){
				// The card counter is visible only after FLAG_ID_CLEAR, but the count is computed
				// either way.
				m_card.SetActive( true );
			}else{
				m_card.SetActive( false );
			}
			m_cardNumText.text = ""+m_cardNum;

			// セーブするメモの番号を０に設定
			m_memoSaveNo = 0;

			m_phase = GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_MEMO_LOAD_PHASE;
			break;
		case GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_MEMO_LOAD_PHASE:
			// Starts reading memo<m_memoSaveNo>.bin, beginning at page 0 as set just before, and
			// moves to 51 to wait for the result.
			m_file = new RenterixFile();
			m_file.LoadFileData("memo"+m_memoSaveNo+".bin");
			m_phase ++;
			break;
		case GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_MEMO_LOAD_PHASE + 1:
			// Waits for both the file read and the Addressables answer object. A null buffer, or
			// one shorter than three bytes per pixel, leaves that page's colours untouched.
			// Otherwise each byte is divided by 255 back into r, g and b, and alpha keeps its
			// existing value.
			if( m_file.IsEnd() && m_answerObject != null ){
				byte[] buffer = m_file.GetData();
				if( buffer != null ){
					Color[] colBuffer = m_memo.GetBuffer( m_memoSaveNo );
					if( buffer.Length >= colBuffer.Length * 3 ){
						for( int i = 0; i < colBuffer.Length; i ++ ){
							colBuffer[ i ].r = buffer[ i * 3 + 0 ] / 255f;
							colBuffer[ i ].g = buffer[ i * 3 + 1 ] / 255f;
							colBuffer[ i ].b = buffer[ i * 3 + 2 ] / 255f;
						}
					}
				}
				// After the last page, SetBuffer is called once and the phase moves to 52.
				// Otherwise the index rises and the phase steps back to 50, so the pages load
				// strictly one after another.
				if( Memo.MEMO_PAGE_MAX - 1 <= m_memoSaveNo ){
					m_memo.SetBuffer();
					m_phase ++;
				}else{
					m_memoSaveNo ++;
					m_phase --;
				}
			}
			break;
		case GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_MEMO_LOAD_PHASE + 2:
			// Ends loading. It plays script 1 on the very first start, or script 7 on the first
			// start after clearing; otherwise it fades in and waits in BI_WAIT.
			SetLoadingVisible( false );

			// クリックNGを解除
			ClickNG( false );

			// 初起動の際にスクリプトを読み込む
			if( ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_SCRIPT_001 ) ){
				// SCRIPT_001
				StartScript( 1 );
			}else if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) && ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_SCRIPT_SP_001 ) ){
				// SCRIPT_SP_001
				StartScript( 7 );
			}else{
				BWIn( 0.5f );	// 開始時にアニメする
				m_phase = GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_BI_WAIT_PHASE;
			}
			break;
		case GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_WAIT_PHASE:
			// SCRIPT_SP_002
			if( 11 <= m_cardNum && ! IsDetailWindowOpen() && ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_SCRIPT_SP_002 ) ){
				StartScript( 8 );
			}

            // 経過時間により説明文をクリア（0だったら表示し続け）
            if( m_infoMaxTime > 0 ){
                // Accumulates frame time. For example, SetInfoText(n, 3) clears the text on the
                // first frame where at least 3 seconds have built up, and resetting m_infoMaxTime
                // to 0 keeps it from clearing again.
                m_infoTimer += Time.deltaTime;
                if( m_infoMaxTime <= m_infoTimer ){
                    SetInfoText( 0 );
                    m_infoMaxTime = 0;
                }
            }
			break;
		case GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_BI_WAIT_PHASE:
			// Stays here until the fade started by BWIn completes, so the wait-phase checks never
			// run during the fade.
			if( IsBWOIEnd() ){
				m_phase = GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_WAIT_PHASE;
			}
			break;
		case GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_END_BO_WAIT_PHASE:	// エンドアニメーション終了後
			if( IsBWOIEnd() ){	// ブラックアウト終了
				// アドレス解放
                try{
                    // The object came from Addressables.Instantiate, so it is released through
                    // Addressables; if that throws, it is destroyed directly instead.
                    Addressables.ReleaseInstance( m_answerObject );
                }catch( System.Exception ){
                    Destroy( m_answerObject );
                }

				// 上部バナー消去
				BannerStop();

				// 前の画面をいなくする
				SetLoadingVisible( true );

				// タイトル画面に戻る
				NextScene( SCENE_NO.TITLE_SCENE_ID );
				// Moves to 301, which has no case, so nothing more happens here while the title
				// scene loads.
				m_phase ++;
			}
			break;
		case GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_SCRIPT_WAIT_PHASE:
			// アドベンチャー部分の再生待ち
			if( GlobalData.IsScriptSkip() ){
				m_phase += 2;
				break;
			}

			// Each script starts with per-script skip off; OnScriptSkip toggles it during play.
			m_scriptSkip = false;

			// BG を非表示
			m_scriptMaskBG.SetActive( false );
			m_scriptMask.enabled = false;

			// キャラ画像を登録
			for( int i = m_chara.Length - 1; 0 <= i; i -- ){
				// Characters are registered with 1-based ids, the numbering ScriptSetCharaAlpha
				// subtracts 1 from. The loop below gives backgrounds ids from 100 upward, so
				// m_scriptBg[1] is id 101.
				m_script.SetCharaData( i + 1, m_chara[ i ].gameObject );
			}

			// BG Node を登録
			for( int i = 0; i < m_scriptBg.Length; i ++ ){
				m_script.SetBgNode( 100 + i, m_scriptBg[ i ] );
			}

			// ランダム指定は０に依存するので消しておく
			m_chara[ 0 ].SetVisible( false );

			// アニメ開始
			m_script.GetComponent<Animator>().SetBool("Start", true);

			// スクリプト開始指示
			m_script.SetScript( "adv"+m_scriptNo, "text"+m_scriptNo );

			// Phase 601 waits for the adv and text resources requested here before starting.
			m_phase ++;
			break;
		case GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_SCRIPT_WAIT_PHASE + 1:
			// The loading screen is hidden only once the script has loaded, and only then is the
			// script started.
			if( m_script.IsScriptLoad() ){
				SetLoadingVisible( false );
				// スクリプトロード完了
				m_script.StartScript();

				m_phase ++;
			}
			break;
		case GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_SCRIPT_WAIT_PHASE + 2:
			// スクリプトの処理終了
			if( m_script.IsStop() ){
				// With global skip on, the Animator's Start bool is left set.
				if( ! GlobalData.IsScriptSkip() ){
					// アニメ終了
					m_script.GetComponent<Animator>().SetBool("Start", false);
				}

				// スクリプト終了
				if( m_scriptNo == 1 ){
					GlobalData.SetFlag( GlobalData.FLAG_ID.FLAG_ID_SCRIPT_001 );
					
					// After script 1, the info screen opens and a fade-in runs.
					m_menu.InfoStart( this );
					BWIn( 0.5f );	// インフォの終わりでアニメする
				}else if( m_scriptNo == 2 ){
					GlobalData.SetFlag( GlobalData.FLAG_ID.FLAG_ID_SCRIPT_002 );
				}else if( m_scriptNo == 3 ){
					GlobalData.SetFlag( GlobalData.FLAG_ID.FLAG_ID_SCRIPT_003 );
				}else if( m_scriptNo == 4 ){
					GlobalData.SetFlag( GlobalData.FLAG_ID.FLAG_ID_SCRIPT_004 );
				}else if( m_scriptNo == 5 ){
					GlobalData.SetFlag( GlobalData.FLAG_ID.FLAG_ID_SCRIPT_005 );
				}else if( m_scriptNo == 6 ){
					// Script 6 marks the game cleared, requests a save and heads for the title.
					// With skip on, it starts the black-out here so END_BO_WAIT has a fade to wait
					// for. The break skips the shared save request below.
					if( GlobalData.IsScriptSkip() ){
						BlackOut( 0.5f );
					}
					GlobalData.SetFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR );
					StartGameSave();	// セーブ指示
					m_phase = GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_END_BO_WAIT_PHASE;
					break;
				}else if( m_scriptNo == 7 ){
					GlobalData.SetFlag( GlobalData.FLAG_ID.FLAG_ID_SCRIPT_SP_001 );
					BWIn( 0.5f );	// 開始時にアニメする
				}else if( m_scriptNo == 8 ){
					GlobalData.SetFlag( GlobalData.FLAG_ID.FLAG_ID_SCRIPT_SP_002 );
				}

				// Every other script requests a save of its new flag and returns to the wait
				// phase.
				StartGameSave();	// セーブ指示
				m_phase = GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_WAIT_PHASE;
			}else{
				// While per-script skip is on and m_reviewCheck is false, TouchFunc is called
				// every frame to push the script forward.
				if( m_scriptSkip && ! m_reviewCheck ){
					m_script.TouchFunc();
				}
			}
			break;
		}
	}
 
	/// <summary>
	/// タイトルに戻る
	/// </summary>
	public void ToTitle()
	{
		// Acts only while idle or in END_ANIM_WAIT, so it cannot cut into a running script or a
		// transition already under way.
		if( m_phase == GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_END_ANIM_WAIT_PHASE || m_phase == GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_WAIT_PHASE ){
			// ループ中のSEを停止
			SeAllLoopStop();

			// 通常
			SEPlay( GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO );
			
			// 黒塗り後タイトルへ
			BlackOut( 0.5f );
			m_phase = GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_END_BO_WAIT_PHASE;
		}
	}

	/// <summary>
	/// 詳しく見る画面を呼び出し
	/// </summary>
	public bool StartDetailWindow( ITEM_ID itemId )
	{
		// Refuses while the close animation runs, leaving the info text unchanged, so a press
		// during closing is ignored and the caller can see that from the return value.
		if( m_detailWindow.IsCloseAnim() ){
			return false;
		}

		// 表示する説明文を代入
		SetInfoText((int)itemId);
		// The item id also serves as the info-text number.
		m_detailWindow.StartWindow((int)itemId);

		return true;
	}
	public int GetDetailWindowItemId()
	{
		return m_detailWindow.GetItemId();
	}

	/// <summary>
	/// 詳しく見る画面を閉じる
	/// </summary>
	public void CloseDetailWindow()
	{
		// 説明文を消す
		SetInfoText( 0 );

		// ウィンドウを消す
		m_detailWindow.EndWindow(true);
	}

	/// <summary>
	/// 詳しく見る画面が表示されているか
	/// </summary>
	public bool IsDetailWindow()
	{
		return m_detailWindow.IsDraw();
	}
	public bool IsDetailWindowOpen()
	{
		// Unlike IsDetailWindow, which asks IsDraw, this asks IsOpen; the wait phase uses this one
		// to hold back script 8.
		return m_detailWindow.IsOpen();
	}

	/// <summary>
	/// クリック不可を設定
	/// </summary>
	public void ClickNG( bool ng )
	{
		// Cleared when memo loading finishes, in phase 52.
		m_clickNgObject.SetActive( ng );
	}

	/// <summary>
	/// アイテム欄にアイテムを追加
	/// </summary>
	public void SetItemList( ITEM_ID itemId )
	{
		m_itemList.AddItemList( (int)itemId );
	}
	/// <summary>
	/// アイテム欄にアイテムを削除
	/// </summary>
	public void UnsetItemList( ITEM_ID itemId )
	{
		m_itemList.DeleteItemList( (int)itemId );
	}

	/// <summary>
	/// 選択しているアイテムの取得 0 だったらなにも選択していない
	/// </summary>
	public ITEM_ID GetSelectItem()
	{
		// Casts the list's int selection back to ITEM_ID; 0 maps to ITEM_ID_NON.
		return (ITEM_ID)m_itemList.GetSelectId();
	}

	/// <summary>
	/// アイテムリストオブジェクトを取得
	/// </summary>
	public ItemListObject GetItemListObject(int itemId)
	{
		return m_itemList.GetItemListObject( itemId );
	}

	/// <summary>
	/// クリック操作
	/// </summary>
	public void ItemClick( Vector2 pos )
	{
	}

	/// <summary>
	/// 白塗り開始
	/// </summary>
	public void StartWhiteOut( float timer )
	{
		WhiteOut( timer );
	}
	/// <summary>
	/// 黒塗り開始
	/// </summary>
	public void StartBlackOut( float timer )
	{
		BlackOut( timer );
	}
	/// <summary>
	/// 黒抜き開始
	/// </summary>
	public void StartBWIn( float timer )
	{
		BWIn( timer );
	}
	/// <summary>
	/// 黒塗り・黒抜きが終了したか
	/// </summary>
	public bool CheckBWOIEnd()
	{
		return IsBWOIEnd();
	}

	/// <summary>
	/// 左右ボタン押下
	/// </summary>
	public void OnLRButtonClick( bool left )
	{
		// 押下したボタンによりBGNOをクイズクラスへ渡す
		m_quiz.OnLRButtonClick( left );
	}

	/// <summary>
	/// 戻るボタン押下
	/// </summary>
	public void OnBackButtonClick()
	{
		// 戻るボタンの押下をクイズクラスへ渡す
		m_quiz.OnBackButtonClick();
	}

	/// <summary>
	/// 左右ボタン制御
	/// </summary>
	public void SetLeftButtonActive( bool active )
	{
		m_leftButton.SetActive( active );
	}
	public void SetRightButtonActive( bool active )
	{
		m_rightButton.SetActive( active );
	}
	public void SetBackButtonActive( bool active )
	{
		m_backButton.SetActive( active );
	}

	/// <summary>
	/// ヒントボタン制御
	/// </summary>
	public void SetHintBtn( int no )
	{
		m_hintButton.SetActive( false );
	}

	/// <summary>
	/// BG の 切り替え
	/// </summary>
	public void ChangeBG(int no)
	{
		// The first visit to BG 36 or 52 starts script 3 or 5, and the BG still changes. The flag
		// set when that script ends prevents a replay. Warps also come through here.
		if( no == 36 ){
			// SCRIPT_003
			if( ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_SCRIPT_003 ) ){
				StartScript( 3 );
			}
		}else if( no == 52 ){
			// SCRIPT_005
			if( ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_SCRIPT_005 ) ){
				StartScript( 5 );
			}
		}
		m_quiz.ChangeBG( no );
	}

	/// <summary>
	/// 説明文の表示
	/// 第二引数で表示時間を指定できる
	/// </summary>
	public void SetInfoText( int no, float maxTime=0 )
	{
		// Every call resets the timer, so showing a new text restarts its duration.
		m_infoMaxTime = maxTime;
		m_infoTimer = 0;

		if( no == 0 ){
			m_infoText.text = "";
			return;
		}

		// The number is formatted by RenterixNumberString and appended to ST_INFO_ to form the
		// lookup key.
		m_infoText.text = GlobalData.GetStringData( "ST_INFO_"+RenterixMain.RenterixNumberString( no, 3, 10 ) );
	}

 	// --------------------------------------------------------------------------
	// アドベンチャー部
	// --------------------------------------------------------------------------

	/// <summary>
	/// スクリプトを開始する
	/// </summary>
	public void StartScript( int no )
	{
		m_scriptNo = no;
		m_phase = GAME_PARENT_SCENE_PHASE.GAME_PARENT_SCENE_SCRIPT_WAIT_PHASE;
	}

	/// <summary>
	/// CHARA の アルファ変更
	/// </summary>
	public int ScriptSetCharaAlpha(object setData, object scliptData)
	{
		int[] data = (int[])setData;
		((AllatroChara)m_chara[ data[0]-1 ]).SetAlpha( data[1]/255.0f, data[2]/1000.0f );
		return (int)RenterixScript.RENTERIX_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_CONTINUE;	// 直ぐに処理終了
	}

	/// <summary>
	/// 閉じ込められたマスク画像開始を設定
	/// </summary>
	public int ScriptStartMask(object setData, object scliptData)
	{
		// マスクのアニメーション開始
		m_scriptMask.enabled = true;
		m_scriptMaskBG.SetActive( true );
		// Sets the MatStart trigger; ScriptCheckMask then watches Animator layer 1 for the
		// resulting animation.
		m_script.GetComponent<Animator>().SetTrigger("MatStart");
		return (int)RenterixScript.RENTERIX_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_CONTINUE;	// 直ぐに処理終了
	}

	/// <summary>
	/// 閉じ込められたマスク画像のアニメ終了を確認
	/// </summary>
	public int ScriptCheckMask(object setData, object scliptData)
	{
		// マスクのアニメーションが終了するまで待つ
		AnimatorStateInfo info = m_script.GetComponent<Animator>().GetCurrentAnimatorStateInfo( 1 );
		// normalizedTime reaches 1.0 when the current state on layer 1 has played through once.
		// Until then this returns STOP, the value that denotes not finished.
		if( 1.0f <= info.normalizedTime ){
			return (int)RenterixScript.RENTERIX_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_CONTINUE;
		}else{
			return (int)RenterixScript.RENTERIX_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_STOP;
		}
	}

	/// <summary>
	/// 閉じ込められたマスク画像を非表示
	/// </summary>
	public int ScriptMaskOFF(object setData, object scliptData)
	{
		// 表示 OFF
		m_scriptMask.enabled = false;
		m_scriptMaskBG.SetActive( false );
		return (int)RenterixScript.RENTERIX_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_CONTINUE;	// 直ぐに処理終了
	}


	/// <summary>
	/// 指定した BG にアニメを設定
	/// </summary>
	public int ScriptBGAnim(object setData, object scliptData)
	{
		QuizBG bg = m_quiz.GetBG();
		int[] data = (int[])setData;
		// Fires trigger Start<n> on the current quiz background; data {2}, for example, fires
		// Start2.
		bg.StartAnimTrigger( "Start"+data[0] );
		return (int)RenterixScript.RENTERIX_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_CONTINUE;	// 直ぐに処理終了
	}

	/// <summary>
	/// 背景が閉じるアニメ
	/// </summary>
	public int ScriptOpeningAnim(object setData, object scliptData)
	{
		int[] data = (int[])setData;
		// Always targets m_scriptBg[1], the node registered as BG id 101.
		m_scriptBg[ 1 ].GetComponent<Animator>().SetTrigger( "Start"+data[0] );
		return (int)RenterixScript.RENTERIX_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_CONTINUE;	// 直ぐに処理終了
	}

	/// <summary>
	/// 指定した BG にアニメを設定したか
	/// </summary>
	public int ScriptCheckBGAnim(object setData, object scliptData)
	{
		QuizBG bg = m_quiz.GetBG();
		int[] data = (int[])setData;
		// Returns STOP while the background reports animation data[0] as running, and CONTINUE
		// once it does not.
		if( bg.IsAnim( data[ 0 ] ) ){
			return (int)RenterixScript.RENTERIX_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_STOP;
		}else{
			return (int)RenterixScript.RENTERIX_SCRIPT_FUNCTION_RETURN.ADV_FUNCTION_RETURN_CONTINUE;
		}
	}

	/// <summary>
	/// アドベンチャー部を飛ばすか
	/// </summary>
	public void OnScriptSkip()
	{
		// Each press flips the flag, so a second press turns skipping off again.
		m_scriptSkip = ! m_scriptSkip;
		KetteiSePlay();
	}


	/// <summary>
	/// エンディング表示開始
	/// </summary>
	public void AnswerStart()
	{
		// Takes the first unset flag in a fixed order, and that check's position becomes endNo;
		// the final else gives 9 after clearing or 15 before, when every checked flag is set.
		int endNo = 0;

		// クリアしているか
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) ){
			if( ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG003_ITEM2 ) ){
				endNo = 0;
			}else if( ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG017_CENTER_ITEM2 ) ){
				endNo = 1;
			}else if( ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG001_CLEAR2 ) ){
				endNo = 2;
			}else if( ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG025_TOP_ITEM2 ) ){
				endNo = 3;
			}else if( ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG025_CENTER_ITEM2 ) ){
				endNo = 4;
			}else if( ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG029_ITEM2 ) ){
				endNo = 5;
			}else if( ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG044_BOTTOM_ITEM2 ) ){
				endNo = 6;
			}else if( ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG044_TOP_L_ITEM2 ) ){
				endNo = 7;
			}else if( ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG055_ITEM2 ) ){
				endNo = 8;
			}else{
				endNo = 9;
			}
		}else{
			// Before clearing, for example, BG003_ITEM set but BG017_TOP_ITEM unset gives endNo 1.
			if( ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG003_ITEM ) ){
				endNo = 0;
			}else if( ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG017_TOP_ITEM ) ){
				endNo = 1;
			}else if( ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG017_BOTTOM_ITEM ) ){
				endNo = 2;
			}else if( ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG017_CENTER_ITEM ) ){
				endNo = 3;
			}else if( ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG001_CLEAR ) ){
				endNo = 4;
			}else if( ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG025_TOP_ITEM ) ){
				endNo = 5;
			}else if( ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG025_CENTER_ITEM ) ){
				endNo = 6;
			}else if( ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG029_ITEM ) ){
				endNo = 7;
			}else if( ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG044_OVEN_OPEN ) ){
				endNo = 8;
			}else if( ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG044_TOP_R_ITEM ) ){
				endNo = 9;
			}else if( ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG037_ITEM ) ){
				endNo = 10;
			}else if( ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG055_ITEM ) ){
				endNo = 11;
			}else if( ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG054_CLEAR ) ){
				endNo = 12;
			}else if( ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG044_BOTTOM_ITEM ) ){
				endNo = 13;
			}else if( ! GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG044_TOP_L_ITEM ) ){
				endNo = 14;
			}else{
				endNo = 15;
			}
		}

		// エンディング開始
		m_answer.DrawStart( endNo );
	}

	/// <summary>
	/// ヒント画面呼び出し
	/// </summary>
	public void OnClickHintButton()
	{
		KetteiSePlay();

		int bgNo = m_quiz.GetBgNo();
		// The hint key uses the position in m_hintBGNo plus one, not the BG number: BG 26, the
		// fifth entry, looks up number 5. A BG that is not in the list shows no hint.
		for( int i = 0; i < m_hintBGNo.Length; i ++ ){
			if( m_hintBGNo[ i ] == bgNo ){
				// ヒント画面スタート
				StartWindow( GlobalData.GetStringData("ST_HINT_"+RenterixMain.RenterixNumberString(i+1, 3, 10)) );
			}
		}
	}

	/// <summary>
	/// ワープ画面呼び出し
	/// </summary>
	public void OnWarpButton()
	{
		KetteiSePlay();

		// ワープ画面の設定
		Vector2 size = m_warpContent.sizeDelta;
		// Groups 1 and up are hidden and the height is reset to 340 on every call; group 0 keeps
		// whatever state it has.
		for( int i = 1; i < m_warpButtonGroup.Length; i ++ ){
			m_warpButtonGroup[ i ].SetActive( false );
		}
		size.y = 340.0f;

		// スクリプトを見ている
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_SCRIPT_003 ) ){
			// SCRIPT_003
			m_warpButtonGroup[ 1 ].SetActive( true );
			// Either later group being visible sets the height to 680.
			size.y = 680.0f;

			bool check = false;
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) ){
				// クリアしている
				if(
					GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG019_CLEAR2 ) &&
					GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG041_ITEM ) &&
					GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG049_ITEM ) &&
					GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG004_CLEAR2 ) &&
					GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG030_CLEAR2 ) &&
					GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG044_BOTTOM_ITEM2 ) &&
					GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG044_TOP_L_ITEM2 )
				){
					check = true;
				}
			}else{
				// クリアしていない
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG062_CLEAR ) ){
					check = true;
				}
			}
			// When the listed flags are all set, every child of the group is made
			// non-interactable. Each child therefore needs a Button component.
			if( check ){
				// 制御できなくする
				for( int i = 0; i < m_warpButtonGroup[ 1 ].transform.childCount; i ++ ){
					m_warpButtonGroup[ 1 ].transform.GetChild( i ).GetComponent<Button>().interactable = false;
				}
			}
		}

		// スクリプトを見ている
		if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_SCRIPT_005 ) ){
			// SCRIPT_005
			m_warpButtonGroup[ 2 ].SetActive( true );
			size.y = 680.0f;

			bool check = false;
			if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_CLEAR ) ){
				// クリアしている
				if(
					GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG055_ITEM2 ) &&
					GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG047_CLEAR2 )
				){
					check = true;
				}
			}else{
				// クリアしていない
				if( GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_GLASS_WATER ) && GlobalData.IsFlag( GlobalData.FLAG_ID.FLAG_ID_BG047_CLEAR ) ){
					check = true;
				}
			}
			if( check ){
				// 制御できなくする
				for( int i = 0; i < m_warpButtonGroup[ 2 ].transform.childCount; i ++ ){
					m_warpButtonGroup[ 2 ].transform.GetChild( i ).GetComponent<Button>().interactable = false;
				}
			}
		}
		// The height is applied after both checks so the scroll content matches the groups shown.
		m_warpContent.sizeDelta = size;

		m_warpBG.SetActive( true );
	}
	public void OnWarpOffButton()
	{
		CancelSePlay();
		m_warpBG.SetActive( false );
	}

	/// <summary>
	/// ワープボタン押下
	/// </summary>
	public void OnWarp(int no)
	{
		// Going through ChangeBG means a warp can also start script 3 or 5.
		KetteiSePlay();

		// no の番号の画面にワープ
		ChangeBG( no );

        // 画面を閉じる
        m_warpBG.SetActive( false );
	}
}

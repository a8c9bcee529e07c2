/*
 * Base for one view of the rooms. It keeps the numbers of the views that left, right and back lead
 * to, where 0 means none. It also runs an item-use sequence from Update: StartUseItem fires an
 * animator trigger, Update waits one frame, then waits for the animation to end, then waits
 * m_useItem.m_wait seconds, and then UseItemEnd applies the result. SetScene must be called before
 * SetInfoText or any item use, because both read m_scene.
 */
using UnityEngine;

/// <summary>
/// 背景（ひとつの画面）の基本クラス
/// </summary>
public class QuizBG : MonoBehaviour
{
	/// <summary>
	/// 隣の画面（シーンで設定する 0 はなし）
	/// </summary>
	public int m_leftBG;
	public int m_rightBG;
	public int m_backBG;

	protected GameMainScene m_scene;

	/// <summary>
	/// アイテム使用の状況
	/// </summary>
	enum USE_ITEM_PHASE {
		USE_ITEM_PHASE_NON = 0,
		USE_ITEM_PHASE_ANIM_START,
		USE_ITEM_PHASE_ANIM_WAIT,
		USE_ITEM_PHASE_TIME_WAIT,
	}
	USE_ITEM_PHASE m_usePhase;
	UseItem m_useItem;
	float m_useTimer;

	//================================================================================
	// 初期化型
	//================================================================================
	public void SetScene( GameMainScene scene )
	{
		m_scene = scene;
	}

	/// <summary>
	/// 画面を表示した時の処理
	/// </summary>
	public virtual void StartDraw()
	{
		// Showing the view again drops any item use that hasn't finished, so its result is never
		// applied.
		m_usePhase = USE_ITEM_PHASE.USE_ITEM_PHASE_NON;
	}

	/// <summary>
	/// 組み合わせの数字をリセット
	/// </summary>
	public virtual void NumberReset()
	{
	}

	/// <summary>
	/// アニメ後の状態のオブジェクトを表示する
	/// </summary>
	protected void SetDrawObject( GameObject obj )
	{
		obj.SetActive( true );
	}

	/// <summary>
	/// 説明文の表示
	/// </summary>
	protected void SetInfoText( int no )
	{
		m_scene.SetInfoText( no, 3.0f );
	}

	//================================================================================
	// アニメ
	//================================================================================
	public void StartAnimTrigger( string trigger )
	{
		GetComponent<Animator>().SetTrigger( trigger );
	}

	/// <summary>
	/// no 番のアニメ（StartAnimTrigger("Start"+no)）が再生中か
	/// </summary>
	public bool IsAnim( int no )
	{
		AnimatorStateInfo info = GetComponent<Animator>().GetCurrentAnimatorStateInfo( 0 );
		// Only layer 0 is checked. For example, after StartAnimTrigger("Start3"), IsAnim(3) stays
		// true while state Start3 is under normalizedTime 1.0, and turns false at its end or once
		// another state plays.
		return info.IsName( "Start"+no ) && info.normalizedTime < 1.0f;
	}

	//================================================================================
	// アイテム使用
	//================================================================================
	/// <summary>
	/// アイテム使用のアニメ開始 終わると UseItem の内容を反映する
	/// </summary>
	protected void StartUseItem( UseItem useItem )
	{
		m_useItem = useItem;
		m_useTimer = 0;
		StartAnimTrigger( useItem.m_trigger );
		m_usePhase = USE_ITEM_PHASE.USE_ITEM_PHASE_ANIM_START;
	}

	/// <summary>
	/// アイテム使用の終わりに呼ばれる
	/// </summary>
	protected virtual void UseItemEndFunc()
	{
	}

	// Update is called once per frame
	public void Update()
	{
		switch( m_usePhase ){
		case USE_ITEM_PHASE.USE_ITEM_PHASE_ANIM_START:	// アニメが始まるのを１フレーム待つ
			// ++ steps to the next enum member, so the phases must stay declared in this order.
			m_usePhase ++;
			break;
		case USE_ITEM_PHASE.USE_ITEM_PHASE_ANIM_WAIT:
			if( 1.0f <= GetComponent<Animator>().GetCurrentAnimatorStateInfo( 0 ).normalizedTime ){
				m_usePhase ++;
			}
			break;
		case USE_ITEM_PHASE.USE_ITEM_PHASE_TIME_WAIT:	// アニメ後の待ち時間
			m_useTimer += Time.deltaTime;
			// For example, with m_wait 0.5 and deltaTime near 0.0167 (60 fps), this ends after
			// about 30 frames.
			if( m_useItem.m_wait <= m_useTimer ){
				// The phase is cleared before UseItemEnd, so an override of UseItemEndFunc that
				// calls StartUseItem keeps its new phase.
				m_usePhase = USE_ITEM_PHASE.USE_ITEM_PHASE_NON;
				UseItemEnd( m_useItem );
			}
			break;
		}
	}

	/// <summary>
	/// アイテム使用の結果を反映
	/// </summary>
	void UseItemEnd( UseItem useItem )
	{
		// NON, null, 0 and false each skip their step. The save runs last, so it includes every
		// change made above.
		if( useItem.m_item != GameMainScene.ITEM_ID.ITEM_ID_NON ){
			m_scene.UnsetItemList( useItem.m_item );
		}
		if( useItem.m_flag != GlobalData.FLAG_ID.FLAG_ID_NON ){
			GlobalData.SetFlag( useItem.m_flag );
		}
		if( useItem.m_resetBG != null ){
			useItem.m_resetBG.NumberReset();
		}
		if( useItem.m_nextBG != 0 ){
			m_scene.ChangeBG( useItem.m_nextBG );
		}
		if( useItem.m_clickOk ){
			m_scene.ClickNG( false );
		}
		UseItemEndFunc();
		m_scene.StartGameSave();
	}
}


/// <summary>
/// アイテム使用（アニメ後に反映する内容）
/// </summary>
public class UseItem
{
	public string m_trigger;				// アニメのトリガー
	public GameMainScene.ITEM_ID m_item;	// アイテム欄から消すアイテム
	public GlobalData.FLAG_ID m_flag;		// 立てるフラグ
	public int m_nextBG;					// 次に表示するBG 0 は移動しない
	public QuizBG m_resetBG;				// 数字をリセットするBG
	public float m_wait;					// アニメ後の待ち時間
	public bool m_clickOk;					// クリック不可を解除するか

	/// <summary>
	/// Only trigger, item and flag are required. By default the BG does not change, nothing is
	/// reset, there is no wait, and clicks are allowed again afterwards.
	/// </summary>
	public UseItem( string trigger, GameMainScene.ITEM_ID item, GlobalData.FLAG_ID flag, int nextBG = 0, QuizBG resetBG = null, float wait = 0f, bool clickOk = true )
	{
		m_trigger = trigger;
		m_item = item;
		m_flag = flag;
		m_nextBG = nextBG;
		m_resetBG = resetBG;
		m_wait = wait;
		m_clickOk = clickOk;
	}
}

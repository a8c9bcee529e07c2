
/// <summary>
/// 押した順番を覚える（最後の n 回 古い順）
/// </summary>
public class QuizRenzokuData
{
	public int[] m_num;

	public QuizRenzokuData( int n )
	{
		m_num = new int[ n ];
		NumberReset();
	}

	/// <summary>
	/// 押した記録を消す（-1 は未入力）
	/// </summary>
	public void NumberReset()
	{
		for( int i = 0; i < m_num.Length; i ++ ){
			m_num[ i ] = -1;
		}
	}

	/// <summary>
	/// 押した番号を最後に追加 いちばん古いものは消える
	/// </summary>
	public void OnClick( int no )
	{
		for( int i = 0; i < m_num.Length - 1; i ++ ){
			m_num[ i ] = m_num[ i + 1 ];
		}
		m_num[ m_num.Length - 1 ] = no;
	}
}

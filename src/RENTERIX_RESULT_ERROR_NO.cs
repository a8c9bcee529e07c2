//////////////////////////////////////////////////
//通信結果 (サーバーの ERROR_NO もこの番号)
//////////////////////////////////////////////////
public enum RENTERIX_RESULT_ERROR_NO
{
	/// <summary>
	/// This is also the default of an unset field, so a fresh result reads as success.
	/// </summary>
	RESULT_ERROR_NO_NON = 0,		//成功
	RESULT_ERROR_NO_DBERROR = 1,	//サーバー・データのエラー
	RESULT_ERROR_NO_NETWORK = 2,	//つながらない
}

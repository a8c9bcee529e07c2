//////////////////////////////////////////////////
//共通SE番号 (MainSceneClass の SE クリップ一覧の添字)
//////////////////////////////////////////////////
public enum GLOBAL_SE_DEFINE
{
	GLOBAL_SE_NON_NO = -1,		//鳴らさない
	GLOBAL_SE_OK_NO = 0,		//決定
	GLOBAL_SE_CANCEL_NO,		//キャンセル
	GLOBAL_SE_CURSOR_NO,		//カーソル
	GLOBAL_SE_CLEAR_NO,			//クリア
	GLOBAL_SE_PAGE_NO,			//スクリプトのページ送り
	GLOBAL_SE_DOOR_OPEN_NO,		//ドア
	GLOBAL_SE_KEY_NO,			//鍵
	GLOBAL_SE_HIKIDASHI_OPEN_NO,	//引き出し
	GLOBAL_SE_HIKIDASHI_CLOSE_NO,
	GLOBAL_SE_TANA_OPEN_NO,		//棚
	GLOBAL_SE_TANA_CLOSE_NO,
	GLOBAL_SE_OVEN_OPEN_NO,		//オーブン
	GLOBAL_SE_OVEN_CLOSE_NO,
	GLOBAL_SE_REIZOUKO_OPEN_NO,	//冷蔵庫
	GLOBAL_SE_REIZOUKO_CLOSE_NO,
	GLOBAL_SE_SWITCH_NO,		//スイッチ
	GLOBAL_SE_NEJI_NO,			//ネジ
	GLOBAL_SE_NOKOGIRI_NO,		//のこぎり
	GLOBAL_SE_WAIYAA_NO,		//ワイヤー
	GLOBAL_SE_WATER_NO,			//水
	GLOBAL_SE_BATH_NO,			//お風呂
	GLOBAL_SE_TV_NO,			//テレビ
	GLOBAL_SE_CURTAIN_NO,		//カーテン
	GLOBAL_SE_RAIN_NO,			//雨
	GLOBAL_SE_THUNDER_NO,		//雷
}

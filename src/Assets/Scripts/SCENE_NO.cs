//////////////////////////////////////////////////
//シーン番号 (ParentScene.GetSceneString で名前になる)
//////////////////////////////////////////////////
public enum SCENE_NO
{
	/// <summary>
	/// Values count up from 0 in this order, so inserting a member renumbers every later one.
	/// </summary>
	BOOT_SCENE_ID = 0,
	TITLE_SCENE_ID,
	GAME_MAIN_SCENE_ID,
	RANKING_SCENE_ID,
	CREDIT_SCENE_ID,
	HELP_SCENE_ID,
}

using UnityEngine;

/// <summary>
/// ワープ画面のスクロール（ワープボタン一覧の入れ物）
/// 一覧の中身と大きさは GameMainScene.OnWarpButton が m_warpContent で設定する
/// </summary>
public class WarpScroll : MonoBehaviour
{
}

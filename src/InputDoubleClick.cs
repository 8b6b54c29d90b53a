using UnityEngine;

/// <summary>
/// 入力ダブルクリック判定クラス
/// </summary>
internal class InputDoubleClick : GALMEZA.Patterns.Singleton<InputDoubleClick>
{
	/// <summary> クリックの時間経過（これ以下で2クリック扱い） </summary>
	private const float CLICK_HOLD = 0.3f;

	/// <summary>  1クリックの間隔 </summary>
	private float _firstClick;

	/// <summary>  1クリック受けたか </summary>
	private bool wasFirstClick;
}

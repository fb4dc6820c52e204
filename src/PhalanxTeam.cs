// The game's PhalanxTeam: a grid of items made from a template child, with
// its own column and row spacing, written from its callers.
using UnityEngine;

/// <summary>
/// 方阵：列距 spacing.x，行距 spacing.y（向下）。
/// </summary>
public class PhalanxTeam : PhalanxBase
{
	#region 预设
	public Vector2 spacing;
	#endregion

	/// <summary>Puts the shown items back on their grid places after callers moved them.</summary>
	public void ResetPosition()
	{
		_Arrange();
	}

	protected override Vector3 _CellPosition(int row, int col)
	{
		return template.transform.localPosition + new Vector3(col * spacing.x, -row * spacing.y, 0);
	}
}

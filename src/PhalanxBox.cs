// The game's PhalanxBox: a grid of items made from a template child, placed
// from a start position by a spacing vector, written from its callers.
using UnityEngine;

/// <summary>
/// 方阵：第一个物体在起点，每列加 m_Spacing.x，每行加 m_Spacing.y（向下时为负）。
/// </summary>
public class PhalanxBox : PhalanxBase
{
	#region 预设
	public Vector2 m_Spacing;
	[SerializeField] Vector2 _initPosition;
	#endregion

	public GameObject Get(int index)
	{
		return items[index];
	}

	/// <summary>Moves the grid to a new start and spacing and re-places the shown items.</summary>
	public void ResetPosition(Vector2 initPosition, Vector2 spacing)
	{
		_initPosition = initPosition;
		m_Spacing = spacing;
		_Arrange();
	}

	protected override Vector3 _CellPosition(int row, int col)
	{
		return new Vector3(_initPosition.x + col * m_Spacing.x, _initPosition.y + row * m_Spacing.y, 0);
	}
}

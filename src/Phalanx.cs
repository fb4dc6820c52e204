// The game's Phalanx: a grid of items made from a template child, written
// from its callers.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 方阵：按行列排布从模板复制出的子物体。
/// Reset(rows, cols, count) shows min(rows * cols, count) items, filled row by row; items made
/// before are reused and the spare ones hidden. Item (row, col) sits at the template's local
/// position plus col spacings to the right and row spacings down. The template stays hidden.
/// </summary>
public abstract class PhalanxBase : MonoBehaviour
{
	#region 预设
	public GameObject template;
	#endregion

	/// <summary>The items shown since the last Reset, in grid order.</summary>
	public List<GameObject> items = new List<GameObject>();

	/// <summary>Every item made so far, shown or spare.</summary>
	[SerializeField] List<GameObject> _made = new List<GameObject>();
	protected int _cols;

	protected virtual void Awake()
	{
		_HideTemplate();
	}

	public virtual void Reset(int rows, int cols, int count)
	{
		_HideTemplate();
		_cols = cols;
		int shown = Mathf.Max(0, Mathf.Min(rows * cols, count));
		while (_made.Count < shown)
		{
			GameObject go = Instantiate(template, transform);
			go.name = template.name + _made.Count;
			_made.Add(go);
		}
		items.Clear();
		for (int i = 0; i < _made.Count; i++)
		{
			_made[i].SetActive(i < shown);
			if (i < shown) items.Add(_made[i]);
		}
		_Arrange();
	}

	/// <summary>Puts every shown item back on its grid place.</summary>
	protected void _Arrange()
	{
		for (int i = 0; i < items.Count; i++)
			items[i].transform.localPosition = _CellPosition(i / _cols, i % _cols);
	}

	protected abstract Vector3 _CellPosition(int row, int col);

	// Only a template of our own is hidden; a template from elsewhere is left as it is.
	void _HideTemplate()
	{
		if (template != null && template.transform.parent == transform) template.SetActive(false);
	}
}

/// <summary>
/// 方阵：行列间距相同。
/// maxItemCount is the count the last Reset asked for (the prefab's value before any Reset).
/// </summary>
public class Phalanx : PhalanxBase
{
	#region 预设
	public float spacing;
	public int maxItemCount;
	#endregion

	public override void Reset(int rows, int cols, int count)
	{
		maxItemCount = count;
		base.Reset(rows, cols, count);
	}

	public GameObject Get(int index)
	{
		return items[index];
	}

	public T Get<T>(int index)
	{
		return items[index].GetComponent<T>();
	}

	/// <summary>
	/// Centres the shown items on the template's place, e.g. 3 in a row move one spacing left.
	/// </summary>
	public void SpecialArrange()
	{
		if (items.Count == 0) return;
		int cols = Mathf.Min(_cols, items.Count);
		int rows = (items.Count - 1) / _cols + 1;
		Vector3 offset = new Vector3(-spacing * (cols - 1) / 2, spacing * (rows - 1) / 2, 0);
		foreach (GameObject go in items)
			go.transform.localPosition += offset;
	}

	protected override Vector3 _CellPosition(int row, int col)
	{
		return template.transform.localPosition + new Vector3(col * spacing, -row * spacing, 0);
	}
}

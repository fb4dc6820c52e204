using System.Collections.Generic;

/// <summary>
/// An item icon with its count, filled from a (goods id, count) pair as the reward alerts hold
/// them; the drawing and the tap to show the item are ImageIcon's.
/// </summary>
public class ItemAndNum : ImageIcon
{
	public void UpdateContent(KeyValuePair<int, int> item)
	{
		UpdateContent(item.Key, item.Value);
	}
}

namespace NetProtocol
{
	/// <summary>
	/// A row of the goods combine table ItemManager keeps; it reads no fields yet.
	/// </summary>
	public class CombineEntity
	{
	}
}

// Own code (the maker's missing framework): notification names shared by the game's modules.
namespace JZWLEngine.Logic
{
	public class AdvoNodeConst
	{
		/// <summary>Sent when a battle is left from outside the battle module.</summary>
		public const string EXTERNAL_EXIT_DOTA = "EXTERNAL_EXIT_DOTA";
	}
}

// Own code (the maker's missing framework): one asset entry of the version config.
namespace JZWLEngine.Managers.Helper
{
	public class VersionVO
	{
		/// <summary>The entry's key, as "DIR_NAME" (for example "OTHER_OT").</summary>
		public string id;
		/// <summary>Where the asset is read from: a path under Resources (extension dropped).</summary>
		public string url;
		/// <summary>The level (scene) the asset belongs to; empty for none.</summary>
		public string level;
		/// <summary>Whether the asset must be loaded anew instead of from the local copy.</summary>
		public bool shouldUpdate;
	}
}

// Stand-in for the Spine runtime's data assets. Spine art is a blank placeholder, so the asset
// holds no skeleton file and gives blank skeleton data.
using Spine;
using Spine.Unity;
using UnityEngine;

public class SkeletonDataAsset : ScriptableObject
{
	public AtlasAsset atlasAsset;

	private SkeletonData _skeletonData;

	/// <summary>
	/// The data read from the asset, kept until Reset.
	/// </summary>
	public SkeletonData GetSkeletonData()
	{
		if (_skeletonData == null) _skeletonData = new SkeletonData();
		return _skeletonData;
	}

	public void Reset()
	{
		_skeletonData = null;
	}
}

namespace Spine.Unity
{
	/// <summary>
	/// The atlas of a skeleton's art; it keeps nothing to drop on Reset.
	/// </summary>
	public class AtlasAsset : ScriptableObject
	{
		public void Reset()
		{
		}
	}
}

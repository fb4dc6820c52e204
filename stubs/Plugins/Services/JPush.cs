// Stand-in for the JPush push-notification SDK: there is no device to register, so the calls do
// nothing and no message ever arrives.
using UnityEngine;

namespace JPush
{
	public class JPushBinding : MonoBehaviour
	{
		/// <summary>
		/// Would send pushes to the method of the named object.
		/// </summary>
		public static void initJPush(string gameObjectName, string functionName)
		{
		}

		public static void setAlias(string alias)
		{
		}
	}
}

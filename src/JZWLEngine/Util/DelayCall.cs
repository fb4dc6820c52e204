// Own code (the maker's missing framework): a coroutine that runs an action after a delay, for the
// caller to start on its own MonoBehaviour.
using System;
using System.Collections;
using UnityEngine;

namespace JZWLEngine.Util
{
	public static class DelayCall
	{
		public static IEnumerator DoAfter(float seconds, Action action)
		{
			yield return new WaitForSeconds(seconds);
			action();
		}
	}
}

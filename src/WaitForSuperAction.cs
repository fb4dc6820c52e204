/*
 * Coroutines that wait a number of game frames, counted at GameConfig.FRAME_RATE and scaled by
 * Time.timeScale. Frames during any HeroAction pause do not count. The instance form waits for
 * lifeTime; the static forms take a delay and may run a callback once when the wait ends.
 */
using UnityEngine;
using System.Collections;

public class WaitForSuperAction
{
	public float lifeTime;

	public IEnumerator Do ()
	{
		var frame = 0;
		while (true) {
			yield return null;

			if (HeroAction.isAnyPausing) {
				continue;
			}
			frame++;
			// Suppose the frame rate were 30: with timeScale 1, a 0.5-second wait gives 15 frames
			// and ends on the 16th counted frame. With timeScale 2, ceil(8*2)=16 > 15, so it ends
			// on the 8th.
			if (Mathf.CeilToInt (frame * Time.timeScale) > Mathf.CeilToInt (lifeTime * GameConfig.FRAME_RATE)) {
				break;
			}
		}
	}

	public static IEnumerator Do (float delay)
	{
		int delayFrame = Mathf.CeilToInt (delay * GameConfig.FRAME_RATE);
		int frame = 0;
		while (true) {
			yield return null;

			if (HeroAction.isAnyPausing) {
				continue;
			}
			frame++;
			if (Mathf.CeilToInt (frame * Time.timeScale) > delayFrame) {
				break;
			}
		}
	}


	public static IEnumerator Do (float delay, System.Action<Hero> action, Hero target)
	{
		int delayFrame = Mathf.CeilToInt (delay * GameConfig.FRAME_RATE);
		int frame = 0;
		while (true) {
			yield return null;
			
			if (HeroAction.isAnyPausing) {
				continue;
			}
			frame++;
			if (Mathf.CeilToInt (frame * Time.timeScale) > delayFrame) {
				
				action (target);
				break;
			}
		}
	}


	public static IEnumerator Do (float delay, System.Action action)
	{
		int delayFrame = Mathf.CeilToInt (delay * GameConfig.FRAME_RATE);
		int frame = 0;
		while (true) {
			yield return null;
			
			if (HeroAction.isAnyPausing) {
				continue;
			}
			frame++;
			if (Mathf.CeilToInt (frame * Time.timeScale) > delayFrame) {
				
				action ();
				break;
			}
		}
	}
}

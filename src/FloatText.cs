/*
 * Queues floating combat text and spawns pooled text effects from one persistent singleton object,
 * created on first use. The hero-based Show overloads remap the text type for magic damage and for
 * the opponent side, then pass to the id-based overloads. Those append an entry and start the
 * draining coroutine if it isn't already running. The coroutine spawns at most one entry per frame
 * and holds back entries whose id fired within the interval. Each hero's texts keep their order,
 * but other heroes' texts can move ahead of them.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using System.Collections.Generic;

public class FloatText : MonoBehaviour
{

		private class QueueData
		{

				public short id;
				public Vector3 pos;
				public string text;
				public FloatTextType type;
		}

		/// <summary>
		/// Time since an id last spawned text; an entry leaves the list once the interval passes.
		/// </summary>
		private class TimeData
		{

				public short id;
				public float time;
		}

		/// <summary>
		/// Seconds before the same id may spawn text again.
		/// </summary>
		public float SAME_HERO_FLOATTEXT_INTERVAL = 0.1f;
		//避免同一英雄的飘字在同一时间出现，导致显示混乱
		private List<QueueData> _queueData = new List<QueueData> ();
		private bool _isDoing;

		/// <summary>
		/// Assigned in Awake, which also runs for the object the getter creates.
		/// </summary>
		private static FloatText _instance;

		private static FloatText instance {
				get {
						if (_instance == null)
								_instance = new GameObject ("FloatText").AddComponent<FloatText> ();
						return _instance;
				}
		}
		
		private void Awake ()
		{
				DontDestroyOnLoad (this);
				_instance = this;
		}

		private IEnumerator _Do ()
		{
				_isDoing = true;
				List<TimeData> tds = new List<TimeData> ();
				while (_queueData.Count > 0) {
						// Waits a frame before each pass, so the first text appears on the next
						// frame.
						yield return null;
						// Iterates backwards so RemoveAt doesn't skip entries.
						int i = tds.Count - 1;
						while (i >= 0) {
								tds [i].time += Time.deltaTime;
								if (tds [i].time > SAME_HERO_FLOATTEXT_INTERVAL) {
										tds.RemoveAt (i);
								}
								i--;
						}
						// Takes the oldest entry whose id is not cooling down; if every entry is
						// blocked, nothing spawns this frame.
						QueueData single = _queueData.Find (q => {
								return !tds.Exists (td => {
										return td.id == q.id;
								});
						});
						if (single != null) {
								tds.Add (new TimeData (){ id = single.id });
								_queueData.Remove (single);
								GameObject go = Pool.Get ("GUI_FloatingText", single.pos, Quaternion.identity);
								FloatTextFX mFloatText = go.GetComponent<FloatTextFX> ();
								mFloatText.Do (single.type, single.text);
						}
				}
				tds = null;
				_isDoing = false;
		}

		public void TryDo ()
		{
				if (_isDoing) {
						return;
				}
				StartCoroutine (_Do ());
		}

		public static void Show (Hero hero, FloatTextType type, string content, bool isMagic = false)
		{
				if (isMagic) {
						if (type == FloatTextType.DecHealth)
								type = FloatTextType.DesHealthByMagic;
					if(type == FloatTextType.Crit)
								type = FloatTextType.CritByMagic;
				}

				//如果是对手
				if (!hero.isRealMine) {
						//变身
						if (type == FloatTextType.DesHealthByMagic)
								type = FloatTextType.DesOppHealthByMagic;
						if (type == FloatTextType.CritByMagic)
							type = FloatTextType.OppCritByMagic;
						if (type == FloatTextType.Crit)
							type = FloatTextType.OppCrit;
						//变身
						if (type == FloatTextType.DecHealth)
								type = FloatTextType.DecOppHealth;
						//兴奋<-->失落
						if (type == FloatTextType.Good)
								type = FloatTextType.Bad;
						else if (type == FloatTextType.Bad)
								type = FloatTextType.Good;
				}
				Show (hero.dynamicData.id, hero.unitHUDAnchor.position, type, content);
		}

		public static void Show (Hero hero, FloatTextType type, int content, bool isMagic = false)
		{
				if (isMagic) {
						// Unlike the string overload, the magic flag replaces any type with magic
						// damage, Crit included.
						type = FloatTextType.DesHealthByMagic;
				}

				//如果是对手
				if (!hero.isRealMine) {
						//变身
						if (type == FloatTextType.DesHealthByMagic)
								type = FloatTextType.DesOppHealthByMagic;
						if (type == FloatTextType.CritByMagic)
							type = FloatTextType.OppCritByMagic;
						if (type == FloatTextType.Crit)
							type = FloatTextType.OppCrit;
						//变身
						if (type == FloatTextType.DecHealth)
								type = FloatTextType.DecOppHealth;
						//兴奋<-->失落
						if (type == FloatTextType.Good)
								type = FloatTextType.Bad;
						else if (type == FloatTextType.Bad)
								type = FloatTextType.Good;
				}
				Show (hero.dynamicData.id, hero.unitHUDAnchor.position, type, content);
		}

		public static void Show (short id, Vector3 pos, FloatTextType type, string content)
		{
				// Nudged 0.1 along negative z.
				instance._queueData.Add (new QueueData () {
						id = id,
						pos = pos + Vector3.back * 0.1f,
						text = content,
						type = type
				});
				instance.TryDo ();
		}

		public static void Show (short id, Vector3 pos, FloatTextType type, int content)
		{
				instance._queueData.Add (new QueueData () {
						id = id,
						pos = pos + Vector3.back * 0.1f,
						text = content > 0 ? "+" + content : content.ToString (),
						type = type
				});
				instance.TryDo ();
		}
}

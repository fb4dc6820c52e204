/*
 * Animates one pooled floating text mesh and recycles it when done. Do finds the style entry for
 * the text type, applies its colour, scale and text, and offsets the start position. Update then
 * runs the chosen animation each frame from an elapsed-time counter. Popup scales in and then
 * rises, Lineup waits and then rises, and FadeOut holds still and then rises. Each fades alpha
 * from 1 down to 0.1 over its final stretch.
 */
using UnityEngine;
using System.Collections.Generic;

public class FloatTextFX : MonoBehaviour
{

		[System.Serializable]
		public class Popup
		{
				public float speed = 1f;
				public float duration = 1f;
				/// <summary>
				/// Scale-in time from 0.1 to 1; popScale is passed to the ease curve.
				/// </summary>
				public float popTime = 0.3f;
				public float hideTime = 0.3f;
				public float popScale = 5f;
				public Vector3 offset = Vector3.up;
		}

		[System.Serializable]
		public class Lineup
		{
				public float speed = 1f;
				public float duration = 1f;
				/// <summary>
				/// No movement or fading until this much time has passed.
				/// </summary>
				public float waitTime = 0.3f;
				public float hideTime = 0.3f;
				public Vector3 offset = Vector3.up;
		}

		[System.Serializable]
		public class FadeOut
		{
				public float duration = 1f;
				/// <summary>
				/// Both fading and rising happen only in the last flyTime seconds, so with duration
				/// 1 the text sits still for 0.4 s.
				/// </summary>
				public float flyTime = 0.6f;
				public Vector3 offset = Vector3.up;
				public float speed = 1.0f;
		}

		public enum FadeType
		{
				Popup,
				Lineup,
				FadeOut
		}
		
		public Popup popup;
		public Lineup lineup;
		public FadeOut fadeout;

		public List<FloatTextData> data;

		private FloatTextType type = FloatTextType.DecHealth;
		private FadeType fadeType = FadeType.Popup;

		private float _leftTime = 0;
		private float countup = 0;
		private bool isNumber = false;
		private int mNumber = 0;
		private tk2dTextMesh mText = null;
		private Color mcolor;
		private Color mcolor2;
		private void Awake ()
		{
				mText = GetComponent<tk2dTextMesh> ();
				// Starting colours come from the mesh until Do applies an entry.
				mcolor = mText.color;
				mcolor2 = mText.color2;
		}
		private void Update ()
		{
				switch (fadeType) {
				case FadeType.Lineup:
						_Lineup ();
						break;
				case FadeType.Popup:
						_Popup ();
						break;
				case FadeType.FadeOut:
						_FadeOut ();
						break;
				default:
						break;
				}
		}

		private void _FadeOut ()
		{
				countup += Time.deltaTime;
				if (countup > fadeout.duration) {
						// The counter is cleared before recycling, so a reused instance starts
						// from zero.
						countup = 0;
						Pool.Recycle (gameObject);
				} else {
						_leftTime = fadeout.duration - countup;
						if (_leftTime < fadeout.flyTime) {
								// With 0.3 s left of 0.6, alpha is 0.55.
								mcolor.a = Mathf.Lerp (0.1f, 1f, _leftTime / fadeout.flyTime);
								mText.color = mcolor;
								if (mText.useGradient) {
									mcolor2.a = mcolor.a;
									mText.color2 = mcolor2;
								}
									transform.position += Vector3.up * Time.deltaTime * fadeout.speed;
						}
						mText.Commit ();
				}
		}

		private void _Lineup ()
		{
				countup += Time.deltaTime;
				if (countup > lineup.duration) {
						countup = 0;
						Pool.Recycle (gameObject);
				} else if (countup > lineup.waitTime) {
						_leftTime = lineup.duration - countup;
						if (_leftTime < lineup.hideTime) {
								float temp = Mathf.Lerp (0.1f, 1f, _leftTime / lineup.hideTime);
								mcolor.a = temp;
								mText.color = mcolor;
								if (mText.useGradient) {
									mcolor2.a = temp;
									mText.color2 = mcolor2;
								}
								mText.Commit ();
						}
						transform.position += Vector3.up * Time.deltaTime * lineup.speed;
				}

		}

		private void _Popup ()
		{
				countup += Time.deltaTime;
				if (countup > popup.duration) {
						countup = 0;
						Pool.Recycle (gameObject);
				} else if (countup < popup.popTime) {
						// Overshooting ease from 0.1 to 1 scale; the position stays put during
						// this phase.
						transform.localScale = Vector3.one * EaseUtil.easeOutBack (0.1f, 1f, countup / popup.popTime, popup.popScale);
				} else {
						_leftTime = popup.duration - countup;
						if (_leftTime < popup.hideTime) {
								float temp = Mathf.Lerp (0.1f, 1f, _leftTime / popup.hideTime);
								mcolor.a = temp;
								mText.color = mcolor;
								if (mText.useGradient) {
										mcolor2.a = temp;
										mText.color2 = mcolor2;
								}
								mText.Commit ();
						}
						transform.position += Vector3.up * Time.deltaTime * popup.speed;
				}
		}

		public void Do (FloatTextType type, string content)
		{
				// The first entry with a matching type wins; with none, only an error is logged
				// and nothing here is reset.
				FloatTextData ftd = data.Find (d => {
						return d.type == type;
				});
				if (ftd != null) {
						this.type = type;
						fadeType = ftd.fadeType;
						countup = 0;
						// The entry's alpha replaces the faded alpha a recycled instance ended
						// with.
						mcolor = ftd.color;
						mText.scale = ftd.scale;
						mText.color = mcolor;
						mText.text = content;
						mText.useGradient = ftd.useGradient;
						if (mText.useGradient) {
								mcolor2 = ftd.color2;
								mText.color2 = mcolor2;
						}
						mText.Commit ();
						switch (fadeType) {
						case FadeType.Lineup:
								transform.position += lineup.offset;
								transform.localScale = Vector3.one;
								break;
						case FadeType.Popup:
								transform.position += popup.offset;
								// Popup starts at 0.1 scale to match the start of its ease-in.
								transform.localScale = Vector3.one * 0.1f;
								break;
						case FadeType.FadeOut:
								transform.position += fadeout.offset;
								transform.localScale = Vector3.one;
								break;
						default:
							transform.localScale = Vector3.one;
							break;
						}
				} else {
						Debug.LogError ("未找到匹配的浮动文字描述文件");
				}
		}	
}

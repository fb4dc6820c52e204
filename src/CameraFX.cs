/*
 * Drives a full-screen curtain sprite for fades, flashes and a hit shake through static calls,
 * which rely on the first awakened CameraFX and on curtainSprite being set.
 */
using UnityEngine;
using JZWLEngine;
using JZWLEngine.Util;

public class CameraFX : MonoBehaviour
{
	public GameObject curtain;

	public float fadeDuration = 0.3f;
	public float flashDuration = 0.3f;
	public float shadowDuration = 0.2f;

	public float slowTime = 0.5f;

	private static CameraFX instance;
	private static UISprite curtainSprite;

	private void Awake()
	{
		if(instance != null)
		{
			JZLog.LogWarning("duplicate copies of cameraFX.");
		}
		else
		{
			instance = this;
		}

		// This also runs for duplicates, so curtainSprite follows the latest awakened copy while
		// instance stays the first.
		curtainSprite = curtain.GetComponent<UISprite>();
	}

	private void OnDestroy()
	{
	
	}
	
	public static void FadeIn()
	{
		FadeIn(Color.black);
	}

	/// <summary>
	/// SetColor also sets alpha, so FadeIn tweens from the given color's alpha up to 1.
	/// </summary>
	public static void FadeIn(Color color)
	{
		SetColor(color);
		TweenAlpha.Begin(instance.curtain, instance.fadeDuration, 1);
	}

	public static void FadeOut()
	{
		TweenAlpha.Begin(instance.curtain, instance.fadeDuration, 0);
	}

	public static void SetColor(Color color)
	{
		curtainSprite.color = color;
	}

	public static void SetAlpha(float a)
	{
		Color color = curtainSprite.color;
		color.a = a;
		curtainSprite.color = color;
	}

	public static void Flash()
	{
		curtainSprite.color = Color.white;
		TweenAlpha.Begin(instance.curtain, instance.flashDuration, 0);
	}

	public static void Shake()
	{
		instance._Shake();
	}

	private void _Shake()
	{
		Color color = Color.black;
		color.a = 0.5f;
		curtainSprite.color = color;
		Time.timeScale = slowTime;

		// With shadowDuration 0.2, the curtain fade is scheduled 0.1 after Shake and lasts 0.2,
		// while time scale is restored at 0.2, partway through the fade.
		StartCoroutine(DelayCall.DoAfter(shadowDuration * 0.5f, ()=>{
			TweenAlpha.Begin(instance.curtain, shadowDuration, 0);
		}));

		StartCoroutine(DelayCall.DoAfter(shadowDuration, ()=>{
			Time.timeScale = JZWLBaseEngine.mTimeScale;
		}));
		
		Vector2 shakeVector = Random.insideUnitCircle * 100;
		Camera.main.gameObject.ShakePosition(shakeVector, 0.15f,0);
	}
}

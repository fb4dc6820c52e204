using UnityEngine;
using System.Collections;

/// <summary>
/// Covers the screen with a colour and uncovers it again; LoadLevel loads a scene while it is
/// covered. Made on first use and kept across scene loads, like FloatText.
/// </summary>
public class AutoFade : MonoBehaviour
{
    private static AutoFade _instance;

    /// <summary>
    /// The curtain's colour; alpha 0 is clear, 1 covers the screen.
    /// </summary>
    private Color _color = Color.clear;
    private bool _isFading;

    private static AutoFade instance
    {
        get
        {
            if (_instance == null)
                _instance = new GameObject("AutoFade").AddComponent<AutoFade>();
            return _instance;
        }
    }

    /// <summary>
    /// True from the start of a fade until the screen is clear again.
    /// </summary>
    public static bool Fading
    {
        get { return _instance != null && _instance._isFading; }
    }

    private void Awake()
    {
        DontDestroyOnLoad(this);
        _instance = this;
    }

    /// <summary>
    /// A call while a fade runs is dropped.
    /// </summary>
    public static void LoadLevel(string levelName, float coverTime, float uncoverTime, Color color)
    {
        if (Fading) return;
        instance.StartCoroutine(instance._Fade(levelName, coverTime, uncoverTime, color));
    }

    public static void FadeInOut(float coverTime, float uncoverTime, Color color)
    {
        if (Fading) return;
        instance.StartCoroutine(instance._Fade(null, coverTime, uncoverTime, color));
    }

    /// <summary>
    /// Counted in unscaled time, so a slowed or frozen battle does not hold the curtain.
    /// </summary>
    private IEnumerator _Fade(string levelName, float coverTime, float uncoverTime, Color color)
    {
        _isFading = true;
        _color = color;
        for (float time = 0; time < coverTime; time += Time.unscaledDeltaTime)
        {
            _color.a = time / coverTime;
            yield return null;
        }
        _color.a = 1;
        if (!string.IsNullOrEmpty(levelName))
        {
            Application.LoadLevel(levelName);
            yield return null;
        }
        for (float time = 0; time < uncoverTime; time += Time.unscaledDeltaTime)
        {
            _color.a = 1 - time / uncoverTime;
            yield return null;
        }
        _color.a = 0;
        _isFading = false;
    }

    private void OnGUI()
    {
        if (_color.a <= 0) return;
        GUI.color = _color;
        GUI.depth = -1000;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Texture2D.whiteTexture);
    }
}

/*
 * Renders one book page offscreen. UpdatePage builds a page half under panel. Awake sizes the
 * UIRoot and the texture dimensions by comparing the screen's aspect with GameConfig.UISIZE.
 * OnEnable then allocates a temporary RenderTexture of that size as mCamera's target and frees the
 * previous one.
 */
using UnityEngine;

public class BuildRenderTexture : MonoBehaviour
{
    public RenderTexture texture;
    public Camera mCamera;
    public Transform panel;

    GameObject _page;
    GameObject _lastBuildPage;
    /// <summary>
    /// Default sizes, kept when the object has no UIRoot.
    /// </summary>
    int _textureHalfWidth = 480;
    int _textureHeight = 640;

    public void UpdatePage(Config.BookItem page, string ending = "_A")
    {
        Pool.Recycle(_page);
        _page = BookBuilder.BuildPage(page, ending, panel.transform);
    }
    void Awake()
    {
        UIRoot root = GetComponent<UIRoot>();
        if (root != null)
        {
            int height;
            // Cross-multiplied aspect test: if UISIZE were 960×640 on a 1920×1080 screen, 1920·640
            // > 1080·960, so the screen is wider. That gives a height of 640, a texture height of
            // 1920·640/960 = 1280 and a half width of 960.
            if (Screen.width * GameConfig.UISIZE.y > Screen.height * GameConfig.UISIZE.x)
            {
                height = (int)GameConfig.UISIZE.y;
                root.maximumHeight = height;
                root.minimumHeight = height;
                _textureHeight = (int)((float)Screen.width * GameConfig.UISIZE.y / (float)GameConfig.UISIZE.x);
                _textureHalfWidth = Screen.width / 2;
            }
            else
            {
                // On a narrower screen the root height is scaled from the screen, the panel is
                // shifted by a quarter of the width difference, and the texture uses the full
                // screen width and double the height.
                height = (int)((float)Screen.height * GameConfig.UISIZE.x / (float)Screen.width);
                root.minimumHeight = height;
                root.maximumHeight = height;
                int width = (int)((float)height * GameConfig.UISIZE.x / (float)GameConfig.UISIZE.y);
                panel.transform.localPosition = new Vector3((GameConfig.UISIZE.x - width) / 4, 0, 0);
                _textureHeight = (int)((float)Screen.width * GameConfig.UISIZE.y / (float)GameConfig.UISIZE.x) * 2;
                _textureHalfWidth = Screen.width;
            }
        }
    }
    void OnEnable()
    {
        // The new texture is assigned to the camera before the old one is returned to the
        // temporary pool.
        RenderTexture prev = texture;
        if (texture != null)
            texture.DiscardContents();

        texture = RenderTexture.GetTemporary(_textureHalfWidth, _textureHeight, 0, RenderTextureFormat.ARGB32);
        texture.anisoLevel = 0;
        texture.filterMode = FilterMode.Bilinear;
        mCamera.targetTexture = texture;
        mCamera.pixelRect = new Rect(0f, 0, _textureHalfWidth, _textureHeight);

        if (prev != null)
        {
            RenderTexture.ReleaseTemporary(prev);
            prev.Release();
        }
    }
}

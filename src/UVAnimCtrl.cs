using UnityEngine;

/// <summary>
/// Plays a texture sheet of columns x rows frames on the renderer's material, fps frames a second,
/// left to right and top to bottom, over and over. isEnable stops and starts it; an owner that
/// turns it off can still step it with UpdateFrame.
/// </summary>
public class UVAnimCtrl : MonoBehaviour
{
    public int columns = 1;
    public int rows = 1;
    public float fps = 10f;
    public bool isEnable = true;

    private float _time;
    private Renderer _renderer;

    private void Update()
    {
        if (isEnable)
        {
            UpdateFrame();
        }
    }

    public void UpdateFrame()
    {
        // Found on first use, so an owner may step it before it is enabled.
        if (_renderer == null)
        {
            _renderer = GetComponent<Renderer>();
            if (_renderer == null) return;
        }
        _time += Time.deltaTime;
        int frame = (int)(_time * fps) % (columns * rows);
        Material material = _renderer.material;
        material.mainTextureScale = new Vector2(1f / columns, 1f / rows);
        // The texture's origin is bottom left, so the first row is the top one.
        material.mainTextureOffset = new Vector2((frame % columns) / (float)columns, 1f - (frame / columns + 1) / (float)rows);
    }
}

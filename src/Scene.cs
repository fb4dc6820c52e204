using UnityEngine;

/// <summary>
/// The game scene's UI layers: the 2D UI camera and the layer every panel is placed under. The
/// first use builds them, since no scene file holds them.
/// </summary>
public class Scene : MonoBehaviour
{
    private static Scene _instance;

    public Camera uiCamera2D;
    public Transform uiLayer2D;

    public static Scene Instance
    {
        get
        {
            if (_instance == null)
            {
                new GameObject("Scene", typeof(Scene));
            }
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(gameObject);
        GameObject camera = new GameObject("UICamera2D", typeof(Camera));
        camera.transform.parent = transform;
        uiCamera2D = camera.GetComponent<Camera>();
        // NGUI's 2D camera: orthographic, one unit a pixel, so screen points map to the panels'.
        uiCamera2D.orthographic = true;
        uiCamera2D.orthographicSize = Screen.height / 2f;
        GameObject layer = new GameObject("UILayer2D");
        layer.transform.parent = camera.transform;
        uiLayer2D = layer.transform;
    }
}

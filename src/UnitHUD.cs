using UnityEngine;

/// <summary>
/// A piece of the 2D UI that stays over a unit in the battle: each frame it is put on the UI
/// layer where the game camera shows anchorTransform. It goes away with the unit it observes.
/// </summary>
public class UnitHUD : MonoBehaviour
{
    public Transform anchorTransform;
    public GameObject observedTarget;

    private void LateUpdate()
    {
        // A hero going back to the pool or destroyed takes its HUD with it; the next spawn adds a
        // new one.
        if (observedTarget == null || !observedTarget.activeInHierarchy || anchorTransform == null)
        {
            Destroy(gameObject);
            return;
        }
        Camera gameCamera = Camera.main;
        Camera uiCamera = Scene.Instance.uiCamera2D;
        if (gameCamera == null || uiCamera == null)
        {
            return;
        }
        Vector3 screenPos = gameCamera.WorldToScreenPoint(anchorTransform.position);
        screenPos.z = 0;
        Vector3 pos = uiCamera.ScreenToWorldPoint(screenPos);
        pos.z = transform.position.z;
        transform.position = pos;
    }
}

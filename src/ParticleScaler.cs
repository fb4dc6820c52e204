using UnityEngine;

/// <summary>
/// Scales a particle effect with its hero: SetScale sizes the effect's object relative to the
/// size it had before the first scaling, and ResetScale gives that size back (Pool does so when
/// the effect is recycled).
/// </summary>
public class ParticleScaler : MonoBehaviour
{
    private Vector3 _defaultScale;
    private bool _scaled;

    public void SetScale(float scale)
    {
        if (!_scaled)
        {
            _defaultScale = transform.localScale;
            _scaled = true;
        }
        transform.localScale = _defaultScale * scale;
    }

    public void ResetScale()
    {
        if (!_scaled) return;
        transform.localScale = _defaultScale;
        _scaled = false;
    }
}

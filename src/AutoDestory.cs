/*
 * Each time the object is enabled, it plays its animation and then recycles itself to Pool after
 * exitTime seconds.
 */
using UnityEngine;

public class AutoDestory : MonoBehaviour 
{
    public float exitTime = 0.35f;
    void OnEnable()
    {
        this.animation.Play();
        this.Invoke("SelfDestory", exitTime);
    }
    void SelfDestory()
    {
        Pool.Recycle(this.gameObject);
    }
}

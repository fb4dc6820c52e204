/*
 * Restarts two particle systems together from time zero, so a repeated call replays the effect
 * from its start rather than continuing it.
 */
using UnityEngine;

public class BaoQi : MonoBehaviour {
    public ParticleSystem particle1;
    public ParticleSystem particle2;
    public void PlayParticle()
    {
        particle1.Stop();
        particle1.time = 0f;
        particle1.Play();
        particle2.Stop();
        particle2.time = 0f;
        particle2.Play();
    }
}

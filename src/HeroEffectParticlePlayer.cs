/*
 * Plays this object's particle system whenever the assigned effect raises occur.
 */
using UnityEngine;

public class HeroEffectParticlePlayer : MonoBehaviour
{
    public HeroEffect effect;

    void Start()
    {
        effect.occur += Play;
    }
	void OnDestroy()
	{
		effect.occur -= Play;
	}
    void Play()
    {
        particleSystem.Play();
    }
}

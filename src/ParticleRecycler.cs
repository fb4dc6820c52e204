/*
 * Returns a particle effect to the pool once it stops playing, or as soon as the proxy reports
 * quit. Every half second it checks the particleSystem property first; only when that is null does
 * it scan all child systems.
 */
using PureMVC.Patterns;
using UnityEngine;

public class ParticleRecycler : Recycler {

	private DotaProxy _dotaProxy = null;
	private float checkInterval = 0.5f;
	private float countdown = 0.5f;	
	private bool noneAlive = true;
	
	private void Awake () {
		_dotaProxy = Facade.Instance.RetrieveProxy (DotaProxy.NAME) as DotaProxy;
	}

	private void Update () {
		if (_dotaProxy != null && _dotaProxy.isQuit) {
			Recycle ();
		}
		countdown -= Time.deltaTime;
		if (countdown < 0.0f) {
			countdown = checkInterval;
			
			// A null particleSystem means no system sits on this object itself. The children are
			// then checked, and recycling happens only if none is alive.
			if (particleSystem != null) {
				if (!particleSystem.IsAlive()) {
					Recycle();
				}
			} else {
				noneAlive = true;
				ParticleSystem[] systems = GetComponentsInChildren<ParticleSystem>();
				foreach (ParticleSystem system in systems) {
					if (system.IsAlive()) {
						noneAlive = false;
					}
				}
				if (noneAlive) {
					Recycle();
				}
			}
		}
	}
} // end of class ParticleRecycler

/*
 * Binds a pooled effect object to a hero. The object returns to the pool when that hero dies, when
 * the current order ends (if isDestroyWhenOrderOver is set), or when the battle quits. Assigning
 * mHero moves the die, order-over and quit subscriptions from the old hero to the new one and runs
 * the clear hooks, then the reset hooks, that subclasses override. Awake assigns the inspector
 * hero and _Dispose clears it.
 */
using UnityEngine;
using System;
using JZWLEngine;
using PureMVC.Interfaces;

public class HeroFX : Repeater {
	public Hero hero;
	Hero _mHero;

	protected DotaProxy _dotaProxy {
		get {return PureMVC.Patterns.Facade.Instance.RetrieveProxy (DotaProxy.NAME) as DotaProxy;} 
	} 
	[System.NonSerialized]
	public bool isDestroyWhenOrderOver = true;
	public event Action onHeroResetHandler;
	public event Action onHeroClearHandler;
	public Hero mHero {
		get {
			return _mHero;
		}
		set {
			if (_mHero != null) {
				_mHero.die -= mHero_die;
				if (_dotaProxy != null) {
					_dotaProxy.onCurrentOrderOver -= _dotaProxy_onCurrentOrderOver;
					_dotaProxy.onQuit -= _dotaProxy_onQuit;
				}
				if (onHeroClearHandler != null)
					onHeroClearHandler ();
				_OnHeroClear ();
			}
			_mHero = value;
			if (_mHero != null) {
				_mHero.die += mHero_die;
				if (_dotaProxy != null) {
					_dotaProxy.onCurrentOrderOver += _dotaProxy_onCurrentOrderOver;
					_dotaProxy.onQuit += _dotaProxy_onQuit;
				}
				if (onHeroResetHandler != null)
					onHeroResetHandler ();
				_OnHeroReset ();
			}
		}
	}

	protected virtual void _OnHeroReset ()
	{
	
	}
	
	protected virtual void _OnHeroClear ()
	{
	
	}
	
	void Awake ()
	{
		mHero = hero;
	}
	
	void mHero_die ()
	{
		// A death does not recycle the object while the engine is quitting or when running in the
		// editor.
		if (!JZWLEngine.JZWLBaseEngine.isQuitting && !Application.isEditor)
			_Recycle ();
	}
	
	void _dotaProxy_onCurrentOrderOver ()
	{
		if (isDestroyWhenOrderOver)
			_Recycle ();
	}

	void _dotaProxy_onQuit ()
	{
		_Recycle ();
	}

	void _Recycle ()
	{
		if (this != null && gameObject != null) {
			Pool.Recycle (gameObject);
		}
	}
	
	protected override void _Dispose ()
	{
		mHero = null;
	}
}

/*
 * Pulses a UISprite's color back and forth between its color at Play time and a target color,
 * until Stop puts the original color back.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class ColorFlash : MonoBehaviour
{
	private float _passed = 0;
	private UISprite _sp;
	private UISprite mSp 
	{
		get {
			if(_sp == null)
			{
				_sp = GetComponent<UISprite>();
			}
			return _sp;
		}
	}

	private float _time = 1f;
	private Color _to = Color.white;
	private Color _orgColor = Color.white;

	public void Play(Color to, float time = 1f)
	{
		_orgColor = mSp.color;
		_to = to;
		_time = time;
		_passed = 0;
		enabled = true;
	}
	
	public void Stop()
	{
		enabled = false;
		mSp.color = _orgColor;
		_to = _orgColor;
	}
	
	void Update () 
	{	
		_passed += Time.deltaTime;

		// One cycle lasts 2 * _time: the first half fades toward _to and the second half fades
		// back. For example, time 1 at _passed 1.5 gives Lerp(_to, original, 0.5).
		if(_passed > 2f * _time)
		{
			_passed = 0;
		}
	
		if(_passed > _time)
		{
			mSp.color = Color.Lerp(_to, _orgColor, (_passed - _time) / _time);
		}
		else
		{
			mSp.color = Color.Lerp(_orgColor, _to, _passed / _time);
		}
	}
}

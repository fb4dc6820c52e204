/*
 * Shows a hero card with its name, type icon, skill icons, stars and a grade colour, all filled by
 * UpdataHeroAltas. Clicking the card toggles it between its rest pose and a shown pose that is
 * moved to _targetPosition, turned 90 degrees about z and scaled to fit. The _RotationHero
 * coroutine blends between the two poses over _rotationTime. _Init restores the rest pose captured
 * in Awake, so a reused panel starts from rest. While an animation runs, _isShowFinished blocks
 * new clicks and touch stays disabled.
 */
using PureMVC.Patterns;
using UnityEngine;

using System;
using System.Collections.Generic;
using System.Collections;

using JZWLEngine.Managers;

public class HeroAltasPanel : Panel {
	public UITexture	pngHeroAltas;	
	public UISprite pngGrade;
	public UISprite pngMark;
	public UISprite imgHeroType;
	public List<UISprite> pngStar;
	public List<UISprite> imgSkillList;
	public UILabel	txtHeroName;

	private Animation _animHeroAltas;
	private bool 	_isShowing = false;
	private Vector3	_localPosHeroAltas;
	private Quaternion	_rotateHeroAltas;
	private Vector3	_localScaleHeroAltas;
	public Vector3	_targetPosition = new Vector3(256,0,0);
	private Vector3	_targetlocalScaleHeroAltas;
	private bool 	_isShowFinished = true;

	private float	_rotationTime = 0.2f;
	private Color	_colorGreen = new Color (0.635f, 0.867f, 0.432f);
	private Color	_colorPurple = new Color (0.69f, 0.376f, 0.839f);
	private Color	_colorBule = new Color (0.47f, 0.874f, 1f);

	protected void Awake() {
		base.Awake();
		// The rest pose is captured once here, because the animation later overwrites the
		// transform.
		_localPosHeroAltas = pngHeroAltas.transform.localPosition;
		_rotateHeroAltas = pngHeroAltas.transform.rotation;
		_localScaleHeroAltas = pngHeroAltas.transform.localScale;
	}

	protected override void _Init() {
		_animHeroAltas = pngHeroAltas.transform.GetComponent<Animation>();
		pngHeroAltas.transform.localPosition = _localPosHeroAltas;
		pngHeroAltas.transform.rotation = _rotateHeroAltas;
		pngHeroAltas.transform.localScale = _localScaleHeroAltas;
		Vector2 _vector2 = _GetMaxSize();
		pngMark.width = (int)_vector2.x;
		pngMark.height = (int)_vector2.y;
		pngMark.gameObject.SetActive (false);
		// The shown-pose scale depends on the mark size, so it is computed after the mark is
		// sized.
		_targetlocalScaleHeroAltas = _GetTargetScale (_vector2);
		_isShowing = false;
		_isShowFinished = true;
		Pool.GetComponent<UIEventListener>(pngHeroAltas).onClick += _OnHeroAltasClick;
		GetComponent<TweenPosition> ().ResetToBeginning ();
		GetComponent<TweenPosition> ().PlayForward ();
	}

	protected override void _Dispose() {
		//注销监听
		Pool.GetComponent<UIEventListener>(pngHeroAltas).onClick -= _OnHeroAltasClick;
	}

	private void _OnCloseBtnClick(GameObject go) {
		Pool.Recycle(this.gameObject);
	}

	void _OnHeroAltasClick(GameObject go) {
		// Clicks during a running animation are ignored, and each accepted click flips the target
		// pose.
		if (_isShowFinished) {
			DisableTouch();
			_isShowFinished = false;
			_isShowing = !_isShowing;
			pngMark.gameObject.SetActive(true);
			// Stopping by string only affects coroutines started by the same string name, as on
			// the next line.
			StopCoroutine("_RotationHero");
			StartCoroutine("_RotationHero");
		}
	}

	private IEnumerator _RotationHero(){
		MaskShow();
		float tempTime = 0;
		Vector3 tempPosTar;
		Quaternion newQua = new Quaternion();
		float _step;
		// _step rises from 0 to 1 when showing and falls from 1 to 0 when hiding. With
		// _rotationTime 0.2 and steps of 0.02, that is about eleven updates, each 0.1 apart.
		while (tempTime <= _rotationTime) {
			if (_isShowing) {
				_step = tempTime/_rotationTime;
			}else{
				_step = (_rotationTime-tempTime)/_rotationTime;
			}
			tempPosTar = (_targetPosition - _localPosHeroAltas) * _step;
			pngHeroAltas.transform.localPosition = _localPosHeroAltas + tempPosTar;
			// Rotation is set in world space, reaching 90 degrees about z at a full step.
			newQua.eulerAngles = new Vector3(0f,0f,90*_step);
			pngHeroAltas.transform.rotation = newQua;
			pngHeroAltas.transform.localScale = _localScaleHeroAltas + (_targetlocalScaleHeroAltas - _localScaleHeroAltas) * _step;
			tempTime +=0.02f;
			yield return new WaitForSeconds(0.02f);
		}
		// The end pose is set exactly here, because the float time steps may stop short of the
		// final value.
		if (_isShowing) {
			pngHeroAltas.transform.localPosition = _targetPosition;
			newQua.eulerAngles = new Vector3(0f,0f,90f);			
			pngHeroAltas.transform.rotation = newQua;			
			pngHeroAltas.transform.localScale = _targetlocalScaleHeroAltas;
		}else{
			pngHeroAltas.transform.localPosition = _localPosHeroAltas;
			newQua.eulerAngles = Vector3.zero;			
			pngHeroAltas.transform.rotation = newQua;			
			pngHeroAltas.transform.localScale = _localScaleHeroAltas;
		}
		// The mark stays visible only while the card is in the shown pose.
		pngMark.gameObject.SetActive(_isShowing);
		// The coroutine waits one frame before touch is re-enabled.
		yield return null;
		if (!_isShowFinished) {
			EnableTouch();
			_isShowFinished = true;
		}
		MaskHide();
	}

	public void UpdataHeroAltas (int currentHeroTplID){
		HeroData _currentHeroData = HeroManager.instance.GetHeroByPetid (currentHeroTplID);
		// If the hero's own card texture is not found, the default card texture is used instead.
		pngHeroAltas.mainTexture = Resourcer.Get<Texture>("HEROCARD", _currentHeroData.heroAtlas);
		if (pngHeroAltas.mainTexture == null)
		{
			pngHeroAltas.mainTexture = Resourcer.Get<Texture>("HEROCARD", _currentHeroData.defaultHeroAtlas);
		}
		txtHeroName.text = _currentHeroData.name;
		switch (_currentHeroData.type) {
		case Hero.Type.Agility:
			imgHeroType.spriteName = "Agility";
			break;
		case Hero.Type.Intelligence:
			imgHeroType.spriteName = "Intelligence";
			break;
		case Hero.Type.Strength:
			imgHeroType.spriteName = "Strength";
			break;
		}
		int _skillSum = _currentHeroData.skills.Count;
		// Icons are assigned by index, so imgSkillList must hold at least as many sprites as the
		// hero has skills.
		for (int i = 0; i < _skillSum; i++) {
			imgSkillList[i].spriteName = _currentHeroData.skills [i].icon;
		}
		// The first star-count sprites are turned on; for example, 3 stars out of 5 sprites turns
		// on indices 0 to 2.
		for (int i = 0; i < pngStar.Count; i++) {
			if(i < _currentHeroData.dynamicData.star){
				pngStar[i].gameObject.SetActive(true);
			}else {
				pngStar[i].gameObject.SetActive(false);
			}
		}
		// Grade 1 is white, 2 to 3 green and 4 to 6 blue; any other value, including 0, is purple.
		switch (_currentHeroData.dynamicData.grade) {
		case 1:
			pngGrade.color = Color.white;
			break;
		case 2:
		case 3:
			pngGrade.color = _colorGreen;
			break;
		case 4:
		case 5:
		case 6:
			pngGrade.color = _colorBule;
			break;
		default:
			pngGrade.color = _colorPurple;
			break;
		}
	}

	/// <summary>
	/// The card is turned 90 degrees when shown, so its width lies along the screen's y axis; y is
	/// therefore divided by width and x by height. The smaller ratio keeps both sides inside the
	/// area. For example, an area of 640 by 960 with a 400 by 600 card gives min(960/400 = 2.4,
	/// 640/600 ≈ 1.067) = 1.067 on all axes.
	/// </summary>
	protected Vector3 _GetTargetScale(Vector2 sceneSize) {
		Vector3 result = Vector3.zero;
		float selfWScale = sceneSize.y / pngHeroAltas.width;
		float selfHScale = sceneSize.x / pngHeroAltas.height;
		float targetScale = Mathf.Min (selfWScale, selfHScale);
		result = new Vector3 (targetScale, targetScale, targetScale);
		return result;
	}
}

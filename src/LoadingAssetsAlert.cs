/*
 * Shows asset loading progress in a pooled no-button alert. The class is not a MonoBehaviour, so
 * SetTotal runs its polling coroutine on that alert's Alert component, which raises onComplete and
 * recycles the alert once every loader is done.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JZWLEngine.Managers.Helper;
using JZWLEngine.Loader;

public class LoadingAssetsAlert {
	
	public event System.Action onComplete;
	public int mTotalCountInGetting = 1;
	public int mGetCountInGetting;
	public Phase phase;
	
	private System.Action _loadVersionConfigCallback;
	
	private GameObject _alertLoading;
	
	private bool loading;
	
	void Start () {
	}
	public void SetTotal(IDictionary<string, VersionVO> als){
		// With USE_RESOURCES set, nothing is shown and onComplete is never raised.
		if(GameConfig.USE_RESOURCES)
			return;
		if(_alertLoading == null){
			_alertLoading = Pool.Get("GUI_Alert_NoBtn", Scene.Instance.uiLayer2D);
		}
		_alertLoading.GetComponent<Alert>().StartCoroutine(_init(als));
	}
	
	IEnumerator _init(IDictionary<string, VersionVO> als)
	{
		loading = true;
		if(phase == Phase.Loading)
		{
			while(
				!_isAllLoaded(als) && loading){
				if(_getProcess(als) * 100 > 0)
					_alertLoading.GetComponent<Alert>().content = (_getProcess(als)*100).ToString("#00") + " %";
				yield return new WaitForSeconds(0.1f);
			}
			_alertLoading.GetComponent<Alert>().content = "100 %";
			if(onComplete != null)
				onComplete();
			HideLoading();
		}
		
	}
	public void HideLoading(){
		loading = false;
		if(_alertLoading != null){
			Pool.Recycle(_alertLoading);
			_alertLoading = null;
		}
	}
	bool _isAllLoaded(IDictionary<string, VersionVO> als){
		
			foreach(VersionVO vvo in als.Values)
			{
				if((AssetsLoader.Get(vvo.id) == null || 
				    !AssetsLoader.Get(vvo.id).isLoadEnd))
				{
					return false;
				}
			}
			return true;
	}
	float _getProcess(IDictionary<string, VersionVO> als){
		float p = 0;
		foreach(VersionVO vvo in als.Values)
		{
			AssetsLoader al = AssetsLoader.Get(vvo.id);
			if(al == null)
			{
				continue;
			}
			p += al.GetProgress();
		}
		// Missing loaders add nothing but still count in the divisor: loaders at 1 and 0.5 plus
		// one missing give 1.5 / 3 = 0.5, shown as "50 %". An empty map never reaches this point,
		// because _isAllLoaded returns true first.
		p /= als.Count;
		return p;
	}
	public enum Phase{Loading, Getting}
}

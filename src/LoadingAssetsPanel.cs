/*
 * Drives a progress bar and label for asset loading. In the Loading phase, SetTotal starts a
 * coroutine that polls every loader in the version map every 0.2 s and raises onComplete when all
 * have ended. In the Getting phase, ShowGetting tracks a received count against a total instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JZWLEngine.Managers.Helper;
using JZWLEngine.Loader;
using JZWLEngine.Managers;

public class LoadingAssetsPanel:MonoBehaviour {
	
	public event System.Action onComplete;
	
	public int mTotalCountInGetting = 1;
	
	public int mGetCountInGetting;
	
	public Phase phase;
	
	void Start () {
		
	}
	
	public void SetTotal(IDictionary<string, VersionVO> als){
		
		
		StartCoroutine(_init(als));
	}
	
	IEnumerator _init(IDictionary<string, VersionVO> als)
	{
		txtProcess.text = "loading...";
		if(phase == Phase.Loading)
		{
			while(
				!_isAllLoaded(als)){
				progressBar.value = _getProcess(als);
				
				// Shows one decimal, so progress 0.5 appears as "50.0 %"; missing loaders count as
				// zero but stay in the divisor.
				txtProcess.text = (_getProcess(als) * 100).ToString("#00.0") + " %";
				yield return new WaitForSeconds(.2f);
			}
			txtProcess.text = "100 %";
			progressBar.value = 1;
			
			if(onComplete != null)
				onComplete();
		}
		
	}
	
	public void ShowGetting(){
		if(phase == Phase.Getting)
		{
			StartCoroutine(_ShowGetting());
		}
	}
	
	IEnumerator _ShowGetting()
	{
		while(mGetCountInGetting < mTotalCountInGetting)
		{
			// The cast avoids integer division: 3 of 4 gives 0.75, not 0. Nothing in this class
			// raises mGetCountInGetting, so the loop waits until that value reaches
			// mTotalCountInGetting.
			progressBar.value = (float)mGetCountInGetting/mTotalCountInGetting;
			yield return new WaitForSeconds(.2f);
		}
		
		progressBar.value = 1;
	}
	
	
	bool _isAllLoaded(IDictionary<string, VersionVO> als){
		
		foreach(VersionVO vvo in als.Values)
		{
			if((AssetsLoader.Get(vvo.id) == null || 
			    !AssetsLoader.Get(vvo.id).isLoadEnd))
			{
				Debug.Log("Loading Assets Panel return false;");
				return false;
			}
		}
		Debug.Log("Loading Assets Panel return true;");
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
		p /= als.Count;
		
		return p;
	}
	
	public UIProgressBar progressBar;
	public UILabel txtProcess;
	
	
	public enum Phase{Loading, Getting}
}

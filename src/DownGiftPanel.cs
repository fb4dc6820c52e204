/*
 * A pooled panel that downloads level asset bundles, shows download progress and then claims a
 * task reward. _Init wires both buttons, then either shows the finished state at once or, if a
 * download is already running, resumes the progress display through the download handler. The
 * download handler starts the download through VersionHelper and hands the returned bundles to a
 * coroutine that polls their loaders every 0.2 seconds. When the download completes, a callback
 * claims the task and shows the opened box. Closing sends HIDE_DOWN_GIFT_PANEL, and TownMediator
 * answers it by recycling the panel.
 */
using UnityEngine;
using NetProtocol;
using System.Collections;
using System.Collections.Generic;
using JZWLEngine.Managers;
using PureMVC.Patterns;
using JZWLEngine.Loader;
using JZWLEngine.Managers.Helper;

public class DownGiftPanel : Panel 
{
	public enum Phase
	{
		Loading = 0,
		Getting = 1,
	}
	
	public UIButton _btnClose;
	public UIButton _btnDownload;

	public UILabel message;
	public UIProgressBar progressBar;
	public UILabel txtProcess;
	
	public UISprite _goldBoxClose;
	public UISprite _goldBoxOpen;

	/// <summary>
	/// _changeProgress animates the bar only while phase is Loading.
	/// </summary>
	public Phase phase = Phase.Loading;

	protected override void _Init()
	{
		Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnBtnCloseClick;
		Pool.GetComponent<UIEventListener>(_btnDownload).onClick += _OnDownloadClick;

		// If the gift is already downloaded, the opened box is shown. Otherwise a running download
		// is resumed by calling the click handler with a null sender.
		bool isFinish = VersionHelper.instance.IsFinishDownloadGift();
		if(isFinish)
		{
			//完成下载值领取，
			_FinishDownload();
		}
		else if(VersionHelper.instance.IsDownloading())
		{
			//非完成下载执行下载操作时
			_OnDownloadClick(null);
		}
	}

	protected void _OnBtnCloseClick(GameObject go)
	{
		Facade.Instance.SendNotification(TownNotes.HIDE_DOWN_GIFT_PANEL);
	}

	protected void _OnDownloadClick(GameObject go)
	{
		// Unsubscribing first stops repeated clicks from starting another download. Removing a
		// handler that is not attached does nothing, so the later removal in _FinishDownload is
		// harmless.
		Pool.GetComponent<UIEventListener>(_btnDownload).onClick -= _OnDownloadClick;

		message.gameObject.SetActive(false);
		progressBar.gameObject.SetActive(true);
		txtProcess.gameObject.SetActive(true);

		// The callback runs after the download completes. The returned dictionary drives the
		// progress coroutine.
		var bundles = VersionHelper.instance.DownloadLevelAssetBundle(() =>
		{
			getGiftInTask();
			_FinishDownload();
		});

		StartLoadingPanel(bundles);
	}

	private void getGiftInTask()
	{
		int moreGameTaskId = 10000;
		bool isTaskUpdate = false;

		// The reward is claimed only if this task id is in updateTask. Otherwise an alert is shown
		// and nothing is sent.
		foreach(Update_achievementDown task in TaskManager.instance.updateTask)
		{
			if(task.id == moreGameTaskId)
			{
				isTaskUpdate = true;
			}
		}
		if(!isTaskUpdate)
		{
            GameObject msg = Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D);
            msg.GetComponent<Alert>().content = OTManager.Get("task_finish_before");
			return;
		}

		
		TaskProxy taskProxy = Facade.Instance.RetrieveProxy(TaskProxy.NAME) as TaskProxy;
		Tasklist moreGameTask = TaskManager.instance.GetTaskEntity(moreGameTaskId);
		if(moreGameTask != null)
		{
			// The list holds award_exp under id 83, plus a goods entry only when both the goods id
			// and the sum are positive. For example, award_exp 50 with award_goods 0 gives [(83,
			// 50)].
			List<KeyValuePair<int, int>> awardList = new List<KeyValuePair<int, int>>();
			int coinId = 83;
			if(moreGameTask.award_exp > 0)
			{
				awardList.Add(new KeyValuePair<int, int>(coinId,moreGameTask.award_exp));
			}
			if(moreGameTask.award_goods > 0 && moreGameTask.award_sum > 0)
			{
				awardList.Add(new KeyValuePair<int, int>(moreGameTask.award_goods,moreGameTask.award_sum));
			}
			taskProxy.awardList = awardList;
		}
		// GetTask is sent even when GetTaskEntity returned null, and awardList is then left as it
		// was.
		taskProxy.GetTask(new int[]{moreGameTaskId});
	}

	private void _FinishDownload()
	{
		//初始化玩家信息
		Facade.Instance.SendNotification(TownNotes.UPDATE_TOWN_PLAYINFO);
		// The player-info refresh is always sent. The box swap happens only while the button
		// reference exists.
		if(_btnDownload == null)
		{
			return;
		}
		Pool.GetComponent<UIEventListener>(_btnDownload).onClick -= _OnDownloadClick;
		_goldBoxClose.gameObject.SetActive(false);
		_goldBoxOpen.gameObject.SetActive(true);

		txtProcess.text = "100 %";
	}

	protected override void _Dispose()
	{
		Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnBtnCloseClick;
		Pool.GetComponent<UIEventListener>(_btnDownload).onClick -= _OnDownloadClick;
	}


	public void StartLoadingPanel(IDictionary<string, VersionVO> als)
	{
		StartCoroutine(_changeProgress(als));
	}
	
	IEnumerator _changeProgress(IDictionary<string, VersionVO> als)
	{	
		if (phase == Phase.Loading)
		{
			progressBar.value = 0;
			txtProcess.text = "0 %";
			while (!_isAllLoaded(als))
			{
				float temp = _getProcess(als);
				progressBar.value = temp;
				// The "#00.0" format turns 0.456 into "45.6 %".
				txtProcess.text = (_getProcess(als)*100f).ToString("#00.0") + " %";
				yield return new WaitForSeconds(0.2f);
			}
			txtProcess.text = "100 %";
			progressBar.value = 1;
		}
	}
	
	bool _isAllLoaded(IDictionary<string, VersionVO> als)
	{
		// A null dictionary counts as fully loaded, so the coroutine skips the loop and
		// _getProcess never sees null.
		if(als == null)
		{
			return true;
		}
		foreach (VersionVO bundle in als.Values)
		{
			// A bundle whose loader does not exist yet counts as unfinished.
			if (AssetsLoader.Get(bundle.id) == null || !AssetsLoader.Get(bundle.id).isLoadEnd)
				return false;
		}
		return true;
	}
	
	float _getProcess(IDictionary<string, VersionVO> als)
	{
		float progress = 0;
		foreach (VersionVO bundle in als.Values)
		{
			AssetsLoader al = AssetsLoader.Get(bundle.id);
			if (al != null)
				progress += al.GetProgress();
			
		}
		// The result is the mean progress of all loaders, and a missing loader adds 0. Two bundles
		// at 1.0 and 0.4 give 0.7. An empty dictionary never reaches here, because _isAllLoaded
		// returns true first.
		progress /= als.Count;
		return progress;
	}
}

/*
 * One clickable announcement icon. UpdateItem stores the entry and shows its picture, and a click
 * on the first child sends ACTION_CLICK with that entry for AnnouncementCmd to handle.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Config;
using NetProtocol;
using JZWLEngine.Managers;


public class AnnouncementIcon : MonoBehaviour
{
	private AnnouncementTplItem _entity;
	public UISprite icon;

	private void Awake()
	{
		Pool.GetComponent<UIEventListener>(transform.GetChild(0)).onClick+=_OnClickBtnRead;
	}

	private void _OnClickBtnRead(GameObject go)
	{
		JZLog.Log("点击");
		Facade.Instance.SendNotification("ACTION_CLICK",_entity);
	}

	public void UpdateItem (AnnouncementTplItem at)
	{
		_entity = at;
		icon.spriteName = _entity.pic_id;
	}

	private void OnDestroy()
	{
		_entity=null;
		// Removes the handler added in Awake.
		Pool.GetComponent<UIEventListener>(transform.GetChild(0)).onClick-=_OnClickBtnRead;
	}


}

/*
 * Mediates the formation screen: registering takes a FormationPanel from the pool, and removal
 * recycles it and tears down the team icons. SHOW_TEAMER builds a separate UIPanel above the
 * formation panel with one TeamerItem per hero in proxy.team, each placed on its animationLight
 * slot. On TEAM_UPDATE the panel refreshes and _UpdateTeamers compares proxy.team with _teamers to
 * animate one added or removed hero between its phalanx cell and its slot, locking touch during
 * the move. TEAM_UPDATE and removal both expect SHOW_TEAMER to have run first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class FormationMediator : Mediator
{
	#region member
	public static string NAME = "FormationMediator";
	
	public FormationProxy proxy { get { return Facade.RetrieveProxy(FormationProxy.NAME) as FormationProxy; } }
	
	/// <summary>
	/// The panel is set in _ShowPanel and cleared in _HidePanel, and every notification handler
	/// dereferences it.
	/// </summary>
	FormationPanel _panel;
	
	/// <summary>
	/// The icons are kept in the same order as proxy.team, so _teamers[i] sits on
	/// animationLight[i].
	/// </summary>
	List<TeamerItem> _teamers;
	UIPanel _teamerPanel;
	
	#endregion

	#region constroctor, override methods
	public FormationMediator() : base(NAME)
	{
		
	}
	
	public override void OnRegister()
	{
		_ShowPanel();
	}
	
	public override void OnRemove()
	{
		_HidePanel();
		_HideTeamers();
	}
	
	public override IList<string> ListNotificationInterests()
	{
		var notes = new List<string>();
		
		notes.Add(FormationNotes.TEAM_FULL);
		notes.Add(FormationNotes.TEAM_UPDATE);
		notes.Add(FormationNotes.SHOW_TEAMER);
		
		return notes;
	}

	public override void HandleNotification(INotification notification)
	{
		switch(notification.Name)
		{
		case FormationNotes.TEAM_FULL:
			_panel.TeamFull();
			break;
		case FormationNotes.TEAM_UPDATE:
			_panel.UpdateContent();

			_UpdateTeamers();
			break;
		case FormationNotes.SHOW_TEAMER:
			_ShowTeamers();
			break;
		}
	}
	#endregion
	
	#region method
	void _ShowPanel()
	{
		var go = Pool.Get("GUI_FormationPanel", Scene.Instance.uiLayer2D);
		
		_panel = go.GetComponent<FormationPanel>();
	}

	void _HidePanel()
	{
		Pool.Recycle(_panel.gameObject);
	
		_panel = null;
	}

	void _ShowTeamers()
	{
		_teamerPanel = new GameObject("TeamerPanel").AddComponent<UIPanel>();
		_teamerPanel.transform.parent = Scene.Instance.uiLayer2D;
		_teamerPanel.transform.localPosition = Vector3.zero;
		_teamerPanel.transform.localScale = Vector3.one;
		// The depth is one above the formation panel's adjusted depth so the icons draw over it,
		// with five more added when the panel is not in Panel.allPanels.
		_teamerPanel.depth = _panel.AdjustPanelDepth() + 1;
		if(!Panel.allPanels.Contains(_panel)) { _teamerPanel.depth += 5; }

		var list = proxy.team;
		_teamers = new List<TeamerItem>();
		
		for(int i = 0; i < list.Count; i++)
		{
			var go = Pool.Get("GUI_MoveIcon", _teamerPanel.transform);
			var teamer = go.GetComponent<TeamerItem>();
			
			teamer.UpdateContent(list[i]);
			// Each icon starts on its slot's position, so animationLight needs an entry for every
			// team member.
			teamer.transform.localPosition = _panel.animationLight[i].transform.localPosition;
			
			_teamers.Add(teamer);
		}
	}

	void _HideTeamers()
	{
		foreach(var teamer in _teamers)
		{
			Pool.Recycle(teamer.gameObject);
		}
		
		// The TeamerPanel object came from new GameObject rather than the pool, so it is destroyed
		// while the icons are recycled.
		GameObject.Destroy(_teamerPanel.gameObject);
		
		_teamers = null;
		_teamerPanel = null;
	}

	void _UpdateTeamers()
	{
		var list = proxy.team;
		
		if(list.Count > _teamers.Count)
		{//add hero
			// This is the first hero in proxy.team without an icon, and inserting at that index
			// keeps the order aligned. For example, team [A, C, B] against icons [A, B] gives
			// index 1 for C.
			var index = list.FindIndex(h => !_teamers.Exists(t => t.hero == h));
			
			var newGO = Pool.Get("GUI_MoveIcon", _teamerPanel.transform);
			var newTeamer = newGO.GetComponent<TeamerItem>();

			newTeamer.UpdateContent(list[index]);
			
			_teamers.Insert(index, newTeamer);
			
			_panel.DisableTouch();
			
			// queue / 10000 picks the phalanx the hero's cell lives in. For example, queue 20513
			// gives 2, which selects secondPhalanx.
			switch(newTeamer.hero.queue / 10000)
			{
			case 1:
				newTeamer.transform.position = _panel.firstPhalanx.items.Find(item => item.GetComponent<FormationItem>().data == newTeamer.hero).transform.position;
				break;
			case 2:
				newTeamer.transform.position = _panel.secondPhalanx.items.Find(item => item.GetComponent<FormationItem>().data == newTeamer.hero).transform.position;
				break;
			case 3:
				newTeamer.transform.position = _panel.thirdPhalanx.items.Find(item => item.GetComponent<FormationItem>().data == newTeamer.hero).transform.position;
				break;
			default:
				JZLog.Log("Add没有找到该英雄的所在列表" + newTeamer.hero.name + ":" + newTeamer.hero.queue);
				break;
			}
			
			//set from scrollView local pos to parent local pos
			newTeamer.transform.localPosition -= _panel.GetScrollViewPanelCenter();
			
			// The icon flies from its phalanx cell to its slot. On arrival the slot's light plays
			// and touch is enabled again, ending the DisableTouch above.
			newTeamer.MoveTo(_panel.animationLight[index].transform.localPosition, 
					false, 
					() => {
						_panel.animationLight[index].Play();
						_panel.EnableTouch();
			});
			
			// Icons after the inserted one move along to the slots named by their new indices.
			for(int i = index + 1; i < _teamers.Count; i++)
			{
				_teamers[i].MoveTo(_panel.animationLight[i].transform.localPosition);
			}
		}
		else if(list.Count < _teamers.Count)
		{//remove hero
			// This is the first icon whose hero left the team. For example, icons [A, B, C]
			// against team [A, C] give index 1.
			var index = _teamers.FindIndex(t => !list.Exists(h => h == t.hero));
			var teamer = _teamers[index];
			
			_teamers.RemoveAt(index);
			
			_panel.DisableTouch();
			
			switch(teamer.hero.queue / 10000)
			{
			case 1:
				_RemoveTeamer(teamer, _panel.firstPhalanx);
				break;
			case 2:
				_RemoveTeamer(teamer, _panel.secondPhalanx);
				break;
			case 3:
				_RemoveTeamer(teamer, _panel.thirdPhalanx);
				break;
			default:
				JZLog.Log("Remove没有找到该英雄的所在列表" + teamer.hero.name + ":" + teamer.hero.queue);
				break;
			}	
			
			// Icons from the removed index onward slide back one slot to match their new indices.
			for(int i = index; i < _teamers.Count; i++)
			{
				_teamers[i].MoveTo(_panel.animationLight[i].transform.localPosition);
			}
		}
	}

	/// <summary>
	/// Flies the removed icon back to its hero's cell in the given phalanx, or to the origin when
	/// no cell holds that hero. Both paths pass EnableTouch as the callback.
	/// </summary>
	void _RemoveTeamer(TeamerItem teamer, Phalanx phalanx)
	{
		GameObject go = phalanx.items.Find(item => item.GetComponent<FormationItem>().data == teamer.hero);

		if(go != null)
			teamer.MoveTo(phalanx.items.Find(item => item.GetComponent<FormationItem>().data == teamer.hero).transform.position, true, _panel.EnableTouch, true);
		else
			teamer.MoveTo(Vector3.zero, true,_panel.EnableTouch,false);
	}
	#endregion 
}

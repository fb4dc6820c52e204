/*
 * Draws one book chapter as a row of turn buttons and sends clicks on them to the battle panel. A
 * parent panel calls UpdateBattleChapterPanel with the chapter, and the method stores it. It then
 * decides for each turn whether the turn is unlocked, based on the previous turn's stars, and
 * styles the button large for repeatable turns or small otherwise. The parent's shared arrow or
 * finger marker is moved onto one button. Clicks come from listeners registered in _Init or from
 * the public OnTurnClick methods, and either way the button's position in the list picks the turn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using JZWLEngine.Managers;
using PureMVC.Patterns;

public class BattleChapterPanel : MonoBehaviour
{
	public enum ArrowType
	{
		OLD,
		ARROW,
		FINGER
	}

	public List<UIButton> btnTurn;
	public int bigHeight;
	public int bigWidth;
	public int smallHeight;
	public int smallWidth;
	public string smallTurnPassedSprite;
	public string smallTurnUnpassedSprite;
	public string smallTurnNowSprite;
	public GameObject goArrow;
	public GameObject goFinger;

	/// <summary>
	/// Set only by UpdateBattleChapterPanel. The click handler and _CanEnterTurn read it, so before
	/// the first update it is still null.
	/// </summary>
	Config.BookChapter _bookChapter;

	/// <summary>
	/// Holds the last marker choice that was not OLD. A later update passed OLD reuses it together
	/// with _turnId.
	/// </summary>
	ArrowType _arrowType;
	int _turnId;
	BattlePanel _parent;

	#region init
	void Awake()
	{
		_Init();
	}

	/// <summary>
	/// Registers the shared click handler on every button's listener. _Dispose removes the same
	/// delegate, so the two must stay paired.
	/// </summary>
	protected void _Init()
	{
		goArrow.SetActive(false);
		goFinger.SetActive(false);
		btnTurn.ForEach(item =>
			{
				Pool.GetComponent<UIEventListener>(item).onClick += _OnTurnClick;
			});
	}
	#endregion

	#region dispose
	void OnDestroy()
	{
		_Dispose();
	}

	protected void _Dispose()
	{
		_parent = null;
		btnTurn.ForEach(item =>
			{
				Pool.GetComponent<UIEventListener>(item).onClick -= _OnTurnClick;
			});
	}
	#endregion

	#region onClick
	public void OnTurnClick()
	{
		_OnTurnClick(btnTurn[0].gameObject);
	}

	public void OnTurnClick1()
	{
		_OnTurnClick(btnTurn[1].gameObject);
	}

	public void OnTurnClick2()
	{
		_OnTurnClick(btnTurn[2].gameObject);
	}

	public void OnTurnClick3()
	{
		_OnTurnClick(btnTurn[3].gameObject);
	}

	public void OnTurnClick4()
	{
		_OnTurnClick(btnTurn[4].gameObject);
	}

	/// <summary>
	/// The button's position in btnTurn is the turn index, so the button at position 2 opens
	/// _bookChapter.turns[2]. The parent, if set, receives the server turn data first, and then the
	/// notification carries the config turn.
	/// </summary>
	void _OnTurnClick(GameObject go)
	{
		int index = btnTurn.FindIndex(item => item.gameObject == go);
		Config.BookTurn turn = _bookChapter.turns[index];
		NetProtocol.Turn_data turndata = BookManager.instance.GetTurnData(turn);
		if (_parent != null)
			_parent.OnEnter(turndata);
		Facade.Instance.SendNotification("SHOW_BATTLE_LEVEL_PANEL", _bookChapter.turns[index]);
	}

	/// <summary>
	/// Adds the scale effect only when it is absent, so repeated updates do not stack components.
	/// </summary>
	void AddButtonScall(GameObject go)
	{
		if (go.GetComponent<UIButtonScale>() == null)
		{
			go.AddComponent<UIButtonScale>();
		}
	}
	#endregion

	/// <summary>
	/// Each turn i is drawn on btnTurn[i], so btnTurn needs at least as many buttons as the chapter
	/// has turns. Passing OLD keeps the stored marker type and turn id.
	/// </summary>
	public void UpdateBattleChapterPanel(BattlePanel battlePanel, Config.BookChapter bookchapter, ArrowType arrowType, int turnId = 0)
	{
		_parent = battlePanel;
		_bookChapter = bookchapter;
		if (arrowType != ArrowType.OLD)
		{
			_arrowType = arrowType;
			_turnId = turnId;
		}
		// Both markers start hidden. Each _SetArrow call moves and shows one, so the last matching
		// turn in the loop decides the final position.
		_parent.goArrow.SetActive(false);
		_parent.goFinger.SetActive(false);
		for (int i = 0; i < bookchapter.turns.Count; i++)
		{
			btnTurn[i].SetButtonColor(Color.white);
			if (bookchapter.turns[i].turn.canRepeate)
			{
				// Repeatable turns are drawn large. They are unlocked when they are turn 0 or when
				// the previous turn has at least one star.
				btnTurn[i].GetComponent<BoxCollider>().size = new Vector3(bigWidth, bigHeight);
				if (_CanEnterTurn(i))
				{
					btnTurn[i].isEnabled = true;
					AddButtonScall(btnTurn[i].gameObject);
					btnTurn[i].SetButtonColor(Color.white);
				} else
				{
					btnTurn[i].SetButtonColor(UIUtil.GrayColor);
					btnTurn[i].isEnabled = false;
				}
				NetProtocol.Turn_data turndata = BookManager.instance.GetTurnData(bookchapter.turns[i]);
				// Math.Max keeps the index in range at i = 0; that case is decided by i <= 0
				// anyway.
				NetProtocol.Turn_data lastturndata = BookManager.instance.GetTurnData(bookchapter.turns[Math.Max(0, i-1)]);
				int stars = turndata == null ? 0 : turndata.star;
				bool isArrow;
				// The arrow goes on an unlocked turn that still has no stars. For example, if turn
				// 2 has none and turn 1 has stars, turn 2 gets the arrow.
				if (turndata != null && turndata.star > 0) 
					isArrow = false;
				else if (i <= 0 || (lastturndata != null && lastturndata.star > 0))
				{
					isArrow = true;
					if (arrowType == ArrowType.ARROW || (arrowType == ArrowType.OLD && _arrowType == ArrowType.ARROW))
						_SetArrow(btnTurn[i].transform, bigHeight);
				}
				else
					isArrow = false;
				_UpdateTurnContent(btnTurn[i], bookchapter.turns[i].turn.icon, bigWidth, bigHeight, isArrow, stars);
				// The finger points at the turn whose id equals the requested or stored turn id,
				// regardless of stars.
				if ((arrowType == ArrowType.FINGER && turnId == bookchapter.turns[i].id) ||
					(arrowType == ArrowType.OLD && _arrowType == ArrowType.FINGER && _turnId == bookchapter.turns[i].id))
					_SetArrow(btnTurn[i].transform, bigHeight);
			} else
			{
				// The small collider is enlarged: smallWidth 40 and smallHeight 30 give a collider
				// of 60 by 75.
				btnTurn[i].GetComponent<BoxCollider>().size = new Vector3(smallWidth * 1.5f, smallHeight * 2.5f);
				// In elite chapters, small turns get an empty sprite name, which hides their
				// buttons.
				if (bookchapter.type == DotaType.Elite)
				{
					btnTurn[i].isEnabled = false;
					btnTurn[i].SetButtonColor(UIUtil.GrayColor);
					_UpdateTurnContent(btnTurn[i], string.Empty, smallWidth, smallHeight);
				}
				else
				{
					NetProtocol.Turn_data turndata = BookManager.instance.GetTurnData(bookchapter.turns[i]);
					if (turndata != null && turndata.star > 0)
					{
						btnTurn[i].isEnabled = false;
						btnTurn[i].SetButtonColor(UIUtil.GrayColor);
						_UpdateTurnContent(btnTurn[i], smallTurnPassedSprite, smallWidth, smallHeight);
					} 
					else 
					{
						NetProtocol.Turn_data lastturndata = BookManager.instance.GetTurnData(bookchapter.turns[Math.Max(0, i - 1)]);
						if (i <= 0 || (lastturndata != null && lastturndata.star > 0))
						{
							btnTurn[i].isEnabled = true;
							AddButtonScall(btnTurn[i].gameObject);
							btnTurn[i].SetButtonColor(Color.white);
							_UpdateTurnContent(btnTurn[i], smallTurnNowSprite, smallWidth, smallHeight, true);
							if (arrowType == ArrowType.ARROW || (arrowType == ArrowType.OLD && _arrowType == ArrowType.ARROW))
								_SetArrow(btnTurn[i].transform, smallHeight);
						}
						else
						{
							btnTurn[i].isEnabled = false;
							_UpdateTurnContent(btnTurn[i], smallTurnUnpassedSprite, smallWidth, smallHeight);
							btnTurn[i].SetButtonColor(Color.white);
						}
					}
				}
				if ((arrowType == ArrowType.FINGER && turnId == bookchapter.turns[i].id) ||
					(arrowType == ArrowType.OLD && _arrowType == ArrowType.FINGER && _turnId == bookchapter.turns[i].id))
					_SetArrow(btnTurn[i].transform, smallHeight);
			}
		}
	}

	/// <summary>
	/// Arrow or finger is picked from the stored _arrowType, not from the caller's argument. For a
	/// small turn at local (100, 50) with height 40, the arrow lands at (96, 10), while a large
	/// turn keeps y at 50. The finger sits half a height lower, at y 30.
	/// </summary>
	void _SetArrow(Transform tr, float size)
	{
		bool isArrow;
		if (_arrowType == ArrowType.ARROW || (_arrowType == ArrowType.OLD && _arrowType == ArrowType.ARROW))
		{
			_parent.goArrow.SetActive(true);
			isArrow = true;
		}
		else
		{
			_parent.goFinger.SetActive(true);
			isArrow = false;
		}
		if (isArrow)
		{
			if (smallHeight == size)
				_parent.goArrow.transform.localPosition = new Vector3(tr.localPosition.x 
					* 0.96f, (tr.localPosition.y 
						- size) * 1f, tr.localPosition.z);
			else
				_parent.goArrow.transform.localPosition = new Vector3(tr.localPosition.x 
					* 0.96f, tr.localPosition.y 
						* 1f, tr.localPosition.z);
		}
		else
		{
			_parent.goFinger.transform.localPosition = new Vector3(tr.localPosition.x 
				* 0.96f, (tr.localPosition.y 
					- size / 2f) * 1f, tr.localPosition.z);
		}
	}

	/// <summary>
	/// Applies the same unlock rule that UpdateBattleChapterPanel applies inline to small turns.
	/// </summary>
	bool _CanEnterTurn(int i)
	{
		if (i <= 0)
			return true;
		NetProtocol.Turn_data lastturndata = BookManager.instance.GetTurnData(_bookChapter.turns[i-1]);
		if (lastturndata != null && lastturndata.star > 0)
			return true;
		return false;
	}
	
	/// <summary>
	/// An empty sprite name hides the button and skips the rest. Otherwise all four button states
	/// share the sprite, so a disabled button looks the same, and ChapterTurn draws the size, arrow
	/// flag and stars.
	/// </summary>
	void _UpdateTurnContent(UIButton btn, string spriteName, int width, int height, bool isArrow = false, int stars = 0)
	{	
		if (spriteName == string.Empty)
		{
			btn.gameObject.SetActive(false);
			return;
		}
		else
			btn.gameObject.SetActive(true);
		btn.normalSprite = spriteName;
		btn.hoverSprite = spriteName;
		btn.pressedSprite = spriteName;
		btn.disabledSprite = spriteName;
		btn.gameObject.GetComponent<ChapterTurn>().UpdateContent(width, height, isArrow, stars);
	}
}

/*
 * Drives the chapter-selection screen of a battle book. It picks a pooled chapter view by chapter
 * type and index, and slides between neighbouring chapters with a tween. It also switches between
 * normal and elite modes and keeps a history stack so earlier views can be replayed. Button
 * handlers mostly send Facade notifications rather than changing the view themselves, while public
 * methods such as GetCurrentChapter, GotoChapter, GotoPreChapter and GotoNextChapter do the
 * rebuilding. Three slots (previous, current, next) hold chapter views, and _isPlaying blocks
 * navigation until a slide finishes and the slots rotate. Store and Revert push and pop
 * BattlePanelInfo snapshots around leaving and returning to the panel.
 */
using System.Collections;
using System.Collections.Generic;
using JZWLEngine.Managers;

using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class BattlePanel : Panel
{
    /// <summary>
    /// Sprite names that _UpdateBorder puts on backgroundSprite, chosen by the current chapter's
    /// type.
    /// </summary>
    public const string normalBackgroundStr = "Battle_bg";
    public const string eliteBackgroundStr  = "elitemode_bg";

    public GameObject goArrow;
    public GameObject goFinger;
    public UIButton btnRight;
    public UIButton btnLeft;
    public UIButton btnClose;
    public UIButton btnWebClose;
    public UIButton btnNormal;
    public UIButton btnElite;
    public UILabel  labelTitle;
    public Color    highLightColor;
    public UISprite backgroundSprite;
    public UISprite normalShining;
    public UISprite eliteShining;
    public GameObject goTitle;
    public Transform chapterParent;
    public Transform chapterParentPre;
    public Transform chapterParentNext;
    /// <summary>
    /// durationSeconds is both the slide tween length and the wait before the slots rotate;
    /// durationWidth is the local distance each view moves during a slide.
    /// </summary>
    public float durationSeconds;
    public int   durationWidth;

    /// <summary>
    /// Set through OnEnter; Store reads its star count and then clears it.
    /// </summary>
    private Turn_data _nowTurn;
    /// <summary>
    /// Index of the current chapter in BookManager's list, -1 until a chapter is shown;
    /// GotoPreChapter and GotoNextChapter step it by one and build prefab names from it.
    /// </summary>
    private int _chapterIndex = -1;
    private BattleChapterPanel _battleChapterPanel;
    /// <summary>
    /// When true and a current view exists, the next GetCurrentChapter or GotoChapter call skips
    /// the rebuild and only refreshes that view; each of those calls resets it to false.
    /// </summary>
    private bool _isPassed;
    private BattleChapterPanel _battleChapterPanelPre;
    private BattleChapterPanel _battleChapterPanelNext;
    private Config.BookChapter _bookChapter;
    private DotaType _dotaType;
    private BattleChapterPanel.ArrowType _arrowType;
    private int _turnId;
    /// <summary>
    /// Saved with each history snapshot; Revert calls it and drops the snapshot when it returns
    /// false. Callers may overwrite it with null, which Revert treats like true.
    /// </summary>
    private IsShowAgain _isShowAgain = () => true;
    /// <summary>
    /// True while a slide tween runs; the navigation and mode buttons ignore clicks until the
    /// after-slide coroutine clears it.
    /// </summary>
    private bool _isPlaying = false;
    /// <summary>
    /// Stays NONE until the first chapter is shown, which keeps that first display out of the
    /// history stack.
    /// </summary>
    private PanelType _panelType = PanelType.NONE;

    private int _lastTurnId;

    public int turnId { get { return _turnId; } }
    public BattleChapterPanel.ArrowType arrowType { get { return _arrowType; } }
    public DotaType dotaType { get { return _dotaType; } }
    public Turn_data nowTurn { get { return _nowTurn; } set { _nowTurn = value; } }
    public bool isPassed { get { return _isPassed; } set { _isPassed = value; } }
    public BattleChapterPanel battleChapterPanel { get { return _battleChapterPanel; } }
    /// <summary>
    /// Looked up through the Facade on every access instead of being cached.
    /// </summary>
    public BookProxy proxy { get { return Facade.Instance.RetrieveProxy(BookProxy.NAME) as BookProxy; } }
    public int lastTurnId { get { return _lastTurnId; } set { _lastTurnId = value; } }

    /// <summary>
    /// Shows the regular close button and hides the web close button; both share one close handler.
    /// _Dispose removes exactly these handlers, so additions here need a matching removal there.
    /// </summary>
    protected override void _Init()
    {
        btnClose.gameObject.SetActive(true);
        btnWebClose.gameObject.SetActive(false);
        Pool.GetComponent<UIEventListener>(btnRight).onClick += _OnClickBtnRight;
        Pool.GetComponent<UIEventListener>(btnLeft).onClick += _OnClickBtnLeft;
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(btnWebClose).onClick += _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(btnNormal).onClick += _OnClickBtnNormal;
        Pool.GetComponent<UIEventListener>(btnElite).onClick += _OnClickBtnElite;
    }

    /// <summary>
    /// Removes every click handler added in _Init, returns all three chapter views to the pool and
    /// empties the history, so the panel holds no pooled objects afterwards.
    /// </summary>
    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnRight).onClick -= _OnClickBtnRight;
        Pool.GetComponent<UIEventListener>(btnLeft).onClick -= _OnClickBtnLeft;
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(btnWebClose).onClick -= _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(btnNormal).onClick -= _OnClickBtnNormal;
        Pool.GetComponent<UIEventListener>(btnElite).onClick -= _OnClickBtnElite;

        if (_battleChapterPanel != null)
        {
            Pool.Recycle(_battleChapterPanel.gameObject);
            _battleChapterPanel = null;
        }

        if (_battleChapterPanelPre != null)
        {
            Pool.Recycle(_battleChapterPanelPre.gameObject);
            _battleChapterPanelPre = null;
        }

        if (_battleChapterPanelNext != null)
        {
            Pool.Recycle(_battleChapterPanelNext.gameObject);
            _battleChapterPanelNext = null;
        }

        _battlePanelInfos.Clear();
    }

    public void OnClickBtnClose()
    {
        _OnClickBtnClose(gameObject);
    }

    private void _OnClickBtnClose(GameObject go)
    {
        Audio.PlayClickClose();

        // The panel does not hide itself; it asks through a notification.
        Facade.Instance.SendNotification("HIDE_BATTLE_PANEL");
    }

    private void _OnClickBtnLeft(GameObject go)
    {
        Audio.PlayClickOk();
        
        // The previous chapter is not gated here; GotoPreChapter itself does nothing when no
        // previous page exists.
        if (!_isPlaying)
        {
            Facade.Instance.SendNotification("SHOW_PRE_CHAPTER");
        }
    }

    private void _OnClickBtnRight(GameObject go)
    {
        Audio.PlayClickOk();
        
        if (!_isPlaying)
        {
            // Runs the same gates the player sees as hints, in order: a next page must exist, an
            // elite chapter needs its related normal chapter passed, and the player's level must
            // reach the chapter's limit. SHOW_NEXT_CHAPTER is sent only when all three pass.
            Config.BookChapter nextChapter = BookManager.instance.GetNextPage(_bookChapter);
            if (nextChapter == null)
            {
                return;
            }

            if (nextChapter.type == DotaType.Elite && !BookManager.instance.IsRelatedNormalChapterPassed(nextChapter))
            {
                // The chapter index is zero-based, so the hint shows index plus one; for example
                // index 2 reads as chapter 3.
                Hint.Show(OTManager.Get("copy_chapter_normal_not_passed", (BookManager.instance.GetChapterIndex(nextChapter) + 1).ToString()));
                return;
            }

            if (nextChapter.chapter.levelLimit > PlayerManager.me.playerLevel)
            {
                Hint.Show(OTManager.Get("copy_chapter_level_limit", nextChapter.chapter.levelLimit.ToString()));
                return;
            }

            Facade.Instance.SendNotification("SHOW_NEXT_CHAPTER");
        }
    }

    private void _OnClickBtnNormal(GameObject go)
    {
        Audio.PlayClickOk();

        if (!_isPlaying)
        {
            // The current view is recycled and nulled before the notification, so the next rebuild
            // starts from an empty slot and cannot take the isPassed shortcut.
            Pool.Recycle(_battleChapterPanel.gameObject);
            _battleChapterPanel = null;
            Facade.Instance.SendNotification("SHOW_BATTLE_PANEL", DotaType.Normal);
        }
    }

    private void _OnClickBtnElite(GameObject go)
    {
        Audio.PlayClickOk();

        if (!_isPlaying)
        {
            Pool.Recycle(_battleChapterPanel.gameObject);
            _battleChapterPanel = null;
            Facade.Instance.SendNotification("SHOW_BATTLE_PANEL", DotaType.Elite);
        }
    }

    public void UpdateBattlePanel()
    {
        UpdateBattlePanel(_bookChapter);
    }

    /// <summary>
    /// Only records the chapter; nothing on screen is refreshed here.
    /// </summary>
    public void UpdateBattlePanel(Config.BookChapter bookchapter)
    {
        _bookChapter = bookchapter;
    }

    /// <summary>
    /// Resolves the latest chapter of the given mode through BookProxy, then goes through the index
    /// lookup.
    /// </summary>
    public void GetCurrentChapter(DotaType dotaType, BattleChapterPanel.ArrowType arrowType = BattleChapterPanel.ArrowType.ARROW, bool ifStore = true, IsShowAgain show = null)
    {
        GetCurrentChapter(proxy.GetCurrentChapter(dotaType), arrowType, ifStore, show);
    }

    public void GetCurrentChapter(Config.BookChapter bookChapter, BattleChapterPanel.ArrowType arrowType = BattleChapterPanel.ArrowType.ARROW, bool ifStore = true, IsShowAgain show = null)
    {
        // A negative index means BookManager does not list the chapter, and the call is silently
        // ignored.
        int chapterIndex = BookManager.instance.GetChapterIndex(bookChapter);
        if (chapterIndex >= 0)
        {
            GetCurrentChapter(bookChapter, chapterIndex, arrowType, ifStore, show);
        }
    }

    /// <summary>
    /// Rebuilds unless a passed-turn return left a current view in place. On a rebuild all three
    /// slots are recycled and a prefab named from type and index is taken from the pool; for
    /// example an elite chapter at index 3 loads GUI_Battle_Elite_3. Title, background and buttons
    /// are then refreshed, and the view is updated last with the stored turn id.
    /// </summary>
    public void GetCurrentChapter(Config.BookChapter bookchapter, int chapterIndex, BattleChapterPanel.ArrowType arrowType = BattleChapterPanel.ArrowType.ARROW, bool ifStore = true, IsShowAgain show = null)
    {
        if (!isPassed || _battleChapterPanel == null)
        {
            if (_battleChapterPanel != null)
            {
                Pool.Recycle(_battleChapterPanel.gameObject);
                _battleChapterPanel = null;
            }

            if (_battleChapterPanelPre != null)
            {
                Pool.Recycle(_battleChapterPanelPre.gameObject);
                _battleChapterPanelPre = null;
            }

            if (_battleChapterPanelNext != null)
            {
                Pool.Recycle(_battleChapterPanelNext.gameObject);
                _battleChapterPanelNext = null;
            }


            if (bookchapter.type == DotaType.Normal)
            {
                _battleChapterPanel = Pool.Get("GUI_Battle_" + chapterIndex, chapterParent).GetComponent<BattleChapterPanel>();
            }
            else
            {
                _battleChapterPanel = Pool.Get("GUI_Battle_Elite_" + chapterIndex, chapterParent).GetComponent<BattleChapterPanel>();
            }

            // The snapshot is taken before the fields below change, so it records the view being
            // left; it is skipped for replays (ifStore false) and for the very first display.
            if (ifStore && panelType != PanelType.NONE)
            {
                _AddBattlePanelInfo();
            }

            _bookChapter = bookchapter;
            _dotaType = bookchapter.type;
            _chapterIndex = chapterIndex;
            labelTitle.text = _bookChapter.chapter.name;
            _isShowAgain = show;
            _arrowType = arrowType;
            // LATEST tells Revert to replay this view through GetCurrentChapter rather than
            // GotoChapter.
            panelType = PanelType.LATEST;

            _UpdateBorder();
            _UpdateNormalAndEliteBtnStatus();
            _UpdatePreAndNextBtnStatus();

        }

        // The skip-rebuild shortcut lasts for one call only.
        isPassed = false;

        _battleChapterPanel.UpdateBattleChapterPanel(this, _bookChapter, _arrowType, _turnId);
    }

    /// <summary>
    /// Reads the current state through the properties and appends it to _battlePanelInfos, whose
    /// last entry Revert pops first.
    /// </summary>
    private void _AddBattlePanelInfo()
    {
        _battlePanelInfos.Add(new BattlePanelInfo
        {
            panelType = panelType,
            arrowType = arrowType,
            dotaType = dotaType,
            turnId = turnId,
            isPassed = isPassed,
            isShowAgain = _isShowAgain
        });
    }

    private void _UpdateBorder()
    {
        if (_bookChapter.type == DotaType.Normal)
        {
            backgroundSprite.spriteName = normalBackgroundStr;
        }
        else
        {
            backgroundSprite.spriteName = eliteBackgroundStr;
        }
    }

    /// <summary>
    /// Finds the turn's chapter through BookManager; the default arrow here is FINGER, unlike
    /// GetCurrentChapter's ARROW.
    /// </summary>
    public void GotoChapter(int turnId, BattleChapterPanel.ArrowType arrowType = BattleChapterPanel.ArrowType.FINGER, bool ifStore = true, IsShowAgain show = null)
    {
        GotoChapter(BookManager.instance.GetBookTurn(turnId).chapter, turnId, arrowType, ifStore, show);
    }

    public void GotoChapter(Config.BookChapter bookChapter, int turnId, BattleChapterPanel.ArrowType arrowType = BattleChapterPanel.ArrowType.FINGER, bool ifStore = true, IsShowAgain show = null)
    {
        int chapterIndex = BookManager.instance.GetChapterIndex(bookChapter);
        if (chapterIndex >= 0)
        {
            GotoChapter(bookChapter, chapterIndex, turnId, arrowType, ifStore, show);
        }
    }

    /// <summary>
    /// Same flow as the index form of GetCurrentChapter, but it also stores the target turn id and
    /// marks the view FIX so Revert replays it by turn id. ClearContent empties all slots first,
    /// and the view taken from the pool is then activated explicitly.
    /// </summary>
    public void GotoChapter(Config.BookChapter bookChapter, int chapterIndex, int turnId, BattleChapterPanel.ArrowType arrowType = BattleChapterPanel.ArrowType.FINGER, bool ifStore = true, IsShowAgain show = null)
    {
        JZLog.Log("Go to chapter----");
        if (!isPassed || _battleChapterPanel == null)
        {      
            ClearContent();

            if (_battleChapterPanel == null)
            {
                if (bookChapter.type == DotaType.Normal)
                {
                    _battleChapterPanel = Pool.Get("GUI_Battle_" + chapterIndex, chapterParent).GetComponent<BattleChapterPanel>();
                }
                else
                {
                    _battleChapterPanel = Pool.Get("GUI_Battle_Elite_" + chapterIndex, chapterParent).GetComponent<BattleChapterPanel>();
                }
            }           
            _battleChapterPanel.gameObject.SetActive(true); 

            if (ifStore && panelType != PanelType.NONE)
            {
                _AddBattlePanelInfo();
            }

            _bookChapter = bookChapter;
            _dotaType = bookChapter.type;
            _chapterIndex = chapterIndex;
            _arrowType = arrowType;
            _turnId = turnId;
            _isShowAgain = show;
            panelType = PanelType.FIX;

            labelTitle.text = _bookChapter.chapter.name;
            _UpdateBorder();
            _UpdatePreAndNextBtnStatus();
            _UpdateNormalAndEliteBtnStatus();
        }

        isPassed = false;

        // Uses the parameters; on a rebuild they equal the fields just stored, but on the isPassed
        // shortcut they can differ from the stored fields.
        _battleChapterPanel.UpdateBattleChapterPanel(this, _bookChapter, arrowType, turnId);
    }

    /// <summary>
    /// Returns the previous, current and next views to the pool and nulls their slots.
    /// </summary>
    public void ClearContent()
    {
        if (_battleChapterPanel != null)
        {
            Pool.Recycle(_battleChapterPanel.gameObject);
            _battleChapterPanel = null;
        }

        if (_battleChapterPanelPre != null)
        {
            Pool.Recycle(_battleChapterPanelPre.gameObject);
            _battleChapterPanelPre = null;
        }

        if (_battleChapterPanelNext != null)
        {
            Pool.Recycle(_battleChapterPanelNext.gameObject);
            _battleChapterPanelNext = null;
        }
    }
 
    public void OnEnter(Turn_data t)
    {
        nowTurn = t;
    }

    /// <summary>
    /// Loads the previous chapter into the left slot, reusing a view already there. It then slides
    /// that view and the current one right by durationWidth over durationSeconds; with width 800, a
    /// current view at x 0 ends at x 800. Index, chapter and title change at once, while the slot
    /// rotation waits for _afterGotoPreChapter.
    /// </summary>
    public void GotoPreChapter()
    {
        Config.BookChapter preChapter = BookManager.instance.GetPrePage(_bookChapter);
        if (preChapter != null)
        {
            if (_battleChapterPanelPre == null)
            {
                if (preChapter.type == DotaType.Normal)
                {
                    // The prefab is named from the index before the decrement below, minus one,
                    // which is the target chapter's index.
                    _battleChapterPanelPre = Pool.Get("GUI_Battle_" + (_chapterIndex - 1), chapterParentPre).GetComponent<BattleChapterPanel>();
                }
                else
                {
                    _battleChapterPanelPre = Pool.Get("GUI_Battle_Elite_" + (_chapterIndex - 1), chapterParentPre).GetComponent<BattleChapterPanel>();
                }
            }
            _battleChapterPanelPre.UpdateBattleChapterPanel(this, preChapter, _arrowType, _turnId);

            _chapterIndex--;
            _bookChapter = preChapter;
            labelTitle.text = _bookChapter.chapter.name;
            _UpdatePreAndNextBtnStatus();


            // Set before the tweens start so clicks during the slide are ignored.
            _isPlaying = true;


            TweenPosition.Begin(_battleChapterPanelPre.gameObject, durationSeconds, new Vector3(_battleChapterPanelPre.transform.localPosition.x + durationWidth, _battleChapterPanelPre.transform.localPosition.y, _battleChapterPanelPre.transform.localPosition.z));
            TweenPosition.Begin(_battleChapterPanel.gameObject, durationSeconds, new Vector3(_battleChapterPanel.transform.localPosition.x + durationWidth, _battleChapterPanel.transform.localPosition.y, _battleChapterPanel.transform.localPosition.z));

            StartCoroutine(_afterGotoPreChapter());
        }
    }

    /// <summary>
    /// Mirror of GotoPreChapter: the next chapter's view goes into the right slot, both views slide
    /// left by durationWidth, and _afterGotoNextChapter rotates the slots when the slide ends.
    /// </summary>
    public void GotoNextChapter()
    {
        Config.BookChapter nextChapter = BookManager.instance.GetNextPage(_bookChapter);
        if (nextChapter != null)
        {


            if (_battleChapterPanelNext == null)
            {
                if (nextChapter.type == DotaType.Normal)
                {
                    _battleChapterPanelNext = Pool.Get("GUI_Battle_" + (_chapterIndex + 1), chapterParentNext).GetComponent<BattleChapterPanel>();
                }
                else
                {
                    _battleChapterPanelNext = Pool.Get("GUI_Battle_Elite_" + (_chapterIndex + 1), chapterParentNext).GetComponent<BattleChapterPanel>();
                }
            }
            _battleChapterPanelNext.UpdateBattleChapterPanel(this, nextChapter, _arrowType, _turnId);


            _chapterIndex++;
            _bookChapter = nextChapter;
            labelTitle.text = _bookChapter.chapter.name;
            _UpdatePreAndNextBtnStatus();

            _isPlaying = true;

            TweenPosition.Begin(_battleChapterPanelNext.gameObject, durationSeconds, new Vector3(_battleChapterPanelNext.transform.localPosition.x - durationWidth, _battleChapterPanelNext.transform.localPosition.y, _battleChapterPanelNext.transform.localPosition.z));
            TweenPosition.Begin(_battleChapterPanel.gameObject, durationSeconds, new Vector3(_battleChapterPanel.transform.localPosition.x - durationWidth, _battleChapterPanel.transform.localPosition.y, _battleChapterPanel.transform.localPosition.z));

            StartCoroutine(_afterGotoNextChapter());
        }
    }

    /// <summary>
    /// Marks the panel passed when the entered turn earned at least one star, so the next rebuild
    /// keeps the current view, then pushes the current state onto the history. With no entered
    /// turn, isPassed becomes false.
    /// </summary>
    public void Store()
    {
        isPassed = nowTurn != null && nowTurn.star > 0;

        nowTurn = null;

        _AddBattlePanelInfo();
    }

    /// <summary>
    /// Pops the newest snapshot and replays it. A snapshot whose isShowAgain returns false is
    /// discarded and the one before it is tried recursively; when none remain the panel closes.
    /// With an empty history the current state itself is replayed.
    /// </summary>
    public void Revert()
    {
        _UpdateNormalAndEliteBtnStatus();

        if (_battlePanelInfos.Count > 0)
        {
            BattlePanelInfo info = _battlePanelInfos[_battlePanelInfos.Count - 1];
            _battlePanelInfos.RemoveAt(_battlePanelInfos.Count - 1);

            if (info != null && info.isShowAgain != null)
            {
                if (info.isShowAgain() == false)
                {
                    if (_battlePanelInfos.Count > 0)
                    {
                        Revert();
                    }
                    else
                    {

                        _OnClickBtnClose(null);
                    }

                    return;
                }
            }

            Revert(info);
        }
        else
        {
            // This fallback snapshot keeps the default isPassed of false and the always-true
            // isShowAgain.
            Revert(new BattlePanelInfo
            {
                panelType = panelType,
                arrowType = arrowType,
                dotaType = dotaType,
                turnId = turnId
            });
        }
    }

    /// <summary>
    /// Restores isPassed first so the rebuild call can take its shortcut, and passes ifStore false
    /// so the replay does not push a new snapshot.
    /// </summary>
    public void Revert(BattlePanelInfo info)
    {

        isPassed = info.isPassed;
        if (info.panelType == PanelType.LATEST)
        {
            GetCurrentChapter(info.dotaType, info.arrowType, false, info.isShowAgain);
        }
        else
        {
            GotoChapter(info.turnId, info.arrowType, false, info.isShowAgain);
        }
    }

    /// <summary>
    /// Waits the tween length, then rotates the slots: the old left view goes back to the pool, the
    /// current view becomes left, the new view becomes current, and the right slot empties for the
    /// next load.
    /// </summary>
    private IEnumerator _afterGotoNextChapter()
    {
        yield return new WaitForSeconds(durationSeconds);

        if (_battleChapterPanelPre != null)
        {
            Pool.Recycle(_battleChapterPanelPre.gameObject);
        }
        _battleChapterPanelPre = _battleChapterPanel;
        _battleChapterPanel = _battleChapterPanelNext;
        _battleChapterPanelNext = null;
        _isPlaying = false;
    }

    /// <summary>
    /// Same rotation in the other direction: the old right view is recycled, current moves right
    /// and the left view becomes current.
    /// </summary>
    private IEnumerator _afterGotoPreChapter()
    {
        yield return new WaitForSeconds(durationSeconds);

        if (_battleChapterPanelNext != null)
        {
            Pool.Recycle(_battleChapterPanelNext.gameObject);
        }
        _battleChapterPanelNext = _battleChapterPanel;
        _battleChapterPanel = _battleChapterPanelPre;
        _battleChapterPanelPre = null;
        _isPlaying = false;
    }


    /// <summary>
    /// The elite button shows only when the player's level reaches the first elite chapter's limit
    /// and the last turn of the first normal chapter has at least one star. Otherwise it is hidden
    /// and the highlight markers are left as they were. When shown, exactly one marker highlights
    /// the current mode.
    /// </summary>
    private void _UpdateNormalAndEliteBtnStatus()
    {
       

        Config.BookChapter chapter = BookManager.instance.GetChapter(DotaType.Elite, 0);
        Config.BookChapter normalChapter = BookManager.instance.GetChapter(DotaType.Normal, 0);
        if (chapter.chapter.levelLimit > PlayerManager.me.playerLevel)
        {
            btnElite.gameObject.SetActive(false);
            return;
        }

        Config.BookTurn lastNormalTurn = normalChapter.turns[normalChapter.turns.Count - 1];
        Turn_data eliteTurn = BookManager.instance.GetTurnData(lastNormalTurn);
        if (eliteTurn == null || eliteTurn.star <= 0)
        {
            btnElite.gameObject.SetActive(false);
            return;
        }

        btnElite.gameObject.SetActive(true);
        if (dotaType == DotaType.Normal)
        {
            normalShining.gameObject.SetActive(true);
            eliteShining.gameObject.SetActive(false);
        }
        else
        {
            normalShining.gameObject.SetActive(false);
            eliteShining.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The left button follows whether a previous page exists. The right button needs every turn of
    /// the current chapter starred and a next page to exist. A button that reappears restarts its
    /// tween from the other button's progress so both move in step.
    /// </summary>
    private void _UpdatePreAndNextBtnStatus()
    {
        if (BookManager.instance.GetPrePage(_bookChapter) == null)
        {
            btnLeft.gameObject.SetActive(false);
        }
        else
        {
            if (!btnLeft.gameObject.activeSelf)
            {
                btnLeft.gameObject.SetActive(true);
                _ResetTweenPosition(btnRight.gameObject, btnLeft.gameObject);
            }
        }

        foreach (Config.BookTurn t in _bookChapter.turns)
        {
            Turn_data d = BookManager.instance.GetTurnData(t);
            if (d == null || d.star <= 0)
            {
                btnRight.gameObject.SetActive(false);
                return;
            }
        }

        Config.BookChapter nextChapter = BookManager.instance.GetNextPage(_bookChapter);
        if (nextChapter == null)
        {
            btnRight.gameObject.SetActive(false);
            return;
        }
        if (!btnRight.gameObject.activeSelf)
        {
            btnRight.gameObject.SetActive(true);
            _ResetTweenPosition(btnLeft.gameObject, btnRight.gameObject);
        }
    }

    /// <summary>
    /// Copies the reference tween's progress onto the target and plays it in the same direction; a
    /// reference with neither forward nor reverse direction makes the target toggle.
    /// </summary>
    private void _ResetTweenPosition(GameObject refGo, GameObject targetGo)
    {
        TweenPosition refTp = refGo.GetComponent<TweenPosition>();
        TweenPosition targetTp = targetGo.GetComponent<TweenPosition>();
        targetTp.tweenFactor = refTp.tweenFactor;
        if (refTp.direction == AnimationOrTween.Direction.Forward)
        {
            targetTp.PlayForward();
        }
        else if (refTp.direction == AnimationOrTween.Direction.Reverse)
        {
            targetTp.PlayReverse();
        }
        else
        {
            targetTp.Toggle();
        }
    }

    public void ShowTitle()
    {
        goTitle.SetActive(true);
    }

    public void HideTitle()
    {
        goTitle.SetActive(false);
    }


    /// <summary>
    /// Callback saved in snapshots; returning false makes Revert skip that snapshot.
    /// </summary>
    public delegate bool IsShowAgain();
    /// <summary>
    /// LATEST and FIX select the replay route in Revert(info); NONE only marks that nothing has
    /// been shown yet.
    /// </summary>
    public enum PanelType
    {
        LATEST = 1, FIX = 2, NONE = 3
    }

    public PanelType panelType
    {
        get { return _panelType; }
        set { _panelType = value; }
    }

    /// <summary>
    /// History snapshot. It keeps no chapter index and no view object, so a replay rebuilds from
    /// dotaType or turnId.
    /// </summary>
    public class BattlePanelInfo
    {
        public PanelType panelType;
        public DotaType dotaType;
        public BattleChapterPanel.ArrowType arrowType;
        public int turnId;
        public bool isPassed;
        public IsShowAgain isShowAgain = () => true;
    }

    /// <summary>
    /// History stack with the newest entry last; _AddBattlePanelInfo fills it, Revert pops from it
    /// and _Dispose empties it.
    /// </summary>
    public List<BattlePanelInfo> _battlePanelInfos = new List<BattlePanelInfo>();

}

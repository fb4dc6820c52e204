/*
 * Draws one page of a chapter list for normal or elite dungeons, split between a left and a right
 * page. Drawing is gated by _initCount: OnEnable and SetChapters each call _Init, and only the
 * second call and later render. Both must therefore happen, in either order, before buttons,
 * progress markers, stars and titles appear. The first chapter's type decides whether the page is
 * elite, which selects the unlock checks and the turn whose stars are shown. Clicks on a chapter
 * or its current-turn button check the player level and then send a PureMVC notification to open
 * that chapter; disabling or destroying the object unhooks the clicks and clears the state.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using JZWLEngine.Managers;
using Config;
using NetProtocol;

public class GUIBookChapter : MonoBehaviour
{
    #region Inspector
    public List<UIButton> btnChapters;
    [Serializable]
    public class StarList
    {
        public List<GameObject> goStarList;
    }

    public List<UIButton> btnCurrentTurns;
    /// <summary>
    /// This page's chapters. Index i drives btnChapters[i], btnCurrentTurns[i], spCurrentTrns[i],
    /// txtTitle[i] and goChapterStarList[i], so each of those lists needs at least this many
    /// entries.
    /// </summary>
    List<Config.BookChapter> _chapters;

    public List<StarList> goChapterStarList;
    public List<UILabel> txtTitle;
    public List<Animation> titleAnimation;
    /// <summary>
    /// Sprite names for the current-turn marker: the active one is sized 100x100 and the inactive
    /// one 70x70.
    /// </summary>
    public const string CURRENT_TURNS_ACTIVE = "Attack01";
    public const string CURRENT_TURNS_INACTIVE = "Attack02";
    public List<UISprite> spCurrentTrns;
    #endregion
    #region Fields
    public bool isLeftPage = true;

    /// <summary>
    /// Counts _Init calls since the last dispose; drawing starts once it reaches INIT_LEVEL.
    /// </summary>
    private int _initCount;
    public const int INIT_LEVEL = 2;

    private const int NORMAL_LAST_TURN_INDEX = 2;

    #endregion
    #region Attributes
    public BookProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(BookProxy.NAME) as BookProxy;
        }
    }
    #endregion
    #region Methods
    void OnEnable()
    {
        btnChapters.ForEach(btn =>
        {
            Pool.GetComponent<UIEventListener>(btn).onClick += _OnClickBtnChapter;
        });

        btnCurrentTurns.ForEach(btn =>
        {
            Pool.GetComponent<UIEventListener>(btn).onClick += _OnClickBtnCurrentTurn;
        });

        // All stars start hidden, because _SetChapterStarActive only turns stars on, up to the
        // earned count.
        goChapterStarList.ForEach(item =>
        {
            item.goStarList.ForEach(star =>
            {
                star.SetActive(false);
            });
        });
        _Init();
    }

    public void SetChapters(BookChapters chapters)
    {
        var count = chapters.chapters.Count;

        if (isLeftPage)
        {
            // The left page takes up to btnChapters.Count chapters from the start. For example, 4
            // buttons and 6 chapters gives chapters 0 to 3 here, and chapters 4 and 5 go to the
            // right page.
            _chapters = chapters.chapters.GetRange(0, Mathf.Min(btnChapters.Count, count));
        }
        else
        {
            // The right page is assigned only when chapters overflow the left page; otherwise
            // _chapters keeps its earlier value.
            if (count > btnChapters.Count)
                _chapters = chapters.chapters.GetRange(btnChapters.Count, chapters.chapters.Count - btnChapters.Count);
        }
        _Init();
    }

    private void _Init()
    {
        _initCount++;
        // The first call (count 1) returns early. For example, with OnEnable and then SetChapters,
        // drawing happens on the SetChapters call.
        if (_initCount < INIT_LEVEL)
        {
            return;
        }

        if (btnChapters.Count > 0)
        {
            _SetButtonsActive(btnChapters);
        }

        if (btnCurrentTurns.Count > 0)
        {
            _SetProgressButtonsActive(btnCurrentTurns);
        }

        if (goChapterStarList.Count > 0)
        {
            _SetChapterStarActive(goChapterStarList);
        }

        if (_chapters != null && btnChapters.Count > 0)
        {
            for (int i = 0; i < _chapters.Count; i++)
            {
                btnChapters[i].GetComponentInChildren<UILabel>().text = _chapters[i].chapter.name;
            }
        }
    }

    private void _SetChapterStarActive(List<StarList> goChapterStarList)
    {
        Turn_data turnData = null;

        if (_chapters != null && _chapters.Count > 0)
        {
            // Elite chapters show the star rating of their first turn; normal chapters show that
            // of their last turn.
            if (_chapters[0].type == DotaType.Elite)
            {
                for (int i = 0; i < _chapters.Count; i++)
                {
                    turnData = BookManager.instance.GetTurnData(_chapters[i].turns[0]);

                    if (turnData != null)
                    {
                        // Turns on the first turnData.star stars; for example, 2 stars lights
                        // entries 0 and 1. The star list needs at least that many entries.
                        for (int j = 0; j < turnData.star; j++)
                        {
                            goChapterStarList[i].goStarList[j].SetActive(true);
                        }
                    }
                    else
                    {
                        // With no saved data for the turn, all of this chapter's stars are hidden.
                        goChapterStarList[i].goStarList.ForEach(star =>
                        {
                            star.SetActive(false);
                        });
                    }
                }
            }
            else
            {
                for (int i = 0; i < _chapters.Count; i++)
                {
                    turnData = BookManager.instance.GetTurnData(_chapters[i].turns[_chapters[i].turns.Count - 1]);

                    if (turnData != null)
                    {
                        for (int j = 0; j < turnData.star; j++)
                        {
                            goChapterStarList[i].goStarList[j].SetActive(true);
                        }
                    }
                    else
                    {
                        goChapterStarList[i].goStarList.ForEach(star =>
                        {
                            star.SetActive(false);
                        });
                    }
                }
            }
        }
        else
        {
            goChapterStarList.ForEach(item =>
            {
                item.goStarList.ForEach(star =>
                {
                    star.SetActive(false);
                });
            });
        }
    }

    private void _SetButtonsActive(List<UIButton> btns)
    {
        if (_chapters != null && _chapters.Count > 0)
        {
            int i = 0;
            // An elite chapter unlocks only when its previous chapter is passed and the normal
            // chapter with the same id is passed too.
            if (_chapters[0].type == DotaType.Elite)
            {
                for (; i < _chapters.Count; i++)
                {
                    btns[i].isEnabled = BookManager.instance.IsPreChapterPassed(_chapters[i]) && BookManager.instance.IsChapterPassed(DotaType.Normal, _chapters[i].id);
                    if (!btns[i].isEnabled)
                    {
                        SetFontDisable(i);
                    }
                    else
                    {
                        SetFontEnable(i);
                    }

                }

                // i continues from the last chapter and hides the buttons of unused slots; for
                // example, 3 buttons and 2 chapters hides button 2.
                for (; i < btnChapters.Count; i++)
                {
                    btns[i].gameObject.SetActive(false);
                    SetFontDisable(i);
                }
            }
            else
            {
                for (; i < _chapters.Count; i++)
                {
                    // A normal chapter needs only its previous chapter passed.
                    btns[i].isEnabled = BookManager.instance.IsPreChapterPassed(_chapters[i]);
                    if (!btns[i].isEnabled)
                    {
                        SetFontDisable(i);
                    }
                    else
                    {
                        SetFontEnable(i);
                    }

                }

                for (; i < btnChapters.Count; i++)
                {
                    btns[i].gameObject.SetActive(false);
                    SetFontDisable(i);
                }
            }
        }
        else
        {
            // With no chapters, every button is hidden and every title is drawn in the disabled
            // style.
            btns.ForEach(btn =>
            {
                btn.gameObject.SetActive(false);
            });

            for (int i = 0; i < txtTitle.Count; i++)
            {
                SetFontDisable(i);
            }
        }
    }

    /// <summary>
    /// Disabled title style: gray, size 30, no gradient and no effect. SetFontEnable is its
    /// counterpart: white, size 36, with gradient and shadow.
    /// </summary>
    private void SetFontDisable(int i)
    {
        txtTitle[i].applyGradient = false; ;
        txtTitle[i].effectStyle = UILabel.Effect.None;
        txtTitle[i].color = Color.gray;
        txtTitle[i].fontSize = 30;
    }

    private void SetFontEnable(int i)
    {
        txtTitle[i].applyGradient = true;
        txtTitle[i].color = Color.white;
        txtTitle[i].effectStyle = UILabel.Effect.Shadow;
        txtTitle[i].fontSize = 36;
    }

    private void _SetProgressButtonsActive(List<UIButton> btns)
    {
        if (_chapters != null && _chapters.Count > 0)
        {
            int i = 0;
            if (_chapters[0].type == DotaType.Elite)
            {
                for (; i < _chapters.Count; i++)
                {
                    // The current-turn button is enabled once the chapter's first turn is passed;
                    // an elite chapter also needs the matching normal chapter passed.
                    btns[i].isEnabled = BookManager.instance.IsChapterFirstTurnPassed(_chapters[i]) && BookManager.instance.IsChapterPassed(DotaType.Normal, _chapters[i].id);
                    if (btns[i].isEnabled)
                    {
                        spCurrentTrns[i].spriteName = CURRENT_TURNS_ACTIVE;

                        spCurrentTrns[i].SetDimensions(100, 100);
                    }
                    else
                    {
                        spCurrentTrns[i].spriteName = CURRENT_TURNS_INACTIVE;
                        spCurrentTrns[i].SetDimensions(70, 70);
                    }
                }

                // The bound is btnChapters.Count, so btnCurrentTurns needs as many entries as
                // btnChapters.
                for (; i < btnChapters.Count; i++)
                {
                    btns[i].gameObject.SetActive(false);
                }
            }
            else
            {
                for (; i < _chapters.Count; i++)
                {
                    btns[i].isEnabled = BookManager.instance.IsChapterFirstTurnPassed(_chapters[i]);
                    if (btns[i].isEnabled)
                    {
                        spCurrentTrns[i].spriteName = CURRENT_TURNS_ACTIVE;
                        spCurrentTrns[i].SetDimensions(100, 100);
                    }
                    else
                    {
                        spCurrentTrns[i].spriteName = CURRENT_TURNS_INACTIVE;
                        spCurrentTrns[i].SetDimensions(70, 70);
                    }
                }

                for (; i < btnChapters.Count; i++)
                {
                    btns[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            btns.ForEach(btn =>
            {
                btn.gameObject.SetActive(false);
            });
        }
    }

    private void _OnClickBtnChapter(GameObject go)
    {
        Audio.PlayClickOk();

        // The bounds check drops clicks from unknown buttons (index -1) and from slots with no
        // chapter.
        int index = btnChapters.FindIndex(btn => btn.gameObject == go);
   
        if (index >= 0 && index < _chapters.Count)
        {
            // Below the chapter's level limit, a hint with that limit is shown instead of
            // navigating.
            if (PlayerManager.me.playerLevel < _chapters[index].chapter.levelLimit)
            {
                Hint.Show(OTManager.Get("copy_open_limit", _chapters[index].chapter.levelLimit.ToString()));
            }
            else
            {
                // Sends the chapter as the notification body and BOOK_GOTO_CHAPTER_TURN as its
                // type.
                Facade.Instance.SendNotification("BOOK_GOTO_CONTENT", _chapters[index], "BOOK_GOTO_CHAPTER_TURN");
            }
        }
    }

    private void _OnClickBtnCurrentTurn(GameObject go)
    {
        Audio.PlayClickOk();

        int index = btnCurrentTurns.FindIndex( btn => btn.gameObject == go);
        
        if (index >= 0 && index < _chapters.Count)
        {
            if (PlayerManager.me.playerLevel < _chapters[index].chapter.levelLimit)
            {
                Hint.Show(OTManager.Get("copy_open_limit", _chapters[index].chapter.levelLimit.ToString()));
            }
            else
            {
                // Same level check and notification as a chapter click.
                Facade.Instance.SendNotification("BOOK_GOTO_CONTENT", _chapters[index], "BOOK_GOTO_CHAPTER_TURN");
            }
        }
    }

    /// <summary>
    /// Both OnDisable and OnDestroy dispose. Removing a handler that is not attached leaves the
    /// delegate unchanged, so the second call makes no change to the handlers.
    /// </summary>
    void OnDisable()
    {
        _Dispose();
    }

    void OnDestroy()
    {
        _Dispose();
    }

    private void _Dispose()
    {
        btnChapters.ForEach(btn =>
        {
            Pool.GetComponent<UIEventListener>(btn).onClick -= _OnClickBtnChapter;
        });

        btnCurrentTurns.ForEach(btn =>
        {
            Pool.GetComponent<UIEventListener>(btn).onClick -= _OnClickBtnCurrentTurn;
        });

        // After clearing, the page stays blank on re-enable until SetChapters is called again.
        _chapters = null;
        _initCount = 0;
    }
    #endregion
}

/*
 * Creates the pooled GUI object for one book item and fills it with the item's data. The prefab
 * name joins a prefix, chosen by item type and by whether the chapter is an activity one, with the
 * caller's ending. None, End and unknown types return null.
 */
using UnityEngine;

using Config;

public class BookBuilder
{
    /// <summary>
    /// For example, a non-activity Chapters item with ending "_A" loads GUI_BC_A and hands the
    /// chapters to GUIBookChapter. Home items come from the pool with no data set.
    /// </summary>
    public static GameObject BuildPage(BookItem page, string ending, Transform container)
    {
        GameObject result = null;

        switch (page.itemType)
        {
            case BookItemType.None:
                {
                }
                break;
            case BookItemType.Home:
                {
                    result = Pool.Get("GUI_BH" + ending, container);
                }
                break;
            case BookItemType.End:
                {
                }
                break;
            case BookItemType.Chapters:
                {
                    if ((page as BookChapters).type == DotaType.Activity)
                    {
                        result = Pool.Get("GUI_BAC" + ending, container);
                        result.GetComponent<GUIBookActivityChapter>().SetChapters(page as BookChapters);
                    }
                    else
                    {
                        result = Pool.Get("GUI_BC" + ending, container);
                        result.GetComponent<GUIBookChapter>().SetChapters(page as BookChapters);
                    }
                }
                break;
            case BookItemType.Turn:
                {
                    if ((page as BookTurn).chapter.type == DotaType.Activity)
                    {
                        result = Pool.Get("GUI_ABT" + ending, container);
                        // Only the exact endings "_B" and "_A" pick a component to fill, and any
                        // other ending returns the object unfilled. The B side gets the item as
                        // passed, the A side a BookTurn cast.
                        if (ending == "_B")
                        {
                            result.GetComponent<GUIBookAcitivityTurnB>().SetTurn(page);
                        }
                        if (ending == "_A")
                        {
                            BookTurn page2 = page as BookTurn;
                            result.GetComponent<GUIBookAcitivityTurnA>().SetTurn(page2);
                        }
                    }
                    else
                    {
                        result = Pool.Get("GUI_BT" + ending, container);
                        if (ending == "_B")
                        {
                            result.GetComponent<GUIBookTurnB>().SetTurn(page);
                        }
                        if (ending == "_A")
                        {
                            BookTurn page2 = page as BookTurn;
                            result.GetComponent<GUIBookTurnA>().SetTurn(page2);
                        }
                    }
                }
                break;
            default:
                {
                }
                break;
        }

        return result;
    }
}

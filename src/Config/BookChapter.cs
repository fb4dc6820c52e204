using System.Collections.Generic;

namespace Config
{
    /// <summary>
    /// One chapter of a series: its 1-based id inside the type, the chapter data and its turns.
    /// </summary>
    [System.Serializable]
    public class BookChapter
    {
        public int id;
        public DotaType type;
        public TurnChapter chapter;
        public List<BookTurn> turns = new List<BookTurn>();
    }
}

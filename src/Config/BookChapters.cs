using System.Collections.Generic;

namespace Config
{
    /// <summary>
    /// Chapters page: the chapters of one series type.
    /// </summary>
    [System.Serializable]
    public class BookChapters : BookItem
    {
        public DotaType type;
        public List<BookChapter> chapters = new List<BookChapter>();

        public BookChapters()
        {
            itemType = BookItemType.Chapters;
        }
    }
}

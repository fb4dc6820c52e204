namespace Config
{
    /// <summary>
    /// Turn page: a turn with its id (BookManager.BuildID), data and owning chapter.
    /// </summary>
    [System.Serializable]
    public class BookTurn : BookItem
    {
        public int id;
        public DotaType type;
        public Turn turn;
        public BookChapter chapter;

        public BookTurn()
        {
            itemType = BookItemType.Turn;
        }
    }
}

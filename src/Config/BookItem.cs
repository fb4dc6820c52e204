namespace Config
{
    /// <summary>
    /// A page of the campaign book; itemType tells which kind of page it is.
    /// </summary>
    [System.Serializable]
    public class BookItem
    {
        public BookItemType itemType;
    }
}

/*
 * Book item kinds, with None as the zero default value.
 */
namespace Config
{
    public enum BookItemType
    {
        None = 0,
        Home = 1,
        End = 2,
        Chapters = 3,
        Turn = 4,
    }
}

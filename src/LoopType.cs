/// <summary>
/// Two loop modes; loop is 0, so it is the default value.
/// </summary>
public enum LoopType
{
    loop = 0,
    pingPong = 1,
}

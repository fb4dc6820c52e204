/// <summary>
/// Values are implicit (Top 0, Center 1, Bottom 2), so reordering the members changes them.
/// </summary>
public enum EffectPos
{
    Top,            // 头顶
    Center,         // 心脏
    Bottom          // 脚下
}

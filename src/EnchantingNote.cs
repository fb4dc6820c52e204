/*
 * Notification names for the enchanting UI; each string equals its constant's identifier, and
 * EnchantingMediator listens for all seven.
 */
using JZWLEngine.Net.Protocol;
using JZWLEngine.Managers;
public class EnchantingNote
{
    public const string SHOW_ENCHANTING_PANEL = "SHOW_ENCHANTING_PANEL";

    public const string HIDE_ENCHANTING_PANEL = "HIDE_ENCHANTING_PANEL";

    /// <summary>
    /// Sent with an object array holding an EnchantState and an int.
    /// </summary>
    public const string UPDATE_ENCHANTING_PANEL = "UPDATE_ENCHANTING_PANEL";

    public const string SHOW_ENCHATING_SELECT_HERO_PANEL = "SHOW_ENCHATING_SELECT_HERO_PANEL";

    public const string HIDE_ENCHATING_SELECT_HERO_PANEL = "HIDE_ENCHATING_SELECT_HERO_PANEL";

    public const string SHOW_ENCHANTING_RULE_PANEL = "SHOW_ENCHANTING_RULE_PANEL";

    public const string HIDE_ENCHANTING_RULE_PANEL = "HIDE_ENCHANTING_RULE_PANEL";
}

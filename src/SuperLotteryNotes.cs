    /// <summary>
    /// Show and hide notification names, each equal to its constant's name.
    /// </summary>
    public class SuperLotteryNotes
    {
        public const string SHOW_SUPER_LOTTERY_NOTES = "SHOW_SUPER_LOTTERY_NOTES";
        public const string HIDE_SUPER_LOTTERY_NOTES = "HIDE_SUPER_LOTTERY_NOTES";
    }

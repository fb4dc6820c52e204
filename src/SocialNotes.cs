    /// <summary>
    /// Notification name constants for the social panels; each string value equals its constant's
    /// name.
    /// </summary>
    public class SocialNotes
    {
        public const string SHOW_SOCIAL_PANEL = "SHOW_SOCIAL_PANEL";
        public const string HIDE_SOCIAL_PANEL = "HIDE_SOCIAL_PANEL";

        public const string UPDATE_SOCIAL_FRIENDS_PANEL = "UPDATE_SOCIAL_FRIENDS_PANEL";
        public const string UPDATE_SOCIAL_MESSAGE_PANEL = "UPDATE_SOCIAL_MESSAGE_PANEL";
        public const string UPDATE_INVITE_PANEL = "UPDATE_INVITE_PANEL";
    }

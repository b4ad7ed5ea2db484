namespace NorveRix.Controls.Enumerations
{
    /// <summary>
    /// This class is used to determine what submenu controls should
    /// be added when opening Custom Controls
    /// </summary>
    public static class ControlSubMenu
    {
        /// <summary>
        /// Occurs when controls that are related to Anime are opened
        /// </summary>
        public const string Anime = "Anime";

        /// <summary>
        /// Occurs when controls that are related to some part of administration are opened
        /// </summary>
        public const string Admin = "Administration";

        /// <summary>
        /// Occurs when controls that are related to characters are opened
        /// </summary>
        public const string Characters = "Characters & Seiyuu";

        /// <summary>
        /// Occurs when controls that are related to feedback are opened
        /// </summary>
        public const string Feedback = "Feedback";

        /// <summary>
        /// Occurs when controls that are related to File Management are opened
        /// </summary>
        public const string FileManagement = "File Management";

        /// <summary>
        /// Occurs when plugin providing Import Flow Feedback are opened
        /// </summary>
        public const string ImportFlowFeedback = "Import Flow Feedback";

        /// <summary>
        /// Occurs when controls plugin providing Import Flow Error handlers are opened
        /// </summary>
        public const string ImportFlowErrorHandlers = "Import Flow Error Handlers";

        /// <summary>
        /// Callled when controls that are related to Searching are opened
        /// </summary>
        public const string Search = "Searching";
        /// <summary>
        /// Called when controls that are related to Watch Data are opened
        /// </summary>
        public const string WatchData = "Watch Data";

        /// <summary>
        /// Called when controls that are related to Media Playback are opened
        /// </summary>
        public const string MediaPlayback = "Media Playback";
    }
}

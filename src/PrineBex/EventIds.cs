namespace PrineBex
{
    /// <summary>
    /// 框架事件名
    /// </summary>
    public static class EventIds
    {
        /// <summary>
        /// The string value is the event key that listeners and posters must share, so each
        /// constant must stay distinct.
        /// </summary>
        public const string SHOW = "SHOW";
        public const string SHOWED = "SHOWED";
        public const string CLOSE = "CLOSE";
        public const string CLOSED = "CLOSED";
        public const string CHANGED = "CHANGED";
        /// <summary>
        /// Raised on success by BaseUIMotion.Finish and NodeAction.
        /// </summary>
        public const string COMPLETE = "COMPLETE";
        public const string CLICK_MODAL = "CLICK_MODAL";
        public const string UI_LOAD_COMPLETE = "UI_LOAD_COMPLETE";
        public const string LOW_MEMORY = "LOW_MEMORY";
        public const string SOUND_VOLUME_CHANGED = "SOUND_VOLUME_CHANGED";
        public const string MUSIC_VOLUME_CHANGED = "MUSIC_VOLUME_CHANGED";
    }
}

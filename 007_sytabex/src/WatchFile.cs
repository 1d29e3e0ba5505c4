namespace sytabex
{
    /// <summary>
    /// Watch of the files the user opens from the pages, in the smallest form its callers imply:
    /// the per-user setting (key "watchState" of melretra_config_&lt;UserID&gt;, a WatchState) that
    /// Config.RefreshConfig hands over, and the start of listening.
    /// </summary>
    static class WatchFile
    {
        internal static WatchState State { get; private set; } = WatchState.Ignore;

        internal static bool IsListening { get; private set; }

        static void GetConfig(dynamic config)
        {
            State = (WatchState)(int)(config?.watchState ?? (int)WatchState.Ignore);
        }

        public static void StartListen()
        {
            IsListening = true;
        }
    }
}

namespace EagleBRAVATIX
{
    /// <summary>
    /// State the Eagle control shares with its engine's message thread.
    /// </summary>
    public sealed class Globals
    {
        private static readonly Globals s_oInstance = new Globals();
        private static volatile int s_iSelectedChannel = -1;
        private static volatile bool s_bPauseAnalyzerScanning = true;
        private static volatile bool s_bIsAirhornInitCompleted = false;

        private Globals()
        {
        }

        public static Globals Instance
        {
            get { return s_oInstance; }
        }

        public static int SelectedChannel
        {
            get { return s_iSelectedChannel; }
            set { s_iSelectedChannel = value; }
        }

        public static bool PauseAnalyzerScanning
        {
            get { return s_bPauseAnalyzerScanning; }
            set { s_bPauseAnalyzerScanning = value; }
        }

        /// <summary>
        /// Set by the message thread when the engine reports its initialisation completed.
        /// </summary>
        public static bool IsAirhornInitCompleted
        {
            get { return s_bIsAirhornInitCompleted; }
            set { s_bIsAirhornInitCompleted = value; }
        }
    }
}

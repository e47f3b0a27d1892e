using System.Timers;

namespace CalvaTro
{
    /// <summary>
    /// The process-wide one-second timer that the engine controls hang their handlers on (they run
    /// on a pool thread), and the engines' initialisation flags.
    /// </summary>
    public sealed class MyTimer
    {
        private static readonly MyTimer s_oInstance = new MyTimer();
        private static readonly Timer s_oTimer = new Timer(1000);
        private static bool s_bIsIMMIInitializationCompleted = false;
        private static bool s_bIsGaugeInitializationCompleted = false;

        private MyTimer()
        {
        }

        public static MyTimer Instance
        {
            get { return s_oInstance; }
        }

        public static bool IsIMMIInitializationCompleted
        {
            get { return s_bIsIMMIInitializationCompleted; }
            set { s_bIsIMMIInitializationCompleted = value; }
        }

        public static bool IsGaugeInitializationCompleted
        {
            get { return s_bIsGaugeInitializationCompleted; }
            set { s_bIsGaugeInitializationCompleted = value; }
        }

        /// <summary>
        /// Adds a handler and starts the timer.
        /// </summary>
        public static void AddHandler(TimerDelegate_OnTimedEventHandler oHandler)
        {
            s_oTimer.Elapsed += delegate(object source, ElapsedEventArgs e) { oHandler(source, e); };
            s_oTimer.Enabled = true;
        }
    }
}

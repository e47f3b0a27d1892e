using System;
using System.Threading;
using System.Windows.Forms;
using CalvaTro;
using EvvaVel;

namespace EagleBRAVATIX
{
    /// <summary>
    /// The Eagle control's message thread: fetches the engine's messages and acts on them. Init
    /// completed sets Globals.IsAirhornInitCompleted and close-splash hides the current splash.
    /// </summary>
    public class ThreadProcWrapper_PollForMessages
    {
        private volatile bool m_bAbort;

        public ThreadProcWrapper_PollForMessages(Object lParams)
        {
            // The argument must be an object array or this cast throws; its elements are not read.
            Object[] lParamsObjs = (Object[])(lParams);
            m_bAbort = false;
        }

        /// <summary>
        /// Stops the loop; the thread gets 2 s to end before it is aborted.
        /// </summary>
        public void Abort()
        {
            m_bAbort = true;
            Thread thd = EagleDBx.m_thdPollForMessages;
            if (thd != null && thd.Join(new TimeSpan(0, 0, 2)) == false)
            {
                thd.Abort();
            }
        }

        public void ThreadProc()
        {
            while (!m_bAbort)
            {
                InteropDataType eType;
                int[] aiData;
                while (!m_bAbort && IfxEagleEngine.GetNextMessage(out eType, out aiData))
                {
                    HandleMessage(eType, aiData);
                }
                Thread.Sleep(50);
            }
        }

        private static void HandleMessage(InteropDataType eType, int[] aiData)
        {
            switch (eType)
            {
                case InteropDataType.DataType_INITIALIZATION_COMPLETED_SUCCESSFULLY:
                    Globals.IsAirhornInitCompleted = true;
                    break;

                case InteropDataType.DataType_CLOSE_SPLASH:
                    Form oSplash = DataGlobals.CurrentSplashForm as Form;
                    if (oSplash != null && oSplash.IsHandleCreated)
                    {
                        oSplash.BeginInvoke(new MethodInvoker(oSplash.Hide));
                    }
                    break;
            }
        }
    }
}

using System;
using System.Runtime.InteropServices;
using CalvaTro.Charts;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
namespace CalvaTro
{
    /// <summary>
    /// Holds the Win32 imports and the custom message ids used to reach the main window. The
    /// registered ids stay 0 until CustomRegisterWindowMessages runs, so none of them can be sent
    /// before that.
    /// </summary>
    public class WIN32      // wrapper functions for calls to unmanaged (native) Windows calls
    {
        // Class WIN32 members
        public struct COPYDATASTRUCT
        {
            /// <summary>
            /// dwData carries the caller's iMsgId so the receiver can tell transmissions apart.
            /// cbData is always four bytes per int sent.
            /// </summary>
            public Int32 dwData;   // user data
            public Int32 cbData;	// Size, in bytes, of the data pointed to by the lpData member.
            public IntPtr lpData;	// Pointer to data to be passed to the receiving application. This member can be NULL.
        }

        /// <summary>
        /// WM_QUIT is a fixed system id; the others are assigned at run time. RegisterWindowMessage
        /// returns 0 only on failure, so a field that is still 0 after registering marks a failed
        /// call.
        /// </summary>
        public static uint WM_QUIT = 0x12;
        public static uint WM_UPDATE_SPLASH = 0;
        public static uint WM_HIDE_SPLASH_ON_INITIALIZATION_ERROR = 0;
        public static uint WM_FAILED_TO_INITIALIZE_DEVICE = 0;
        public static uint WM_HANDLE_CUSTOM_EVENTS = 0;
        public static uint WM_BRAVATIX_REALTIMEDATA_COMPLETED = 0;
        public static uint WM_BRAVATIX_SCANDATA_COMPLETED = 0;
        public static uint WM_BRAVATIX_DEVICEUNHEALTHY = 0;
        public static uint WM_BRAVATIX_NONFATALERROR = 0;
        public static uint WM_BRAVATIX_RETUNEFAILED = 0;
        public static uint WM_BRAVATIX_YOU_ARE_HERE = 0;


        [Flags]
        public enum SendMessageTimeoutFlags : uint
        {
            SMTO_NORMAL = 0x0,
            SMTO_BLOCK = 0x1,                  // no processing is made during block. The calling thread is not yielding.
            SMTO_ABORTIFHUNG = 0x2,                 // return immediately if receiving application is hanging.
            SMTO_NOTIMEOUTIFNOTHUNG = 0x8
        }

        /// <summary>
        /// Each delegate matches its method's signature so BeginInvoke can rerun that same method
        /// on the UI thread. The object[] passed with it must list the arguments in the same order
        /// and with the same types.
        /// </summary>
        public delegate int Delegate_ThreadSafe_PostMessage(uint msg, int wparam, int lparam);
        public delegate int Delegate_ThreadSafe_SendMessage(uint msg, int wparam, int lparam);
        public delegate int Delegate_ThreadSafe_WmCopyData_SendMessage(int iMsgId, int[] aiData, int iNElems);
        public delegate int Delegate_WmCopyData_SendMessage(IntPtr handle, int iMsgId, int[] aiData, int iNElems);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern Int32 SendMessage(IntPtr hwnd, UInt32 msg, Int32 wparam, IntPtr lparam);

        /// <summary>
        /// Passing COPYDATASTRUCT by ref hands the receiver a pointer to it. The call returns 0 on
        /// failure or timeout, and SetLastError lets Marshal.GetLastWin32Error report the cause.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern Int32 SendMessageTimeout(IntPtr windowHandle, UInt32 Msg, IntPtr wParam, ref COPYDATASTRUCT lParam, SendMessageTimeoutFlags flags, uint timeout, out IntPtr result);

        [DllImport("user32.dll", EntryPoint = "PostMessage")]
        public static extern Int32 PostMessage(IntPtr hwnd, UInt32 msg, Int32 wparam, Int32 lparam);

        [DllImport("user32.dll")]									// determines whether the specified window handle identifies an existing window
        public static extern Int32 IsWindow(IntPtr hWnd);            // - zero if window does not exist

        /// <summary>
        /// The same string yields the same id in every process of the session, so a receiver
        /// elsewhere must register the identical name.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public extern static UInt32 RegisterWindowMessage(string lpString);

        // Class WIN32 Methods

        public static void CustomRegisterWindowMessages()
        {
            //  For values below 0xC000, others can redefine the values depending on their own definitions.
            //  For values in the range 0xC000 through 0xFFFF, no duplicates can exist. New messages should be given higher values for backward compatibility.
            if (0 == WM_UPDATE_SPLASH)
            {
                // Each id is registered only while it is still 0. Calling this again therefore
                // does no harm and retries any earlier failure.
                WM_UPDATE_SPLASH = RegisterWindowMessage("WM_UPDATE_SPLASH");
            }

            if (0 == WM_HIDE_SPLASH_ON_INITIALIZATION_ERROR)
            {
                WM_HIDE_SPLASH_ON_INITIALIZATION_ERROR = RegisterWindowMessage("WM_HIDE_SPLASH_ON_INITIALIZATION_ERROR");
            }

            if (0 == WM_FAILED_TO_INITIALIZE_DEVICE)
            {
                WM_FAILED_TO_INITIALIZE_DEVICE = RegisterWindowMessage("WM_FAILED_TO_INITIALIZE_DEVICE"); 
            }

            if (0 == WM_HANDLE_CUSTOM_EVENTS)
            {
                WM_HANDLE_CUSTOM_EVENTS = RegisterWindowMessage("WM_HANDLE_CUSTOM_EVENTS");
            }

            if (0 == WM_BRAVATIX_REALTIMEDATA_COMPLETED)
            {
                WM_BRAVATIX_REALTIMEDATA_COMPLETED = RegisterWindowMessage("WM_BRAVATIX_REALTIMEDATA_COMPLETED");
            }

            if (0 == WM_BRAVATIX_SCANDATA_COMPLETED)
            {
                WM_BRAVATIX_SCANDATA_COMPLETED = RegisterWindowMessage("WM_BRAVATIX_SCANDATA_COMPLETED");
            }

            if (0 == WM_BRAVATIX_DEVICEUNHEALTHY)
            {
                WM_BRAVATIX_DEVICEUNHEALTHY = RegisterWindowMessage("WM_BRAVATIX_DEVICEUNHEALTHY");
            }

            if (0 == WM_BRAVATIX_NONFATALERROR)
            {
                WM_BRAVATIX_NONFATALERROR = RegisterWindowMessage("WM_BRAVATIX_NONFATALERROR");
            }

            if (0 == WM_BRAVATIX_RETUNEFAILED)
            {
                WM_BRAVATIX_RETUNEFAILED = RegisterWindowMessage("WM_BRAVATIX_RETUNEFAILED");
            }

            if (0 == WM_BRAVATIX_YOU_ARE_HERE)
            {
                WM_BRAVATIX_YOU_ARE_HERE = RegisterWindowMessage("WM_BRAVATIX_YOU_ARE_HERE");
            }
        }

        /// <summary>
        /// ThreadSafe_WmCopyData_SendMessage (synchronous)
        /// </summary>
        public static int ThreadSafe_WmCopyData_SendMessage(int iMsgId, int[] aiData, int iNElems)
        {
            // On a worker thread the call only queues itself on the UI thread and returns 0 at
            // once; the result of the queued call is dropped. aiData is passed by reference, so
            // the caller must not change it until the UI thread has sent it.
            int iRetVal = 0;

            if (null == DataGlobals.MainForm)
                return 0;

            if (DataGlobals.MainForm.InvokeRequired)
            {
                // this is worker thread. will call itself again on the UI thread
                KryptonForm oForm = DataGlobals.MainForm;
                Delegate_ThreadSafe_WmCopyData_SendMessage oDelegate_ThreadSafe_WmCopyData_SendMessage = new Delegate_ThreadSafe_WmCopyData_SendMessage(ThreadSafe_WmCopyData_SendMessage);
                Object[] oObjectArray = { iMsgId, aiData, iNElems };
                oForm.BeginInvoke(oDelegate_ThreadSafe_WmCopyData_SendMessage, oObjectArray);
                return 0;
            }
            else
            {
                // this is the UI thread
                try
                {
                    iRetVal = WmCopyData_SendMessage(DataGlobals.MainForm.Handle, iMsgId, aiData, iNElems);
                }
                catch (Exception exception)
                {
                    DataGlobals.DbgView_PrintFileAndLineNumber();
                    DataGlobals.DbgView_Exception(exception.Message.ToString());
                    // Intent: Setup for (likely) obscure error. If we hit this, see if we can somehow passed an illegal element
                    // count or something.
                    System.Diagnostics.Trace.Assert(false);
                }
                return iRetVal;
            }
        }

        /// <summary>
        /// Thread safe copy data to main UI form (synchronous). We must use the COPYDATASTRUCT type to bundle up
        /// a message along with some arbitrary number of ints. We use a U of I message type to identify our transmission.
        /// SendMessageTimeout *BETTER BE POSTING*. If you use SendMessage, which means you blocked
        /// waiting for an acknowledgment, you will find yourself in a world of wormy hurt. (Well.. eventually you
        /// will realize that you are in a pickle.)
        /// </summary>
        /// <returns>0 to indicate failure, non-0 indicates success</returns>
        public static int WmCopyData_SendMessage(IntPtr handle, int iMsgId, int[] aiData, int iNElems)
        {
            // Only the main window is accepted. Any other handle returns 0 without sending
            // anything.
            if (handle != DataGlobals.MainForm.Handle)
                return 0;

            if (DataGlobals.MainForm.InvokeRequired)
            {
                KryptonForm oForm = DataGlobals.MainForm;
                Delegate_WmCopyData_SendMessage oDelegate_WmCopyData_SendMessage = new Delegate_WmCopyData_SendMessage(WmCopyData_SendMessage);
                Object[] oObjectArray = { handle, iMsgId, aiData, iNElems };
                oForm.BeginInvoke(oDelegate_WmCopyData_SendMessage, oObjectArray);
                return 0;
            }
            else
            {
                try
                {
                    // Four bytes per Int32, so 10 elements give 40 bytes. If iNElems exceeds
                    // aiData.Length, Marshal.Copy throws and the handler returns 0.
                    int iNBytes = iNElems * 4;
                    IntPtr ipData = Marshal.AllocHGlobal(iNBytes);
                    Marshal.Copy(aiData, 0, ipData, iNElems);

                    COPYDATASTRUCT oCopyData = new COPYDATASTRUCT();
                    oCopyData.cbData = iNBytes;                      // how big is the transmission.
                    oCopyData.dwData = iMsgId;                       // user supplied, a marker for identifying our message
                    oCopyData.lpData = ipData;                       // data to send

                    // try to post our w-m-copydata message with a 2 second timeout. We don't need or give a returned value
                    // 0 return value indicates failure/timeout
                    Int32 iRetVal = 0;
                    IntPtr lpResultPointer = IntPtr.Zero;

                    const UInt32 WM_COPYDATA = 0x004A;
                    const UInt32 SMTO_ABORTIFHUNG = 0x0002;			// If the window displays a dialog box such as "...not responding!", we should treat it like in destroyed window.
                    UInt32 ulFlags = SMTO_ABORTIFHUNG;

                    // This branch runs on the thread that owns the main window. Windows therefore
                    // calls its window procedure directly, and the two-second timeout does not
                    // apply.
                    if (1 == IsWindow(handle))
                    {
                        // send message to the UI thread
                        {
                            iRetVal = SendMessageTimeout(handle, WM_COPYDATA, IntPtr.Zero, ref oCopyData, (SendMessageTimeoutFlags)ulFlags, 2000, out lpResultPointer);
                        }
                    }
                    // Freeing here is valid because the send has already returned. The receiver
                    // must copy anything it keeps before it returns from WM_COPYDATA.
                    Marshal.FreeHGlobal(ipData);     // cleanup our transmission gear

                    // Nonzero on success. 0 if the window is gone, hung or timed out, or if the
                    // send failed.
                    return iRetVal;
                }
                catch (Exception exception)
                {
                    DataGlobals.DbgView_PrintFileAndLineNumber();
                    DataGlobals.DbgView_Exception(exception.Message.ToString());
                    // Intent: Setup for (likely) obscure error. If we hit this, see if we can somehow passed an illegal element
                    // count or something.
                    System.Diagnostics.Trace.Assert(false);
                    return 0;
                }
            }
        }


        public static int ThreadSafe_SendMessage(uint msg, int wparam, int lparam)
        {
            int iRetVal = 0;

            // These checks keep work from being queued to a form that is missing, disposed or
            // closing. They run again when the queued call comes back on the UI thread.
            if (null == DataGlobals.MainForm)
                return 0;

            if (DataGlobals.MainForm.IsDisposed)
                return 0;

            if (true == DataGlobals.IsFormClosing)
                return 0;

            if (DataGlobals.MainForm.InvokeRequired)
            {
                // this is worker thread. will call itself again on the UI thread
                KryptonForm oForm = DataGlobals.MainForm;
                Delegate_ThreadSafe_SendMessage oDelegate_ThreadSafe_SendMessage = new Delegate_ThreadSafe_SendMessage(ThreadSafe_SendMessage);
                Object[] oObjectArray = { msg, wparam, lparam };
                oForm.BeginInvoke(oDelegate_ThreadSafe_SendMessage, oObjectArray);
                return 0;
            }
            else
            {
                // this is the UI thread
                try
                {
                    // Sending to the main window from its own thread runs the handler at once and
                    // returns the handler's result. new IntPtr(int) keeps the sign, so a negative
                    // lparam arrives negative.
                    iRetVal = SendMessage(DataGlobals.MainForm.Handle, msg, wparam, new IntPtr(lparam));
                }
                catch (Exception exception)
                {
                    DataGlobals.DbgView_PrintFileAndLineNumber();
                    DataGlobals.DbgView_Exception(exception.Message.ToString());
                }

                return iRetVal;
            }
        }

        public static int ThreadSafe_PostMessage(uint msg, int wparam, int lparam)
        {
            int iRetVal = 0;

            // Unlike ThreadSafe_SendMessage, this checks only for a missing form before queuing or
            // posting.
            if (null == DataGlobals.MainForm)
                return 0;

            if (DataGlobals.MainForm.InvokeRequired)
            {
                // this is worker thread. will call itself again on the UI thread
                KryptonForm oForm = DataGlobals.MainForm;
                Delegate_ThreadSafe_PostMessage oDelegate_ThreadSafe_PostMessage = new Delegate_ThreadSafe_PostMessage(ThreadSafe_PostMessage);
                Object[] oObjectArray = { msg, wparam, lparam };
                oForm.BeginInvoke(oDelegate_ThreadSafe_PostMessage, oObjectArray);
                return 0;
            }
            else
            {
                // this is the UI thread
                try
                {
                    // PostMessage queues the message and returns at once, so nonzero means queued,
                    // not handled. A caller on a worker thread always gets 0.
                    iRetVal = PostMessage(DataGlobals.MainForm.Handle, msg, wparam, lparam);
                }
                catch (Exception exception)
                {
                    DataGlobals.DbgView_PrintFileAndLineNumber();
                    DataGlobals.DbgView_Exception(exception.Message.ToString());
                }

                return iRetVal;
            }
        }
    } // EOF class WIN32
}

/*
 * Sends data to another window as a WM_COPYDATA message through SendMessageTimeout, with the
 * abort-if-hung flag and a 2000 ms timeout. The payload overloads copy their data into unmanaged
 * memory, point COPYDATASTRUCT.lpData at it and send only if IsWindow reports the handle as a
 * window. They free that memory after the call returns. The enum overload carries no payload and
 * always targets OpenwrtGlobals.HwndGuiWndProc.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System;
using CalvaTro;

namespace MiriLor
{
    public class WmCopyData
    {
        /// <summary>
        /// Returns the SendMessageTimeout result, 0 when the handle is not a window, or -1 if any
        /// step throws, such as iSizeOf exceeding the length of pDat.
        /// </summary>
        public static int SendMessage(IntPtr handle, int iMsgId, byte[] pDat, int iSizeOf)
        {
            int iResult = 0;

            try
            {
                int iNByte = iSizeOf;
                IntPtr pData = Marshal.AllocHGlobal(iNByte);
                Marshal.Copy(pDat, 0, pData, iNByte);

                WIN32.COPYDATASTRUCT COPYDATA = new WIN32.COPYDATASTRUCT();
                COPYDATA.cbData = iNByte;
                COPYDATA.dwData = iMsgId;
                COPYDATA.lpData = pData;

                IntPtr pResult = (IntPtr)0;

                uint iOurFlags = 2; // SMTO_ABORTIFHUNG

                if (1 == WIN32.IsWindow(handle))
                    iResult = WIN32.SendMessageTimeout(handle, DataGlobals.WM_COPYDATA, (IntPtr)0, ref COPYDATA, (WIN32.SendMessageTimeoutFlags)iOurFlags, 2000, out pResult);

                // Freed after the synchronous send returns, so the receiver must copy the bytes
                // while it handles the message.
                Marshal.FreeHGlobal(pData);
            }
            catch (Exception)
            {
                iResult = -1;
            }

            return (iResult);
        }

        public static int SendMessage(IntPtr handle, int iMsgId, int[] aiData, int iNElems)
        {
            int iResult = 0;

            try
            {
                // The byte count is the element count times 4, so 50 ints give a cbData of 200;
                // the receiver gets raw bytes, with iMsgId in dwData.
                int iNByte = (int)(iNElems*sizeof(int));
                IntPtr pData = Marshal.AllocHGlobal(iNByte);
                Marshal.Copy(aiData, 0, pData, iNElems);

                WIN32.COPYDATASTRUCT COPYDATA = new WIN32.COPYDATASTRUCT();
                COPYDATA.cbData = iNByte;
                COPYDATA.dwData = iMsgId;
                COPYDATA.lpData = pData;

                IntPtr pResult = (IntPtr)0;

                uint iOurFlags = 2; // SMTO_ABORTIFHUNG

                if (1 == WIN32.IsWindow(handle))
                    iResult = WIN32.SendMessageTimeout(handle, DataGlobals.WM_COPYDATA, (IntPtr)0, ref COPYDATA, (WIN32.SendMessageTimeoutFlags)iOurFlags, 2000, out pResult);

                Marshal.FreeHGlobal(pData);
            }
            catch (Exception)
            {
                iResult = -1;
            }

            return (iResult);
        }

        /// <summary>
        /// Instance method, unlike the other overloads; sends the string as ANSI bytes with 42405
        /// in dwData. Returns false if the window is gone or an exception occurs, and true
        /// otherwise, whatever the send itself returns.
        /// </summary>
        public bool SendMessage(String strData, IntPtr handle)
        {
            try
            {
                WIN32.COPYDATASTRUCT COPYDATA;
                COPYDATA.dwData = 42405;

                strData += '\0';
                COPYDATA.cbData = strData.Length + 1;
                COPYDATA.lpData = Marshal.StringToCoTaskMemAnsi(strData);

                IntPtr pFinalCopyData = Marshal.AllocCoTaskMem(Marshal.SizeOf(COPYDATA));
                Marshal.StructureToPtr(COPYDATA, pFinalCopyData, true);

                if (0 == WIN32.IsWindow(handle))
                {
                    // window does not exist, do nothing
                    return (false);
                }

                IntPtr pResult = (IntPtr)0;

                uint iF = 2; // SMTO_ABORTIFHUNG

                if (1 == WIN32.IsWindow(handle))
                    WIN32.SendMessageTimeout(handle, DataGlobals.WM_COPYDATA, (IntPtr)0, ref COPYDATA, (WIN32.SendMessageTimeoutFlags)iF, 2000, out pResult);

                Marshal.FreeCoTaskMem(COPYDATA.lpData);
                Marshal.FreeCoTaskMem(pFinalCopyData);
            }
            catch (Exception)
            {
                return (false);
            }

            return true;
        }

        public static void SendMessage(InteropDataType eMsgType)
        {
            WIN32.COPYDATASTRUCT COPYDATA;
            // Only the message type is sent, in dwData; a cbData of 0 and a null lpData mean the
            // receiver gets no buffer.
            COPYDATA.dwData = (int)eMsgType;
            COPYDATA.cbData = 0;
            COPYDATA.lpData = (IntPtr)0;

            // Exceptions are swallowed, so the caller gets no sign of whether the message was
            // delivered.
            try
            {
              if (0 == WIN32.IsWindow(OpenwrtGlobals.HwndGuiWndProc))
                {
                    // window does not exist, do nothing
                    return;
                }

                IntPtr pResult = (IntPtr)0;

                uint iF = 2; // SMTO_ABORTIFHUNG

                if (1 == WIN32.IsWindow(OpenwrtGlobals.HwndGuiWndProc))
                    WIN32.SendMessageTimeout(OpenwrtGlobals.HwndGuiWndProc, DataGlobals.WM_COPYDATA, (IntPtr)0, ref COPYDATA,
                        (WIN32.SendMessageTimeoutFlags)iF, 2000, out pResult);
            }
            catch (Exception)
            {
            }
        }
    } // end of WmCopyData class
} // end of namespace

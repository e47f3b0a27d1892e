/*
 * Helps the application handle native runtime DLLs through a lazily created singleton. One method
 * checks that a DLL can be loaded. The other copies a DLL from the msruntimes subfolder beside the
 * executable into the executable's own folder. Neither keeps any state beyond the singleton
 * itself.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ComponentFactory.Krypton.Toolkit;


namespace CalvaTro
{
    public sealed class LoadModules
    {
	private static volatile LoadModules _Instance;
	private static object syncRoot = new Object();

	private const uint DONT_RESOLVE_DLL_REFERENCES         = 0x00000001;
	private const uint LOAD_LIBRARY_AS_DATAFILE            = 0x00000002;
	private const uint LOAD_WITH_ALTERED_SEARCH_PATH       = 0x00000008;

        /// <summary>
        /// Double-checked locking: the outer test skips the lock once the instance exists. The
        /// inner test stops two threads that both saw null from creating two instances. volatile
        /// makes the published reference visible to other threads.
        /// </summary>
        public static LoadModules Instance 
	{
	    get 
	    {
		if (_Instance == null)
		{
		    lock (syncRoot)
		    {
			if (_Instance == null)
			{
			    _Instance = new LoadModules();
			}
		    }
		}

		return _Instance;
	    }
	}

	private LoadModules() 
	{
	}

	[DllImport("kernel32.dll")]
	private static extern IntPtr LoadLibrary(string dllToLoad);

	[DllImport("kernel32.dll")]
	private static extern IntPtr LoadLibraryEx(string lpFileName, IntPtr hFile, uint dwFlags);

	[DllImport("kernel32.dll")]
	private static extern bool FreeLibrary(IntPtr hModule);

	[DllImport("kernel32.dll")]
	private static extern uint GetLastError();

        /// <summary>
        /// Loads the DLL through the normal search order and frees it at once. The result only
        /// reports whether loading succeeded, which also requires its dependencies to load.
        /// </summary>
        public bool CheckUnmanagedDll(string strDllName)
        {
            IntPtr lib = LoadLibrary(strDllName);

            if (lib.Equals(IntPtr.Zero))
            {
                return false;
            }
            else
            {
                FreeLibrary(lib);
                return true;
            }
        }

        public bool CopyRuntimeToInstallationDirectory(string strRuntimeDll)
        {
            string strFullPath = Path.GetDirectoryName(Application.ExecutablePath);
            string strMsRuntimesDir = strFullPath + @"\msruntimes";
            string strSourceDllFile = strMsRuntimesDir + "\\" + strRuntimeDll;  // should always under the msruntimes subdirectory
            string strTargetDllFile = strFullPath + "\\" + strRuntimeDll;

            if (File.Exists(strSourceDllFile))
            {
                try
                {
                    // Overwrites any existing copy in the executable folder. A failed copy or a
                    // missing source shows a message box and returns false.
                    File.Copy(strSourceDllFile, strTargetDllFile, true);
                }


                catch (Exception)
                {
                    KryptonMessageBox.Show(
                        "Error accessing " + strRuntimeDll + " file...",
                        "MS Runtime Error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return false;
                }
            }
            else
            {
                KryptonMessageBox.Show(
                    "Could not find " + strRuntimeDll + " file...",
                    "Missing MS Runtime File",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return false;
            }

            // Success is judged by the target file existing once the copy is done.
            if (File.Exists(strTargetDllFile))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

    }
}

/*
 * Writes numbered debug lines to a per-application log file when DataGlobals.DebugLogFile is set,
 * and defines a plain record for band survey entries. The file name is built lazily from
 * DataGlobals.ThisApp and the current date on the first write or name request. It is then cached
 * in static fields for the rest of the process. Each write opens the file for append, prefixes a
 * timestamp and a tab, and closes it again, so no handle is kept open between writes.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace CalvaTro
{
    #region DebugLogger

    public class DebugLogger
    {
	/// <summary>
	/// One sequence number shared by both write methods. It is bumped for every message, including
	/// messages that fail to reach the file.
	/// </summary>
	private static int m_iCounter = 0;
	private static string m_strBaseFilename = "";
	private static string m_strLogFilename = "";
	/// <summary>
	/// Set when the class's static fields are initialised. WriteToLogEx reports elapsed time
	/// measured from this moment.
	/// </summary>
	private static DateTime m_StartTime = DateTime.Now;

	public static String GetBaseLogFileName()
	{
	    if (m_strBaseFilename.Length > 0)
	    {
		return m_strBaseFilename;
	    }

	    // GenerateDefaultLogFileName_I fills m_strBaseFilename as a side effect, and that field is
	    // what this method returns.
	    m_strLogFilename = GenerateDefaultLogFileName_I();

	    return m_strBaseFilename;
	}

	public static String GetDefaultLogFileName()
	{
	    if (m_strLogFilename.Length > 0)
	    {
		return m_strLogFilename;
	    }

	    m_strLogFilename = GenerateDefaultLogFileName_I();

	    return m_strLogFilename;
	}

	private static String GenerateDefaultLogFileName_I()
	{
	    if (m_strLogFilename.Length > 0)
	    {
		return m_strLogFilename;
	    }

	    // The name takes the form Prefix_Month_Day_Year.log with month and day not zero-padded. An
	    // application not listed here fails the assertion and leaves the base name unchanged.
	    switch (DataGlobals.ThisApp)
	    {

		case WhichAppIsRunning.WifiGauge:
		    m_strBaseFilename = "NetSurveyorPro_" + DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Year + ".log";
		    break;

		case WhichAppIsRunning.WifiEagle:
		    m_strBaseFilename = "WifiEagle_" + DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Year + ".log";
		    break;

		case WhichAppIsRunning.WifiSleuth:
		    m_strBaseFilename = "WifiSleuth_" + DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Year + ".log";
		    break;

		case WhichAppIsRunning.WifiExplorer:
		    m_strBaseFilename = "WifiExplorer_" + DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Year + ".log";
		    break;

		case WhichAppIsRunning.AirHORN:
		    m_strBaseFilename = "AirHORN_" + DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Year + ".log";
		    break;

		case WhichAppIsRunning.AirHornDbx:
		    m_strBaseFilename = "AirHornDbx_" + DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Year + ".log";
		    break;

		case WhichAppIsRunning.AirSleuthLite:
		    m_strBaseFilename = "AirSleuthLite_" + DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Year + ".log";
		    break;

		case WhichAppIsRunning.AirSleuthPro:
		    m_strBaseFilename = "AirSleuthPro_" + DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Year + ".log";
		    break;

		case WhichAppIsRunning.NetSurveyor:
		    m_strBaseFilename = "NetSurveyor_" + DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Year + ".log";
		    break;

		case WhichAppIsRunning.Profiler24x:
		    m_strBaseFilename = "Profiler24x_" + DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Year + ".log";
		    break;

		case WhichAppIsRunning.GetAdapterInfo:
		    m_strBaseFilename = "GetAdapterInfo_" + DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Year + ".log";
		    break;

		case WhichAppIsRunning.WifiCopper:
		    m_strBaseFilename = "WifiCopper_" + DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Year + ".log";
		    break;

		default:
		    Trace.Assert(false);
		    break;
	    }

	    // The log file lives in the application's base directory.
	    m_strLogFilename = AppDomain.CurrentDomain.BaseDirectory + m_strBaseFilename;

	    return m_strLogFilename;
	}

	public static void WriteToLog(String strDebugMessage)
	{
	    if (DataGlobals.DebugLogFile == false)
	    {
		return;
	    }

	    String strTemp = "[" + m_iCounter.ToString() + "] " + strDebugMessage;
	    m_iCounter++;

	    if (m_strLogFilename.Length < 1)
	    {
		m_strLogFilename = GenerateDefaultLogFileName_I();
	    }

	    WriteToLog_I(m_strLogFilename, strTemp);
	}

	public static void WriteToLogEx(String strAssemblyName, String strDebugMessage)
	{
	    if (DataGlobals.DebugLogFile == false)
	    {
		return;
	    }

	    TimeSpan TimeDelta = DateTime.Now - m_StartTime;
	    // Elapsed time is truncated to whole milliseconds, so 1234.9 ms is logged as 1234.
	    int iTimeDeltaInMs = (int)TimeDelta.TotalMilliseconds;

	    String strTemp = strAssemblyName + "[" + m_iCounter.ToString() + "] " + strDebugMessage + " [Elapsed Time = " + iTimeDeltaInMs.ToString() + " mSec]";
	    m_iCounter++;

	    if (m_strLogFilename.Length < 1)
	    {
		m_strLogFilename = GenerateDefaultLogFileName_I();
	    }

	    WriteToLog_I(m_strLogFilename, strTemp);
	}

	private static void WriteToLog_I(String LogPath, String Message)
	{
	    try
	    {
		// AppendText creates the file if it is missing. Any I/O error goes to Trace instead of
		// being thrown, so a logging failure does not interrupt the caller.
		using (StreamWriter w = File.AppendText(LogPath))
		{
		    w.WriteLine(DateTime.Now + "\t" + Message);
		}
	    }
	    catch (Exception except)
	    {
		System.Diagnostics.Trace.WriteLine(except.Message);
	    }
	}
    }
    #endregion

    #region WiFiSurveyData

    public class BandInfo
    {
	public String m_strName;
	public Int64  m_i64StartFreqHz;
	public Int64  m_i64EndFreqHz;
	public String m_strDescription;
	public String m_strTimestamp;
	public int    m_iSignalStrength_dBm;
	public String m_strEvent;
	public bool   m_bIsAlert;

	/// <summary>
	/// Every field starts empty, zero or false, except signal strength, which starts at -118.
	/// </summary>
	public BandInfo()
	{
	    m_strName = "";
	    m_i64StartFreqHz = 0;
	    m_i64EndFreqHz = 0;
	    m_strDescription = "";
	    m_strTimestamp = "";
	    m_iSignalStrength_dBm = -118;
	    m_strEvent = "";
	    m_bIsAlert = false;
	}
    }
    #endregion
}

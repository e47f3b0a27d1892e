/*
 * Keeps one process-wide store of spectrum scans for playback. LoadRecording parses a text
 * recording into ListOfCurrentScans, one int[] per scan, and sets PointsPerScan. The Compute
 * methods and CreateCurrentScansForHeatmap then derive per-point buffers and a column-averaged
 * copy from that list. All state lives in static fields, but the lists and the fixed 14000-entry
 * buffers are only allocated by the private constructor, so Instance must be touched before any of
 * them is used; LoadRecording does this itself. Each Compute method resets its whole buffer and
 * then fills only the first PointsPerScan entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using CalvaTro;

namespace RaldaVan
{
  public sealed class Playback
  {
    /// <summary>
    /// Upper bound on stored scans: LoadRecording stops collecting after this many, and
    /// m_aoAllScans is sized to it, so GetAllScans always has room for every loaded scan.
    /// </summary>
    public const int MAX_SCANS = 20000;

    /// <summary>
    /// Loaded scans in file order, each an int[] of PointsPerScan values; a scan's position here is
    /// the row index that ComputeRawSignalStrengths takes.
    /// </summary>
    private static ArrayList m_aoListOfCurrentScans = null;
    public static ArrayList ListOfCurrentScans {
      get {return m_aoListOfCurrentScans;}
      set {m_aoListOfCurrentScans = value;}
    }

    /// <summary>
    /// Rebuilt by CreateCurrentScansForHeatmap, either as the same int[] rows as ListOfCurrentScans
    /// or as one averaged row per scan.
    /// </summary>
    private static ArrayList m_aoListOfCurrentScansForHeatmap = null;
    public static ArrayList ListOfCurrentScansForHeatmap {
      get {return m_aoListOfCurrentScansForHeatmap;}
      set {m_aoListOfCurrentScansForHeatmap = value;}
    }

    private static ArrayList m_aoListOfMaxScans = null;
    public static ArrayList ListOfMaxScans {
      get {return m_aoListOfMaxScans;}
      set {m_aoListOfMaxScans = value;}
    }

    private static int m_iFirstScanHeatMap = 0;
    public static int FirstScanHeatMap {
      get {return m_iFirstScanHeatMap;}
      set {m_iFirstScanHeatMap = value;}
    }

    private static int m_iLastScanHeatMap  = 100;
    public static int LastScanHeatMap {
      get {return m_iLastScanHeatMap;}
      set {m_iLastScanHeatMap = value;}
    }

    /// <summary>
    /// LoadRecording sets this from the first scan's length, and every Compute method and the
    /// heatmap averaging read this many entries from each row.
    /// </summary>
    private static int m_iPointsPerScan    = 100;
    public static int PointsPerScan {
      get {return m_iPointsPerScan;}
      set {m_iPointsPerScan = value;}
    }

    /// <summary>
    /// Fixed-size array handed out by GetAllScans; the same array object is returned on every call.
    /// </summary>
    private static object[] m_aoAllScans = null;

    private static int[] m_aiRawSignalStrengths = null;
    public static int[] RawSignalStrengths {
      get {return m_aiRawSignalStrengths;}
      set {m_aiRawSignalStrengths = value;}
    }

    private static int[] m_aiBestRawSignalStrengths = null;
    public static int[] BestRawSignalStrengths {
      get {return m_aiBestRawSignalStrengths;}
      set {m_aiBestRawSignalStrengths = value;}
    }

    private static int[] m_aiMaxHoldSignalStrengths = null;
    public static int[] MaxHoldSignalStrengths {
      get {return m_aiMaxHoldSignalStrengths;}
      set {m_aiMaxHoldSignalStrengths = value;}
    }

    private static float m_fSpectrumTrace_StartFrequency = 0.0f;
    public static float SpectrumTrace_StartFrequency {
      get {return m_fSpectrumTrace_StartFrequency;}
      set {m_fSpectrumTrace_StartFrequency = value;}
    }

    private static float m_fSpectrumTrace_EndFrequency = 0.0f;
    public static float SpectrumTrace_EndFrequency {
      get {return m_fSpectrumTrace_EndFrequency;}
      set {m_fSpectrumTrace_EndFrequency = value;}
    }

    private static float[] m_afSpectrumTrace_ScannedFrequencies = null;
    public static float[] SpectrumTrace_ScannedFrequencies {
      get {return m_afSpectrumTrace_ScannedFrequencies;}
      set {m_afSpectrumTrace_ScannedFrequencies = value;}
    }

    //EXCLUSIVE singleton-enforcer.
    //
    private static volatile Playback _Instance = null;
    private static object syncRoot = new object();

    /// <summary>
    /// Built once with double-checked locking; the volatile field lets threads that skip the lock
    /// see a fully constructed instance.
    /// </summary>
    public static Playback Instance {
      get {
        if (_Instance == null) {
          lock (syncRoot) {
            if (_Instance == null) {
              _Instance = new Playback();
            }
          }
        }
        return _Instance;
      }
    }

    //constructor
    //
    private Playback()
    {
      // The lists are replaced and left empty. The signal and frequency buffers below are only
      // allocated while still null, so arrays assigned through the setters before first use are
      // kept.
      m_aoListOfCurrentScans = new ArrayList();
      m_aoListOfCurrentScans.Clear();
      m_aoListOfCurrentScansForHeatmap = new ArrayList();
      m_aoListOfCurrentScansForHeatmap.Clear();
      m_aoListOfMaxScans = new ArrayList();
      m_aoListOfMaxScans.Clear();

      m_iFirstScanHeatMap = 0;
      m_iLastScanHeatMap = 100;
      m_iPointsPerScan = 100;

      //Single global scan buffer
      m_aoAllScans = new object[MAX_SCANS];
      for (int u=0; u<MAX_SCANS; u++) m_aoAllScans[u] = null;

      //Single global signals buffer
      if (null == m_aiRawSignalStrengths)  m_aiRawSignalStrengths  = new int[14000];
      if (null == m_aiMaxHoldSignalStrengths)  m_aiMaxHoldSignalStrengths  = new int[14000];
      if (null == m_aiBestRawSignalStrengths)  m_aiBestRawSignalStrengths  = new int[14000];

      //Single global frequency buffer
      m_fSpectrumTrace_StartFrequency = (float)2.40000E9;
      m_fSpectrumTrace_EndFrequency   = (float)2.49900E9;
      if (null == m_afSpectrumTrace_ScannedFrequencies)  m_afSpectrumTrace_ScannedFrequencies  = new float[14000];
    }

    public static void Init()
    {
    }

    /// <summary>
    /// Reads a recording into the store: line 1 the recording's total time in seconds, then one
    /// scan a line, comma-separated integers, every scan as long (at most 14000 points); scans past
    /// MAX_SCANS are left out. False, with no scans in the store, when the file can't be read or
    /// holds anything else.
    /// </summary>
    public static bool LoadRecording(string strPath, ref int iTotalTimeInSecs)
    {
      // Touching Instance runs the constructor on first use, which allocates ListOfCurrentScans;
      // without it the Clear below would act on a null list.
      Playback oStore = Instance;
      // Cleared before parsing, so any failure below leaves an empty store rather than the
      // previous recording.
      ListOfCurrentScans.Clear();
      try {
        string[] astrLines = File.ReadAllLines(strPath);
        int iTotalTime = int.Parse(astrLines[0]);
        // Scans are gathered here first and only copied to the store once the whole file has
        // passed its checks.
        ArrayList aoScans = new ArrayList();
        // The first line holds the total time, so scans start at index 1. Blank lines are skipped
        // and not counted toward MAX_SCANS.
        for (int i=1; i<astrLines.Length && aoScans.Count<MAX_SCANS; i++) {
          if (astrLines[i].Trim().Length == 0) continue;
          int[] aiScan = Array.ConvertAll(astrLines[i].Split(','), int.Parse);
          // Every scan must match the first scan's length: a 100-value scan followed by a 99-value
          // one makes the whole load return false.
          if (aiScan.Length > 14000 || (aoScans.Count > 0 && aiScan.Length != ((int[])aoScans[0]).Length)) return false;
          aoScans.Add(aiScan);
        }
        // A file holding only the time line, or only blank lines after it, is rejected.
        if (aoScans.Count == 0) return false;
        ListOfCurrentScans.AddRange(aoScans);
        PointsPerScan = ((int[])aoScans[0]).Length;
        // The caller's time value is only written on success.
        iTotalTimeInSecs = iTotalTime;
        return true;
      }
      catch (Exception) {
        // Any read or parse error, such as a missing file or a non-numeric field, ends here.
        return false;
      }
    }

    /// <summary>
    /// Copies references to the loaded scans, in order, into the fixed MAX_SCANS buffer. Slots past
    /// the current scan count are not touched here, so callers take the count from
    /// ListOfCurrentScans.
    /// </summary>
    public static object[] GetAllScans()
    {
      int count = 0;
      foreach (int[] rowScan in ListOfCurrentScans) {
        m_aoAllScans[count] = (int[])rowScan;
        count++;
      }
      return m_aoAllScans;
    }

    /// <summary>
    /// The helper returns a column count and, through ref, a group size k. When k is 1 the rows are
    /// shared unchanged. Otherwise each row is replaced by the averages of consecutive groups of k
    /// points, and then the chart is built.
    /// </summary>
    public static bool CreateCurrentScansForHeatmap(Playback_SpectrumHeatmap2 oContourMap)
    {
      int j=0;
      int k = 0;
      int nCols = 0;
      int avg   = 0;

      //Create a new array list using just the average of k elements.
      ListOfCurrentScansForHeatmap.Clear();

      //Set k=1 if count of target columns has the same value as available samples
      nCols = CalvaTro.Helpers.SuggestedCountTargetCols(ref k);
      if (1 == k) {
        ListOfCurrentScansForHeatmap.AddRange(ListOfCurrentScans);
        oContourMap.CountTargetCols = PointsPerScan;
        oContourMap.CreateChart();
        return true;
      }

      int[] aiRowScanAvg   = new int[PointsPerScan / k];
      int[] aiElemsForAvg  = new int[k];

      //Averaging groups of k elements
      // 
      nCols = 0;
      foreach (int[] rowScan in ListOfCurrentScans) {
        nCols = 0;
        // A fresh array per scan is needed because each row is added to the heatmap list by
        // reference.
        aiRowScanAvg = new int[PointsPerScan / k];
        // i only advances while a full group of k still fits, so trailing points are dropped: with
        // 100 points and k = 3, groups start at 0, 3, ... 96, giving 33 averages and leaving point
        // 99 out.
        for (int i=0; i<(PointsPerScan-(k-1)); i+=k) {
          for (j=0; j<k; j++) {
            aiElemsForAvg[j] = rowScan[i+j];
          }
          avg = CalvaTro.Helpers.ComputeAverage(aiElemsForAvg);
          aiRowScanAvg[nCols++] = avg;
        }
        ListOfCurrentScansForHeatmap.Add((int[])aiRowScanAvg);
      }
      // CountTargetCols is set to the number of groups actually built in the last row, which
      // matches the value used to size each row.
      oContourMap.CountTargetCols = nCols;
      oContourMap.CreateChart();
      return true;
    }

    public static bool ComputeMaxHoldSignalStrengths()
    {
      // With no scans loaded, every entry stays at the baseline; entries past PointsPerScan always
      // do.
      for (int i=0; i<14000; i++) MaxHoldSignalStrengths[i] = DataGlobals.MIN_BASELINE_THRESHOLD;

      foreach (int[] iRow in ListOfCurrentScans) {
        for (int j=0; j<PointsPerScan; j++) {
          if (iRow[j] > MaxHoldSignalStrengths[j]) MaxHoldSignalStrengths[j] = iRow[j];
        }
      }
      return true;
    }

    /// <summary>
    /// Copies the scan at zero-based position iWhichRow after resetting the buffer to the baseline.
    /// An index outside the list returns false and leaves the buffer at baseline.
    /// </summary>
    public static bool ComputeRawSignalStrengths(int iWhichRow)
    {
      for (int i=0; i<14000; i++) RawSignalStrengths[i] = DataGlobals.MIN_BASELINE_THRESHOLD;
      int g = 0;

      foreach (int[] iRow in ListOfCurrentScans) {
        if (g == iWhichRow) {
          for (int j=0; j<PointsPerScan; j++) {
            RawSignalStrengths[j] =  iRow[j];
          }
          return true;
        }
        g++;
      }
      return false;
   }

    public static bool ComputeScannedFrequencies()
    {
      // Only the first PointsPerScan entries get frequencies; the rest stay 0.
      for (int i=0; i<14000; i++) SpectrumTrace_ScannedFrequencies[i] = 0;
      // The span is cast to int before dividing, so the step is a whole number: with the
      // constructor's default band and 100 points, a span of about 99,000,000 gives a step of
      // 990,000.
      int iStepFrequency = (int)(SpectrumTrace_EndFrequency - SpectrumTrace_StartFrequency) / PointsPerScan;

      SpectrumTrace_ScannedFrequencies[0] = SpectrumTrace_StartFrequency;
      for (int i=1; i<PointsPerScan; i++) {
        SpectrumTrace_ScannedFrequencies[i] = SpectrumTrace_ScannedFrequencies[i-1] + iStepFrequency;
      }
      return true;
    }
  }
}

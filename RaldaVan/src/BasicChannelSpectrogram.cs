/*
 * Renders a 3D surface of signal strength per Wi-Fi channel over recent sweeps, with one subset
 * per channel and one point per sweep. The constructor sets the labels and calls CreateChart.
 * CreateChart runs the base setup and saves the chart configuration to m_MemoryStream.
 * UpdateData_Test and UpdateData_Zero each reload that stream, fill CircQData with sweep
 * snapshots, flatten them into MyXData, MyYData and MyZData, push those arrays to the chart, apply
 * the Y maximum and save the stream again, so CreateChart must run before either one.
 * UpdateData_Zero2 and UpdateData_Zero3 write their own arrays directly, without the stream or the
 * queue.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;
using System.IO;
using System.Data;

using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;

using CalvaTro;

namespace RaldaVan
{
    public class BasicChannelSpectrogram : MyPe3do {

        // Chart property identifiers for the data arrays
        private const int PROP_XDATA = 2135;
        private const int PROP_YDATA = 2140;
        private const int PROP_ZDATA = 2900;

        /// <summary>
        /// Casting DateTime.Now.Ticks (a long) to int keeps only its low 32 bits in an unchecked
        /// context, so the seed still differs from run to run; it drives the noise in
        /// UpdateData_Test.
        /// </summary>
        protected System.Random Rand_Num = new System.Random((int)DateTime.Now.Ticks);
        /// <summary>
        /// Phase of the sine used for synthetic data: at 1 the term sin(1 * 0.075) * 30 adds about
        /// 2.25 to the base of 50.
        /// </summary>
        protected int m_nSinCounter = 1;

        public BasicChannelSpectrogram() {
            // Chart Setup Parameters
            BRAVATIX_ChartTitle = "BasicChannelSpectrogram -- Title";
            BRAVATIX_ChartSubtitle = "BasicChannelSpectrogram -- SubTitle";

            // The subset count is the channel count and the point count is MAX_SWEEPS because the
            // update loops index the flat arrays with these two constants, not with PeData.Subsets
            // and PeData.Points.
            BRAVATIX_NSubsets = CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X;
            BRAVATIX_NDataPoints = MyPe3do.MAX_SWEEPS;
            BRAVATIX_XAxisLabel = "Sweep";
            BRAVATIX_YAxisLabel = "Signal Strength (dBm)";
            BRAVATIX_ZAxisLabel = "Channel";

            MinYCoordinate = 0;
            // -1 is the sentinel for no manual maximum: the update methods compare
            // m_dMaxYCoordinate with -1 and then leave Y scaling automatic.
            MaxYCoordinate = -1;

            m_oListSubsetLabels = new System.Collections.ArrayList();
            SubsetLabels.Clear();
            for (int i = 0; i < BRAVATIX_NSubsets; ++i)
            {
                // Channels are labelled from 1, matching the Z value ch + 1 written by the update
                // loops.
                SubsetLabels.Add((i + 1).ToString());
            }

            m_oListPointLabels = new System.Collections.ArrayList();
            PointLabels.Clear();
            // Labels run from the oldest sweep to the newest: point 0 gets MAX_SWEEPS and the last
            // point gets 1, because the update loops place sample k at point MAX_SWEEPS - 1 - k.
            // Only multiples of 5 get text. With 20 points the labels read -20, four blanks, -15,
            // and so on down to -5, followed by four blanks.
            for (int i = BRAVATIX_NDataPoints; i >= 1; --i)
            {
                if (i % 5 == 0)
                {
                    PointLabels.Add("-" + (i).ToString());
                }
                else
                {
                    PointLabels.Add("");
                }
            }

            // CreateChart saves the configuration stream that the update methods reload; until it
            // exists they return false.
            CreateChart();
        }

        // UpdateData_Test
        public override bool UpdateData_Test()
        {
            // Generates one synthetic snapshot on top of a zeroed history. Returns false when
            // there is no queue, the control is disposed, no saved configuration exists, or an
            // exception escapes. A failure in the final redraw on its own is logged, and the
            // method still returns true.
            if(CircQData == null)
            {
                return false;
            }

            CircQData.Reset();
            // UpdateData_Zero(0) resets the queue itself, refills it with PeData.Points all-zero
            // rows and redraws. The snapshot added below therefore joins a zero history instead of
            // the state left by earlier calls.
            UpdateData_Zero(0);

            try
            {
                if (IsDisposed == true)
                {
                    return false;
                }

                // Load Chart Config
                if (m_MemoryStream != null)
                {
                    // Reloading the saved configuration first makes the data and scale set below
                    // apply to the stored chart state. The stream is saved again at the end, so
                    // the next call starts from this call's result.
                    PeFunction.LoadObjectFromStream(m_MemoryStream);
                    m_MemoryStream.Flush();
                }
                else
                {
                    return false;
                }

                // Restore Scrollbar State
                this.PeUserInterface.Scrollbar.ViewingHeight = ViewingHeight;
                // These view settings are applied after the reload, so they take the values of the
                // control's ViewingHeight and DegreeOfRotation rather than any values held in the
                // stream.
                this.PeUserInterface.Scrollbar.DegreeOfRotation = DegreeOfRotation;
                this.PeUserInterface.Scrollbar.HorzScrollBar = true;
                this.PeUserInterface.Scrollbar.VertScrollBar = true;

                // My Variables
                float[] curSnapShot = new float[PeData.Subsets];
                float[] tmpData;
                Array samples;

                // Get Current Snapshot
                for (int s = 0; s < PeData.Subsets; ++s)
                {
                    // Each value is 50 + 30*sin(phase*0.075) + 15*r with r in [0,1), so every
                    // channel lies between 20 and 95; at phase 1 the range is about 52.25 to
                    // 67.25. All channels share the sine term and differ only by noise.
                    curSnapShot[s] = (float)(50 + Math.Sin(m_nSinCounter * 0.075) * 30 + Rand_Num.NextDouble() * 15);
                }

                // Add to Queue
                CircQData.Add(curSnapShot);

                // Get Previous Snapshots
                tmpData = new float[CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X];

                // The order of samples is whatever CircQData.GetSamplesInOrder returns; the loop
                // below consumes it position by position.
                samples = CircQData.GetSamplesInOrder(); // create new array based on tmp2dArray for processing
                ((float[])samples.GetValue(0)).CopyTo(tmpData, 0);

                // Move Previous Snapshots into Graph
                for (int sweep = 0; sweep < MyPe3do.MAX_SWEEPS; ++sweep)
                {
                    // A null slot ends the copy, so points for later sweeps keep whatever values
                    // MyXData, MyYData and MyZData already hold.
                    if (samples.GetValue(sweep) == null)
                    {
                        break;
                    }

                    ((float[])samples.GetValue(sweep)).CopyTo(tmpData, 0);

                    for (int ch = 0; ch < CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X; ++ch)
                    {
                        int newSweep = MyPe3do.MAX_SWEEPS - 1 - sweep;
                        // The flat layout is subset-major: channel ch owns the block starting at
                        // ch * MAX_SWEEPS, and sample k goes to point MAX_SWEEPS - 1 - k, which
                        // reverses the order. With MAX_SWEEPS of 100, channel 2 and sample 0 give
                        // index 2*100 + 99 = 299.
                        int i = ch * MyPe3do.MAX_SWEEPS + newSweep;

                        // X keeps the sample position k + 1 even though the point index is
                        // reversed; Z carries the 1-based channel number.
                        MyXData[i] = sweep + 1;
                        MyZData[i] = ch + 1;
                        MyYData[i] = (float)tmpData[ch];
                    }
                }

                // PEv Set Data
                Api.PEvset(PeSpecial.HObject, PROP_XDATA, MyXData, PeData.Subsets * PeData.Points);
                // The count Subsets * Points must not exceed the length of MyXData, MyYData or
                // MyZData, since all three arrays are passed with it.
                Api.PEvset(PeSpecial.HObject, PROP_YDATA, MyYData, PeData.Subsets * PeData.Points);
                Api.PEvset(PeSpecial.HObject, PROP_ZDATA, MyZData, PeData.Subsets * PeData.Points); // must be dynamically allocated, same as X and Y pointers

                // Notify Chart About Max Value
                if (m_dMaxYCoordinate != -1)
                {
                    // ManualScaleControl.Max fixes only the top of the Y axis at the requested
                    // value; the bottom stays automatic.
                    this.PeGrid.Configure.ManualScaleControlY = ManualScaleControl.Max;
                    this.PeGrid.Configure.ManualMaxY = m_dMaxYCoordinate;
                }
                else
                {
                    this.PeGrid.Configure.ManualScaleControlY = ManualScaleControl.None;
                }

                // Save Latest Stream
                m_MemoryStream = PeFunction.SaveObjectToStream();

                // Refresh
                try
                {
                    // Redraw failures are logged but do not change the return value, since the
                    // data and configuration are already stored by this point.
                    this.PeFunction.ReinitializeResetImage();
                }
                catch (System.Exception e)
                {
                    DataGlobals.DbgView_PrintFileAndLineNumber("");
                    DataGlobals.DbgView_Exception(e.Message.ToString());
                }      
            }
            catch (System.Exception e)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(e.Message.ToString());
                // Any other exception is logged and reported as false, including a failed cast of
                // a queue sample to float[].
                return false;
            }

            return true;
        }

        // UpdateData_Zero
        public override bool UpdateData_Zero(int iWhichMode)
        {
            // Rebuilds the history as PeData.Points rows and redraws, following the same load,
            // fill, push and save sequence as UpdateData_Test. With iWhichMode 0 every row is
            // zero. Any other mode fills each row with its row number before adding it, so before
            // the fourth Add the buffer holds 3 in every channel.
            if (CircQData == null)
            {
                return false;
            }

            CircQData.Reset();

            try
            {
                if (IsDisposed == true)
                {
                    return false;
                }

                // Load Chart Config
                if (m_MemoryStream != null)
                {
                    PeFunction.LoadObjectFromStream(m_MemoryStream);
                    m_MemoryStream.Flush();
                }
                else
                {
                    return false;
                }

                // Restore Scrollbar State
                this.PeUserInterface.Scrollbar.ViewingHeight = ViewingHeight;
                this.PeUserInterface.Scrollbar.DegreeOfRotation = DegreeOfRotation;
                this.PeUserInterface.Scrollbar.HorzScrollBar = true;
                this.PeUserInterface.Scrollbar.VertScrollBar = true;

                // My Variables
                float[] tmpValues1 = new float[PeData.Subsets];
                float[] tmpData;
                Array samples;

                // Reset Previous Values
                for (int i = 0; i < PeData.Points; i++)
                {
                    for (int j = 0; j < PeData.Subsets; j++)
                    {
                        // entire history
                        if (iWhichMode == 0)
                        {
                            tmpValues1[j] = 0;
                        }
                        // partial history
                        else 
                        {
                            tmpValues1[j] = i;
                        }
                    }

                    // The same tmpValues1 array is passed to every Add call; its contents are
                    // rewritten before each one.
                    CircQData.Add(tmpValues1);
                }

                // Get Previous Snapshots
                tmpData = new float[PeData.Subsets];

                // The channel loop below reads COUNT_WIFICHANNELS_24X_5X entries from tmpData, so
                // PeData.Subsets must be at least that count.
                samples = CircQData.GetSamplesInOrder(); // create new array based on tmp2dArray for processing
                ((float[])samples.GetValue(0)).CopyTo(tmpData, 0);

                // Move Previous Snapshots into Graph
                for (int sweep = 0; sweep < MyPe3do.MAX_SWEEPS; ++sweep)
                {
                    if (samples.GetValue(sweep) == null)
                    {
                        break;
                    }

                    ((float[])samples.GetValue(sweep)).CopyTo(tmpData, 0);

                    for (int ch = 0; ch < CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X; ++ch)
                    {
                        int newSweep = MyPe3do.MAX_SWEEPS - 1 - sweep;
                        // This uses the same reversed, subset-major placement as UpdateData_Test.
                        int i = ch * MyPe3do.MAX_SWEEPS + newSweep;

                        MyXData[i] = sweep + 1;
                        MyZData[i] = ch + 1;
                        MyYData[i] = (float)tmpData[ch];
                    }
                }

                // PEv Set Data
                Api.PEvset(PeSpecial.HObject, PROP_XDATA, MyXData, PeData.Subsets * PeData.Points);
                Api.PEvset(PeSpecial.HObject, PROP_YDATA, MyYData, PeData.Subsets * PeData.Points);
                Api.PEvset(PeSpecial.HObject, PROP_ZDATA, MyZData, PeData.Subsets * PeData.Points); // must be dynamically allocated, same as X and Y pointers

                // Notify Chart About Max Value
                if (m_dMaxYCoordinate != -1)
                {
                    this.PeGrid.Configure.ManualScaleControlY = ManualScaleControl.Max;
                    this.PeGrid.Configure.ManualMaxY = m_dMaxYCoordinate;
                }
                else
                {
                    this.PeGrid.Configure.ManualScaleControlY = ManualScaleControl.None;
                }

                // Save Latest Stream
                m_MemoryStream = PeFunction.SaveObjectToStream();

                // Refresh
                try
                {
                    this.PeFunction.ReinitializeResetImage();
                }
                catch (System.Exception e)
                {
                    DataGlobals.DbgView_PrintFileAndLineNumber("");
                    DataGlobals.DbgView_Exception(e.Message.ToString());
                }               
            }
            catch (System.Exception e)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(e.Message.ToString());
                return false;
            }
            
            return true;
        }

        // UpdateData_Real
        public override bool UpdateData_Real()
		{
            // There is no live data source here, so the call leaves the chart unchanged and
            // reports success.
            return true;
		}

        public virtual bool UpdateData_Zero2()
        {
            // Plots a window of a 450 by 450 integer terrain grid instead of channel data. The
            // window covers rows 216 to 230 and columns 156 to 170 inclusive, so w = h = 15 and it
            // holds 225 cells.
            int xL = 216; // xMin value for rectangle to plot
            int xU = 230; // xMax value for rectangle to plot
            int yL = 156; // yMin value for rectangle to plot
            int yU = 170; // yMax value for rectangle to plot

            int w = xU - xL + 1;      // width must be positive
            int h = yU - yL + 1;      // height must be positive
            int ps_dynamic_size = w * h;

            // Holds the full grid in row-major order: the cell at row i, column j is at index i *
            // 450 + j.
            int[] ps_new_data_array = new int[450 * 450];

            // Load Terrain from Binary File
            FileStream fs = new FileStream("C:\\svn\\Nuts.Apps\\Solutions\\Build_All\\ZZZ_Test01\\bin\\Debug\\terrain.bin", FileMode.Open);
            BinaryReader br = new BinaryReader(fs);

            // Reads exactly 202,500 Int32 values. A shorter file makes BinaryReader.ReadInt32
            // throw EndOfStreamException, which this method does not catch.
            for (int r = 0; r <= (450 * 450) - 1; ++r)
            {
                ps_new_data_array[r] = br.ReadInt32();
            }

            fs.Close();

            float[] ps_dynamic_xdata = new float[ps_dynamic_size];   // X-Axis of chart
            float[] ps_dynamic_ydata = new float[ps_dynamic_size];     // Y-Values
            float[] ps_dynamic_zdata = new float[ps_dynamic_size];   // Z-Axis of chart

            int SubsetDex = 0;
            int PointDex = 0;
            bool fill_pt = false;

            for (int i = 0; i < 450; ++i)  //This is so the highest point is at xL,yL,new_data_array[yL*450+xL]
            {
                for (int j = 0; j < 450; ++j)
                {

                    fill_pt = false;

                    if (i >= xL && i <= xU && j >= yL && j <= yU)
                    {
                        fill_pt = true;

                        int dex = SubsetDex * w + PointDex;

                        // Columns become X and rows become Z, both 1-based. Y is the stored height
                        // scaled by 0.1, so a raw value of 1234 plots at 123.4.
                        ps_dynamic_xdata[dex] = (j + 1);        // <- plotting 1,2,3...
                        ps_dynamic_zdata[dex] = (i + 1);
                        
                        // formula must be adjusted per chart appearance
                        ps_dynamic_ydata[dex] = (float)(ps_new_data_array[i * 450 + j] * 0.1);
                    }

                    if (fill_pt == true)
                    {
                        ++PointDex;
                    }
                }

                if (fill_pt == true)
                {
                    ++SubsetDex;
                }
            }

            // The chart dimensions are set to the window size so that Subsets * Points equals
            // ps_dynamic_size, the count passed to PEvset below.
            PeData.Subsets = w;
            PeData.Points = h;

            Api.PEvset(PeSpecial.HObject, PROP_XDATA, ps_dynamic_xdata, ps_dynamic_size);
            Api.PEvset(PeSpecial.HObject, PROP_YDATA, ps_dynamic_ydata, ps_dynamic_size);
            Api.PEvset(PeSpecial.HObject, PROP_ZDATA, ps_dynamic_zdata, ps_dynamic_size);

            return true;
        }

        public virtual bool UpdateData_Zero3()
        {
            // Writes a fixed test surface directly, without the stream or the queue. Sweeps stay
            // in natural order rather than reversed, and each channel's height equals its 0-based
            // index, so channel 1 is flat at 0 and channel 5 at 4. The loops run to MAX_SWEEPS and
            // the channel count, so PeData.Subsets * PeData.Points must cover both.
            float[] ps_dynamic_xdata = new float[(PeData.Subsets * PeData.Points)];   // X-Axis of chart
            float[] ps_dynamic_ydata = new float[(PeData.Subsets * PeData.Points)];     // Y-Values
            float[] ps_dynamic_zdata = new float[(PeData.Subsets * PeData.Points)];   // Z-Axis of chart

            for (int sweep = 0; sweep < MyPe3do.MAX_SWEEPS; ++sweep)
            {
                for (int ch = 0; ch < CalvaTro.IsmBand.COUNT_WIFICHANNELS_24X_5X; ++ch)
                {
                    int i = ch * MyPe3do.MAX_SWEEPS + sweep;

                    ps_dynamic_xdata[i] = sweep + 1;
                    ps_dynamic_zdata[i] = ch + 1;
                    ps_dynamic_ydata[i] = (float)ch;
                }
            }

            Api.PEvset(PeSpecial.HObject, PROP_XDATA, ps_dynamic_xdata, PeData.Subsets * PeData.Points);
            Api.PEvset(PeSpecial.HObject, PROP_YDATA, ps_dynamic_ydata, PeData.Subsets * PeData.Points);
            Api.PEvset(PeSpecial.HObject, PROP_ZDATA, ps_dynamic_zdata, PeData.Subsets * PeData.Points);

            return true;
        }
        
        public void CreateChart()
        {
            // A disposed control returns without touching m_MemoryStream. Otherwise the
            // configuration is saved right after the base setup, and that stream is the baseline
            // every stream-based update reloads.
            if (IsDisposed == true)
            {
                return;
            }

            // Common Code in Base Class
            CreateChartCommon_I();

            // Save Chart Config Into Stream
            m_MemoryStream = PeFunction.SaveObjectToStream();

            // Setup Rendering
            try
            {
                // I need to do this to the chart or scroll is off the 1st time
                //
                this.PeFunction.ReinitializeResetImage();
            }
            catch (System.Exception e)
            {
                DataGlobals.DbgView_PrintFileAndLineNumber("");
                DataGlobals.DbgView_Exception(e.Message.ToString());
            }
        }
    }
}

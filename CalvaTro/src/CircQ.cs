/*
 * Keeps a fixed-capacity ring of float-array samples. Add copies each array into the next slot and
 * overwrites the oldest once the ring is full. Readers get copies through one shared shadow array,
 * in storage order or newest first, so each read overwrites what the previous read returned.
 */
using System;
using System.Collections.Generic;

namespace CalvaTro
{
    #region Circular-Queue-for-Samples

    [Serializable]
    public class CircQ
    {
	public const int MAX_SWEEPS  = 1000;

	/// <summary>
	/// Raising the capacity grows all three arrays. Lowering it keeps their lengths and leaves the
	/// count and write position as they are.
	/// </summary>
	public int MaxSamples
	{
	    get { return m_iMaxSamples; }
	    set
	    {
		m_iMaxSamples = value;
		if (value > m_aoSamples.Length)
		{
		    Array.Resize(ref m_aoSamples, value);
		    Array.Resize(ref m_aoShadow, value);
		    Array.Resize(ref m_aoSamples_In_Order, value);
		}
	    }
	}

	/// <summary>
	/// m_iNextPos is the slot the next Add writes. m_iCount is how many slots hold samples and
	/// never exceeds the capacity.
	/// </summary>
	private int m_iMaxSamples = MAX_SWEEPS;
	private int m_iCount = 0;
	private int m_iNextPos = 0;
	private object[] m_aoSamples;
	private object[] m_aoShadow;
	private object[] m_aoSamples_In_Order;


	public CircQ()
	{
	    m_iMaxSamples = MAX_SWEEPS;
	    m_iCount = 0;
	    m_iNextPos = 0;

	    m_aoSamples = new object [MAX_SWEEPS];
	    m_aoShadow  = new object [MAX_SWEEPS];

	    m_aoSamples_In_Order = new object [MAX_SWEEPS];

	    Reset();
	}

	public CircQ(Int32 iMaxElems)
	{
	    m_iMaxSamples = iMaxElems;
	    m_iCount = 0;
	    m_iNextPos = 0;

	    m_aoSamples = new object [m_iMaxSamples];
	    m_aoShadow  = new object [m_iMaxSamples];

	    m_aoSamples_In_Order = new object [m_iMaxSamples];

	    Reset();
	}

	public void  Reset()
	{
	    m_iCount = 0;
	    m_iNextPos = 0;

	    for (Int32 x=0; x<m_iMaxSamples; x++)
	    {
		m_aoSamples[x] = null;
		m_aoShadow[x]  = null;
		m_aoSamples_In_Order[x] = null;
	    }
	}

  // For debugging...
	public void SanityCheck()
	{
	    return;
	}

	public void  Add(float[] newobj)
	{
	    if ((m_aoSamples == null) || (m_aoShadow == null))
	    {
		return;
	    }

	    // A fresh shadow slot of matching length is allocated so later reads can copy into it
	    // directly.
	    m_aoSamples[m_iNextPos] = new float [newobj.Length];
	    m_aoShadow[m_iNextPos]  = new float [newobj.Length];

	    if (m_aoSamples[m_iNextPos] == null)
	    {
		return;
	    }

	    newobj.CopyTo ((float[])m_aoSamples[m_iNextPos], 0);

	    SanityCheck();
	    m_iNextPos++;

	    // Until the first wrap, positions run 0,1,2..., so the count equals the number of adds.
	    // For example, with capacity 3 the third Add moves the position to 3, which the next check
	    // wraps to 0 while pinning the count at 3.
	    if (m_iCount < m_iMaxSamples)
	    {
		m_iCount = m_iNextPos;
	    }

	    if (m_iNextPos >= m_iMaxSamples)
	    {
		m_iNextPos = 0;
		m_iCount = m_iMaxSamples;
	    }

	    SanityCheck();
	}

      // Get all elements so far; they are not sorted in any way
	public object[] GetSamples()
	{
	    int iElems;

	    SanityCheck();

	    iElems = GetCount();

	    // Copies slots 0 to count-1 in storage order, so after a wrap index 0 is not the oldest
	    // sample.
	    for (int i=0; i<iElems; i++)
	    {
		if (((float[])m_aoShadow[i]).Length != ((float[])m_aoSamples[i]).Length)
		{
		    m_aoShadow[i] = new float [((float[])m_aoSamples[i]).Length];
		}

		((float[])m_aoSamples[i]).CopyTo ((float[])m_aoShadow[i], 0);
	    }

	    return  m_aoShadow;
	}

      // Get how many elements so far
	public int GetCount()
	{
	    SanityCheck();

	    return  m_iCount;
	}

      // Get all elements so far, newest first
	public object[] GetSamplesInOrder()
	{
	    SanityCheck();
	    try
	    {
		int iElems = GetCount();
		int i, j;

		// Walks backwards from the newest slot and wraps to the end. With capacity 4 after adds A
		// to F, the slots hold E,F,C,D and the next position is 2, so j runs 1,0,3,2 and yields
		// F,E,D,C.
		j = m_iNextPos-1;

		for (i=0; i<iElems; i++)
		{
		    if (j < 0)
		    {
			j = m_iMaxSamples-1;
		    }

		    m_aoSamples_In_Order[i] = m_aoSamples[j];
		    j--;
		}

		for (i=0; i<iElems; i++)
		{
		    // A shadow slot is replaced when its length differs from the sweep, because sweep
		    // lengths can differ.
		    if (((float[])m_aoShadow[i]).Length != ((float[])m_aoSamples_In_Order[i]).Length)
		    {
			m_aoShadow[i] = new float [((float[])m_aoSamples_In_Order[i]).Length];
		    }

		    ((float[])m_aoSamples_In_Order[i]).CopyTo ((float[])m_aoShadow[i], 0);
		}
	    }
	    catch (Exception except)
	    {
		// Any exception is logged, and the shadow array is still returned, possibly only partly
		// refreshed.
		DataGlobals.DbgView_PrintFileAndLineNumber("");
		DataGlobals.DbgView_Exception(except.Message.ToString());
	    }

	    SanityCheck();

	    return  m_aoShadow;
	}
    }
    #endregion

}

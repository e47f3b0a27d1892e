using System;
using System.Collections.Generic;
using System.Linq;

namespace CalvaTro
{
	/// <remarks>
	/// This stores a unique set of Int64 elements.
	/// </remarks>
    public class MyIntDictionary
    {
		#region ======= PRIVATE PROPS    ==========================================

		/// <summary>
		/// Each key is a stored value, and its bool is the reserved flag passed to Add. The keys
		/// form a set, so no value appears twice.
		/// </summary>
		private SortableDictionary<Int64, bool> m_Elems;
		private Int64 [] m_ai64UnsortedVals;
		private Int64 [] m_ai64SortedVals;

		#endregion

		#region ======= GENERAL METHODS  ==========================================

		/// <remarks>
		/// Constructor.
		/// </remarks>
		public MyIntDictionary()
		{
			m_Elems = new SortableDictionary<Int64, bool>();

			//initialize array:
			m_Elems.Clear();
		}

		//===============

		public void Clear()
		{
			m_Elems.Clear();
		}

		//===============

		public void Sort(bool bAscending)
		{
			// SortByKey clears the dictionary and re-adds every entry in key order. Only the later
			// key enumeration depends on this.
			m_Elems.SortByKey(bAscending);
		}

		//===============

		/// <remarks>
		/// Adds a new dictionary element.
		/// </remarks>
		public void Add(Int64 ai64Val)
		{
			bool bDummy = false;
			// A duplicate is ignored, so a value that is already stored keeps its flag.
			if (!m_Elems.TryGetValue(ai64Val, out bDummy))
			{
				m_Elems.Add(ai64Val, false);
			}
		}
		//---------
		public void Add(Int64 ai64Val, bool bIsReservedFrequency)
		{
			bool bDummy = false;
			// If the value is already present, the stored reserved flag stays as it was and this
			// flag is dropped.
			if (!m_Elems.TryGetValue(ai64Val, out bDummy))
			{
				m_Elems.Add(ai64Val, bIsReservedFrequency);
			}
		}

		//===============

		/// <remarks>
		/// Returns the data in array format.
		/// Specifying bSorted as true will return the array of elements in ascending order.
		/// </remarks>
		public Int64 [] GetArray(bool bSorted)
		{
			if (bSorted)
			{
				// This sorts a copy in ascending order whatever order m_Elems holds, and a new
				// array is built on each call.
				m_ai64SortedVals = new Int64[m_Elems.Count];
				m_Elems.Keys.CopyTo(m_ai64SortedVals, 0);
				Array.Sort(m_ai64SortedVals);

				return m_ai64SortedVals;
			}

			//...else
			m_ai64UnsortedVals = new Int64[m_Elems.Count];
			m_Elems.Keys.CopyTo(m_ai64UnsortedVals, 0);

			return m_ai64UnsortedVals;
		}

		//===============

        /// <summary>
        /// Gets At
        /// </summary>
        /// <param name="iIndex"></param>
        /// <returns></returns>
		public Int64 GetAt(int iIndex)
		{
            // This walks the keys in enumeration order. It returns -1 when iIndex is negative or
            // not less than Count().
            int i = 0;
			foreach (Int64 key in m_Elems.Keys)
			{
                if (i == iIndex)
                {
                    return key;
                }

                i++;
			}

			//...else
			return -1;
		}

        //===============
        /// <summary>
        /// Gets Next and removes it from the list
        /// </summary>
        /// <returns></returns>
        public Int64 GetNextAndRemove()
        {
            //If empty
            if (Count() < 1)
            {
                return -1;
            }

            // The key is removed and returned at once, before the enumerator moves on, since
            // moving on after a change would throw.
            foreach (Int64 key in m_Elems.Keys)
            {
                m_Elems.Remove(key);
                return key;
            }

            //...else
            return -1;
        }
		//===============

		/// <remarks>
		/// Returns true if ai64Candidate is present.
		/// </remarks>
		public bool Lookup(Int64 ai64Candidate)
		{
			bool bDummy = false;
			if (m_Elems.TryGetValue(ai64Candidate, out bDummy))
			{
				return true;
			}

			//...else
			return false;

		}

		//===============

		/// <remarks>
		/// Removes an element.  It returns true if the element is present
		/// before removing it.
		/// </remarks>
		public bool Remove(Int64 ai64Val)
		{
			bool bDummy = false;
			if (m_Elems.TryGetValue(ai64Val, out bDummy))
			{
				m_Elems.Remove(ai64Val);
				return true;
			}

			//...else
			return false;
		}

		//===============

		public int Count()
		{
			return m_Elems.Count;
		}

		//===============

		public bool ExistsBetween(Int64 i64Val1, Int64 i64Val2)
		{
			// Both bounds are inclusive. If i64Val1 > i64Val2, no key can match.
			foreach (Int64 key in m_Elems.Keys)
			{
				if (key >= i64Val1 && key <= i64Val2)
				{
					return true;
				}
			}

			//...else
			return false;
		}

		//===============

		public Int64 NextGreaterThanOrEqual(Int64 i64Val)
		{
			// After the ascending rebuild, the first match in enumeration order is taken as the
			// smallest key >= i64Val. If there is none, -1 is returned.
			Sort(true);
			foreach (Int64 key in m_Elems.Keys)
			{
				if (key >= i64Val)
				{
					return key;
				}
			}

			//...else
			return -1;
		}

		//===============

		public bool IsReservedFrequency(Int64 i64FreqHz)
		{
			// This checks the global list, not the per-entry flag stored in m_Elems.
			if (DataGlobals.ReservedFrequencies.Count < 1)
			{
				return false;
			}

			foreach (ReservedFreq rf in DataGlobals.ReservedFrequencies)
			{
				if (rf.i64FreqHz == i64FreqHz)
				{
					return true;
				}
			}

			//...else
			return false;
		}

		//===============

		public int RemoveWithin(Int64 i64Key, Int64 i64Within)
		{
			int iNumRemoved = 0;

			// Matches are gathered first and removed after the loop, because removing during
			// enumeration would throw.
			List<Int64> sList = new List<Int64>();
			bool bIsReserved = false;

			// Reserved entries are never removed. The window is open at both ends. With i64Key 100
			// and i64Within 10, keys 91 to 109 go and 90 and 110 stay. If i64Within <= 0, only an
			// exact match goes.
			foreach (Int64 key in m_Elems.Keys)
			{
				// if we are not removing frequencies that are reserved
				// but this one is close to the key frequency
				bIsReserved = m_Elems[key];

				if (!bIsReserved)
				{
					if (key == i64Key)
					{
						sList.Add(key);
					}
					else if (key < i64Key)
					{
						if ((key + i64Within) > i64Key)
						{
							sList.Add(key);
						}
					}
					else if (key > i64Key)
					{
						if ((i64Key + i64Within) > key)
						{
							sList.Add(key);
						}
					}
				} 
			}

			foreach (Int64 key in sList)
			{
				m_Elems.Remove(key);
				++iNumRemoved;
			}

			return iNumRemoved;
		}

		//===============

		public int RemoveRegion(Int64 i64StartVal, Int64 i64EndVal)
		{
			int iNumRemoved = 0;
			Sort(true);

			List<Int64> sList = new List<Int64>();
			foreach (Int64 key in m_Elems.Keys)
			{
				// Both ends are inclusive, so 100 to 200 also removes 100 and 200.
				if (key >= i64StartVal && key <= i64EndVal)
				{
					sList.Add(key);
				}
			}

			foreach (Int64 key in sList)
			{
				m_Elems.Remove(key);
				++iNumRemoved;
			}

			return iNumRemoved;
		}

		//===============

		public int RemoveLessThanOrEqual(Int64 i64Val)
		{
			int iNumRemoved = 0;
			Sort(true);

			List<Int64> sList = new List<Int64>();
			foreach (Int64 key in m_Elems.Keys)
			{
				// Keys equal to i64Val are removed as well.
				if (key <= i64Val)
				{
					sList.Add(key);
				}
			}

			foreach (Int64 key in sList)
			{
				m_Elems.Remove(key);
				++iNumRemoved;
			}

			return iNumRemoved;
		}

		#endregion

		#region ======= PRIVATE METHODS  ==========================================


		#endregion
	}
}

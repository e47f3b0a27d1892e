using System;
using System.Collections.Generic;

namespace CalvaTro
{
	/// <remarks>
	/// This stores a unique set of string elements.
	/// </remarks>
    public class MyStringDictionary
    {
		#region ======= PRIVATE PROPS    ==========================================

		/// <summary>
		/// Only the key carries data.
		/// </summary>
		private Dictionary<String, bool> m_Elems;
		private string[] m_astrKeys;

		#endregion

		#region ======= GENERAL METHODS  ==========================================

		/// <remarks>
		/// Constructor.
		/// </remarks>
		public MyStringDictionary()
		{
			m_Elems = new Dictionary<String, bool>();

			//initialize array:
			m_Elems.Clear();
		}
		//===============

		public void Clear()
		{
			m_Elems.Clear();
		}

		//===============

		/// <remarks>
		/// Adds a new dictionary element.
		/// </remarks>
		public void Add(String strKey)
		{
			// When the key is absent, TryGetValue resets bDummy to false, so false is what gets
			// stored.
			bool bDummy = true;
			// Keys use the default string comparer, so matching is ordinal and case-sensitive. A
			// null key throws.
			if (!m_Elems.TryGetValue(strKey, out bDummy))
			{
				m_Elems.Add(strKey, bDummy);
			}
		}

		//===============

		/// <remarks>
		/// Returns true if strKey is present.
		/// </remarks>
		public bool Lookup(String strKey)
		{
			bool bDummy = true;
			if (m_Elems.TryGetValue(strKey, out bDummy))
			{
				return true;
			}

			//...else
			return false;

		}

		//===============

		/// <remarks>
		/// Removes an element.
		/// </remarks>
		public void Remove(String strKey)
		{
			bool bDummy = true;
			if (m_Elems.TryGetValue(strKey, out bDummy))
			{
				m_Elems.Remove(strKey);
			}
		}

		//===============

		public int Count()
		{
			return m_Elems.Count;
		}

		//===============

		/// <remarks>
		/// Returns the data in array format.
		/// </remarks>
		public string [] GetArray()
		{
			// A new array is built on each call, in the dictionary's enumeration order.
			m_astrKeys = new string[m_Elems.Count];
			m_Elems.Keys.CopyTo(m_astrKeys, 0);

			return m_astrKeys;
		}

		#endregion

		#region ======= PRIVATE METHODS  ==========================================


		#endregion
	}
}

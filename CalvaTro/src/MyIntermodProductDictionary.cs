/*
 * Holds intermod products, each a record of a type plus up to three source frequencies, a
 * candidate, a victim frequency, the product and a delta, in a dictionary keyed by an int the
 * caller chooses. A new product starts with every number at -1 and the type unknown, and Reset
 * returns it to that state so one object can be reused. Add keeps the first product stored under a
 * key and ignores later ones with the same key. GetArray hands out the stored products as a fresh
 * array.
 */
using System;
using System.Collections.Generic;

namespace CalvaTro
{
	/// <remarks>
	/// This defines an intermod product.
	/// </remarks>
	public class IntermodProduct
	{
		public TypeOfIntermod m_eType = TypeOfIntermod.IMD_Unknown;

		public Int64 m_i64Candidate = -1;
		public Int64 m_i64f1 = -1;
		public Int64 m_i64f2 = -1;
		public Int64 m_i64f3 = -1;

		public Int64 m_i64VictimFreq = -1;
		public Int64 m_i64IntmodProduct = -1;
		public Int64 m_i64Delta = -1;

		//===============

		public IntermodProduct()
		{
			// Calling Reset here keeps a new object's state identical to that of a reset one.
			Reset();
		}

		//===============

		public void Reset()
		{
			m_eType = TypeOfIntermod.IMD_Unknown;

			m_i64Candidate = -1;
			m_i64f1 = -1;
			m_i64f2 = -1;
			m_i64f3 = -1;

			m_i64VictimFreq = -1;
			m_i64IntmodProduct = -1;
			m_i64Delta = -1;
		}
	}

	//======================================================================

	/// <remarks>
	/// This defines a dictionary of detected intermod products.
	/// </remarks>
	public class MyIntermodProductDictionary
	{
		#region ======= PRIVATE PROPS    ==========================================

		private Dictionary<int, IntermodProduct> m_Elems;
		private IntermodProduct [] m_aIntermodProducts;

		#endregion

		#region ======= GENERAL METHODS  ==========================================

		/// <remarks>
		/// Constructor.
		/// </remarks>
		public MyIntermodProductDictionary()
		{
			m_Elems = new Dictionary<int, IntermodProduct>();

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
		public void Add(int iKey, IntermodProduct oProd)
		{
			IntermodProduct oDummyProd = new IntermodProduct();
			if (!m_Elems.TryGetValue(iKey, out oDummyProd))
			{
				// If the key is already present, the stored product stays and oProd is dropped
				// with no error or return value.
				m_Elems.Add(iKey, oProd);
			}
		}

		//===============

		/// <remarks>
		/// Returns true if iKey is present.
		/// </remarks>
		public bool Lookup(int iKey)
		{
			IntermodProduct oDummyProd = new IntermodProduct();

			if (m_Elems.TryGetValue(iKey, out oDummyProd))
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
		public void Remove(int iKey)
		{
			IntermodProduct oDummyProd = new IntermodProduct();

			if (m_Elems.TryGetValue(iKey, out oDummyProd))
			{
				// Removing a key that is absent does nothing.
				m_Elems.Remove(iKey);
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
		public IntermodProduct [] GetArray()
		{
			// Each call builds a new array, but it holds references to the same product objects,
			// so changing an element changes the stored product.
			m_aIntermodProducts = new IntermodProduct[m_Elems.Count];
			m_Elems.Values.CopyTo(m_aIntermodProducts, 0);

			return m_aIntermodProducts;
		}

		#endregion

		#region ======= PRIVATE METHODS  ==========================================

		#endregion
	}
}

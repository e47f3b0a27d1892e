using System;
using System.Collections.Generic;

namespace CalvaTro
{
	/// <summary>
	/// Both type arguments must be comparable, because keys or values can serve as the sort key.
	/// Every sort rebuilds the whole dictionary.
	/// </summary>
	public class SortableDictionary<TKey, TValue> : Dictionary<TKey, TValue> where TKey : IComparable<TKey>
																			 where TValue : IComparable<TValue>
	{
		/// <summary>
		/// Sorts the entries of the dictionary by their keys using
		/// the Array.Sort method that takes a pair of generic Array objects.
		/// The order is specified by the ascending parameter.
		/// </summary>		
		public void SortByKey()
		{
			SortByKey(true);
		}
		public void SortByKey(bool ascending)
		{
			TKey[] keys;
			TValue[] values;

			keys = new TKey[this.Count];
			values = new TValue[this.Count];

			Keys.CopyTo(keys, 0);
			Values.CopyTo(values, 0);

			// Keys and values are sorted as paired arrays, so each value stays with its key.
			Array.Sort<TKey, TValue>(keys, values);

			if (ascending == false)
			{
				Array.Reverse(keys);
				Array.Reverse(values);
			}

			// Entries are re-added one by one in sorted order. The keys are already unique, so Add
			// cannot throw here.
			this.Clear();
			for (int i = 0; i < keys.Length; i++)
			{
				this.Add(keys[i], values[i]);
			}
		}

		/// <summary>
		/// Sorts the entries of the dictionary by their values using
		/// the Array.Sort method that takes a pair of generic Array objects.
		/// The order is specified by the ascending parameter.
		/// </summary>		
		public void SortByValue()
		{
			SortByValue(true);
		}
		public void SortByValue(bool ascending)
		{
			TKey[] keys;
			TValue[] values;

			keys = new TKey[this.Count];
			values = new TValue[this.Count];

			Keys.CopyTo(keys, 0);
			Values.CopyTo(values, 0);

			// Array.Sort is not stable, so keys with equal values may come back in any relative
			// order.
			Array.Sort<TValue, TKey>(values, keys);

			if (ascending == false)
			{
				Array.Reverse(keys);
				Array.Reverse(values);
			}

			this.Clear();
			for (int i = 0; i < keys.Length; i++)
			{
				this.Add(keys[i], values[i]);
			}
		}
	}
}

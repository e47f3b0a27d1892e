/*
 * Holds a peak's integer value and its frequency as a 64-bit integer, and orders peaks by value
 * through the non-generic IComparable interface.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Gigasoft.ProEssentials;
using Gigasoft.ProEssentials.Enums;

using CalvaTro;

namespace RaldaVan
{
    public class AnnotatedPeak : IComparable
	{
		private Int32		m_iValue;
        public Int32 Value
        {
            get { return m_iValue; }
            set { m_iValue = value; }
        }

        private Int64       m_i64Frequency;
        public Int64 Frequency
        {
            get { return m_i64Frequency; }
            set { m_i64Frequency = value; }
        }

        /// <summary>
        /// The comparison is reversed, so sorting puts larger values first: values 9, 3 and 5 sort
        /// as 9, 5, 3. obj must be an AnnotatedPeak, or the cast throws.
        /// </summary>
        int IComparable.CompareTo(Object obj) 
        {
            AnnotatedPeak other = (AnnotatedPeak)obj;
            if (m_iValue > other.m_iValue)
                return (-1);
            else if (m_iValue < other.m_iValue)
                return (1);
            else
                return 0;
        }
	}
}

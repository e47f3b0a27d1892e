using System;

namespace CalvaTro
{
    /// <summary>
    /// Rounding of values (e.g. frequencies in Hz) to a step.
    /// </summary>
    public static class Statistics
    {
        // Largest multiple of iStep not above i64Value
        public static Int64 RoundDown(Int64 i64Value, int iStep)
        {
            Int64 i64Rest = i64Value % iStep;
            return i64Rest < 0 ? i64Value - i64Rest - iStep : i64Value - i64Rest;
        }

        // Smallest multiple of iStep not below i64Value
        public static Int64 RoundUp(Int64 i64Value, int iStep)
        {
            Int64 i64Down = RoundDown(i64Value, iStep);
            return i64Down == i64Value ? i64Value : i64Down + iStep;
        }
    }
}

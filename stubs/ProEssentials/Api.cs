// Stand-in for the ProEssentials charting library (Gigasoft.ProEssentials.Api), which no registry here serves.
// PEvset/PEvsetEx write whole data arrays into the control that PeSpecial.HObject names.
using System;

namespace Gigasoft.ProEssentials
{
    public static class Api
    {
        // The property ids that PEvset/PEvsetEx understand (the one definition of these numbers).
        public static class EnumSetDataOption
        {
            public const int XDataEvery = 2135;
            public const int YDataEvery = 2140;
            public const int ZDataEvery = 2900;
            public const int AppendYData = 3276;
            public const int AppendPointLabelData = 3277;
            public const int AppendXData = 3659;
        }

        // Sets a property from data (float[], double[] or, for a point label, string); count is the
        // number of values, or for the append ids the number of points appended to each subset.
        public static void PEvset(int hObject, int nProperty, object data, int nCount)
        {
            PeControl oControl = PeControl.FromHObject(hObject);
            if (oControl == null) return;
            PeDataGroup oData = oControl.PeData;
            switch (nProperty)
            {
                case EnumSetDataOption.XDataEvery:
                    oData.SetFlat(oData.m_adX, 0, ToDoubles(data), nCount);
                    break;
                case EnumSetDataOption.YDataEvery:
                    oData.SetFlat(oData.m_adY, 0, ToDoubles(data), nCount);
                    break;
                case EnumSetDataOption.ZDataEvery:
                    oData.SetFlat(oData.m_adZ, 0, ToDoubles(data), nCount);
                    break;
                case EnumSetDataOption.AppendYData:
                    oData.Append(oData.m_adY, ToDoubles(data), nCount);
                    break;
                case EnumSetDataOption.AppendXData:
                    oData.Append(oData.m_adX, ToDoubles(data), nCount);
                    break;
                case EnumSetDataOption.AppendPointLabelData:
                    oData.AppendPointLabel(Convert.ToString(data), nCount);
                    break;
            }
        }

        // Sets nCount values of a data array from flat index nStart (subset * Points + point).
        public static void PEvsetEx(int hObject, int nProperty, int nStart, int nCount, float[] afData, ref float fValue)
        {
            PeControl oControl = PeControl.FromHObject(hObject);
            if (oControl == null) return;
            PeDataGroup oData = oControl.PeData;
            double[] adData = ToDoubles(afData);
            switch (nProperty)
            {
                case EnumSetDataOption.XDataEvery:
                    oData.SetFlat(oData.m_adX, nStart, adData, nCount);
                    break;
                case EnumSetDataOption.YDataEvery:
                    oData.SetFlat(oData.m_adY, nStart, adData, nCount);
                    break;
                case EnumSetDataOption.ZDataEvery:
                    oData.SetFlat(oData.m_adZ, nStart, adData, nCount);
                    break;
            }
        }

        private static double[] ToDoubles(object data)
        {
            float[] af = data as float[];
            if (af != null) return Array.ConvertAll(af, f => (double)f);
            return data as double[] ?? new double[0];
        }
    }
}

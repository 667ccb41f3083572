using System;
using System.Globalization;

namespace CommonData
{
    /// <summary>
    /// An SML period entry (SmlPeriodEntry): object name, unit, scaler and value, as texts the way
    /// they stand in the XML form of SML. The number it stands for is Value * 10^Scaler.
    /// </summary>
    public class PeriodEntry
    {
        public string ObjName = "";
        public string UnitVal = "";
        public string Scaler = "0";
        public string Value = "";
        public string ValueType = "";

        public PeriodEntry()
        {
        }

        /// <summary>
        /// Builds the entry from a decimal text ("12.5" or "12,5"): Value gets the digits and
        /// Scaler the negative count of decimal places, e.g. "12.5" gives Value 125, Scaler -1.
        /// </summary>
        public PeriodEntry(string decimalValue, string objName, string unitVal, string valueType)
        {
            ObjName = objName;
            UnitVal = unitVal;
            ValueType = valueType;
            decimal d = decimal.Parse(decimalValue.Trim().Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture);
            int scaler = 0;
            while (d != decimal.Truncate(d))
            {
                d *= 10;
                scaler--;
            }
            Value = decimal.Truncate(d).ToString(CultureInfo.InvariantCulture);
            Scaler = scaler.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The unit as its SML number (unit code), 0 when none is set.
        /// </summary>
        public byte UnitAsNumber
        {
            get
            {
                byte unit;
                return byte.TryParse(UnitVal, out unit) ? unit : (byte)0;
            }
        }

        /// <summary>
        /// Value * 10^Scaler.
        /// </summary>
        public decimal getDecimalValue()
        {
            decimal value = decimal.Parse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
            int scaler = Convert.ToInt32(Scaler, CultureInfo.InvariantCulture);
            for (; scaler > 0; scaler--) value *= 10;
            for (; scaler < 0; scaler++) value /= 10;
            return value;
        }
    }
}

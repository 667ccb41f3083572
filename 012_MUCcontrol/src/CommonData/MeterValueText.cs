using System.Collections.Generic;

namespace CommonData
{
    /// <summary>
    /// The display text of a meter or collector value, per language ID ("DE", "EN").
    /// </summary>
    public class MeterValueText
    {
        public string Obis_Id = "";
        public Dictionary<string, string> Text = new Dictionary<string, string>();
    }
}

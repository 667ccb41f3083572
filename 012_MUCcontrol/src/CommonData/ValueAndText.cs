namespace CommonData
{
    /// <summary>
    /// A value's OBIS number with its display text in one language, as a list box item shows it.
    /// </summary>
    public class ValueAndText
    {
        public string ObisId = "";
        public string Text = "";

        public ValueAndText() { }

        /// <summary>
        /// The text of lanId; the OBIS number where the value has no text in that language.
        /// </summary>
        public ValueAndText(MeterValueText value, string lanId)
        {
            ObisId = value.Obis_Id;
            if (lanId == null || !value.Text.TryGetValue(lanId, out Text)) Text = value.Obis_Id;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}

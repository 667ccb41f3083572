using System;

namespace MUCcontrol.Remoting.FileHandler
{
    /// <summary>
    /// <p>Beschreibung:
    /// Verwaltet Spaltenüberschriften.
    /// </p>
    /// </summary>
    public class ColumHeaderControllItem
    {
        /// <summary>
        /// Index.
        /// </summary>
        public int pos=-1;
        /// <summary>
        /// Überschrift.
        /// </summary>
        public String CSVHeaderName;
        /// <summary>
        /// Option.
        /// </summary>
        public Boolean allowedToBeEmpty;

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="CSVHeaderName">Name des Headers der csv Datei</param>
        /// <param name="allowedToBeEmpty">Ist Header leer oder nicht</param>
        public ColumHeaderControllItem(String CSVHeaderName, Boolean allowedToBeEmpty)
        {
            this.CSVHeaderName = CSVHeaderName;
            this.allowedToBeEmpty = allowedToBeEmpty;
        }

        /// <summary>
        /// Zurücksetzen.
        /// </summary>
        public void reset()
        {
            // Resets the column name too, so the item no longer matches any header until it is
            // given one again.
            this.pos = -1;
            this.CSVHeaderName = null;
            this.allowedToBeEmpty = false;
        }
    }
}

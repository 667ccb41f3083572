/*
 * Describes one expected CSV column: its header name, whether its cells may be empty, and pos, its
 * index in a parsed row, which is -1 until set; reset clears all three.
 */
namespace MUCcontrol.Template.FileHandler
{
    public class ColumHeaderControllItem
    {
        public int pos = -1;
        public string CSVHeaderName;
        public bool allowedToBeEmpty;
        public ColumHeaderControllItem(string CSVHeaderName, bool allowedToBeEmpty)
        {
            this.CSVHeaderName = CSVHeaderName;
            this.allowedToBeEmpty = allowedToBeEmpty;
        }
        public void reset()
        {
            pos = -1;
            CSVHeaderName = null;
            allowedToBeEmpty = false;
        }
    }
}

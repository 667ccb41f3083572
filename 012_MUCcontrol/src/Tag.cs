/*
 * Groups a push-security setting, a background color and a grid row in one object.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MUCcontrol
{
    class Tag
    {
        public CommonData.PushSecurity PushSecure;
        public Color BackColor;
        public DataGridViewRow Row;
    }
}

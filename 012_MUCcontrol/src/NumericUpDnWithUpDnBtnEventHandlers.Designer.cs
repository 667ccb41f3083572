using System;
using System.Windows.Forms;

namespace MUCcontrol
{
    public class NumericUpDnWithUpDnBtnEventHandlers : NumericUpDown
    {
        public event EventHandler UpButtonClicked;
        public event EventHandler DownButtonClicked;

        public void OnUpButtonClicked(EventArgs e)
        {
            if (UpButtonClicked != null)
            {
                UpButtonClicked(this, e);
            }
        }
        public void OnDownButtonClicked(EventArgs e)
        {
            if (DownButtonClicked != null)
            {
                DownButtonClicked(this, e);
            }
        }

        public NumericUpDnWithUpDnBtnEventHandlers()
        {
            
        }

        public bool UpDownEvent; //indicates the changes came from pressing the components built-in buttons

        public override void DownButton()
        {
            UpDownEvent = true;//indicate the changes came from this button
            //run the new handler
            try
            {
                OnDownButtonClicked(new EventArgs());
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            
            base.DownButton();
        }

        public override void UpButton()
        {
            UpDownEvent = true;//indicate the changes came from this button
            //run the new handler
            try
            {
                OnUpButtonClicked(new EventArgs());
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            
            base.UpButton();
        }

    }
}

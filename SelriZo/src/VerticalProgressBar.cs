/*
 * Subclasses the WinForms ProgressBar and ORs an extra style bit into the parameters its native
 * control is created with.
 */
using System.Windows.Forms;

namespace SelriZo
{
    public class VerticalProgressBar : ProgressBar
    {
        protected override System.Windows.Forms.CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.Style |= 0x04;
                return cp;
            }
        }
    }
}

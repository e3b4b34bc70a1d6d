/*
 * Lets the user pick an integer refresh rate, bounded by a minimum and maximum, through a
 * three-digit masked text box and a track bar that are kept in step. Typing, validating and
 * sliding all go through the RefreshRate setter, which clamps the value and then writes it back to
 * whichever control the user is not currently using. The OK button sets DialogResult.OK and closes
 * the form, and the caller can then read RefreshRate.
 */
using System;
using System.Windows.Forms;
using SelriZo.Dictionary;

namespace SelriZo
{
    public partial class RealTimeRefreshRateForm : Form
    {
        private int _minimumRefreshRate = 10;
        private int _maximumRefreshRate = 270;
        private int _refreshRate = 10;

        public RealTimeRefreshRateForm()
        {
            InitializeComponent();
        }

        public RealTimeRefreshRateForm(int refreshRate)
            : this()
        {
            RefreshRate = refreshRate;
        }

        /// <summary>
        /// Bounds are assigned before RefreshRate so the clamp and the slider range use the new
        /// limits and not the defaults.
        /// </summary>
        public RealTimeRefreshRateForm(int refreshRate, int minimumRefreshRate, int maximumRefreshRate)
            : this()
        {
            MinimumRefreshRate = minimumRefreshRate;
            MaximumRefreshRate = maximumRefreshRate;
            RefreshRate = refreshRate;
        }

        public int RefreshRate
        {
            get { return _refreshRate; }
            set
            {
                // Clamps to the current bounds: with 10 and 270, 300 becomes 270 and shows as
                // "270", and 5 becomes 10 and shows as "010".
                _refreshRate = value;
                if (_refreshRate < MinimumRefreshRate)
                {
                    _refreshRate = MinimumRefreshRate;
                }
                else if (_refreshRate > MaximumRefreshRate)
                {
                    _refreshRate = MaximumRefreshRate;
                }
                // While the user is typing, a partial entry is not reformatted under the caret.
                // Once all three positions are filled, the clamped value is written back, so
                // typing "300" turns into "270".
                if (!txtRefreshRate.Focused || txtRefreshRate.MaskFull)
                {
                    txtRefreshRate.Text = _refreshRate.ToString("000");
                }
                // The slider is left alone while it is being dragged, because its Scroll handler
                // is what supplied the value.
                if (!slRefreshRate.Focused)
                {
                    slRefreshRate.Value = _refreshRate;
                }
            }
        }

        private int MaximumRefreshRate
        {
            get { return _maximumRefreshRate; }
            set
            {
                _maximumRefreshRate = value;
                slRefreshRate.Maximum = _maximumRefreshRate;
            }
        }

        private int MinimumRefreshRate
        {
            get { return _minimumRefreshRate; }
            set
            {
                _minimumRefreshRate = value;
                slRefreshRate.Minimum = _minimumRefreshRate;
            }
        }

        /// <summary>
        /// The typed digits: the mask lets a middle position stay empty, so every prompt
        /// character and space is removed.
        /// </summary>
        private string TypedRefreshRate
        {
            // For example, "1_5" reads as "15".
            get { return txtRefreshRate.Text.Replace(txtRefreshRate.PromptChar.ToString(), string.Empty).Replace(" ", string.Empty); }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void LocalizeThis()
        {
            Text = DictionaryHelper.GetString(DictionaryConstants.REALTIME_EVENTS_REFRESH_RATE);
            lblRefreshRate.Text = DictionaryHelper.GetString(DictionaryConstants.REFRESH_RATE_S);
            btnOk.Text = DictionaryHelper.GetString(DictionaryConstants.OK);
        }

        private void RealTimeRefreshRateForm_Load(object sender, EventArgs e)
        {
            LocalizeThis();
            // Re-applies the bounds to the slider. A form built with the parameterless constructor
            // would otherwise keep the designer maximum of 1439.
            MinimumRefreshRate = _minimumRefreshRate;
            MaximumRefreshRate = _maximumRefreshRate;
            txtRefreshRate.Text = RefreshRate.ToString("000");
        }

        private void RealTimeRefreshRateForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void txtRefreshRate_Enter(object sender, EventArgs e)
        {
            // Posted to run after the Enter event finishes, so the box's own focus handling does
            // not undo the selection.
            BeginInvoke(new MethodInvoker(() =>
                                              {
                                                  txtRefreshRate.SelectAll();
                                              }));
        }

        private void txtRefreshRate_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!string.IsNullOrEmpty(TypedRefreshRate))
            {
                RefreshRate = int.Parse(TypedRefreshRate);
            }
            else
            {
                // An empty box cancels validation, which keeps focus in the box until digits are
                // entered.
                e.Cancel = true;
            }
        }

        private void slRefreshRate_ValueChanged(object sender, EventArgs e)
        {
        }

        private void txtRefreshRate_TextChanged(object sender, EventArgs e)
        {
            // Only typing by the user is handled here. Text set by the setter while the box lacks
            // focus does not loop back into RefreshRate.
            if (txtRefreshRate.Focused)
            {
                if (!string.IsNullOrEmpty(TypedRefreshRate))
                {
                    RefreshRate = int.Parse(TypedRefreshRate);
                }
            }
        }

        private void slRefreshRate_Scroll(object sender, EventArgs e)
        {
            RefreshRate = slRefreshRate.Value;
        }
    }
}

/*
 * Lets the user choose between reading every event and reading those from a chosen date. Its Load
 * handler localizes the texts, starts the date picker at today and enables the picker only while
 * the from-date option is checked. OK sets the dialog result and closes, after which the caller
 * reads AllEvents and StartDate.
 */
using System;
using System.Windows.Forms;
using SelriZo.Dictionary;

namespace SelriZo
{
    /// <summary>
    /// Asks which controller events to read: all of them, or those from a date on.
    /// The caller reads AllEvents and StartDate after OK.
    /// </summary>
    public partial class RalrefenEventsSelectionForm : Form
    {
        public RalrefenEventsSelectionForm()
        {
            InitializeComponent();
        }

        public bool AllEvents
        {
            get { return rbAllEvents.Checked; }
        }

        public DateTime StartDate
        {
            // Date drops the time of day, so a picker showing 14:30 yields midnight of that day.
            get { return dtpStartDate.Value.Date; }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Set before Close so ShowDialog returns OK. Other ways of closing return a different
            // result.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void LocalizeThis()
        {
            Text = DictionaryHelper.GetString(DictionaryConstants.UPLOAD_RALREFEN_EVENTS);
            rbAllEvents.Text = DictionaryHelper.GetString(DictionaryConstants.ALL_EVENTS);
            rbFromDate.Text = DictionaryHelper.GetString(DictionaryConstants.EVENTS_FROM_DATE);
            btnOk.Text = DictionaryHelper.GetString(DictionaryConstants.OK);
        }

        private void RalrefenEventsSelectionForm_Load(object sender, EventArgs e)
        {
            LocalizeThis();
            dtpStartDate.Value = DateTime.Today;
            // CheckedChanged fires only on a change, so the initial enabled state is set here
            // once.
            SetEnabledState();
        }

        private void rbFromDate_CheckedChanged(object sender, EventArgs e)
        {
            SetEnabledState();
        }

        private void SetEnabledState()
        {
            dtpStartDate.Enabled = rbFromDate.Checked;
        }
    }
}

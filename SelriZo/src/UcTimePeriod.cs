using System;
using System.Globalization;
using System.Windows.Forms;
using SelriZo.Common;
using SelriZo.Dictionary;
using UiControls;

namespace SelriZo
{
    /// <summary>
    /// Edits one time program: its valid days, how many sub-zones it uses and each sub-zone's
    /// start and end time. Period returns the period it was given, updated from the controls.
    /// </summary>
    public partial class UcTimePeriod : UserControl
    {
        private TimePeriod _period;
        private CheckBox[] dayChecks;
        private TimeSpanEditor[] startEditors;
        private TimeSpanEditor[] endEditors;

        public UcTimePeriod()
        {
            InitializeComponent();
            // Monday first; bit n-1 of ValidDays is the n-th box.
            dayChecks = new CheckBox[] { chkDay1, chkDay2, chkDay3, chkDay4, chkDay5, chkDay6, chkDay7 };
            startEditors = new TimeSpanEditor[] { tseStart1, tseStart2, tseStart3, tseStart4 };
            endEditors = new TimeSpanEditor[] { tseEnd1, tseEnd2, tseEnd3, tseEnd4 };
        }

        [System.ComponentModel.Browsable(false)]
        public TimePeriod Period
        {
            get
            {
                if (_period != null)
                {
                    int days = 0;
                    for (int d = 0; d < dayChecks.Length; d++)
                    {
                        if (dayChecks[d].Checked) days |= 1 << d;
                    }
                    _period.ValidDays = (PeriodValidity)days;
                    _period.UsedSubZones = (int)nudSubZonesUsed.Value;
                    foreach (var zone in _period.SubZones)
                    {
                        zone.Value.StartTime = startEditors[zone.Key - 1].TimeValue;
                        zone.Value.EndTime = endEditors[zone.Key - 1].TimeValue;
                    }
                }
                return _period;
            }
            set
            {
                _period = value;
                if (_period == null) return;
                for (int d = 0; d < dayChecks.Length; d++)
                {
                    dayChecks[d].Checked = ((int)_period.ValidDays & (1 << d)) != 0;
                }
                // A period has four sub-zones, one a row.
                for (int z = 1; z <= startEditors.Length; z++)
                {
                    // The start editor's change handler raises the end editor's minimum first.
                    startEditors[z - 1].TimeValue = _period.SubZones[z].StartTime;
                    endEditors[z - 1].TimeValue = _period.SubZones[z].EndTime;
                }
                nudSubZonesUsed.Value = _period.UsedSubZones;
                SetZonesEnabledState();
            }
        }

        private void UcTimePeriod_Load(object sender, EventArgs e)
        {
            LocalizeThis();
            CurrentSession.LanguageChanged += CurrentSession_LanguageChanged;
        }

        void CurrentSession_LanguageChanged()
        {
            LocalizeThis();
        }

        private void LocalizeThis()
        {
            grpValidDays.Text = DictionaryHelper.GetString(DictionaryConstants.VALID_DAYS);
            lblSubZonesUsed.Text = DictionaryHelper.GetString(DictionaryConstants.SUBZONES_USED) + ":";
            lblStartTime.Text = DictionaryHelper.GetString(DictionaryConstants.START_TIME);
            lblEndTime.Text = DictionaryHelper.GetString(DictionaryConstants.END_TIME);
            string[] dayNames = CultureInfo.CurrentCulture.DateTimeFormat.AbbreviatedDayNames;
            for (int d = 0; d < dayChecks.Length; d++)
            {
                // AbbreviatedDayNames starts on Sunday.
                dayChecks[d].Text = dayNames[(d + 1) % 7];
            }
        }

        private void nudSubZonesUsed_ValueChanged(object sender, EventArgs e)
        {
            SetZonesEnabledState();
        }

        /// <summary>
        /// Only the first UsedSubZones rows can be edited.
        /// </summary>
        private void SetZonesEnabledState()
        {
            for (int z = 0; z < startEditors.Length; z++)
            {
                startEditors[z].Enabled = endEditors[z].Enabled = z < nudSubZonesUsed.Value;
            }
        }

        /// <summary>
        /// A sub-zone cannot end before it starts.
        /// </summary>
        private void tseStart_TimeValueChanged(object sender, UiControls.EventArgs<TimeSpan> e)
        {
            int z = Array.IndexOf(startEditors, sender);
            endEditors[z].MinTimeValue = e.Value;
        }
    }
}

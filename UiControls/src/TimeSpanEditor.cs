/*
 * Edits a time of day as a TimeSpan by showing it in an Infragistics date-time editor with a
 * time-only mask. Each span is stored as an offset from a fixed base date, and is read back by
 * subtracting that date from the editor's value. The editor's MinDate and MaxDate limit input to
 * the range between the minimum span and 23:59:59 of the base day. Changes in the editor are
 * raised as TimeValueChanged, carrying the current span.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinMaskedEdit;

namespace UiControls
{
    public class TimeSpanEditor : UserControl
    {
        #region Events

        /// <summary>
        /// Raised with the span read back from the editor whenever the editor's value changes.
        /// </summary>
        public event EventHandler<EventArgs<TimeSpan>> TimeValueChanged;

        #endregion

        #region Fields
        private IContainer components;

        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor ultraDateTimeEditor1;

        private TimeSpan _timeValue = new TimeSpan(0);

        private TimeSpan _minTimeValue = new TimeSpan(0);

        // Uno standard cualquiera
        private DateTime _minDate = new DateTime(2000, 01, 01, 00, 00, 00);

        /// <summary>
        /// Base date plus MinTimeValue; used as the editor's MinDate.
        /// </summary>
        private DateTime _lowerDateLimit = new DateTime(2000, 01, 01, 00, 00, 00);

        // El mismo dia que el minimo.  Asi el TimeSpan no pasará a ser "negativo" (esto es, más de un dia.)
        private DateTime _maxDate = new DateTime(2000, 01, 01, 23, 59, 59);
        #endregion

        #region Properties

        [Browsable(false)]
        public TimeSpan TimeValue
        {
            // Read from the editor, not from _timeValue; for example, 2000-01-01 13:45:00 gives
            // 13:45.
            get { return ultraDateTimeEditor1.DateTime.Subtract(_minDate); }
            set
            {
                // Values below the minimum are raised to it, so with a minimum of 08:30 a value of
                // 07:00 becomes 08:30.
                _timeValue = value >= _minTimeValue ? value : _minTimeValue;
                ultraDateTimeEditor1.DateTime = _minDate.Add(_timeValue);
            }
        }

        [Browsable(false)]
        public TimeSpan MinTimeValue
        {
            get { return _minTimeValue; }
            set
            {
                _lowerDateLimit = _minDate.Add(value);
                // Runs before _minTimeValue is updated, so the setter still clamps against the old
                // minimum, which this value already meets.
                if (TimeValue < value) TimeValue = value;
                ultraDateTimeEditor1.MinDate = _lowerDateLimit;
                _minTimeValue = value;
            }
        }

        #endregion

        #region ctors
        public TimeSpanEditor()
        {
            InitializeComponent();

            // Must follow InitializeComponent, because the editor it configures is created there.
            InitControl();
        }
        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ultraDateTimeEditor1 = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            ((ISupportInitialize)(this.ultraDateTimeEditor1)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraDateTimeEditor1
            // 
            this.ultraDateTimeEditor1.Dock = DockStyle.Fill;
            this.ultraDateTimeEditor1.DropDownButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Never;
            this.ultraDateTimeEditor1.Location = new System.Drawing.Point(0, 0);
            this.ultraDateTimeEditor1.MaskInput = "{LOC}{time}";
            this.ultraDateTimeEditor1.Name = "ultraDateTimeEditor1";
            this.ultraDateTimeEditor1.Size = new System.Drawing.Size(70, 21);
            this.ultraDateTimeEditor1.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.ultraDateTimeEditor1.TabIndex = 0;
            this.ultraDateTimeEditor1.UseAppStyling = false;
            // 
            // TimeSpanEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.ultraDateTimeEditor1);
            this.Name = "TimeSpanEditor";
            this.Size = new System.Drawing.Size(70, 21);
            ((ISupportInitialize)(this.ultraDateTimeEditor1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private void InitControl()
        {
            ultraDateTimeEditor1.MinDate = _lowerDateLimit;
            ultraDateTimeEditor1.MaxDate = _maxDate;

            // The culture is captured once here; RefreshCultureFormat must be called to pick up a
            // later culture change.
            ultraDateTimeEditor1.FormatProvider = System.Threading.Thread.CurrentThread.CurrentUICulture;
            // registro eventos
            ultraDateTimeEditor1.MouseDown += TimeSpanEditor_MouseDown;
            ultraDateTimeEditor1.ValueChanged+=ultraDateTimeEditor1_ValueChanged;
        }

        private void ultraDateTimeEditor1_ValueChanged(object sender, EventArgs e)
        {
            OnTimeValueChanged(TimeValue);
        }

        private void TimeSpanEditor_MouseDown(object sender, MouseEventArgs e)
        {
            var editor = (Infragistics.Win.UltraWinEditors.UltraDateTimeEditor)sender;
            // Hacemos que el control escoja el segmento a editar basado en la situacion del puntero.  
            // http://stackoverflow.com/questions/1779773/controlling-text-cursor-position-on-infragistics-2008-field
            editor.PerformAction(MaskedEditAction.EnterEditMode, false, false);
        }

        public void RefreshCultureFormat()
        {
            ultraDateTimeEditor1.FormatProvider = System.Threading.Thread.CurrentThread.CurrentUICulture;
        }

        protected void OnTimeValueChanged(TimeSpan timeSpan)
        {
            // Copying to a local means the null check and the call use the same delegate.
            var handler = TimeValueChanged;
            if (handler != null) handler(this, new EventArgs<TimeSpan>(timeSpan));
        }
    }
}

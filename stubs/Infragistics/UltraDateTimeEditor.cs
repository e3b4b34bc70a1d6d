// Stand-in for the commercial WinForms date-time editor used by UiControls: a control hosting a
// DateTimePicker that edits the time with spin buttons. Only the members UiControls calls.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinMaskedEdit
{
    public enum MaskedEditAction { EnterEditMode }
}

namespace Infragistics.Win.UltraWinEditors
{
    using Infragistics.Win.UltraWinMaskedEdit;

    public class UltraDateTimeEditor : Control, ISupportInitialize
    {
        private readonly DateTimePicker picker = new DateTimePicker();
        private IFormatProvider formatProvider = CultureInfo.CurrentCulture;
        // Kept here, not in the picker, which throws on a typed value below it.
        private DateTime minDate = DateTimePicker.MinimumDateTime;

        public UltraDateTimeEditor()
        {
            picker.Dock = DockStyle.Fill;
            picker.Format = DateTimePickerFormat.Custom;
            // Starts at the lowest date, so a range set later moves it to its lower end.
            picker.Value = DateTimePicker.MinimumDateTime;
            // A value below MinDate is raised to it, which reports the change.
            picker.ValueChanged += (s, e) =>
            {
                if (picker.Value < minDate) picker.Value = minDate;
                else if (ValueChanged != null) ValueChanged(this, e);
            };
            picker.MouseDown += (s, e) => OnMouseDown(e);
            Controls.Add(picker);
            ShowMask();
        }

        public event EventHandler ValueChanged;

        public DateTime DateTime { get { return picker.Value; } set { picker.Value = value; } }
        public DateTime MinDate { get { return minDate; } set { minDate = value; if (picker.Value < value) picker.Value = value; } }
        public DateTime MaxDate { get { return picker.MaxDate; } set { picker.MaxDate = value; } }
        public bool UseAppStyling { get; set; }
        public ButtonDisplayStyle DropDownButtonDisplayStyle { get; set; }

        /// <summary>Always: spin buttons instead of the calendar drop-down.</summary>
        public ButtonDisplayStyle SpinButtonDisplayStyle
        {
            get { return picker.ShowUpDown ? ButtonDisplayStyle.Always : ButtonDisplayStyle.Never; }
            set { picker.ShowUpDown = value == ButtonDisplayStyle.Always; }
        }

        /// <summary>Only "{LOC}{time}" is asked for: the time in the FormatProvider's short pattern.</summary>
        public string MaskInput { get; set; }

        public IFormatProvider FormatProvider
        {
            get { return formatProvider; }
            set { formatProvider = value; ShowMask(); }
        }

        /// <summary>The picker puts the caret on the clicked field by itself.</summary>
        public bool PerformAction(MaskedEditAction action, bool shift, bool control)
        {
            return picker.Focus();
        }

        public void BeginInit() { }
        public void EndInit() { }

        private void ShowMask()
        {
            picker.CustomFormat = DateTimeFormatInfo.GetInstance(formatProvider).ShortTimePattern;
        }
    }
}

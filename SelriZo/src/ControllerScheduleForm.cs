/*
 * Edits the time periods of the session's current controller in one shared form, where nine
 * numbered radio buttons pick which program the single UcTimePeriod editor shows. The editor holds
 * a working copy of the shown program. Its contents go back into the schedule's TimePeriods entry
 * when the program changes, when another schedule replaces the current one, and just before
 * saving. Session events for controller change and configuration change reload the schedule and
 * show program 1, and the language event refreshes the button text. The grant level decides
 * whether saving is offered, and saving passes the current controller to SiteConfiguration and
 * reports the outcome in a message box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SelriZo.Common;
using SelriZo.AccessPersistence;

namespace SelriZo
{
    /// <summary>
    /// Singleton form that edits the schedule of the session's current controller. Period programs
    /// are numbered 1 to 9, matching the radio button captions, and 0 means no program is shown.
    /// </summary>
    public class ControllerScheduleForm : Form
    {
        /// <summary>
        /// Schedule whose TimePeriods the editor reads and writes; it is replaced only through
        /// CurrentSchedule, so edits to the outgoing schedule are stored first.
        /// </summary>
        private TimeSchedule _currentSchedule;
        /// <summary>
        /// Index into TimePeriods of the program in the editor; it stays 0 until a controller is
        /// loaded, and then it becomes 1.
        /// </summary>
        private int _currentPeriodProg;
        static ControllerScheduleForm _instance;
        /// <summary>
        /// True while switching controllers or reloading the configuration, so the period setter
        /// does not copy the editor contents into the newly loaded schedule.
        /// </summary>
        bool currentControllerChanging;

        private IContainer components;
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private RadioButton radioButton3;
        private RadioButton radioButton4;
        private RadioButton radioButton5;
        private RadioButton radioButton6;
        private RadioButton radioButton7;
        private RadioButton radioButton8;
        private RadioButton radioButton9;
        /// <summary>
        /// The single editor shared by all nine programs; its Period is copied in from TimePeriods
        /// and out again on each switch.
        /// </summary>
        private UcTimePeriod ucPeriod;
        private UcTimePeriod ucTimePeriod1;
        private Panel panel1;
        internal Button btnOk;

        /// <summary>
        /// The form is built on first access, and every later call returns that same form.
        /// </summary>
        public static ControllerScheduleForm Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ControllerScheduleForm();
                }
                return _instance;
            }
        }

        protected TimeSchedule CurrentSchedule
        {
            get
            {
                return _currentSchedule;
            }

            // Before another schedule replaces this one, the editor contents are stored into the
            // outgoing schedule so unsaved edits to the shown program are kept.
            set
            {
                // Assigning the schedule already held stores nothing and only reassigns the field.
                if (value != _currentSchedule)
                {
                    if (_currentSchedule != null)
                    {
                        // With program 0 the editor shows no program, so there is nothing to
                        // store.
                        if (_currentPeriodProg != 0)
                        {
                            _currentSchedule.TimePeriods[_currentPeriodProg] = ucPeriod.Period;
                        }
                    }
                }
                _currentSchedule = value;
            }
        }

        protected int CurrentPeriodProg
        {
            get
            {
                return _currentPeriodProg;
            }

            // Order matters: first store the editor into the old program, then change the index,
            // then load the new program into the editor.
            set
            {
                // Picking the program already shown skips the store, but the editor is still
                // reloaded below, so setting 1 while 1 is shown replaces the editor with the
                // stored period.
                if (value != _currentPeriodProg)
                {
                    if (_currentPeriodProg != 0)
                    {
                        if (!currentControllerChanging)
                        {
                            CurrentSchedule.TimePeriods[_currentPeriodProg] = ucPeriod.Period;
                        }
                    }
                }
                _currentPeriodProg = value;
                // Setting 0 only clears the index; the radio buttons and the editor keep what they
                // show.
                if (_currentPeriodProg != 0)
                {
                    // Relies on the designer names, so program 3 maps to "radioButton3".
                    string buttonName = string.Format("radioButton{0}", _currentPeriodProg);
                    (Controls[buttonName] as RadioButton).Checked = true;
                    // TimePeriods is indexed by program number, so program 3 reads TimePeriods[3].
                    ucPeriod.Period = CurrentSchedule.TimePeriods[_currentPeriodProg];
                }
            }
        }

        private ControllerScheduleForm()
        {
            InitializeComponent();
        }

        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton r = sender as RadioButton;
            // Only a click by the user changes the program. Programmatic checks and the previous
            // button's uncheck are ignored.
            if (r.Focused)
            {
                // The caption is the program number, so clicking the button captioned "4" shows
                // program 4.
                this.CurrentPeriodProg = int.Parse(r.Text);
            }
        }

        private void ControllerScheduleForm_Load(object sender, EventArgs e)
        {
            // With no current controller nothing is loaded and the program stays 0, so
            // SaveSchedule then skips the editor store.
            if (CurrentSession.CurrentController != null)
            {
                this.CurrentSchedule = CurrentSession.CurrentController.Schedule;
                this.CurrentPeriodProg = 1;
            }
            ProcessGrantLevel();
            // The handlers are attached only once the form loads, so controller changes before the
            // first Load are picked up by the code above.
            CurrentSession.CurrentControllerChanged += CurrentSession_CurrentControllerChanged;
            CurrentSession.CurrentControllerConfigurationChanged += CurrentSession_CurrentControllerConfigurationChanged;

            LocalizeThis();
            CurrentSession.LanguageChanged += CurrentSession_LanguageChanged;
        }

        /// <summary>
        /// Reloads from CurrentSession.CurrentController once e.Value is non-null, using the same
        /// flag guard as a controller switch.
        /// </summary>
        void CurrentSession_CurrentControllerConfigurationChanged(object sender, EventArgs<Controller> e)
        {
            if (e.Value != null)
            {
                currentControllerChanging = true;
                this.CurrentSchedule = CurrentSession.CurrentController.Schedule;
                this.CurrentPeriodProg = 1;
                currentControllerChanging = false;
            }
        }

        void CurrentSession_LanguageChanged()
        {
            LocalizeThis();
        }

        private void LocalizeThis()
        {
            // Only the save button text is localized on this form.
            btnOk.Text = Dictionary.DictionaryHelper.GetString(Dictionary.DictionaryConstants.SAVE);
        }

        void CurrentSession_CurrentControllerChanged(object sender, EventArgs<Controller> e)
        {
            if (CurrentSession.CurrentController != null)
            {
                // CurrentSchedule has already stored the old editor into the old schedule, so the
                // period setter must not write it into the new one.
                currentControllerChanging = true;
                this.CurrentSchedule = CurrentSession.CurrentController.Schedule;
                this.CurrentPeriodProg = 1;
                currentControllerChanging = false;
            }
            // The grant level is checked on every controller change, including when the current
            // controller becomes null.
            ProcessGrantLevel();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            SaveSchedule();
        }

        private void SaveSchedule()
        {
            // Edits reach the schedule only on a program switch, so the shown program is stored
            // here before the write.
            if (_currentPeriodProg != 0)
            {
                CurrentSchedule.TimePeriods[_currentPeriodProg] = ucPeriod.Period;
            }
            // Stored edits reach the database only through this call, which is given the session's
            // current controller.
            var res = SiteConfiguration.WriteControllerScheduleToDb(CurrentSession.CurrentController);
            // Only Failure counts as failure, and any other outcome reports the schedule as saved.
            if (res == DatabaseOpOutcome.Failure)
            {
                MessageBox.Show(Dictionary.DictionaryHelper.GetString(Dictionary.DictionaryConstants.ERROR_SAVING_CONTROLLER_SCHEDULE),
                    Dictionary.DictionaryHelper.GetString(Dictionary.DictionaryConstants.SAVE_CONTROLLER_SCHEDULE),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                MessageBox.Show(Dictionary.DictionaryHelper.GetString(Dictionary.DictionaryConstants.CONTROLLER_SCHEDULE_SUCCESSFULLY_SAVED),
                    Dictionary.DictionaryHelper.GetString(Dictionary.DictionaryConstants.SAVE_CONTROLLER_SCHEDULE),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void ProcessGrantLevel()
        {
            // Only the Configurator level shows the save button; at other levels the editor stays
            // usable but nothing is written.
            btnOk.Visible = CurrentSession.CurrentGrantLevel == GrantLevel.Configurator;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each radio button's Name and Text carry its program number, which CurrentPeriodProg and
        /// radioButton_CheckedChanged rely on, and all nine share one CheckedChanged handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.radioButton1 = new RadioButton();
            this.radioButton2 = new RadioButton();
            this.radioButton3 = new RadioButton();
            this.radioButton4 = new RadioButton();
            this.radioButton5 = new RadioButton();
            this.radioButton6 = new RadioButton();
            this.radioButton7 = new RadioButton();
            this.radioButton8 = new RadioButton();
            this.radioButton9 = new RadioButton();
            this.panel1 = new Panel();
            this.btnOk = new Button();
            this.ucPeriod = new UcTimePeriod();
            this.ucTimePeriod1 = new UcTimePeriod();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioButton1
            // 
            this.radioButton1.CheckAlign = ContentAlignment.BottomCenter;
            this.radioButton1.Location = new Point(33, 7);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new Size(35, 32);
            this.radioButton1.TabIndex = 0;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "1";
            this.radioButton1.TextAlign = ContentAlignment.MiddleCenter;
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButton2
            // 
            this.radioButton2.CheckAlign = ContentAlignment.BottomCenter;
            this.radioButton2.Location = new Point(92, 7);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new Size(35, 32);
            this.radioButton2.TabIndex = 1;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "2";
            this.radioButton2.TextAlign = ContentAlignment.MiddleCenter;
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButton3
            // 
            this.radioButton3.CheckAlign = ContentAlignment.BottomCenter;
            this.radioButton3.Location = new Point(151, 7);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new Size(35, 32);
            this.radioButton3.TabIndex = 2;
            this.radioButton3.TabStop = true;
            this.radioButton3.Text = "3";
            this.radioButton3.TextAlign = ContentAlignment.MiddleCenter;
            this.radioButton3.UseVisualStyleBackColor = true;
            this.radioButton3.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButton4
            // 
            this.radioButton4.CheckAlign = ContentAlignment.BottomCenter;
            this.radioButton4.Location = new Point(210, 7);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Size = new Size(35, 32);
            this.radioButton4.TabIndex = 3;
            this.radioButton4.TabStop = true;
            this.radioButton4.Text = "4";
            this.radioButton4.TextAlign = ContentAlignment.MiddleCenter;
            this.radioButton4.UseVisualStyleBackColor = true;
            this.radioButton4.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButton5
            // 
            this.radioButton5.CheckAlign = ContentAlignment.BottomCenter;
            this.radioButton5.Location = new Point(269, 7);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.Size = new Size(35, 32);
            this.radioButton5.TabIndex = 4;
            this.radioButton5.TabStop = true;
            this.radioButton5.Text = "5";
            this.radioButton5.TextAlign = ContentAlignment.MiddleCenter;
            this.radioButton5.UseVisualStyleBackColor = true;
            this.radioButton5.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButton6
            // 
            this.radioButton6.CheckAlign = ContentAlignment.BottomCenter;
            this.radioButton6.Location = new Point(328, 7);
            this.radioButton6.Name = "radioButton6";
            this.radioButton6.Size = new Size(35, 32);
            this.radioButton6.TabIndex = 5;
            this.radioButton6.TabStop = true;
            this.radioButton6.Text = "6";
            this.radioButton6.TextAlign = ContentAlignment.MiddleCenter;
            this.radioButton6.UseVisualStyleBackColor = true;
            this.radioButton6.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButton7
            // 
            this.radioButton7.CheckAlign = ContentAlignment.BottomCenter;
            this.radioButton7.Location = new Point(387, 7);
            this.radioButton7.Name = "radioButton7";
            this.radioButton7.Size = new Size(35, 32);
            this.radioButton7.TabIndex = 6;
            this.radioButton7.TabStop = true;
            this.radioButton7.Text = "7";
            this.radioButton7.TextAlign = ContentAlignment.MiddleCenter;
            this.radioButton7.UseVisualStyleBackColor = true;
            this.radioButton7.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButton8
            // 
            this.radioButton8.CheckAlign = ContentAlignment.BottomCenter;
            this.radioButton8.Location = new Point(446, 7);
            this.radioButton8.Name = "radioButton8";
            this.radioButton8.Size = new Size(35, 32);
            this.radioButton8.TabIndex = 7;
            this.radioButton8.TabStop = true;
            this.radioButton8.Text = "8";
            this.radioButton8.TextAlign = ContentAlignment.MiddleCenter;
            this.radioButton8.UseVisualStyleBackColor = true;
            this.radioButton8.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButton9
            // 
            this.radioButton9.CheckAlign = ContentAlignment.BottomCenter;
            this.radioButton9.Location = new Point(505, 7);
            this.radioButton9.Name = "radioButton9";
            this.radioButton9.Size = new Size(35, 32);
            this.radioButton9.TabIndex = 8;
            this.radioButton9.TabStop = true;
            this.radioButton9.Text = "9";
            this.radioButton9.TextAlign = ContentAlignment.MiddleCenter;
            this.radioButton9.UseVisualStyleBackColor = true;
            this.radioButton9.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.LightSlateGray;
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Dock = DockStyle.Right;
            this.panel1.Location = new Point(633, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(118, 435);
            this.panel1.TabIndex = 87;
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(20, 28);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 36);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "@Save";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // ucPeriod
            // 
            this.ucPeriod.Location = new Point(12, 45);
            this.ucPeriod.Name = "ucPeriod";
            this.ucPeriod.Size = new Size(615, 388);
            this.ucPeriod.TabIndex = 9;
            // 
            // ucTimePeriod1
            // 
            this.ucTimePeriod1.Location = new Point(29, 78);
            this.ucTimePeriod1.Name = "ucTimePeriod1";
            this.ucTimePeriod1.Size = new Size(564, 445);
            this.ucTimePeriod1.TabIndex = 9;
            // 
            // ControllerScheduleForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(751, 435);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.ucPeriod);
            this.Controls.Add(this.radioButton9);
            this.Controls.Add(this.radioButton8);
            this.Controls.Add(this.radioButton7);
            this.Controls.Add(this.radioButton6);
            this.Controls.Add(this.radioButton5);
            this.Controls.Add(this.radioButton4);
            this.Controls.Add(this.radioButton3);
            this.Controls.Add(this.radioButton2);
            this.Controls.Add(this.radioButton1);
            this.Name = "ControllerScheduleForm";
            this.Text = "ControllerScheduleForm";
            this.Load += new EventHandler(this.ControllerScheduleForm_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

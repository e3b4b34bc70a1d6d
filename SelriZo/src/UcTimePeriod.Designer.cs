namespace SelriZo
{
    partial class UcTimePeriod
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.grpValidDays = new System.Windows.Forms.GroupBox();
            this.chkDay1 = new System.Windows.Forms.CheckBox();
            this.chkDay2 = new System.Windows.Forms.CheckBox();
            this.chkDay3 = new System.Windows.Forms.CheckBox();
            this.chkDay4 = new System.Windows.Forms.CheckBox();
            this.chkDay5 = new System.Windows.Forms.CheckBox();
            this.chkDay6 = new System.Windows.Forms.CheckBox();
            this.chkDay7 = new System.Windows.Forms.CheckBox();
            this.lblSubZonesUsed = new System.Windows.Forms.Label();
            this.nudSubZonesUsed = new System.Windows.Forms.NumericUpDown();
            this.grpSubZones = new System.Windows.Forms.GroupBox();
            this.lblStartTime = new System.Windows.Forms.Label();
            this.lblEndTime = new System.Windows.Forms.Label();
            this.lblZone1 = new System.Windows.Forms.Label();
            this.tseStart1 = new UiControls.TimeSpanEditor();
            this.tseEnd1 = new UiControls.TimeSpanEditor();
            this.lblZone2 = new System.Windows.Forms.Label();
            this.tseStart2 = new UiControls.TimeSpanEditor();
            this.tseEnd2 = new UiControls.TimeSpanEditor();
            this.lblZone3 = new System.Windows.Forms.Label();
            this.tseStart3 = new UiControls.TimeSpanEditor();
            this.tseEnd3 = new UiControls.TimeSpanEditor();
            this.lblZone4 = new System.Windows.Forms.Label();
            this.tseStart4 = new UiControls.TimeSpanEditor();
            this.tseEnd4 = new UiControls.TimeSpanEditor();
            this.grpValidDays.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSubZonesUsed)).BeginInit();
            this.grpSubZones.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpValidDays
            // 
            this.grpValidDays.Controls.Add(this.chkDay1);
            this.grpValidDays.Controls.Add(this.chkDay2);
            this.grpValidDays.Controls.Add(this.chkDay3);
            this.grpValidDays.Controls.Add(this.chkDay4);
            this.grpValidDays.Controls.Add(this.chkDay5);
            this.grpValidDays.Controls.Add(this.chkDay6);
            this.grpValidDays.Controls.Add(this.chkDay7);
            this.grpValidDays.Location = new System.Drawing.Point(3, 3);
            this.grpValidDays.Name = "grpValidDays";
            this.grpValidDays.Size = new System.Drawing.Size(609, 56);
            this.grpValidDays.TabIndex = 0;
            this.grpValidDays.TabStop = false;
            this.grpValidDays.Text = "@Valid days";
            // 
            // chkDay1
            // 
            this.chkDay1.Location = new System.Drawing.Point(15, 22);
            this.chkDay1.Name = "chkDay1";
            this.chkDay1.Size = new System.Drawing.Size(70, 22);
            this.chkDay1.TabIndex = 0;
            this.chkDay1.Text = "@Day 1";
            this.chkDay1.UseVisualStyleBackColor = true;
            // 
            // chkDay2
            // 
            this.chkDay2.Location = new System.Drawing.Point(95, 22);
            this.chkDay2.Name = "chkDay2";
            this.chkDay2.Size = new System.Drawing.Size(70, 22);
            this.chkDay2.TabIndex = 1;
            this.chkDay2.Text = "@Day 2";
            this.chkDay2.UseVisualStyleBackColor = true;
            // 
            // chkDay3
            // 
            this.chkDay3.Location = new System.Drawing.Point(175, 22);
            this.chkDay3.Name = "chkDay3";
            this.chkDay3.Size = new System.Drawing.Size(70, 22);
            this.chkDay3.TabIndex = 2;
            this.chkDay3.Text = "@Day 3";
            this.chkDay3.UseVisualStyleBackColor = true;
            // 
            // chkDay4
            // 
            this.chkDay4.Location = new System.Drawing.Point(255, 22);
            this.chkDay4.Name = "chkDay4";
            this.chkDay4.Size = new System.Drawing.Size(70, 22);
            this.chkDay4.TabIndex = 3;
            this.chkDay4.Text = "@Day 4";
            this.chkDay4.UseVisualStyleBackColor = true;
            // 
            // chkDay5
            // 
            this.chkDay5.Location = new System.Drawing.Point(335, 22);
            this.chkDay5.Name = "chkDay5";
            this.chkDay5.Size = new System.Drawing.Size(70, 22);
            this.chkDay5.TabIndex = 4;
            this.chkDay5.Text = "@Day 5";
            this.chkDay5.UseVisualStyleBackColor = true;
            // 
            // chkDay6
            // 
            this.chkDay6.Location = new System.Drawing.Point(415, 22);
            this.chkDay6.Name = "chkDay6";
            this.chkDay6.Size = new System.Drawing.Size(70, 22);
            this.chkDay6.TabIndex = 5;
            this.chkDay6.Text = "@Day 6";
            this.chkDay6.UseVisualStyleBackColor = true;
            // 
            // chkDay7
            // 
            this.chkDay7.Location = new System.Drawing.Point(495, 22);
            this.chkDay7.Name = "chkDay7";
            this.chkDay7.Size = new System.Drawing.Size(70, 22);
            this.chkDay7.TabIndex = 6;
            this.chkDay7.Text = "@Day 7";
            this.chkDay7.UseVisualStyleBackColor = true;
            // 
            // lblSubZonesUsed
            // 
            this.lblSubZonesUsed.Location = new System.Drawing.Point(15, 72);
            this.lblSubZonesUsed.Name = "lblSubZonesUsed";
            this.lblSubZonesUsed.Size = new System.Drawing.Size(150, 20);
            this.lblSubZonesUsed.TabIndex = 1;
            this.lblSubZonesUsed.Text = "@Sub-zones used:";
            this.lblSubZonesUsed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nudSubZonesUsed
            // 
            this.nudSubZonesUsed.Location = new System.Drawing.Point(170, 72);
            this.nudSubZonesUsed.Maximum = new decimal(new int[] { 4, 0, 0, 0 });
            this.nudSubZonesUsed.Name = "nudSubZonesUsed";
            this.nudSubZonesUsed.Size = new System.Drawing.Size(50, 20);
            this.nudSubZonesUsed.TabIndex = 2;
            this.nudSubZonesUsed.ValueChanged += new System.EventHandler(this.nudSubZonesUsed_ValueChanged);
            // 
            // grpSubZones
            // 
            this.grpSubZones.Controls.Add(this.lblStartTime);
            this.grpSubZones.Controls.Add(this.lblEndTime);
            this.grpSubZones.Controls.Add(this.lblZone1);
            this.grpSubZones.Controls.Add(this.tseStart1);
            this.grpSubZones.Controls.Add(this.tseEnd1);
            this.grpSubZones.Controls.Add(this.lblZone2);
            this.grpSubZones.Controls.Add(this.tseStart2);
            this.grpSubZones.Controls.Add(this.tseEnd2);
            this.grpSubZones.Controls.Add(this.lblZone3);
            this.grpSubZones.Controls.Add(this.tseStart3);
            this.grpSubZones.Controls.Add(this.tseEnd3);
            this.grpSubZones.Controls.Add(this.lblZone4);
            this.grpSubZones.Controls.Add(this.tseStart4);
            this.grpSubZones.Controls.Add(this.tseEnd4);
            this.grpSubZones.Location = new System.Drawing.Point(3, 104);
            this.grpSubZones.Name = "grpSubZones";
            this.grpSubZones.Size = new System.Drawing.Size(609, 170);
            this.grpSubZones.TabIndex = 3;
            this.grpSubZones.TabStop = false;
            // 
            // lblStartTime
            // 
            this.lblStartTime.Location = new System.Drawing.Point(60, 18);
            this.lblStartTime.Name = "lblStartTime";
            this.lblStartTime.Size = new System.Drawing.Size(120, 20);
            this.lblStartTime.Text = "@Start time";
            // 
            // lblEndTime
            // 
            this.lblEndTime.Location = new System.Drawing.Point(200, 18);
            this.lblEndTime.Name = "lblEndTime";
            this.lblEndTime.Size = new System.Drawing.Size(120, 20);
            this.lblEndTime.Text = "@End time";
            // 
            // lblZone1
            // 
            this.lblZone1.Location = new System.Drawing.Point(15, 42);
            this.lblZone1.Name = "lblZone1";
            this.lblZone1.Size = new System.Drawing.Size(30, 21);
            this.lblZone1.Text = "1";
            this.lblZone1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tseStart1
            // 
            this.tseStart1.Location = new System.Drawing.Point(60, 42);
            this.tseStart1.Name = "tseStart1";
            this.tseStart1.Size = new System.Drawing.Size(100, 21);
            this.tseStart1.TabIndex = 0;
            this.tseStart1.TimeValueChanged += new System.EventHandler<UiControls.EventArgs<System.TimeSpan>>(this.tseStart_TimeValueChanged);
            // 
            // tseEnd1
            // 
            this.tseEnd1.Location = new System.Drawing.Point(200, 42);
            this.tseEnd1.Name = "tseEnd1";
            this.tseEnd1.Size = new System.Drawing.Size(100, 21);
            this.tseEnd1.TabIndex = 1;
            // 
            // lblZone2
            // 
            this.lblZone2.Location = new System.Drawing.Point(15, 72);
            this.lblZone2.Name = "lblZone2";
            this.lblZone2.Size = new System.Drawing.Size(30, 21);
            this.lblZone2.Text = "2";
            this.lblZone2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tseStart2
            // 
            this.tseStart2.Location = new System.Drawing.Point(60, 72);
            this.tseStart2.Name = "tseStart2";
            this.tseStart2.Size = new System.Drawing.Size(100, 21);
            this.tseStart2.TabIndex = 2;
            this.tseStart2.TimeValueChanged += new System.EventHandler<UiControls.EventArgs<System.TimeSpan>>(this.tseStart_TimeValueChanged);
            // 
            // tseEnd2
            // 
            this.tseEnd2.Location = new System.Drawing.Point(200, 72);
            this.tseEnd2.Name = "tseEnd2";
            this.tseEnd2.Size = new System.Drawing.Size(100, 21);
            this.tseEnd2.TabIndex = 3;
            // 
            // lblZone3
            // 
            this.lblZone3.Location = new System.Drawing.Point(15, 102);
            this.lblZone3.Name = "lblZone3";
            this.lblZone3.Size = new System.Drawing.Size(30, 21);
            this.lblZone3.Text = "3";
            this.lblZone3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tseStart3
            // 
            this.tseStart3.Location = new System.Drawing.Point(60, 102);
            this.tseStart3.Name = "tseStart3";
            this.tseStart3.Size = new System.Drawing.Size(100, 21);
            this.tseStart3.TabIndex = 4;
            this.tseStart3.TimeValueChanged += new System.EventHandler<UiControls.EventArgs<System.TimeSpan>>(this.tseStart_TimeValueChanged);
            // 
            // tseEnd3
            // 
            this.tseEnd3.Location = new System.Drawing.Point(200, 102);
            this.tseEnd3.Name = "tseEnd3";
            this.tseEnd3.Size = new System.Drawing.Size(100, 21);
            this.tseEnd3.TabIndex = 5;
            // 
            // lblZone4
            // 
            this.lblZone4.Location = new System.Drawing.Point(15, 132);
            this.lblZone4.Name = "lblZone4";
            this.lblZone4.Size = new System.Drawing.Size(30, 21);
            this.lblZone4.Text = "4";
            this.lblZone4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tseStart4
            // 
            this.tseStart4.Location = new System.Drawing.Point(60, 132);
            this.tseStart4.Name = "tseStart4";
            this.tseStart4.Size = new System.Drawing.Size(100, 21);
            this.tseStart4.TabIndex = 6;
            this.tseStart4.TimeValueChanged += new System.EventHandler<UiControls.EventArgs<System.TimeSpan>>(this.tseStart_TimeValueChanged);
            // 
            // tseEnd4
            // 
            this.tseEnd4.Location = new System.Drawing.Point(200, 132);
            this.tseEnd4.Name = "tseEnd4";
            this.tseEnd4.Size = new System.Drawing.Size(100, 21);
            this.tseEnd4.TabIndex = 7;
            // 
            // UcTimePeriod
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpSubZones);
            this.Controls.Add(this.nudSubZonesUsed);
            this.Controls.Add(this.lblSubZonesUsed);
            this.Controls.Add(this.grpValidDays);
            this.Name = "UcTimePeriod";
            this.Size = new System.Drawing.Size(615, 388);
            this.Load += new System.EventHandler(this.UcTimePeriod_Load);
            this.grpValidDays.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudSubZonesUsed)).EndInit();
            this.grpSubZones.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox grpValidDays;
        private System.Windows.Forms.CheckBox chkDay1;
        private System.Windows.Forms.CheckBox chkDay2;
        private System.Windows.Forms.CheckBox chkDay3;
        private System.Windows.Forms.CheckBox chkDay4;
        private System.Windows.Forms.CheckBox chkDay5;
        private System.Windows.Forms.CheckBox chkDay6;
        private System.Windows.Forms.CheckBox chkDay7;
        private System.Windows.Forms.Label lblSubZonesUsed;
        private System.Windows.Forms.NumericUpDown nudSubZonesUsed;
        private System.Windows.Forms.GroupBox grpSubZones;
        private System.Windows.Forms.Label lblStartTime;
        private System.Windows.Forms.Label lblEndTime;
        private System.Windows.Forms.Label lblZone1;
        private UiControls.TimeSpanEditor tseStart1;
        private UiControls.TimeSpanEditor tseEnd1;
        private System.Windows.Forms.Label lblZone2;
        private UiControls.TimeSpanEditor tseStart2;
        private UiControls.TimeSpanEditor tseEnd2;
        private System.Windows.Forms.Label lblZone3;
        private UiControls.TimeSpanEditor tseStart3;
        private UiControls.TimeSpanEditor tseEnd3;
        private System.Windows.Forms.Label lblZone4;
        private UiControls.TimeSpanEditor tseStart4;
        private UiControls.TimeSpanEditor tseEnd4;
    }
}

namespace SelriZo
{
    partial class RalrefenEventsSelectionForm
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnOk = new System.Windows.Forms.Button();
            this.rbAllEvents = new System.Windows.Forms.RadioButton();
            this.rbFromDate = new System.Windows.Forms.RadioButton();
            this.dtpStartDate = new System.Windows.Forms.DateTimePicker();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.LightSlateGray;
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(216, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(70, 84);
            this.panel1.TabIndex = 79;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(12, 16);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(49, 27);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "@OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // rbAllEvents
            // 
            this.rbAllEvents.Checked = true;
            this.rbAllEvents.Location = new System.Drawing.Point(7, 6);
            this.rbAllEvents.Name = "rbAllEvents";
            this.rbAllEvents.Size = new System.Drawing.Size(200, 22);
            this.rbAllEvents.TabIndex = 1;
            this.rbAllEvents.TabStop = true;
            this.rbAllEvents.Text = "@All events";
            this.rbAllEvents.UseVisualStyleBackColor = true;
            // 
            // rbFromDate
            // 
            this.rbFromDate.Location = new System.Drawing.Point(7, 30);
            this.rbFromDate.Name = "rbFromDate";
            this.rbFromDate.Size = new System.Drawing.Size(200, 22);
            this.rbFromDate.TabIndex = 2;
            this.rbFromDate.Text = "@Events from date";
            this.rbFromDate.UseVisualStyleBackColor = true;
            this.rbFromDate.CheckedChanged += new System.EventHandler(this.rbFromDate_CheckedChanged);
            // 
            // dtpStartDate
            // 
            this.dtpStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpStartDate.Location = new System.Drawing.Point(25, 55);
            this.dtpStartDate.Name = "dtpStartDate";
            this.dtpStartDate.Size = new System.Drawing.Size(110, 20);
            this.dtpStartDate.TabIndex = 3;
            // 
            // RalrefenEventsSelectionForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(286, 84);
            this.Controls.Add(this.dtpStartDate);
            this.Controls.Add(this.rbFromDate);
            this.Controls.Add(this.rbAllEvents);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "RalrefenEventsSelectionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "@Upload events";
            this.Load += new System.EventHandler(this.RalrefenEventsSelectionForm_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        internal System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.RadioButton rbAllEvents;
        private System.Windows.Forms.RadioButton rbFromDate;
        private System.Windows.Forms.DateTimePicker dtpStartDate;
    }
}

namespace SelriZo
{
    partial class RealTimeRefreshRateForm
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
            this.lblRefreshRate = new System.Windows.Forms.Label();
            this.txtRefreshRate = new System.Windows.Forms.MaskedTextBox();
            this.slRefreshRate = new System.Windows.Forms.TrackBar();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.slRefreshRate)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.LightSlateGray;
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(216, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(70, 61);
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
            // lblRefreshRate
            // 
            this.lblRefreshRate.Location = new System.Drawing.Point(4, 9);
            this.lblRefreshRate.Name = "lblRefreshRate";
            this.lblRefreshRate.Size = new System.Drawing.Size(150, 23);
            this.lblRefreshRate.TabIndex = 80;
            this.lblRefreshRate.Text = "@Refresh rate (s):";
            this.lblRefreshRate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtRefreshRate
            // 
            this.txtRefreshRate.Location = new System.Drawing.Point(160, 10);
            this.txtRefreshRate.Mask = "999";
            this.txtRefreshRate.Name = "txtRefreshRate";
            this.txtRefreshRate.Size = new System.Drawing.Size(35, 20);
            this.txtRefreshRate.TabIndex = 0;
            this.txtRefreshRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtRefreshRate.Validating += new System.ComponentModel.CancelEventHandler(this.txtRefreshRate_Validating);
            this.txtRefreshRate.Enter += new System.EventHandler(this.txtRefreshRate_Enter);
            this.txtRefreshRate.TextChanged += new System.EventHandler(this.txtRefreshRate_TextChanged);
            // 
            // slRefreshRate
            // 
            this.slRefreshRate.AutoSize = false;
            this.slRefreshRate.Location = new System.Drawing.Point(7, 35);
            this.slRefreshRate.Maximum = 1439;
            this.slRefreshRate.Name = "slRefreshRate";
            this.slRefreshRate.Size = new System.Drawing.Size(188, 22);
            this.slRefreshRate.TabIndex = 81;
            this.slRefreshRate.TickFrequency = 100;
            this.slRefreshRate.ValueChanged += new System.EventHandler(this.slRefreshRate_ValueChanged);
            this.slRefreshRate.Scroll += new System.EventHandler(this.slRefreshRate_Scroll);
            // 
            // RealTimeRefreshRateForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(286, 61);
            this.Controls.Add(this.slRefreshRate);
            this.Controls.Add(this.txtRefreshRate);
            this.Controls.Add(this.lblRefreshRate);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "RealTimeRefreshRateForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "@Real time events refresh rate";
            this.Load += new System.EventHandler(this.RealTimeRefreshRateForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RealTimeRefreshRateForm_FormClosing);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.slRefreshRate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel panel1;
        internal System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label lblRefreshRate;
        private System.Windows.Forms.MaskedTextBox txtRefreshRate;
        private System.Windows.Forms.TrackBar slRefreshRate;
    }
}

namespace SelriZo {
   partial class MergeRalrefenEventsForm {
      private System.ComponentModel.IContainer components = null;
      private System.Windows.Forms.Panel panel1;
      private System.Windows.Forms.Panel pnlOkClose;
      private System.Windows.Forms.Button btnMerge;
      private System.Windows.Forms.Button btnClose;
      private System.Windows.Forms.Button btnAbort;
      private System.Windows.Forms.Panel pnlProgress;
      private System.Windows.Forms.Label lblPercProgress;
      private VerticalProgressBar pbarProgress;
      private UiControls.RichGrid rgGrid;

      protected override void Dispose(bool disposing) {
         if (disposing && components != null) {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent() {
         this.panel1 = new System.Windows.Forms.Panel();
         this.pnlProgress = new System.Windows.Forms.Panel();
         this.lblPercProgress = new System.Windows.Forms.Label();
         this.pbarProgress = new VerticalProgressBar();
         this.btnAbort = new System.Windows.Forms.Button();
         this.pnlOkClose = new System.Windows.Forms.Panel();
         this.btnMerge = new System.Windows.Forms.Button();
         this.btnClose = new System.Windows.Forms.Button();
         this.rgGrid = new UiControls.RichGrid();
         this.panel1.SuspendLayout();
         this.pnlProgress.SuspendLayout();
         this.pnlOkClose.SuspendLayout();
         this.SuspendLayout();
         // 
         // panel1
         // 
         this.panel1.BackColor = System.Drawing.Color.LightSlateGray;
         this.panel1.Controls.Add(this.pnlProgress);
         this.panel1.Controls.Add(this.pnlOkClose);
         this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
         this.panel1.Location = new System.Drawing.Point(653, 0);
         this.panel1.Name = "panel1";
         this.panel1.Size = new System.Drawing.Size(118, 476);
         this.panel1.TabIndex = 1;
         // 
         // pnlProgress
         // 
         this.pnlProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
         this.pnlProgress.Controls.Add(this.lblPercProgress);
         this.pnlProgress.Controls.Add(this.pbarProgress);
         this.pnlProgress.Controls.Add(this.btnAbort);
         this.pnlProgress.Location = new System.Drawing.Point(14, 159);
         this.pnlProgress.Name = "pnlProgress";
         this.pnlProgress.Size = new System.Drawing.Size(92, 305);
         this.pnlProgress.TabIndex = 3;
         // 
         // lblPercProgress
         // 
         this.lblPercProgress.ForeColor = System.Drawing.Color.Orange;
         this.lblPercProgress.Location = new System.Drawing.Point(3, 5);
         this.lblPercProgress.Name = "lblPercProgress";
         this.lblPercProgress.Size = new System.Drawing.Size(86, 23);
         this.lblPercProgress.TabIndex = 4;
         this.lblPercProgress.Text = "%";
         this.lblPercProgress.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         // 
         // pbarProgress
         // 
         this.pbarProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
         this.pbarProgress.Location = new System.Drawing.Point(24, 34);
         this.pbarProgress.Name = "pbarProgress";
         this.pbarProgress.Size = new System.Drawing.Size(45, 216);
         this.pbarProgress.Step = 1;
         this.pbarProgress.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
         this.pbarProgress.TabIndex = 3;
         // 
         // btnAbort
         // 
         this.btnAbort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.btnAbort.Location = new System.Drawing.Point(8, 256);
         this.btnAbort.Name = "btnAbort";
         this.btnAbort.Size = new System.Drawing.Size(75, 36);
         this.btnAbort.TabIndex = 1;
         this.btnAbort.Text = "@Abort";
         this.btnAbort.UseVisualStyleBackColor = true;
         this.btnAbort.Click += new System.EventHandler(this.btnAbort_Click);
         // 
         // pnlOkClose
         // 
         this.pnlOkClose.Controls.Add(this.btnMerge);
         this.pnlOkClose.Controls.Add(this.btnClose);
         this.pnlOkClose.Location = new System.Drawing.Point(14, 34);
         this.pnlOkClose.Name = "pnlOkClose";
         this.pnlOkClose.Size = new System.Drawing.Size(92, 117);
         this.pnlOkClose.TabIndex = 2;
         // 
         // btnMerge
         // 
         this.btnMerge.Location = new System.Drawing.Point(8, 0);
         this.btnMerge.Name = "btnMerge";
         this.btnMerge.Size = new System.Drawing.Size(75, 36);
         this.btnMerge.TabIndex = 1;
         this.btnMerge.Text = "@Merge to DB";
         this.btnMerge.UseVisualStyleBackColor = true;
         this.btnMerge.Click += new System.EventHandler(this.btnMerge_Click);
         // 
         // btnClose
         // 
         this.btnClose.Location = new System.Drawing.Point(8, 45);
         this.btnClose.Name = "btnClose";
         this.btnClose.Size = new System.Drawing.Size(75, 36);
         this.btnClose.TabIndex = 1;
         this.btnClose.Text = "@Close";
         this.btnClose.UseVisualStyleBackColor = true;
         this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
         // 
         // rgGrid
         // 
         this.rgGrid.CsvExportDialogFilter = "CSV format files ";
         this.rgGrid.CsvExportDialogTitle = "Creating CSV file";
         this.rgGrid.DataSource = null;
         this.rgGrid.Dock = System.Windows.Forms.DockStyle.Fill;
         this.rgGrid.Location = new System.Drawing.Point(0, 0);
         this.rgGrid.MessageExportCompleted = "Export completed for file\n <{0}>";
         this.rgGrid.MessageExportError = "Error creating file <{0}>";
         this.rgGrid.MultiSelect = false;
         this.rgGrid.Name = "rgGrid";
         this.rgGrid.ShowRowSelectors = false;
         this.rgGrid.Size = new System.Drawing.Size(653, 476);
         this.rgGrid.TabIndex = 3;
         this.rgGrid.TitleExportCompleted = "Export completed";
         this.rgGrid.TitleExportError = "I/O error";
         // 
         // MergeRalrefenEventsForm
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(771, 476);
         this.ControlBox = false;
         this.Controls.Add(this.rgGrid);
         this.Controls.Add(this.panel1);
         this.Name = "MergeRalrefenEventsForm";
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
         this.Text = "MergeEventsForm";
         this.panel1.ResumeLayout(false);
         this.pnlProgress.ResumeLayout(false);
         this.pnlOkClose.ResumeLayout(false);
         this.ResumeLayout(false);

      }
   }
}

namespace SelriZo
{
    partial class NewSiteForm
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
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblSiteName = new System.Windows.Forms.Label();
            this.txtSiteName = new System.Windows.Forms.TextBox();
            this.lblPassword1 = new System.Windows.Forms.Label();
            this.txtPassword1 = new System.Windows.Forms.TextBox();
            this.lblPassword2 = new System.Windows.Forms.Label();
            this.txtPassword2 = new System.Windows.Forms.TextBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.LightSlateGray;
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(344, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(98, 121);
            this.panel1.TabIndex = 3;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(13, 13);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 27);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "@OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(13, 52);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 27);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "@Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // lblSiteName
            // 
            this.lblSiteName.Location = new System.Drawing.Point(12, 15);
            this.lblSiteName.Name = "lblSiteName";
            this.lblSiteName.Size = new System.Drawing.Size(170, 23);
            this.lblSiteName.TabIndex = 10;
            this.lblSiteName.Text = "@Site name:";
            this.lblSiteName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtSiteName
            // 
            this.txtSiteName.Location = new System.Drawing.Point(188, 17);
            this.txtSiteName.Name = "txtSiteName";
            this.txtSiteName.Size = new System.Drawing.Size(140, 20);
            this.txtSiteName.TabIndex = 0;
            // 
            // lblPassword1
            // 
            this.lblPassword1.Location = new System.Drawing.Point(12, 48);
            this.lblPassword1.Name = "lblPassword1";
            this.lblPassword1.Size = new System.Drawing.Size(170, 23);
            this.lblPassword1.TabIndex = 11;
            this.lblPassword1.Text = "@Configurator password:";
            this.lblPassword1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtPassword1
            // 
            this.txtPassword1.Location = new System.Drawing.Point(188, 50);
            this.txtPassword1.Name = "txtPassword1";
            this.txtPassword1.PasswordChar = '*';
            this.txtPassword1.Size = new System.Drawing.Size(140, 20);
            this.txtPassword1.TabIndex = 1;
            // 
            // lblPassword2
            // 
            this.lblPassword2.Location = new System.Drawing.Point(12, 81);
            this.lblPassword2.Name = "lblPassword2";
            this.lblPassword2.Size = new System.Drawing.Size(170, 23);
            this.lblPassword2.TabIndex = 12;
            this.lblPassword2.Text = "@Re-type configurator password:";
            this.lblPassword2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtPassword2
            // 
            this.txtPassword2.Location = new System.Drawing.Point(188, 83);
            this.txtPassword2.Name = "txtPassword2";
            this.txtPassword2.PasswordChar = '*';
            this.txtPassword2.Size = new System.Drawing.Size(140, 20);
            this.txtPassword2.TabIndex = 2;
            // 
            // NewSiteForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(442, 121);
            this.Controls.Add(this.lblSiteName);
            this.Controls.Add(this.txtSiteName);
            this.Controls.Add(this.lblPassword1);
            this.Controls.Add(this.txtPassword1);
            this.Controls.Add(this.lblPassword2);
            this.Controls.Add(this.txtPassword2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "NewSiteForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "@Create new site";
            this.Load += new System.EventHandler(this.NewSiteForm_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel panel1;
        internal System.Windows.Forms.Button btnOk;
        internal System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblSiteName;
        internal System.Windows.Forms.TextBox txtSiteName;
        private System.Windows.Forms.Label lblPassword1;
        internal System.Windows.Forms.TextBox txtPassword1;
        private System.Windows.Forms.Label lblPassword2;
        internal System.Windows.Forms.TextBox txtPassword2;
    }
}

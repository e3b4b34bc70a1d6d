namespace SelriZo
{
    partial class UcWiegandCard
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
            this.txtDecCode = new System.Windows.Forms.MaskedTextBox();
            this.txtHexCode = new System.Windows.Forms.MaskedTextBox();
            this.txtNotationCode = new System.Windows.Forms.MaskedTextBox();
            this.lblShowCode = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtDecCode
            // 
            this.txtDecCode.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtDecCode.Location = new System.Drawing.Point(2, 3);
            this.txtDecCode.Mask = "00000000";
            this.txtDecCode.Name = "txtDecCode";
            this.txtDecCode.Size = new System.Drawing.Size(70, 20);
            this.txtDecCode.TabIndex = 0;
            this.txtDecCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtDecCode.TextChanged += new System.EventHandler(this.txtDecCode_TextChanged);
            // 
            // txtHexCode
            // 
            this.txtHexCode.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtHexCode.Location = new System.Drawing.Point(2, 3);
            this.txtHexCode.Mask = "AAAAAAAAAA";
            this.txtHexCode.Name = "txtHexCode";
            this.txtHexCode.Size = new System.Drawing.Size(86, 20);
            this.txtHexCode.TabIndex = 1;
            this.txtHexCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtHexCode.TextChanged += new System.EventHandler(this.txtHexCode_TextChanged);
            // 
            // txtNotationCode
            // 
            this.txtNotationCode.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtNotationCode.Location = new System.Drawing.Point(2, 3);
            this.txtNotationCode.Mask = "000-00000";
            this.txtNotationCode.Name = "txtNotationCode";
            this.txtNotationCode.Size = new System.Drawing.Size(86, 20);
            this.txtNotationCode.TabIndex = 2;
            this.txtNotationCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtNotationCode.TextChanged += new System.EventHandler(this.txtHexCode_TextChanged);
            // 
            // lblShowCode
            // 
            this.lblShowCode.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.lblShowCode.Location = new System.Drawing.Point(96, 3);
            this.lblShowCode.Name = "lblShowCode";
            this.lblShowCode.Size = new System.Drawing.Size(220, 20);
            this.lblShowCode.TabIndex = 3;
            this.lblShowCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // UcWiegandCard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtNotationCode);
            this.Controls.Add(this.lblShowCode);
            this.Controls.Add(this.txtHexCode);
            this.Controls.Add(this.txtDecCode);
            this.Name = "UcWiegandCard";
            this.Size = new System.Drawing.Size(320, 27);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        internal System.Windows.Forms.MaskedTextBox txtDecCode;
        internal System.Windows.Forms.MaskedTextBox txtHexCode;
        internal System.Windows.Forms.Label lblShowCode;
        internal System.Windows.Forms.MaskedTextBox txtNotationCode;
    }
}

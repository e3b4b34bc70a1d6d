namespace SelriZo
{
    partial class UcWiegandCard_Old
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
            this.maskedTextBox1 = new System.Windows.Forms.MaskedTextBox();
            this.maskedTextBox2 = new System.Windows.Forms.MaskedTextBox();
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
            // 
            // txtHexCode
            // 
            this.txtHexCode.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.txtHexCode.Location = new System.Drawing.Point(78, 3);
            this.txtHexCode.Mask = "AAAAAAAAAA";
            this.txtHexCode.Name = "txtHexCode";
            this.txtHexCode.Size = new System.Drawing.Size(86, 20);
            this.txtHexCode.TabIndex = 1;
            this.txtHexCode.TabStop = false;
            this.txtHexCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtHexCode.TextChanged += new System.EventHandler(this.txtHexCode_TextChanged);
            // 
            // maskedTextBox1
            // 
            this.maskedTextBox1.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.maskedTextBox1.Location = new System.Drawing.Point(170, 3);
            this.maskedTextBox1.Mask = "AAAAA";
            this.maskedTextBox1.Name = "maskedTextBox1";
            this.maskedTextBox1.Size = new System.Drawing.Size(50, 20);
            this.maskedTextBox1.TabIndex = 2;
            this.maskedTextBox1.TabStop = false;
            this.maskedTextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // maskedTextBox2
            // 
            this.maskedTextBox2.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.maskedTextBox2.Location = new System.Drawing.Point(226, 3);
            this.maskedTextBox2.Mask = "000-00000";
            this.maskedTextBox2.Name = "maskedTextBox2";
            this.maskedTextBox2.Size = new System.Drawing.Size(86, 20);
            this.maskedTextBox2.TabIndex = 3;
            this.maskedTextBox2.TabStop = false;
            this.maskedTextBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // UcWiegandCard_Old
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.maskedTextBox2);
            this.Controls.Add(this.maskedTextBox1);
            this.Controls.Add(this.txtHexCode);
            this.Controls.Add(this.txtDecCode);
            this.Name = "UcWiegandCard_Old";
            this.Size = new System.Drawing.Size(320, 27);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        internal System.Windows.Forms.MaskedTextBox txtDecCode;
        internal System.Windows.Forms.MaskedTextBox txtHexCode;
        internal System.Windows.Forms.MaskedTextBox maskedTextBox1;
        internal System.Windows.Forms.MaskedTextBox maskedTextBox2;
    }
}

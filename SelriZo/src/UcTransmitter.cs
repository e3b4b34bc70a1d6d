/*
 * Lets a user edit a transmitter's code and type, using a masked text box in the form 000-00000
 * and a drop-down list filled from shared type data when not in design mode. Each read of the
 * Transmitter property copies the controls into one held object, and its setter pushes an object's
 * values back into the controls. CheckData tests the code text against the mask and numeric
 * ranges.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelriZo.Common;

namespace SelriZo
{
	public class UcTransmitter : UserControl
	{
		private System.ComponentModel.IContainer components;
        internal System.Windows.Forms.MaskedTextBox txtCode;
        internal System.Windows.Forms.ComboBox cboType;

        public UcTransmitter()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            if (!DesignMode)
            {
                SetupCombos();
            }
		
		}

        private void UcTransmitter_Load(object sender, EventArgs e)
        {

        }

        private void SetupCombos()
        {
            UIUtils.SetupComboSource<SelriZo.Common.TransmitterType>(cboType, UiDataSources.TransmitterTypes);
        }

        [Browsable(false)]
        public string Code
        {
            get { return txtCode.Text; }
            set { txtCode.Text = value; }
        }

        private Transmitter _transmitter = new Transmitter();
        [Browsable(false)]
        public Transmitter Transmitter
        {
            get
            {
                _transmitter.Code = txtCode.Text.Trim();
                // An untouched mask yields only its literal dash, which is stored as an empty
                // code.
                if (_transmitter.Code == "-")
                {
                    _transmitter.Code = string.Empty;
                }
                // The cast requires a selected item whose value is a TransmitterType.
                _transmitter.Type = (TransmitterType)cboType.SelectedValue;    
                return _transmitter;
            }
            set
            {
                // The given instance is kept, so later reads of this property write into that same
                // object.
                _transmitter = value;
                txtCode.Text = _transmitter.Code;
                cboType.SelectedValue = _transmitter.Type;
            }
        }

        /// <summary>
        /// Check correct input data
        /// </summary>
        /// <returns></returns>
        public bool CheckData()
        {
            bool result = true;
            // Empty or dash-only text means no code is given, while any partly filled mask fails.
            if (!string.IsNullOrEmpty(txtCode.Text) && txtCode.Text.Trim() != "-" && !txtCode.MaskCompleted)
            {
                return false;
            }
            if (txtCode.MaskCompleted)
            {
                // Digits 0-2 must be 1 to 255 and digits 4-8 at most 65535, so 192-08080 passes
                // and 300-00001 fails.
                if (int.Parse(txtCode.Text.Substring(0, 3)) > 255 || int.Parse(txtCode.Text.Substring(0, 3)) < 1 || int.Parse(txtCode.Text.Substring(4, 5)) > 65535)
                {
                    result = false;
                }
            }
            return result;

        }

        private void txtCode_Enter(object sender, EventArgs e)
        {
            // BeginInvoke queues the selection so it runs after the Enter event completes.
            this.BeginInvoke((MethodInvoker)delegate { txtCode.SelectAll(); });
        }


		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
            this.txtCode = new System.Windows.Forms.MaskedTextBox();
            this.cboType = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // txtCode
            // 
            this.txtCode.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtCode.Location = new System.Drawing.Point(4, 4);
            this.txtCode.Mask = "000-00000";
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(66, 20);
            this.txtCode.TabIndex = 0;
            this.txtCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtCode.Enter += new System.EventHandler(this.txtCode_Enter);
            // 
            // cboType
            // 
            this.cboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboType.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cboType.FormattingEnabled = true;
            this.cboType.Location = new System.Drawing.Point(92, 3);
            this.cboType.Name = "cboType";
            this.cboType.Size = new System.Drawing.Size(127, 21);
            this.cboType.TabIndex = 1;
            // 
            // UcTransmitter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtCode);
            this.Controls.Add(this.cboType);
            this.Name = "UcTransmitter";
            this.Size = new System.Drawing.Size(226, 30);
            this.Load += new System.EventHandler(this.UcTransmitter_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion
		#endregion
	}
}

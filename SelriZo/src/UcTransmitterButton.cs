/*
 * Shows a relay label and a group label, each with a drop-down list beside it, inside a group box
 * whose caption is exposed as the control's Text. The combo boxes are internal and get no items
 * here, so the containing code fills and reads them. The labels are localized when the control
 * loads and again on each session language change, until Dispose removes the handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SelriZo.Common;
using SelriZo.Dictionary;

namespace SelriZo
{
    /// <summary>
    /// One transmitter button's relay and group choice inside a captioned group box.
    /// </summary>
    public class UcTransmitterButton : UserControl
    {
        private IContainer components;
        private GroupBox grpButton;
        private Label lblGroup;
        private Label lblRelay;
        /// <summary>
        /// DropDownList style on both combo boxes means only listed items can be chosen, never
        /// typed text.
        /// </summary>
        internal ComboBox cboRelay;
        internal ComboBox cboGroup;

        /// <summary>
        /// Forwards to the group box caption so the designer and callers can set the button's
        /// title.
        /// </summary>
        [Browsable(true)]
        public override string Text
        {
            get
            {
                // Reads the group box caption and not the UserControl's own Text.
                return this.grpButton.Text;
            }
            set
            {
                this.grpButton.Text = value;
            }
        }

        public UcTransmitterButton()
        {
            InitializeComponent();
        }

        private void UcTransmitterButton_Load(object sender, EventArgs e)
        {
            LocalizeThis();
            // The labels are localized at load and again on every language change.
            CurrentSession.LanguageChanged += CurrentSession_LanguageChanged;
        }

        void CurrentSession_LanguageChanged()
        {
            LocalizeThis();
        }

        private void LocalizeThis()
        {
            this.lblGroup.Text = DictionaryHelper.GetString(DictionaryConstants.GROUP);
            // Only the relay label gets a trailing colon.
            this.lblRelay.Text = DictionaryHelper.GetString(DictionaryConstants.RELAY) + ":";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Removing the handler here stops the session's language event from reaching this
            // control after it is disposed.
            CurrentSession.LanguageChanged -= CurrentSession_LanguageChanged;
            base.Dispose(disposing);
        }

        /// <summary>
        /// The "@" texts are placeholders that LocalizeThis replaces when the control loads.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpButton = new GroupBox();
            this.cboGroup = new ComboBox();
            this.cboRelay = new ComboBox();
            this.lblGroup = new Label();
            this.lblRelay = new Label();
            this.grpButton.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpButton
            // 
            this.grpButton.Controls.Add(this.cboGroup);
            this.grpButton.Controls.Add(this.cboRelay);
            this.grpButton.Controls.Add(this.lblGroup);
            this.grpButton.Controls.Add(this.lblRelay);
            this.grpButton.Location = new Point(0, 0);
            this.grpButton.Name = "grpButton";
            this.grpButton.Size = new Size(163, 77);
            this.grpButton.TabIndex = 0;
            this.grpButton.TabStop = false;
            this.grpButton.Text = "@Button1";
            // 
            // cboGroup
            // 
            this.cboGroup.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboGroup.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cboGroup.FormattingEnabled = true;
            this.cboGroup.Location = new Point(83, 44);
            this.cboGroup.Name = "cboGroup";
            this.cboGroup.Size = new Size(51, 21);
            this.cboGroup.TabIndex = 1;
            // 
            // cboRelay
            // 
            this.cboRelay.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboRelay.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cboRelay.FormattingEnabled = true;
            this.cboRelay.Location = new Point(83, 20);
            this.cboRelay.Name = "cboRelay";
            this.cboRelay.Size = new Size(74, 21);
            this.cboRelay.TabIndex = 0;
            // 
            // lblGroup
            // 
            this.lblGroup.BackColor = Color.Transparent;
            this.lblGroup.Location = new Point(14, 44);
            this.lblGroup.Name = "lblGroup";
            this.lblGroup.Size = new Size(63, 21);
            this.lblGroup.TabIndex = 0;
            this.lblGroup.Text = "@Group";
            this.lblGroup.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblRelay
            // 
            this.lblRelay.BackColor = Color.Transparent;
            this.lblRelay.Location = new Point(14, 20);
            this.lblRelay.Name = "lblRelay";
            this.lblRelay.Size = new Size(63, 21);
            this.lblRelay.TabIndex = 0;
            this.lblRelay.Text = "@Relay:";
            this.lblRelay.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // UcTransmitterButton
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.grpButton);
            this.Name = "UcTransmitterButton";
            this.Size = new Size(169, 82);
            this.Load += new EventHandler(this.UcTransmitterButton_Load);
            this.grpButton.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

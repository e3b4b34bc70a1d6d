/*
 * Shows a modal login dialog and, when the password matches, records the grant level and user name
 * in CurrentSession. On load it binds the login type combo to the access types source, preselects
 * User and replaces the designer's placeholder captions. OK runs ValidateAccess, which compares
 * the trimmed password with the stored password or passwords of the chosen type on the presenter's
 * Site. A match sets the session fields and closes the dialog with OK. A mismatch shows a warning
 * and keeps the dialog open. Cancel closes the dialog without touching the session.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelriZo.AccessPersistence;
using SelriZo.Common;
using SelriZo.Dictionary;

namespace SelriZo {
   /// <summary>
   /// Modal login dialog. It closes with OK only when the password matches a level, and it sets the
   /// session grant level and user name.
   /// </summary>
   public class LoginForm : Form {        
      /// <summary>
      /// ValidateAccess reads Site through this presenter on every OK click, so it compares against
      /// the passwords current at that moment.
      /// </summary>
      private readonly SitePresenter _sitePresenter;
      internal LoginForm(SitePresenter site) {
         InitializeComponent();
         _sitePresenter = site;
      }

      /// <summary>
      /// Only the designer container is disposed here; the base call disposes the form and its
      /// child controls.
      /// </summary>
      protected override void Dispose(bool disposing) {
         if (disposing && components != null) {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent() {
         this.panel1 = new System.Windows.Forms.Panel();
         this.btnOk = new System.Windows.Forms.Button();
         this.btnCancel = new System.Windows.Forms.Button();
         this.cboLoginType = new System.Windows.Forms.ComboBox();
         this.lblLoginType = new System.Windows.Forms.Label();
         this.txtPassword = new System.Windows.Forms.TextBox();
         this.PasswordLabel = new System.Windows.Forms.Label();
         this.panel1.SuspendLayout();
         this.SuspendLayout();
         // 
         // panel1
         // 
         this.panel1.BackColor = System.Drawing.Color.LightSlateGray;
         this.panel1.Controls.Add(this.btnOk);
         this.panel1.Controls.Add(this.btnCancel);
         this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
         this.panel1.Location = new System.Drawing.Point(244, 0);
         this.panel1.Name = "panel1";
         this.panel1.Size = new System.Drawing.Size(98, 99);
         this.panel1.TabIndex = 1;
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
         this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
         // 
         // cboLoginType
         // 
         this.cboLoginType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.cboLoginType.ForeColor = System.Drawing.SystemColors.ControlText;
         this.cboLoginType.FormattingEnabled = true;
         this.cboLoginType.Items.AddRange(new object[] {
            "Configurator",
            "User"});
         this.cboLoginType.Location = new System.Drawing.Point(118, 17);
         this.cboLoginType.Name = "cboLoginType";
         this.cboLoginType.Size = new System.Drawing.Size(111, 21);
         this.cboLoginType.TabIndex = 0;
         this.cboLoginType.TabStop = false;
         this.cboLoginType.SelectedValueChanged += new System.EventHandler(this.cboLoginType_SelectedValueChanged);
         // 
         // lblLoginType
         // 
         this.lblLoginType.BackColor = System.Drawing.Color.Transparent;
         this.lblLoginType.ForeColor = System.Drawing.SystemColors.ControlText;
         this.lblLoginType.Location = new System.Drawing.Point(12, 15);
         this.lblLoginType.Name = "lblLoginType";
         this.lblLoginType.Size = new System.Drawing.Size(70, 23);
         this.lblLoginType.TabIndex = 13;
         this.lblLoginType.Text = "@Login type:";
         this.lblLoginType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // txtPassword
         // 
         this.txtPassword.ForeColor = System.Drawing.SystemColors.ControlText;
         this.txtPassword.Location = new System.Drawing.Point(118, 55);
         this.txtPassword.Name = "txtPassword";
         this.txtPassword.PasswordChar = '*';
         this.txtPassword.Size = new System.Drawing.Size(111, 20);
         this.txtPassword.TabIndex = 1;
         // 
         // PasswordLabel
         // 
         this.PasswordLabel.BackColor = System.Drawing.Color.Transparent;
         this.PasswordLabel.ForeColor = System.Drawing.SystemColors.ControlText;
         this.PasswordLabel.Location = new System.Drawing.Point(12, 53);
         this.PasswordLabel.Name = "PasswordLabel";
         this.PasswordLabel.Size = new System.Drawing.Size(95, 23);
         this.PasswordLabel.TabIndex = 12;
         this.PasswordLabel.Text = "@Password:";
         this.PasswordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // LoginForm
         // 
         this.AcceptButton = this.btnOk;
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.BackColor = System.Drawing.Color.LightSteelBlue;
         this.CancelButton = this.btnCancel;
         this.ClientSize = new System.Drawing.Size(342, 99);
         this.Controls.Add(this.cboLoginType);
         this.Controls.Add(this.lblLoginType);
         this.Controls.Add(this.txtPassword);
         this.Controls.Add(this.PasswordLabel);
         this.Controls.Add(this.panel1);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
         this.Name = "LoginForm";
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
         this.Text = "@Login site";
         this.Load += new System.EventHandler(this.LoginForm_Load);
         this.panel1.ResumeLayout(false);
         this.ResumeLayout(false);
         this.PerformLayout();

      }

      //Required by the Windows Form Designer
      private System.ComponentModel.IContainer components;

      private Panel panel1;
      internal Button btnOk;
      internal Button btnCancel;
      internal ComboBox cboLoginType;
      internal Label lblLoginType;
      internal TextBox txtPassword;
      internal Label PasswordLabel;

      #region Ui event handling

      private void LoginForm_Load(object sender, EventArgs e) {
         SetupCombos();
         // Must follow SetupCombos, because SelectedValue only works once the combo is bound to
         // the access type source.
         cboLoginType.SelectedValue = AccessType.User;
         LocalizeThis();
      }

      private void LocalizeThis() {
         // The designer's "@" texts are placeholders that are replaced here with dictionary
         // strings, and both labels get a trailing colon.
         btnOk.Text = DictionaryHelper.GetString(DictionaryConstants.OK);
         btnCancel.Text = DictionaryHelper.GetString(DictionaryConstants.CANCEL);
         lblLoginType.Text = DictionaryHelper.GetString(DictionaryConstants.LOGIN_TYPE) + ":";
         PasswordLabel.Text = DictionaryHelper.GetString(DictionaryConstants.PASSWORD) + ":";
         Text = DictionaryHelper.GetString(DictionaryConstants.LOGIN_SITE);
      }

      private void SetupCombos() {
         UIUtils.SetupComboSource(cboLoginType, UiDataSources.AccessTypes);
      }

      /// <summary>
      /// Setting DialogResult closes the modal dialog. On failure the dialog stays open and the
      /// password is selected for retyping.
      /// </summary>
      private void btnOk_Click(object sender, EventArgs e) {
         if (ValidateAccess()) {
            DialogResult = DialogResult.OK;
         } else {
            MessageBox.Show(DictionaryHelper.GetString(DictionaryConstants.INCORRECT_PASSWORD),
               DictionaryHelper.GetString(DictionaryConstants.SITE_LOGIN),
               MessageBoxButtons.OK, MessageBoxIcon.Warning);
            SelectPasswordText();
         }
      }

      private bool ValidateAccess() {
         // The session is written only inside a matching branch, so a failed attempt leaves any
         // previous grant level and user name unchanged.
         bool retval = false;
         // Items come from the bound AccessTypes source, not the designer strings. This throws if
         // nothing is selected.
         AccessType accessType = ((KeyValuePair<AccessType, string>) cboLoginType.SelectedItem).Key;
         // Only the typed text is trimmed. The stored passwords are compared as they are,
         // case-sensitive.
         string password = txtPassword.Text.Trim();
         // An access type other than these two falls through the switch and returns false.
         switch (accessType) {
            case AccessType.Configurator:
               if (password.Equals(_sitePresenter.Site.ConfiguratorPwd)) {
                  CurrentSession.CurrentGrantLevel = GrantLevel.Configurator;
                  CurrentSession.CurrentSiteUser = DictionaryHelper.GetString(DictionaryConstants.CONFIGURATOR);
                  retval = true;
               }
               break;
            // Example: User1Pwd "a", User2Pwd "b", typed " b " is trimmed to "b", fails the User1
            // check, matches User2 and grants User2.
            case AccessType.User:
               // The first match wins: if two user levels share a password, the lower-numbered
               // level is granted.
               if (password.Equals(_sitePresenter.Site.User1Pwd)) {
                  CurrentSession.CurrentGrantLevel = GrantLevel.User1;
                  CurrentSession.CurrentSiteUser = DictionaryHelper.GetString(DictionaryConstants.USER_1);
                  retval = true;
               } else if (password.Equals(_sitePresenter.Site.User2Pwd)) {
                  CurrentSession.CurrentGrantLevel = GrantLevel.User2;
                  CurrentSession.CurrentSiteUser = DictionaryHelper.GetString(DictionaryConstants.USER_2);
                  retval = true; 
               } else if (password.Equals(_sitePresenter.Site.User3Pwd)) {
                  CurrentSession.CurrentGrantLevel = GrantLevel.User3;
                  CurrentSession.CurrentSiteUser = DictionaryHelper.GetString(DictionaryConstants.USER_3);
                  retval = true;
               }
               break;
         }
         return retval;
      }

      /// <summary>
      /// The session is not touched here, so a cancelled login keeps whatever grant level was
      /// already set.
      /// </summary>
      private void btnCancel_Click(object sender, EventArgs e) {
         DialogResult = DialogResult.Cancel;
      }

      private void cboLoginType_SelectedValueChanged(object sender, EventArgs e) {
         // Reselects the password after a type change so it can be retyped directly.
         SelectPasswordText();
      }

      /// <summary>
      /// Focus comes first so that the selection is shown, and selecting the whole text lets the
      /// next keystroke replace the old entry.
      /// </summary>
      private void SelectPasswordText() {
         txtPassword.Focus();
         txtPassword.SelectionStart = 0;
         txtPassword.SelectionLength = txtPassword.Text.Length;
      }

      #endregion
   }
}

using System;
using System.Windows.Forms;
using SelriZo.Common;
using SelriZo.Dictionary;

namespace SelriZo
{
    /// <summary>
    /// Asks for a new controller's name, place, address, group and communication type and saves
    /// it to the site on OK, which gives the controller its Id. The rest is edited afterwards in
    /// ControllerConfigForm.
    /// </summary>
    public partial class NewControllerForm : Form
    {
        private Controller _controller;

        public NewControllerForm(Controller controller)
        {
            InitializeComponent();
            _controller = controller;
        }

        private void NewControllerForm_Load(object sender, EventArgs e)
        {
            LocalizeThis();
            UIUtils.SetupComboSource<CommunicationType>(cboCommunicationType, UiDataSources.CommunicationTypes);
        }

        private void LocalizeThis()
        {
            Text = DictionaryHelper.GetString(DictionaryConstants.ADD_NEW_CONTROLLER);
            lblName.Text = DictionaryHelper.GetString(DictionaryConstants.CONTROLLER_NAME) + ":";
            lblDescription.Text = DictionaryHelper.GetString(DictionaryConstants.DESCRIPTION) + ":";
            lblLocation.Text = DictionaryHelper.GetString(DictionaryConstants.LOCATION) + ":";
            lblAddress.Text = DictionaryHelper.GetString(DictionaryConstants.ADDRESS) + ":";
            lblGroup.Text = DictionaryHelper.GetString(DictionaryConstants.GROUP) + ":";
            lblCommunicationType.Text = DictionaryHelper.GetString(DictionaryConstants.COMMUNICATION_TYPE) + ":";
            btnOk.Text = DictionaryHelper.GetString(DictionaryConstants.OK);
            btnCancel.Text = DictionaryHelper.GetString(DictionaryConstants.CANCEL);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (!ControllerConfigForm.CheckMainData(txtName, txtLocation, txtAddress, txtGroup, _controller.Id))
            {
                return;
            }
            _controller.ControllerName = txtName.Text.Trim();
            _controller.Description = txtDescription.Text;
            _controller.Location = txtLocation.Text.Trim();
            _controller.Address = int.Parse(txtAddress.Text);
            _controller.Group = int.Parse(txtGroup.Text);
            _controller.HashKey = ControllerConfigForm.BuildHashKey(_controller.Address, _controller.Group);
            _controller.ControllerType = ControllerType.Controller;
            _controller.CommunicationType = (CommunicationType)cboCommunicationType.SelectedValue;
            // AddController writes the controller with its schedule and relays and sets its Id.
            if (CurrentSession.CurrentSite.AddController(_controller))
            {
                // This object cannot reach the device: the controller is read back, of the class its
                // channel needs, when it is chosen.
                CurrentSession.CurrentSite.Site.RemoveController(_controller.Id);
                // The site's group lists take in the new controller's group.
                CurrentSession.OnControllerUpdatedOrDeleted(_controller);
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                MessageBox.Show(DictionaryHelper.GetString(DictionaryConstants.ERROR_SAVING_CONTROLLER_CONFIG),
                    DictionaryHelper.GetString(DictionaryConstants.ADD_NEW_CONTROLLER),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}

using System;
using System.Windows.Forms;
using SelriZo.Dictionary;

namespace SelriZo
{
    /// <summary>
    /// Modal choice among the .dict files in the dictionaries folder. OK makes the chosen one the
    /// session language.
    /// </summary>
    public partial class ChangeLanguageForm : Form
    {
        public ChangeLanguageForm()
        {
            InitializeComponent();
        }

        private void ChangeLanguageForm_Load(object sender, EventArgs e)
        {
            Text = DictionaryHelper.GetString(DictionaryConstants.CHANGE_LANGUAGE);
            lblLanguage.Text = DictionaryHelper.GetString(DictionaryConstants.SELECT_LANGUAGE) + ":";
            btnOk.Text = DictionaryHelper.GetString(DictionaryConstants.OK);
            btnCancel.Text = DictionaryHelper.GetString(DictionaryConstants.CANCEL);
            cboLanguage.DataSource = DictionaryHelper.GetAvailableDictionaries();
            cboLanguage.SelectedItem = CurrentSession.CurrentLanguage;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string language = cboLanguage.SelectedItem as string;
            if (language != null && !language.Equals(CurrentSession.CurrentLanguage))
            {
                // The session loads the dictionary, saves the setting and tells every open form.
                CurrentSession.CurrentLanguage = language;
            }
            DialogResult = DialogResult.OK;
        }
    }
}

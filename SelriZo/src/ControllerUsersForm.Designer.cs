namespace SelriZo
{
    partial class ControllerUsersForm
    {
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ControllerUsersForm
            // 
            this.Name = "ControllerUsersForm";
            this.Text = "ControllerUsersForm";
            this.Load += new System.EventHandler(this.ControllerUsersForm_Load);
            this.ResumeLayout(false);
        }
    }
}

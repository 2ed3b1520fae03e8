using System;
using System.Windows.Forms;


namespace Insight.PresentationLayer
{
    public partial class frmDeleteGroupConfirmation : Form
    {
        #region Constructor
        public frmDeleteGroupConfirmation()
        {
            InitializeComponent();
            // Defaults to deleting the group alone, so DeleteOption always has a defined value.
            radioGroupOnly.Checked = true;
        }
        #endregion

        #region Property
        /// <summary>
        /// 1 means delete only the group. 2 means delete the group together with its actions.
        /// </summary>
        public int DeleteOption
        {
            get { return radioGroupOnly.Checked ? 1 : 2; }
        }
        #endregion

        #region Button Click Events
        private void btnNo_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.No;
            this.Close();
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Yes;
            this.Close();
        }
        #endregion
    }
}

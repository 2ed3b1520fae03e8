/*
 * Modal confirmation that asks whether to delete an action alone or together with its child
 * actions. Yes and No set DialogResult and close the form; the caller then reads DeleteOption.
 */
using System;
using System.Windows.Forms;


namespace Insight.PresentationLayer
{
    public partial class frmActionDeleteConfirmation : Form
    {
        #region Constructor
        public frmActionDeleteConfirmation()
        {
            InitializeComponent();
            radioGroupOnly.Checked = true;
        }
        #endregion

        #region Property
        public int DeleteOption
        {
            // Returns 1 for the action-only choice, which the constructor preselects, and 2 for
            // action with child actions.
            get { return radioGroupOnly.Checked == true? 1: 2; }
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

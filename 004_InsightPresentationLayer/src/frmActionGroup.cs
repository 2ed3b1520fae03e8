/*
 * Adds or edits one action group of a model through BLGroups. The constructor fills the two text
 * boxes, either from the stored group in Update mode or with a default name. Save checks the
 * trimmed name, calls AddGroup or UpdateGroup, and only then copies the entered values into the
 * fields behind the properties. It also sets IsValid and returns DialogResult.OK. In Add mode
 * GroupID becomes the id that AddGroup returns, so callers read the properties after the dialog
 * closes.
 */
using System;
using System.Windows.Forms;
using Insight.BusinessLayer;
using Insight.BusinessEntities;
using Insight.PresentationLayer.Common;
using Insight.PresentationLayer.Properties;

namespace Insight.PresentationLayer
{
    public partial class frmActionGroup : Form
    {
        #region Variable Declaration
        /// <summary>
        /// Created once per dialog from the global connection string; every load and save goes
        /// through this instance.
        /// </summary>
        private BLGroups objBLGroups = new BLGroups(GlobalVariables.InsightConnString);
        /// <summary>
        /// Only Update loads a stored group here, while Save adds only for Add and updates for
        /// every other mode.
        /// </summary>
        private EditModes editMode;
        private int iModelID;
        private int iGroupID;
        private string strGroupName = string.Empty;
        private string strGroupDescription = string.Empty;
        private bool isValid;
        #endregion

        #region Constructor
        /// <summary>
        /// A new group (groupID -1) is offered the next default name, "Group_" and the count of
        /// default names plus one; an existing one is loaded.
        /// </summary>
        public frmActionGroup(int defaultGroupNameCount, int groupID, EditModes mode, int modelID)
        {
            InitializeComponent();

            editMode = mode;
            iGroupID = groupID;
            iModelID = modelID;
            // A load failure only shows the message, and the dialog still opens with the title set
            // and both boxes empty.
            try
            {
                if (editMode == EditModes.Update)
                {
                    this.Text = "Edit Group";
                    SlnModelActionGroup objGroup = objBLGroups.GetSelectedGroup(groupID);
                    strGroupName = objGroup.GroupName;
                    strGroupDescription = objGroup.GroupDescription;
                }
                else
                {
                    this.Text = "New Group";
                    strGroupName = "Group_" + (defaultGroupNameCount + 1);
                }
                txtGroupName.Text = strGroupName;
                txtGroupDescription.Text = strGroupDescription;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// True only after the group was saved.
        /// </summary>
        public bool IsValid
        {
            get { return isValid; }
        }
        public int GroupID
        {
            get { return iGroupID; }
        }
        /// <summary>
        /// The stored name and description: the loaded ones until a save succeeds.
        /// </summary>
        public string GroupName
        {
            get { return strGroupName; }
        }
        public string GroupDescription
        {
            get { return strGroupDescription; }
        }
        #endregion

        #region Button Click Events
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Only the name is trimmed and required; the description is saved exactly as typed,
            // even when it is empty.
            string strName = txtGroupName.Text.Trim();
            if (strName.Length == 0)
            {
                MessageBox.Show(lblGroupName.Text + " " + Resources.BlankFieldErrorMessage, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                if (editMode == EditModes.Add)
                {
                    // The new group has no parent group yet; the caller places it.
                    iGroupID = objBLGroups.AddGroup(iModelID, strName, txtGroupDescription.Text, null);
                }
                else
                {
                    // Updates the group whose id was passed to the constructor.
                    objBLGroups.UpdateGroup(iModelID, iGroupID, strName, txtGroupDescription.Text);
                }
                // These are copied only after the business call returns, so a thrown error leaves
                // the loaded values, IsValid false and the dialog open.
                strGroupName = strName;
                strGroupDescription = txtGroupDescription.Text;
                isValid = true;
                DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Leaves isValid false, so the caller can tell that nothing was saved.
            DialogResult = DialogResult.Cancel;
            this.Close();
        }
        #endregion
    }
}

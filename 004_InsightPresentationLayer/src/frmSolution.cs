/*
 * Creates or edits one solution record together with the settings and parameters shown in an
 * embedded settings/parameters control. The constructor binds the name and description text boxes
 * to SelectedSolution, stores the incoming id, then sets EditMode, whose setter sets the caption
 * and calls LoadSolution. Saving checks the name and the control's connection string, then
 * SaveSolution adds or updates the record through BLSolutions and sets IsValid. The form closes
 * after saving only if IsValid is true. Cancel and Escape ask for confirmation when the form, the
 * solution or the embedded control reports unsaved changes.
 */
using System;
using System.Windows.Forms;
using Insight.PresentationLayer.Common;
using Insight.PresentationLayer.UserControls;
using Insight.BusinessLayer;
using Insight.BusinessEntities;
using Insight.PresentationLayer.CustomControls;
using Insight.PresentationLayer.Properties;


namespace Insight.PresentationLayer
{
    public partial class frmSolution : Form
    {
        private PropertyGridControl objProperyGrid;
        private EditModes _EditMode;
        /// <summary>
        /// Form-level change flag. LoadSolution and SaveSolution reset it, and it is read together
        /// with the solution's and the control's own IsDirty flags before closing.
        /// </summary>
        private bool isDirty = false;

        /// <summary>
        /// Business-layer access used by LoadSolution and SaveSolution, built from the global
        /// connection string when the form is created.
        /// </summary>
        BLSolutions blSolutions = new BLSolutions(GlobalVariables.InsightConnString);
        private bool isValid = true;
        /// <summary>
        /// Starts as an empty solution so the text-box bindings have a target before LoadSolution
        /// runs; in Update mode LoadSolution replaces it with the fetched record.
        /// </summary>
        private SlnSolution selectedSolution = new SlnSolution();


        public frmSolution(EditModes mode, int? solutionId)
        {

            try
            {
                // When DesignMode is true the constructor returns before InitializeComponent, so
                // no child controls are created.
                if (DesignMode)
                {
                    return;
                }

                InitializeComponent();

                txtSolutionName.DataBindings.Add("Text", this, "SelectedSolution.SolutionName");
                txtSolutionDescription.DataBindings.Add("Text", this, "SelectedSolution.SolutionDescription");

                // A null id becomes 0. The next line gets the same result, because Convert.ToInt32
                // on a null boxed value returns 0.
                selectedSolution.SolutionID = (solutionId == null ? 0 : (int)solutionId);
                uCtrlSettingsAndParameters1.SettingsLevel = SettingsLevel.Solution;
                uCtrlSettingsAndParameters1.SolutionID = Convert.ToInt32(solutionId);
                // Must come after SolutionID is set, because the setter calls LoadSolution, which
                // in Update mode fetches the record by selectedSolution.SolutionID.
                EditMode = mode;
                txtSolutionName.Focus();
                // Reset after loading, so the form reports not valid until a save succeeds.
                IsValid = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns true only when the running process is named "devenv". The check does not look at
        /// the component's own site.
        /// </summary>
        public bool DesignMode
        {
            get
            {
                return System.Diagnostics.Process.GetCurrentProcess().ProcessName == "devenv";
            }
        }

        public SlnSolution SelectedSolution
        {
            get
            {
                return selectedSolution;
            }
            set
            {
                selectedSolution = value;
            }
        }
        public bool IsValid
        {
            get
            {
                return isValid;
            }
            set
            {
                isValid = value;
            }

        }
        /// <summary>
        /// Each assignment of Add or Update sets the caption and reloads through LoadSolution. Any
        /// other value is stored without loading.
        /// </summary>
        public EditModes EditMode
        {
            get
            {
                return _EditMode;
            }
            set
            {
                _EditMode = value;
                if (_EditMode == EditModes.Add)
                {
                    this.Text = "New Solution";
                    LoadSolution();
                }
                else if (_EditMode == EditModes.Update)
                {
                    this.Text = "Edit Solution";
                    LoadSolution();
                }
            }
        }

        /// <summary>
        /// Save is done in three steps: a required-name check, a connection-string check by the
        /// embedded control, and then a save. The form closes only if IsValid is true once these
        /// steps finish.
        /// </summary>
        private void btnSaveSolution_Click(object sender, EventArgs e)
        {
            try
            {
                // A null name or one of only spaces, such as "   ", which trims to length 0, is
                // rejected before any save is tried.
                if (SelectedSolution.SolutionName == null || SelectedSolution.SolutionName.Trim().Length == 0)
                {
                    MessageBox.Show(lblSolutionName.Text + " " + Resources.BlankFieldErrorMessage, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    IsValid = false;
                    return;
                }
                // If the connection string check fails, SaveSolution is skipped and IsValid keeps
                // its earlier value. That is false right after construction, so the form stays
                // open.
                if (uCtrlSettingsAndParameters1.IsValidConnectionString(uCtrlSettingsAndParameters1.SettingsLevel))
                {
                    SaveSolution();
                }

                if (isValid)
                {
                    // The grid events are detached before Close.
                    uCtrlSettingsAndParameters1.DetachSettingsGridEvents();
                    uCtrlSettingsAndParameters1.DetachParameterGridEvents();
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            CancelSolution();
        }

        private void frmSolution_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Escape)
                {
                    // With no pending changes Escape closes at once. Otherwise OK closes and
                    // Cancel keeps the form open; both answers set IsValid to false.
                    if (isDirty || selectedSolution.IsDirty || uCtrlSettingsAndParameters1.IsDirty)
                    {
                        DialogResult response = MessageBox.Show(Properties.Resources.FormCloseConfirmation, Properties.Resources.InsightMessageCaption,
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                        if (response == DialogResult.OK)
                        {
                            IsValid = false;
                            this.Close();
                        }
                        if (response == DialogResult.Cancel)
                        {
                            IsValid = false;
                            return;
                        }
                    }
                    else
                    {
                        IsValid = false;
                        this.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void txtSolutionName_TextChanged(object sender, EventArgs e)
        {

        }

        private void txtSolutionDescription_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Same confirmation flow as Escape, except that the embedded control's grid events are
        /// detached before every close.
        /// </summary>
        private void CancelSolution()
        {
            try
            {
                if (isDirty || selectedSolution.IsDirty || uCtrlSettingsAndParameters1.IsDirty)
                {
                    DialogResult response = MessageBox.Show(Properties.Resources.FormCloseConfirmation, Properties.Resources.InsightMessageCaption,
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (response == DialogResult.OK)
                    {
                        IsValid = false;
                        uCtrlSettingsAndParameters1.DetachSettingsGridEvents();
                        uCtrlSettingsAndParameters1.DetachParameterGridEvents();
                        this.Close();
                    }
                    if (response == DialogResult.Cancel)
                    {
                        IsValid = false;
                        return;
                    }
                }
                else
                {
                    IsValid = false;
                    uCtrlSettingsAndParameters1.DetachSettingsGridEvents();
                    uCtrlSettingsAndParameters1.DetachParameterGridEvents();
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Puts the embedded control at solution level for both parameters and settings, then loads
        /// data according to EditMode.
        /// </summary>
        private void LoadSolution()
        {
            try
            {
                //Param info
                uCtrlSettingsAndParameters1.Level = ParamLevel.Solution;

                //SettingsInfo
                uCtrlSettingsAndParameters1.SettingsLevel = SettingsLevel.Solution;

                if (EditMode == EditModes.Update)
                {
                    // Replaces the bound solution object with the record the business layer
                    // returns for the stored id.
                    selectedSolution = blSolutions.GetSelectedSolution(selectedSolution.SolutionID);

                    // The Id, SolutionID and EditMode assignments are made while IsLoading is
                    // true, and IsLoading is set back to false afterwards.
                    uCtrlSettingsAndParameters1.IsLoading = true;
                    uCtrlSettingsAndParameters1.Id = selectedSolution.SolutionID;
                    uCtrlSettingsAndParameters1.SolutionID = selectedSolution.SolutionID;
                    uCtrlSettingsAndParameters1.EditMode = EditModes.Update;
                    uCtrlSettingsAndParameters1.IsLoading = false;
                }
                else if (EditMode == EditModes.Add)
                {
                    uCtrlSettingsAndParameters1.EditMode = EditModes.Add;
                }
                // Clears the dirty flags so that loading is not counted as an unsaved change by
                // CancelSolution or the Escape handler.
                selectedSolution.IsDirty = false;
                isDirty = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Add and Update both pass the control's parameter list and tree-grid data along with the
        /// solution. On an exception the error is shown and IsValid is set to false, so the save
        /// click handler keeps the form open.
        /// </summary>
        private void SaveSolution()
        {
            try
            {
                if (EditMode == EditModes.Add)
                {
                    SelectedSolution.CreatedByUser = GlobalVariables.User;
                    selectedSolution.SolutionID = blSolutions.AddSolution(selectedSolution, uCtrlSettingsAndParameters1.ListParameter, uCtrlSettingsAndParameters1.TreeGridBaseDataList);
                    // AddSolution's return value is used as the new id. A value above 0 counts as
                    // success and clears the control's pending lists; 0 or less shows a message
                    // and leaves IsValid false.
                    if (selectedSolution.SolutionID > 0)
                    {
                        uCtrlSettingsAndParameters1.SlnModelActionGroupList.Clear();
                        uCtrlSettingsAndParameters1.TreeGridBaseDataList.Clear();
                        IsValid = true;
                    }
                    else
                    {
                        MessageBox.Show("Solution could not be created. Please provide valid information for the solution.", Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        IsValid = false;
                    }
                }
                else
                {
                    selectedSolution.ModifiedByUser = GlobalVariables.User;
                    // The update path does not check any result, so IsValid becomes true unless
                    // UpdateSolution throws.
                    blSolutions.UpdateSolution(selectedSolution, uCtrlSettingsAndParameters1.ListParameter, uCtrlSettingsAndParameters1.TreeGridBaseDataList);
                    IsValid = true;
                }
                isDirty = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                IsValid = false;
            }
        }
    }
}

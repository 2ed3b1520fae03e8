/*
 * Creates a project under a solution or edits a stored one, alongside a settings-and-parameters
 * control that is kept on the same solution and project ids. The constructor binds the name and
 * description boxes through the SelectedProject property and seeds the ids. It then sets EditMode,
 * whose setter sets the caption and runs LoadProject; in Update mode that swaps in the stored
 * project and pushes its ids into the control. Saving runs from btnSaveProject_Click, which checks
 * the name and the control's connection string before SaveProject adds or updates through
 * BLProjects. IsValid ends true only after a save succeeds, and only then does the form close
 * itself after a save.
 */
using System;
using System.Windows.Forms;
using Insight.BusinessLayer;
using Insight.BusinessEntities;
using Insight.PresentationLayer.Common;
using Insight.PresentationLayer.Properties;

namespace Insight.PresentationLayer
{
    public partial class frmProject : Form
    {
        /// <summary>
        /// Although it starts true, the constructor ends by setting it false. Only a successful
        /// SaveProject sets it true, and btnSaveProject_Click reads it to decide whether to close.
        /// </summary>
        private bool isValid = true;
        private EditModes editMode;
        /// <summary>
        /// Starts as an empty SlnProject so Add mode has an object to fill; in Update mode
        /// LoadProject replaces the whole object.
        /// </summary>
        private SlnProject selectedProject = new SlnProject();
        /// <summary>
        /// One BLProjects, built once from the global connection string, serves the load, the add
        /// and the update.
        /// </summary>
        private BLProjects blProjects = new BLProjects(GlobalVariables.InsightConnString);

        public frmProject(EditModes mode, int solutionId, int? projectId)
        {
            InitializeComponent();

            // The bindings go through the form's SelectedProject property path rather than the
            // field.
            txtProjectName.DataBindings.Add("Text", this, "SelectedProject.ProjectName");
            txtProjectDescription.DataBindings.Add("Text", this, "SelectedProject.ProjectDescription");

            this.uCtrlSettingsAndParameters1.Level = ParamLevel.Project;
            this.uCtrlSettingsAndParameters1.SettingsLevel = SettingsLevel.Project;

            this.selectedProject.SolutionID = solutionId;
            // A null projectId, as for a new project, becomes 0; in Add mode the ID later comes
            // from AddProject.
            this.selectedProject.ProjectID = projectId != null ? projectId.Value : 0;
            this.selectedProject.CreatedByUser = GlobalVariables.User;

            this.uCtrlSettingsAndParameters1.SolutionID = solutionId;
            this.uCtrlSettingsAndParameters1.ProjectID = this.selectedProject.ProjectID;

            // Setting EditMode runs LoadProject, so the IDs must be assigned first.
            this.EditMode = mode;

            txtProjectName.Focus();
            // Set last, so IsValid stays false until a save succeeds, even when LoadProject ran
            // without error.
            this.IsValid = false;
        }

        public SlnProject SelectedProject
        {
            get { return selectedProject; }
            set { selectedProject = value; }
        }

        public bool IsValid
        {
            get { return isValid; }
            set { isValid = value; }
        }

        public EditModes EditMode
        {
            get { return this.editMode; }
            set
            {
                this.editMode = value;
                // Any mode other than Add or Update is stored, but the caption is left unchanged
                // and nothing is loaded.
                if (this.editMode == EditModes.Add)
                {
                    this.Text = "New Project";
                    LoadProject();
                }
                else if (this.editMode == EditModes.Update)
                {
                    this.Text = "Edit Project";
                    LoadProject();
                }
            }
        }

        private void LoadProject()
        {
            try
            {
                if (this.EditMode == EditModes.Update)
                {
                    // The ProjectID set in the constructor selects the stored project, which
                    // replaces the whole object, its SolutionID included; the control's ids are
                    // then reset from it.
                    SelectedProject = blProjects.GetSelectedProject(selectedProject.ProjectID);

                    // IsLoading is true for exactly the span in which the ids and the mode are
                    // pushed into the control.
                    this.uCtrlSettingsAndParameters1.IsLoading = true;
                    this.uCtrlSettingsAndParameters1.ProjectID = selectedProject.ProjectID;
                    this.uCtrlSettingsAndParameters1.SolutionID = selectedProject.SolutionID;
                    this.uCtrlSettingsAndParameters1.Id = selectedProject.ProjectID;
                    this.uCtrlSettingsAndParameters1.EditMode = EditModes.Update;
                    this.uCtrlSettingsAndParameters1.IsLoading = false;
                }
                else if (this.EditMode == EditModes.Add)
                {
                    this.uCtrlSettingsAndParameters1.EditMode = EditModes.Add;
                }

                // Cleared once loading is done, so the Cancel prompt depends only on changes
                // recorded after this point.
                selectedProject.IsDirty = false;
            }
            catch (Exception ex)
            {
                // A load failure is shown rather than thrown; the form still opens, with IsValid
                // false.
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                IsValid = false;
            }
        }

        private void SaveProject()
        {
            try
            {
                if (this.EditMode == EditModes.Add)
                {
                    // The control's parameter list and tree-grid data are saved in the same call
                    // as the project.
                    selectedProject.ProjectID = blProjects.AddProject(selectedProject, this.uCtrlSettingsAndParameters1.ListParameter, this.uCtrlSettingsAndParameters1.TreeGridBaseDataList);
                    // AddProject returns the new ID; 0 or less is a failed create.
                    if (selectedProject.ProjectID > 0)
                    {
                        this.IsValid = true;
                    }
                    else
                    {
                        MessageBox.Show("Project could not be created. Please provide valid information for the project.", Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.IsValid = false;
                    }
                }
                else
                {
                    // Only updates are stamped with ModifiedByUser; new projects carry the
                    // CreatedByUser set in the constructor.
                    selectedProject.ModifiedByUser = GlobalVariables.User;
                    blProjects.UpdateProject(selectedProject, this.uCtrlSettingsAndParameters1.ListParameter, this.uCtrlSettingsAndParameters1.TreeGridBaseDataList);
                    this.IsValid = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.IsValid = false;
            }
        }

        private void CloseProject()
        {
            this.IsValid = false; //cancelled
            // Both the cancel path and the save path detach the control's grid events before the
            // form closes.
            this.uCtrlSettingsAndParameters1.DetachSettingsGridEvents();
            this.uCtrlSettingsAndParameters1.DetachParameterGridEvents();
            this.Close();
        }

        private void btnSaveProject_Click(object sender, EventArgs e)
        {
            try
            {
                // Only a blank or whitespace-only name is refused, and the message uses the
                // label's text as the field name.
                if (txtProjectName.Text.Trim().Length == 0)
                {
                    MessageBox.Show(lblProjectName.Text + " " + Resources.BlankFieldErrorMessage, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.IsValid = false;
                    return;
                }
                // When the connection string is refused, SaveProject is skipped and isValid is
                // still false from an earlier step, so the form stays open.
                if (this.uCtrlSettingsAndParameters1.IsValidConnectionString(this.uCtrlSettingsAndParameters1.SettingsLevel))
                {
                    SaveProject();
                }
                if (isValid)
                {
                    this.uCtrlSettingsAndParameters1.DetachSettingsGridEvents();
                    this.uCtrlSettingsAndParameters1.DetachParameterGridEvents();
                    Close();
                }
            }
            catch (Exception ex)
            {
                // Only exceptions that SaveProject does not catch itself reach this handler, such
                // as ones from the name check or the connection-string test.
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // A change tracked by the project or the settings control asks first.
            if ((selectedProject.IsDirty || this.uCtrlSettingsAndParameters1.IsDirty) &&
                MessageBox.Show(Resources.FormCloseConfirmation, Resources.InsightMessageCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
            {
                // When the user does not press OK, the form stays open and its edits are kept.
                return;
            }
            CloseProject();
        }

        private void frmProject_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Escape goes through the same dirty check and confirmation as the Cancel button.
                btnCancel_Click(sender, e);
            }
        }
    }
}

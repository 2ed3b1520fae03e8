/*
 * Lets the user create or edit one model of a project. The name and description boxes are bound to
 * the SelectedModel entity, and the embedded settings-and-parameters control supplies the
 * parameter list and tree-grid data saved with it. Setting EditMode from the constructor triggers
 * LoadModel, which fetches the stored model in Update mode and sets the control to the model
 * level. Save checks the name and the control's connection string, calls BLModels to add or
 * update, and closes on success. Cancel and Escape ask for confirmation when the form, the model
 * or the control reports unsaved changes.
 */
using System;
using System.Windows.Forms;
using Insight.BusinessLayer;
using Insight.BusinessEntities;
using Insight.PresentationLayer.Common;
using Insight.PresentationLayer.UserControls;
using Insight.PresentationLayer;

namespace Insight.PresentationLayer
{
    public partial class frmModel : Form
    {
        /// <summary>
        /// Form-level dirty flag, cleared after loading and saving and read together with the
        /// model's and the control's own IsDirty before closing.
        /// </summary>
        private bool isDirty;

        /// <summary>
        /// Sets up no bindings, business objects or edit mode, so blModels and blParam stay unset
        /// and isValid keeps its initial true.
        /// </summary>
        public frmModel()
        {   
            InitializeComponent();
        }

        public frmModel(EditModes mode, int projectId, int? modelId)
        {
            InitializeComponent();

            // The bindings use the member path SelectedModel.ModelName on this form, so the text
            // boxes edit the entity held by the SelectedModel property.
            txtModelName.DataBindings.Add("Text", this, "SelectedModel.ModelName");
            txtModelDescription.DataBindings.Add("Text", this, "SelectedModel.ModelDescription");
                       
            // Both business objects must exist before EditMode is assigned below, because its
            // setter calls LoadModel, which uses blModels in Update mode.
            this.blModels = new BLModels(GlobalVariables.InsightConnString);
            this.blParam = new BLParam(GlobalVariables.InsightConnString);

            this.uCtrlSettingsAndParameters1.Level = ParamLevel.Model;
            this.uCtrlSettingsAndParameters1.SettingsLevel = SettingsLevel.Model;

            // ProjectID and ModelID go onto the default entity before EditMode runs LoadModel, and
            // Update mode looks the model up by this ModelID; a null modelId gives 0.
            this.selectedModel.ProjectID = projectId;
            this.selectedModel.ModelID = modelId != null ? modelId.Value : 0;
            this.selectedModel.CreatedByUser = GlobalVariables.User;

            this.uCtrlSettingsAndParameters1.ProjectID = projectId;

            this.EditMode = mode;

            txtModelName.Focus();

            // Starts as not valid, so the dialog reports IsValid true only after SaveModel
            // succeeds.
            this.IsValid = false;
        }
        private bool isValid = true;
        private SlnModel selectedModel = new SlnModel();
        public SlnModel SelectedModel
        {
            get { return selectedModel; }
            set { selectedModel = value; }
        }
        public bool IsValid
        {
            get{return isValid;}
            set{isValid = value;}

        }
        private EditModes editMode;
        private BLModels blModels;
        private BLParam blParam;
        public EditModes EditMode
        {
            get { return this.editMode; }
            // Only Add and Update change the caption and call LoadModel; any other value is just
            // stored.
            set
            {
                this.editMode = value;
                if (this.editMode == EditModes.Add)
                {
                    this.Text = "New Model";
                    LoadModel();
                }
                else if (this.editMode == EditModes.Update)
                {
                    this.Text = "Edit Model";
                    LoadModel();
                }
            }
        }

        private void LoadModel()
        {
            try
            {
                this.uCtrlSettingsAndParameters1.Level = ParamLevel.Model;
                this.uCtrlSettingsAndParameters1.SettingsLevel = SettingsLevel.Model;

                if (this.EditMode == EditModes.Update)
                {
                    // The fetched entity replaces the one built in the constructor, so ProjectID
                    // and the other fields now come from storage.
                    SelectedModel = blModels.GetSelectedModel(selectedModel.ModelID);

                    // IsLoading is raised while the IDs and EditMode are pushed into the control
                    // and lowered afterwards; the Add branch leaves IsLoading at the designer
                    // value of true.
                    this.uCtrlSettingsAndParameters1.IsLoading = true;
                    this.uCtrlSettingsAndParameters1.ModelID = selectedModel.ModelID;
                    this.uCtrlSettingsAndParameters1.ProjectID = selectedModel.ProjectID;
                    this.uCtrlSettingsAndParameters1.Id = selectedModel.ModelID;
                    this.uCtrlSettingsAndParameters1.EditMode = EditModes.Update;
                    this.uCtrlSettingsAndParameters1.IsLoading = false;
                }
                else if (this.EditMode == EditModes.Add)
                {
                    this.uCtrlSettingsAndParameters1.EditMode = EditModes.Add;
                    this.uCtrlSettingsAndParameters1.ProjectID = selectedModel.ProjectID;
                }

                // Clearing both flags means freshly loaded values do not count as unsaved changes
                // when Cancel or Escape checks them.
                selectedModel.IsDirty = false;
                isDirty = false;
            }
            catch (Exception ex)
            {
                // A load failure is shown, and the form stays open with IsValid false.
                MessageBox.Show(ex.Message, Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                IsValid = false;
            }
        }

        private void SaveModel()
        {
            try
            {
                if (this.EditMode == EditModes.Add)
                {
                    // AddModel's return value is stored as the new ID; any value above zero counts
                    // as created, while 0 shows the error below and leaves IsValid false.
                    selectedModel.ModelID = blModels.AddModel(selectedModel, this.uCtrlSettingsAndParameters1.ListParameter, this.uCtrlSettingsAndParameters1.TreeGridBaseDataList);
                    if (selectedModel.ModelID > 0)
                    {
                        this.IsValid = true;
                    }
                    else
                    {
                        MessageBox.Show("Model could not be created. Please provide valid information for the model.", Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.IsValid = false;
                    }
                }
                else
                {
                    // UpdateModel's result is not inspected; only an exception marks this save as
                    // invalid.
                    blModels.UpdateModel(selectedModel, this.uCtrlSettingsAndParameters1.ListParameter, this.uCtrlSettingsAndParameters1.TreeGridBaseDataList);
                    this.IsValid = true;
                }
                // Runs after both branches, including an Add that returned no ID.
                isDirty = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.IsValid = false;
            }
        }

        private void CancelModel()
        {
            try
            {
                // Any one of the three dirty flags is enough to trigger the prompt.
                if (isDirty || this.selectedModel.IsDirty || this.uCtrlSettingsAndParameters1.IsDirty)
                {
                    System.Windows.Forms.DialogResult result = MessageBox.Show(Insight.PresentationLayer.Properties.Resources.FormCloseConfirmation, Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

                    if (result == System.Windows.Forms.DialogResult.OK)
                    {
                        this.IsValid = false; //cancelled
                        this.Close();
                    }
                    else if (result == System.Windows.Forms.DialogResult.Cancel)
                    {
                        // Choosing Cancel keeps the form open, but IsValid is still set to false.
                        this.IsValid = false; //cancelled
                        return;
                    }
                }
                else
                {
                    this.IsValid = false;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnSaveModel_Click(object sender, EventArgs e)
        {
            try
            {
                // Whitespace-only input counts as blank; for example, "   " trims to length 0 and
                // the message reads the label text followed by the blank-field resource.
                if (txtModelName.Text.Trim().Length == 0)
                {
                    MessageBox.Show(lblModelName.Text + " " + Insight.PresentationLayer.Properties.Resources.BlankFieldErrorMessage, Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.IsValid = false;
                    return;
                }
                //Check for null connection string
                if (this.uCtrlSettingsAndParameters1.IsValidConnectionString(this.uCtrlSettingsAndParameters1.SettingsLevel))
                {
                    // If the connection-string check for the control's settings level fails,
                    // SaveModel is not called, and the test below uses isValid as it already
                    // stood.
                    SaveModel();
                }
                if (isValid)
                {
                    // The control's grid event handlers are detached before the form closes; the
                    // Escape path does the same.
                    this.uCtrlSettingsAndParameters1.DetachSettingsGridEvents();
                    this.uCtrlSettingsAndParameters1.DetachParameterGridEvents();

                    Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.CancelModel();
        }

        private void frmModel_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Escape)
                {
                    // Like CancelModel, Escape checks the form's, the model's and the control's
                    // dirty flags.
                    if (this.isDirty || this.selectedModel.IsDirty || this.uCtrlSettingsAndParameters1.IsDirty)
                    {
                        System.Windows.Forms.DialogResult result = MessageBox.Show(Insight.PresentationLayer.Properties.Resources.FormCloseConfirmation, Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

                        if (result == System.Windows.Forms.DialogResult.OK)
                        {
                            this.IsValid = false; //cancelled
                            // Unlike CancelModel, the Escape path detaches the control's grid
                            // events before closing, both after confirmation and when nothing is
                            // dirty.
                            this.uCtrlSettingsAndParameters1.DetachSettingsGridEvents();
                            this.uCtrlSettingsAndParameters1.DetachParameterGridEvents();
                            this.Close();
                        }
                        else if (result == System.Windows.Forms.DialogResult.Cancel)
                        {
                            // As in CancelModel, declining keeps the form open with IsValid false.
                            this.IsValid = false; //cancelled
                            return;
                        }
                    }
                    else
                    {
                        this.IsValid = false;//cancelled
                        //attempt to unsubscribe events
                        this.uCtrlSettingsAndParameters1.DetachSettingsGridEvents();
                        this.uCtrlSettingsAndParameters1.DetachParameterGridEvents();
                        this.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Insight.PresentationLayer.Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}

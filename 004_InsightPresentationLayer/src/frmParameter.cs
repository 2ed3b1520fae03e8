/*
 * Runs a dialog that creates or edits one SlnParam for a model, project, solution or global level.
 * The constructor fills the data-type and parameter-type combo boxes, seeds the parent id or
 * parameter id, and sets EditMode. Setting EditMode runs LoadParam, which loads or defaults
 * SelectedParam. Only after that are the text boxes and combo boxes data-bound to SelectedParam.
 * Save validates the bound values and, for a new parameter, appends it to LstParameter, which the
 * caller can fill through CopyParameterList. IsValid tells the caller whether the dialog ended
 * through Save or through Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Insight.BusinessEntities;
using Insight.BusinessLayer;
using Insight.PresentationLayer.Common;

namespace Insight.PresentationLayer
{
    public class frmParameter : Form
    {
        #region Private members

        /// <summary>
        /// Backing field for EditMode; it is written only through the property, so every New or
        /// Update assignment also reloads the parameter.
        /// </summary>
        private EditModes editMode;
        /// <summary>
        /// Backing field for Level; LoadParam switches on it to decide which parent object (model,
        /// project or solution) to fetch or copy.
        /// </summary>
        private ParamLevel level;

        /// <summary>
        /// holds all the values selected or to be updated in the table
        /// </summary>
        private SlnParam selectedParam = new SlnParam();

        /// <summary>
        /// holds all the values selected or to be updated in the table
        /// </summary>
        private SlnParam oldParam = new SlnParam();

        /// <summary>
        /// BLParamType object-used to invoke business logic
        /// </summary>
        private BLParamType blParamType = new BLParamType(GlobalVariables.InsightConnString);

        /// <summary>
        /// BLDataType object-used to invoke business logic
        /// </summary>
        private BLDataType blDataType = new BLDataType(GlobalVariables.InsightConnString);

        /// <summary>
        /// BLParam object-used to invoke business logic
        /// </summary>
        private BLParam blParam = new BLParam(GlobalVariables.InsightConnString);

        /// <summary>
        /// holds all parameter types in the DB
        /// </summary>
        private List<MetaParamType> lstParameterType;

        /// <summary>
        /// Data type of the parameter.(int,varchar,string...)
        /// </summary>
        private List<MetaDataType> lstParameterDataTypes;

        /// <summary>
        /// flag to check if any field or value has been changed
        /// </summary>
        private bool isDirty;

        /// <summary>
        /// flag to check if the object is valid
        /// </summary>
        private bool isValid = true;

        /// <summary>
        /// parameters added for holding to be saved into the db
        /// </summary>
        private List<SlnParam> lstParameter = new List<SlnParam>();

        /// <summary>
        /// string value showing the details about to which element the
        /// param is attached to(does not take part in saving)
        /// </summary>
        private string attachedTo;

        /// <summary>
        /// Designer component container, released in Dispose when it is not null.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Controls created in InitializeComponent; the name, description, value and both combo
        /// boxes are bound to SelectedParam members in the constructor.
        /// </summary>
        private TableLayoutPanel tlpParameter;
        private Label lblAttachedTo;
        private Label lblParameterName;
        private Label lblParameterDescription;
        private Label label1lblDataType;
        private Label label1lblParameterType;
        private Label lblValue;
        private TableLayoutPanel tlpButtons;
        private Button btnSave;
        private Label lblModelName;
        private TextBox txtParameterName;
        private TextBox txtParameterDescription;
        private ComboBox cbDataType;
        private ComboBox cbParameterType;
        private TextBox txtValue;
        private Label lblAttachedToText;
        private Button btnCancelParameter;

        #endregion       

        #region constructors
        /// <summary>
        /// parameterised constructor for the class
        /// </summary>
        /// <param name="mode"></param>
        public frmParameter(EditModes mode, ParamLevel level, int id)
        {
            // Any failure while loading lists or the parameter is shown in a message box, and the
            // form stays open in whatever state it reached.
            try
            {
                // Must run first, because the two Load methods set DataSource on combo boxes that
                // InitializeComponent creates.
                InitializeComponent();
                LoadParameterDataTypes();
                LoadParameterTypes();
                // Level is stored before EditMode is set, because the EditMode setter calls
                // LoadParam and that method reads level.
                Level = level;
                if (mode == EditModes.New)
                {
                    switch (level)
                    {
                        case ParamLevel.Model:
                            selectedParam.ModelId = id;
                            break;
                        case ParamLevel.Project:
                            selectedParam.ProjectId = id;
                            break;
                        case ParamLevel.Solution:
                            selectedParam.SolutionId = id;
                            break;
                        default:
                            break;
                    }
                    // Defaults to the second data type and the first parameter type; with fewer
                    // than two data types loaded this throws and the catch below reports it.
                    SelectedParam.ParamDataType = this.lstParameterDataTypes[1];
                    SelectedParam.ParameterType = lstParameterType[0];
                    cbDataType.Enabled = false;

                    // Setting the property here triggers LoadParam, which reapplies the same
                    // defaults and fetches the parent object for the id seeded above.
                    EditMode = mode;
                }
                else if (mode == EditModes.Update && id > 0)
                {
                    // When mode is Update but id is zero or less, neither branch runs, so EditMode
                    // keeps its field default and LoadParam is not called from here.
                    selectedParam.ID = id;
                    EditMode = mode;
                }

                // Bindings go through the SelectedParam path and are added after LoadParam, so
                // they attach to the object LoadParam may have put in place of the initial one.
                txtParameterName.DataBindings.Add("Text", this, "SelectedParam.Name");
                txtParameterDescription.DataBindings.Add("Text", this, "SelectedParam.Description");
                txtValue.DataBindings.Add("Text", this, "SelectedParam.ModelValue");
                cbDataType.DataBindings.Add("SelectedItem", this, "SelectedParam.ParamDataType");
                cbParameterType.DataBindings.Add("SelectedItem", this, "SelectedParam.ParameterType");

                // A global parameter has no parent element, so the attached-to caption and its
                // text are hidden.
                if (level == ParamLevel.Global)
                {
                    this.lblAttachedTo.Visible = false;
                    this.lblAttachedToText.Visible = false;
                }

                // Clears both dirty flags so that the initial load counts as unchanged when Cancel
                // decides whether to ask for confirmation.
                isDirty = false;
                selectedParam.IsDirty = isDirty;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
        #region Public member functions
        /// <summary>
        /// Setting this also writes the text into the attached-to label; the value is not saved
        /// with the parameter.
        /// </summary>
        public string AttachedTo
        {
            get { return attachedTo; }
            set
            {
                attachedTo = value;
                lblAttachedToText.Text = attachedTo;
            }
        }

        /// <summary>
        /// Holds the parameters that Save checks for duplicate names; a new parameter is appended
        /// here when Save succeeds.
        /// </summary>
        public List<SlnParam> LstParameter
        {
            get { return this.lstParameter; }
            set { this.lstParameter = value; }
        }

        public SlnParam SelectedParam
        {
            get { return selectedParam; }
            set { selectedParam = value; }
        }

        public SlnParam OldParam
        {
            get { return oldParam; }
            set { oldParam = value; }
        }

        /// <summary>
        /// Assigning New or Update sets the window title and reloads through LoadParam; any other
        /// value is only stored.
        /// </summary>
        public EditModes EditMode
        {
            get { return editMode; }
            set
            {
                editMode = value;

                if (editMode == EditModes.New)
                {
                    this.Text = "New Parameter";
                    LoadParam();
                }
                else if (editMode == EditModes.Update)
                {
                    this.Text = "Edit Parameter";
                    LoadParam();
                }
            }
        }

        public ParamLevel Level
        {
            get { return level; }
            set { level = value; }
        }

        /// <summary>
        /// Set true by Save and false by Cancel, so the caller can tell after the dialog closes
        /// whether to keep the result.
        /// </summary>
        public bool IsValid
        {
            get { return this.isValid; }
            set { isValid = value; }
        }

        #endregion

        #region private member functions
        /// <summary>
        /// To load the list of parameter data types available
        /// </summary>
        private void LoadParameterDataTypes()
        {
            try
            {
                // The combo box displays each item's DataType text and uses ID as its value;
                // SelectedItem binding later matches these same list objects.
                lstParameterDataTypes = blDataType.GetParameterDataTypes();
                cbDataType.DataSource = lstParameterDataTypes;
                cbDataType.DisplayMember = "DataType";
                cbDataType.ValueMember = "ID";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// To load the list of parameter types available
        /// </summary>
        private void LoadParameterTypes()
        {
            try
            {
                // Parameter types are shown by ParamType and valued by ParamTypeID; LoadParam
                // looks entries up in this list by id.
                lstParameterType = blParamType.GetAllParameterTypes();
                cbParameterType.DataSource = lstParameterType;
                cbParameterType.DisplayMember = "ParamType";
                cbParameterType.ValueMember = "ParamTypeID";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// To load a particular parameter
        /// </summary>
        private void LoadParam()
        {
            // Errors from the business calls or lookups are shown in a message box and leave
            // SelectedParam as far as it got.
            try
            {
                if (EditMode == EditModes.Update)
                {
                    // A positive ID means the parameter is fetched from the database and replaces
                    // SelectedParam entirely.
                    if (selectedParam.ID > 0)
                    {
                        SlnParam prm = blParam.GetSelectedParameter(selectedParam.ID);
                        SelectedParam = prm;

                        // The combo boxes bind SelectedItem, so the loaded TypeId and DataType are
                        // turned back into the matching objects from the lists. The DataType text
                        // is trimmed first, so stored "varchar  " matches the "varchar" entry.
                        // Find returns null when nothing matches.
                        SelectedParam.ParameterType = lstParameterType.Find(type => type.ParamTypeId.CompareTo(prm.TypeId) == 0);
                        SelectedParam.ParamDataType = lstParameterDataTypes.Find(type => type.DataType.CompareTo(prm.DataType.Trim()) == 0);
                        switch (level)
                        {
                            case ParamLevel.Model:
                                SelectedParam.Model = prm.Model;
                                break;
                            case ParamLevel.Project:
                                SelectedParam.Project = prm.Project;
                                break;
                            case ParamLevel.Solution:
                                SelectedParam.Solution = prm.Solution;
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        // Without a database ID, the type, data type and parent come from
                        // OldParam, so OldParam needs those values set before EditMode becomes
                        // Update.
                        SelectedParam.ParameterType = lstParameterType.Find(type => type.ParamTypeId.CompareTo(OldParam.TypeId) == 0);
                        SelectedParam.ParamDataType = lstParameterDataTypes.Find(type => type.DataType.CompareTo(OldParam.DataType.Trim()) == 0);
                        switch (level)
                        {
                            case ParamLevel.Model:
                                SelectedParam.Model = OldParam.Model;
                                break;
                            case ParamLevel.Project:
                                SelectedParam.Project = OldParam.Project;
                                break;
                            case ParamLevel.Solution:
                                SelectedParam.Solution = OldParam.Solution;
                                break;
                            default:
                                break;
                        }
                    }
                }
                else if (EditMode == EditModes.New)
                {
                    // A new parameter starts with the default types and a locked data-type box;
                    // cbParameterType_SelectedIndexChanged unlocks it for types other than 1 and
                    // 2.
                    SelectedParam.ParamDataType = this.lstParameterDataTypes[1];
                    SelectedParam.ParameterType = lstParameterType[0];
                    cbDataType.Enabled = false;
                    switch (level)
                    {
                        case ParamLevel.Model:
                            // For a null nullable id the lifted comparison is false, so the parent
                            // lookup is skipped and the parent stays unset.
                            if (selectedParam.ModelId > 0 && selectedParam.ModelId != null)
                            {
                                BLModels mdl = new BLModels(GlobalVariables.InsightConnString);
                                SelectedParam.Model = mdl.GetSelectedModel((int)selectedParam.ModelId);
                            }
                            break;
                        case ParamLevel.Project:
                            if (selectedParam.ProjectId > 0 && selectedParam.ProjectId != null)
                            {
                                BLProjects prj = new BLProjects(GlobalVariables.InsightConnString);
                                SelectedParam.Project = prj.GetSelectedProject((int)selectedParam.ProjectId);
                            }
                            break;
                        case ParamLevel.Solution:
                            if (selectedParam.SolutionId > 0 && selectedParam.SolutionId != null)
                            {
                                BLSolutions sln = new BLSolutions(GlobalVariables.InsightConnString);
                                SelectedParam.Solution = sln.GetSelectedSolution((int)selectedParam.SolutionId);
                            }
                            break;
                        default:
                            break;
                    }
                }
                // Reloading counts as a clean state, so the dirty flags are cleared after every
                // load.
                isDirty = false;
                selectedParam.IsDirty = isDirty;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// To validate the SlnParam object being added
        /// </summary>
        private bool ValidateParam()
        {
            // Checks run in a fixed order, and the first failure shows its message and returns
            // false: name, data type, type id, value, name pattern, then the in-use rule for
            // updates. A null SelectedParam passes, and any exception counts as a failure.
            try
            {
                if (SelectedParam != null)
                {
                    if (SelectedParam.Name == null || SelectedParam.Name.Trim() == string.Empty)
                    {
                        MessageBox.Show(Properties.Resources.ParameterNameNull, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        txtParameterName.Focus();
                        return false;
                    }
                    if (SelectedParam.DataType == null || SelectedParam.DataType.Trim() == string.Empty)
                    {
                        MessageBox.Show(Properties.Resources.ParameterDataTypeNull, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        txtParameterDescription.Focus();
                        return false;
                    }
                    // A TypeId of zero is treated as "no parameter type chosen".
                    if (SelectedParam.TypeId == 0)
                    {
                        MessageBox.Show(Properties.Resources.ParameterTypeNull, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    if (SelectedParam.ModelValue == null || SelectedParam.ModelValue.Trim() == string.Empty)
                    {
                        MessageBox.Show(Properties.Resources.ParameterValueNull, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    // Runs after the empty-name check, so the name pattern validator always
                    // receives a non-blank name.
                    if (Insight.PresentationLayer.Validations.InputValidation.IsValidParameterName(SelectedParam.Name) == false)
                    {
                        MessageBox.Show("Parameter name should be alphanumeric.\nIt should start with an alphabet or underscore.\nIt cannot contain space or special characters.", Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        txtParameterName.Focus();
                        return false;
                    }
                    // If an existing parameter is already in use, its name, type and data type
                    // must still equal OldParam; only the description and value may change.
                    if (EditMode == EditModes.Update)
                    {
                        if (blParam.CheckIfParameterInUse(SelectedParam.ID) == true)
                        {
                            if (OldParam.TypeId != SelectedParam.TypeId || OldParam.DataType != SelectedParam.DataType || OldParam.Name != SelectedParam.Name)
                            {
                                MessageBox.Show("Cannot edit Name/Parameter Type/DataType as parameter is in use.", Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }
        #endregion

        #region control events
        /// <summary>
        /// To save the value entered in the parameter object
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Exceptions, including a null ParameterType when GroupID is set, are reported in a
            // message box and leave the dialog open.
            try
            {
                if (ValidateParam() == true)
                {
                    // GroupID is copied from the selected parameter type's id before either
                    // branch, so new and updated parameters both carry it.
                    SelectedParam.GroupID = (int)SelectedParam.ParameterType.ParamTypeId;
                    if (EditMode == EditModes.New)
                    {
                        // Duplicate check for new parameters ignores case. With "Rate" already
                        // listed, a new "rate" is rejected and the message shows the name
                        // lowercased.
                        if (LstParameter.FindAll(parameter => parameter.Name.Equals(SelectedParam.Name, StringComparison.InvariantCultureIgnoreCase)).Count > 0)
                        {
                            MessageBox.Show("Parameter with the name " + SelectedParam.Name.ToLower() + " already exists.", Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            // The bound SelectedParam object itself is added, not a copy, so later
                            // edits to it show up in LstParameter.
                            LstParameter.Add(SelectedParam);
                            IsValid = true;
                            this.Close();
                        }
                    }
                    else if (EditMode == EditModes.Update)
                    {
                        // Update check is case-sensitive and skips the entry with the same ID, so
                        // a parameter keeps its own name without clashing with itself.
                        if (LstParameter.FindAll(parameter => parameter.Name.CompareTo(SelectedParam.Name) == 0 && parameter.ID != SelectedParam.ID).Count > 0)
                        {
                            MessageBox.Show("Parameter name is in use.", Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            this.Close();
                        }

                        IsValid = true;
                    }
                }
                // The dirty flags are cleared after every Save attempt, whether or not validation
                // passed.
                isDirty = false;
                selectedParam.IsDirty = isDirty;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// To copy parameters from working collection to other 
        /// collection
        /// </summary>
        /// <param name="lstParams"></param>
        public void CopyParameterList(List<TreeGridBaseData> lstParams)
        {
            try
            {
                // A null or empty source leaves LstParameter untouched; otherwise items are
                // appended to what it already holds rather than replacing it.
                if (lstParams != null && lstParams.Count > 0)
                {
                    if (LstParameter == null)
                        LstParameter = new List<SlnParam>();

                    // Each item is cast to SlnParam by the foreach, so any other TreeGridBaseData
                    // subtype throws and is reported by the catch. Items marked deleted are
                    // skipped.
                    foreach (SlnParam prm in lstParams)
                    {
                        if (prm.IsDeleted == false)
                            LstParameter.Add(prm);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// To close the parameter
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult result;

            try
            {
                // Asks for confirmation only when either dirty flag is set; this form only ever
                // clears the flags, so any true value comes from SlnParam.
                if (isDirty == true || SelectedParam.IsDirty == true)
                {
                    result = MessageBox.Show(Properties.Resources.FormCloseConfirmation, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (result == DialogResult.OK)
                    {
                        // IsValid becomes false whether the user confirms or stays, so an earlier
                        // Save result does not survive a Cancel click.
                        IsValid = false;
                        this.Close();
                    }
                    else
                    {
                        IsValid = false;
                    }
                }
                else
                {
                    IsValid = false;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void txtParameterName_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        /// <summary>
        /// To validate the input depending on the text input
        /// </summary>
        private void cbParameterType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Copies the chosen type into SelectedParam directly. Type ids 1 and 2 force the
                // "varchar" data type and lock that combo box; any other type unlocks it. If the
                // list has no "varchar" entry, ParamDataType becomes null.
                if (cbParameterType.SelectedItem != null)
                {
                    SelectedParam.ParameterType = cbParameterType.SelectedItem as MetaParamType;
                    if (SelectedParam != null && SelectedParam.ParameterType != null)
                    {
                        cbDataType.Focus();
                        if (SelectedParam.ParameterType.ParamTypeId == 1 || SelectedParam.ParameterType.ParamTypeId == 2)
                        {
                            SelectedParam.ParamDataType = lstParameterDataTypes.Find(dataType => dataType.DataType.CompareTo("varchar") == 0);
                            cbDataType.Enabled = false;
                        }
                        else
                            cbDataType.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// When disposing managed resources, releases the designer container if there is one, then
        /// lets Form release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a five-column table: 10-pixel gutters, a 150-pixel label column and a stretching
        /// field column. Label and field pairs sit on the odd rows from 1 to 11, and the button
        /// strip is on row 13. The description row takes the leftover height. Save is the
        /// AcceptButton, so Enter runs btnSave_Click. Cancel does not trigger validation. The
        /// window has a fixed border and no maximize box.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpParameter = new System.Windows.Forms.TableLayoutPanel();
            this.lblAttachedTo = new System.Windows.Forms.Label();
            this.lblParameterName = new System.Windows.Forms.Label();
            this.lblParameterDescription = new System.Windows.Forms.Label();
            this.label1lblDataType = new System.Windows.Forms.Label();
            this.label1lblParameterType = new System.Windows.Forms.Label();
            this.lblValue = new System.Windows.Forms.Label();
            this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
            this.btnSave = new System.Windows.Forms.Button();
            this.lblModelName = new System.Windows.Forms.Label();
            this.txtParameterName = new System.Windows.Forms.TextBox();
            this.txtParameterDescription = new System.Windows.Forms.TextBox();
            this.cbDataType = new System.Windows.Forms.ComboBox();
            this.cbParameterType = new System.Windows.Forms.ComboBox();
            this.txtValue = new System.Windows.Forms.TextBox();
            this.lblAttachedToText = new System.Windows.Forms.Label();
            this.btnCancelParameter = new System.Windows.Forms.Button();
            this.tlpParameter.SuspendLayout();
            this.tlpButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpParameter
            // 
            this.tlpParameter.ColumnCount = 5;
            this.tlpParameter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpParameter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tlpParameter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpParameter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpParameter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpParameter.Controls.Add(this.lblAttachedTo, 1, 1);
            this.tlpParameter.Controls.Add(this.lblParameterName, 1, 3);
            this.tlpParameter.Controls.Add(this.lblParameterDescription, 1, 5);
            this.tlpParameter.Controls.Add(this.label1lblDataType, 1, 9);
            this.tlpParameter.Controls.Add(this.label1lblParameterType, 1, 7);
            this.tlpParameter.Controls.Add(this.lblValue, 1, 11);
            this.tlpParameter.Controls.Add(this.tlpButtons, 1, 13);
            this.tlpParameter.Controls.Add(this.lblModelName, 3, 1);
            this.tlpParameter.Controls.Add(this.txtParameterName, 3, 3);
            this.tlpParameter.Controls.Add(this.txtParameterDescription, 3, 5);
            this.tlpParameter.Controls.Add(this.cbDataType, 3, 9);
            this.tlpParameter.Controls.Add(this.cbParameterType, 3, 7);
            this.tlpParameter.Controls.Add(this.txtValue, 3, 11);
            this.tlpParameter.Controls.Add(this.lblAttachedToText, 3, 1);
            this.tlpParameter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpParameter.Location = new System.Drawing.Point(0, 0);
            this.tlpParameter.Name = "tlpParameter";
            this.tlpParameter.RowCount = 15;
            this.tlpParameter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpParameter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpParameter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpParameter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpParameter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpParameter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpParameter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpParameter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpParameter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpParameter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpParameter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpParameter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpParameter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpParameter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 39F));
            this.tlpParameter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpParameter.Size = new System.Drawing.Size(492, 266);
            this.tlpParameter.TabIndex = 0;
            // 
            // lblAttachedTo
            // 
            this.lblAttachedTo.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblAttachedTo.AutoSize = true;
            this.lblAttachedTo.Location = new System.Drawing.Point(13, 16);
            this.lblAttachedTo.Name = "lblAttachedTo";
            this.lblAttachedTo.Size = new System.Drawing.Size(62, 13);
            this.lblAttachedTo.TabIndex = 0;
            this.lblAttachedTo.Text = "Attached to";
            // 
            // lblParameterName
            // 
            this.lblParameterName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblParameterName.AutoSize = true;
            this.lblParameterName.Location = new System.Drawing.Point(13, 46);
            this.lblParameterName.Name = "lblParameterName";
            this.lblParameterName.Size = new System.Drawing.Size(86, 13);
            this.lblParameterName.TabIndex = 0;
            this.lblParameterName.Text = "Parameter Name";
            // 
            // lblParameterDescription
            // 
            this.lblParameterDescription.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblParameterDescription.AutoSize = true;
            this.lblParameterDescription.Location = new System.Drawing.Point(13, 87);
            this.lblParameterDescription.Name = "lblParameterDescription";
            this.lblParameterDescription.Size = new System.Drawing.Size(111, 13);
            this.lblParameterDescription.TabIndex = 0;
            this.lblParameterDescription.Text = "Parameter Description";
            // 
            // label1lblDataType
            // 
            this.label1lblDataType.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1lblDataType.AutoSize = true;
            this.label1lblDataType.Location = new System.Drawing.Point(13, 158);
            this.label1lblDataType.Name = "label1lblDataType";
            this.label1lblDataType.Size = new System.Drawing.Size(53, 13);
            this.label1lblDataType.TabIndex = 0;
            this.label1lblDataType.Text = "Data type";
            // 
            // label1lblParameterType
            // 
            this.label1lblParameterType.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1lblParameterType.AutoSize = true;
            this.label1lblParameterType.Location = new System.Drawing.Point(13, 128);
            this.label1lblParameterType.Name = "label1lblParameterType";
            this.label1lblParameterType.Size = new System.Drawing.Size(78, 13);
            this.label1lblParameterType.TabIndex = 0;
            this.label1lblParameterType.Text = "Parameter type";
            // 
            // lblValue
            // 
            this.lblValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblValue.AutoSize = true;
            this.lblValue.Location = new System.Drawing.Point(13, 188);
            this.lblValue.Name = "lblValue";
            this.lblValue.Size = new System.Drawing.Size(34, 13);
            this.lblValue.TabIndex = 0;
            this.lblValue.Text = "Value";
            // 
            // tlpButtons
            // 
            this.tlpButtons.ColumnCount = 3;
            this.tlpParameter.SetColumnSpan(this.tlpButtons, 3);
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 14F));
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 84F));
            this.tlpButtons.Controls.Add(this.btnSave, 0, 0);
            this.tlpButtons.Controls.Add(this.btnCancelParameter, 2, 0);
            this.tlpButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpButtons.Location = new System.Drawing.Point(13, 220);
            this.tlpButtons.Name = "tlpButtons";
            this.tlpButtons.RowCount = 1;
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpButtons.Size = new System.Drawing.Size(466, 33);
            this.tlpButtons.TabIndex = 6;
            // 
            // btnSave
            // 
            this.btnSave.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSave.Location = new System.Drawing.Point(290, 3);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 27);
            this.btnSave.TabIndex = 7;
            this.btnSave.Text = "&Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // lblModelName
            // 
            this.lblModelName.AutoSize = true;
            this.lblModelName.Location = new System.Drawing.Point(485, 10);
            this.lblModelName.Name = "lblModelName";
            this.lblModelName.Size = new System.Drawing.Size(0, 13);
            this.lblModelName.TabIndex = 7;
            // 
            // txtParameterName
            // 
            this.txtParameterName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtParameterName.Location = new System.Drawing.Point(173, 43);
            this.txtParameterName.Name = "txtParameterName";
            this.txtParameterName.Size = new System.Drawing.Size(306, 20);
            this.txtParameterName.TabIndex = 1;
            this.txtParameterName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtParameterName_KeyPress);
            // 
            // txtParameterDescription
            // 
            this.txtParameterDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtParameterDescription.Location = new System.Drawing.Point(173, 73);
            this.txtParameterDescription.Multiline = true;
            this.txtParameterDescription.Name = "txtParameterDescription";
            this.txtParameterDescription.Size = new System.Drawing.Size(306, 41);
            this.txtParameterDescription.TabIndex = 2;
            // 
            // cbDataType
            // 
            this.cbDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDataType.FormattingEnabled = true;
            this.cbDataType.Location = new System.Drawing.Point(173, 155);
            this.cbDataType.Name = "cbDataType";
            this.cbDataType.Size = new System.Drawing.Size(200, 21);
            this.cbDataType.TabIndex = 4;
            // 
            // cbParameterType
            // 
            this.cbParameterType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbParameterType.FormattingEnabled = true;
            this.cbParameterType.Location = new System.Drawing.Point(173, 125);
            this.cbParameterType.Name = "cbParameterType";
            this.cbParameterType.Size = new System.Drawing.Size(200, 21);
            this.cbParameterType.TabIndex = 3;
            this.cbParameterType.SelectedIndexChanged += new System.EventHandler(this.cbParameterType_SelectedIndexChanged);
            // 
            // txtValue
            // 
            this.txtValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtValue.Location = new System.Drawing.Point(173, 185);
            this.txtValue.Name = "txtValue";
            this.txtValue.Size = new System.Drawing.Size(306, 20);
            this.txtValue.TabIndex = 5;
            // 
            // lblAttachedToText
            // 
            this.lblAttachedToText.AutoSize = true;
            this.lblAttachedToText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblAttachedToText.Location = new System.Drawing.Point(173, 10);
            this.lblAttachedToText.Name = "lblAttachedToText";
            this.lblAttachedToText.Size = new System.Drawing.Size(306, 25);
            this.lblAttachedToText.TabIndex = 0;
            this.lblAttachedToText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnCancelParameter
            // 
            this.btnCancelParameter.CausesValidation = false;
            this.btnCancelParameter.Location = new System.Drawing.Point(385, 3);
            this.btnCancelParameter.Name = "btnCancelParameter";
            this.btnCancelParameter.Size = new System.Drawing.Size(75, 27);
            this.btnCancelParameter.TabIndex = 8;
            this.btnCancelParameter.Text = "Cancel";
            this.btnCancelParameter.UseVisualStyleBackColor = true;
            this.btnCancelParameter.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmParameter
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 266);
            this.Controls.Add(this.tlpParameter);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmParameter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Parameter";
            this.tlpParameter.ResumeLayout(false);
            this.tlpParameter.PerformLayout();
            this.tlpButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

/*
 * Backs a two-tab user control: the Settings tab edits setting values per level in
 * insightGridView1, and the Parameters tab lets the user add, edit, delete and inherit parameters
 * in igvParameters. Callers set Level, SettingsLevel and the solution, project, model and Id
 * values first, then EditMode, whose setter runs LoadParameters and LoadSettings; those read
 * through the business-layer objects the constructor creates and fill the two grids. Grid events
 * write edits back into lstParameter and TreeGridBaseDataList, matching entries by ID or name, and
 * settings edits set IsDirty. The isLoading and isUpdating flags keep handlers from reacting to
 * the control's own loading and cell writes, and the id field is shared by the parameter selection
 * and the model-level settings load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using Insight.BusinessEntities;
using Insight.BusinessLayer;
using Insight.PresentationLayer.Common;
using Insight.PresentationLayer.UserControls.TreeGridView;
using Insight.PresentationLayer.Properties;

using System.Data;

namespace Insight.PresentationLayer.UserControls
{
    public partial class uCtrlSettingsAndParameters : UserControl
    {
        #region Variables
                
        //Object of data types
        List<TreeGridBaseData> lstParameter;
        /// <summary>
        /// Parameter types read once in LoadData; each one becomes one entry of lstGroup.
        /// </summary>
        List<MetaParamType> lstParameterType;
        /// <summary>
        /// Groups built from lstParameterType in LoadData and handed to
        /// igvParameters.InitializeDataGrid when the parameter grid is still empty.
        /// </summary>
        List<SlnModelActionGroup> lstGroup;
        /// <summary>
        /// Node of the selected parameter row, set by igvParameters_SelectionChanged and set to
        /// null when a group row is selected; Edit and Delete act only on it. The parameter grid's
        /// CellEnter and CellValueChanged handlers declare a local of the same name, so they do not
        /// touch this field.
        /// </summary>
        InsightTreeGridNode igvNode;
        
        //Object of business layer
        BLModels blModels;
        /// <summary>
        /// Business-layer objects created in the constructor with
        /// GlobalVariables.InsightConnString; they stay null when DesignMode is true, because the
        /// constructor returns before creating them.
        /// </summary>
        BLProjects blProjects;
        BLSolutions blSolutions;
        BLParamType blParamType;
        BLParam blParam;
        BLConnections blConnections;
        /// <summary>
        /// Editing TextBox that currently has CurrentTextbox_KeyDown attached;
        /// insightGridView1_CellEnter detaches the handler from it before attaching to a new one,
        /// so at most one editor filters keys at a time.
        /// </summary>
        TextBox CurrentTextbox;

        bool listEmpty = true;
        /// <summary>
        /// Starts true and is cleared at the end of the constructor and at the end of
        /// LoadParameters; code outside the class can set it through IsLoading. While it is set,
        /// the parameter grid's CellEnter, CellValueChanged and SelectionChanged handlers skip
        /// their work.
        /// </summary>
        bool isLoading = true;
        
        //Private properties
        private ParamLevel level;
        /// <summary>
        /// Which settings columns are shown and edited (model, project, solution or global); set
        /// separately from level, which drives the Parameters tab.
        /// </summary>
        private SettingsLevel settingsLevel;
        /// <summary>
        /// Groups and settings for the Settings grid, replaced by LoadSettings from blModels;
        /// settings edits are written into the entries of treeGridBaseDataList, which
        /// IsValidConnectionString then reads.
        /// </summary>
        private List<SlnModelActionGroup> slnModelActionGroupList;
        private List<TreeGridBaseData> treeGridBaseDataList;
        
        /// <summary>
        /// Identifiers the caller sets before EditMode; they pick the records the load methods read
        /// and the parent scope passed to the business layer, e.g. a Model-level inheritance check
        /// passes projectID.
        /// </summary>
        private int solutionId;
        private int projectID;
        private int modelID;
        /// <summary>
        /// Backs Id: igvParameters_SelectionChanged sets it to the selected parameter's ID,
        /// btnEditParameter_Click passes it to frmParameter, and LoadSettings passes it to
        /// GetSettingsGroup and GetSettings at Model level in update mode.
        /// </summary>
        private int id;
        
        private string attachedTo;
        /// <summary>
        /// Add or Update; it chooses which load branches LoadParameters and LoadSettings take and
        /// how an inherited parameter's value is derived. Null until the host assigns EditMode.
        /// </summary>
        private EditModes? editMode;

        /// <summary>
        /// Set to true by each settings-grid edit stored in TreeGridBaseDataList; parameter edits
        /// leave it as it is.
        /// </summary>
        private bool isDirty;
        /// <summary>
        /// Guard set just before igvParameters_CellValueChanged writes a Value cell itself; that
        /// write raises CellValueChanged again, and the nested call skips its work because of it.
        /// </summary>
        private bool isUpdating;
        
        /// <summary>
        /// Expanded state of the Parameters tab, toggled by btnExpand_Click; while true,
        /// LoadParameters neither rereads stored parameters nor re-adds rows to a grid that already
        /// has nodes.
        /// </summary>
        private bool isViewExpanded = false;

        #endregion
        
        #region Parameter Tab

        /// <summary>
        /// Level of the parameters shown; it picks which owner ID Add uses, which business object
        /// reads stored parameters, which parent scope the inheritance checks use, which columns
        /// Expand shows and which form AttachedTo reads.
        /// </summary>
        public ParamLevel Level
        {
            get { return level; }
            set
            {
                level = value;
            }
        }
        
        /// <summary>
        /// Level of the settings shown; LoadSettings uses it to pick the settings query and the
        /// visible columns, and insightGridView1_RowsAdded to pick which cells are locked or
        /// greyed.
        /// </summary>
        public SettingsLevel SettingsLevel
        {
            get { return settingsLevel; }
            set
            {
                settingsLevel = value;
            }
        }
        
        /// <summary>
        /// Created empty on first read outside design mode, so callers get a list rather than null;
        /// in design mode the getter returns whatever was set, which may be null.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        [System.ComponentModel.Browsable(false)]
        public List<SlnModelActionGroup> SlnModelActionGroupList
        {
            get
            {
                if (!this.DesignMode && this.slnModelActionGroupList == null)
                {
                    slnModelActionGroupList = new List<SlnModelActionGroup>();
                }
                return slnModelActionGroupList;

            }
            set 
            {
                this.slnModelActionGroupList = value;
            }
        }
        
        /// <summary>
        /// Same lazy creation as SlnModelActionGroupList; insightGridView1_CellValueChanged
        /// searches this list by SettingId, so for an edit to be stored the list must hold an entry
        /// with the row's SettingId.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        [System.ComponentModel.Browsable(false)]
        public List<TreeGridBaseData> TreeGridBaseDataList
        {
            get
            {
                if (!this.DesignMode && this.treeGridBaseDataList == null)
                {
                    treeGridBaseDataList = new List<TreeGridBaseData>();
                }
                return treeGridBaseDataList;
            }
            set
            {
                this.treeGridBaseDataList = value;
            }
        }
        
        /// <summary>
        /// The ID setters only store the value; changing one after EditMode is set reloads nothing
        /// until EditMode is assigned again.
        /// </summary>
        public int SolutionID
        {
            get { return solutionId; }
            set
            {
                solutionId = value;
            }
        }
        
        public int ProjectID
        {
            get { return projectID; }
            set
            {
                projectID = value;
            }
        }

        public int ModelID
        {
            get { return modelID; }
            set
            {
                modelID = value;
            }
        }
        
        public int Id
        {
            get { return id; }
            set
            {
                id = value;
            }
        }

        /// <summary>
        /// The getter rereads the name from the parent form for the three known levels by casting
        /// ParentForm to frmSolution, frmProject or frmModel, so the control must sit on the
        /// matching form at that level; otherwise the as-cast yields null and reading its property
        /// throws. For any other level it returns the value last set.
        /// </summary>
        public string AttachedTo
        {
            get
            {
                if (level == ParamLevel.Solution)
                {
                    frmSolution formSolution = this.ParentForm as frmSolution;
                    attachedTo = formSolution.SelectedSolution.SolutionName;
                }
                else if (level == ParamLevel.Project)
                {
                    frmProject formProject = this.ParentForm as frmProject;
                    attachedTo = formProject.SelectedProject.ProjectName;
                }
                else if (level == ParamLevel.Model)
                {
                    frmModel formModel = this.ParentForm as frmModel;
                    attachedTo = formModel.SelectedModel.ModelName;
                }

                return attachedTo;
            }
            set { attachedTo = value; }
        }
        
        /// <summary>
        /// Assigning this is what loads both tabs, so Level, SettingsLevel and the IDs must be set
        /// before it; assigning it again reloads both.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        [System.ComponentModel.Browsable(false)]
        public Nullable<EditModes> EditMode
        {
            get { return editMode; }
            set
            {
                // Stored before the loads because both read EditMode to choose their branch.
                editMode = value;
                LoadParameters();
                LoadSettings();
            }
        }
        
        /// <summary>
        /// Same lazy creation as the other lists; LoadParameters reads through this getter when it
        /// initialises the grid, so an empty list rather than null reaches InitializeDataGrid.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(null)]
        public List<TreeGridBaseData> ListParameter
        {
            get
            {
                if (!this.DesignMode && this.lstParameter == null)
                {
                    lstParameter = new List<TreeGridBaseData>();
                }

                return lstParameter;
            }
            set { lstParameter = value; }
        }

        #endregion
        
        #region General

        /// <summary>
        /// Declaring this member hides the inherited Component.DesignMode, so each DesignMode check
        /// in this class is this process-name test: true only when the process hosting the control
        /// is named devenv.
        /// </summary>
        public bool DesignMode
        {
            get { return (Process.GetCurrentProcess().ProcessName == "devenv"); }
        }
        /// <summary>
        /// Lets code outside the class read or set isLoading, with the effects described on the
        /// field.
        /// </summary>
        public bool IsLoading { get { return isLoading; } set { isLoading = value; } }
        
        #endregion
        
        #region Constructor

        /// <summary>
        /// Builds the designer controls, then, outside design mode, creates the business-layer
        /// objects and reads the parameter types into lstGroup; the grids stay empty until EditMode
        /// is set. An exception is shown in a message box rather than thrown, and leaves the fields
        /// after the failing step unset.
        /// </summary>
        public uCtrlSettingsAndParameters()
        {
            try
            {
                //Load The Designer
                InitializeComponent();

                // Returning here leaves each business-layer object null, so nothing is read from
                // the database in the designer.
                if (this.DesignMode)
                {
                    return;
                }

                //Initialization
                blModels = new BLModels(GlobalVariables.InsightConnString);
                blProjects = new BLProjects(GlobalVariables.InsightConnString);
                blSolutions = new BLSolutions(GlobalVariables.InsightConnString);
                blParamType = new BLParamType(GlobalVariables.InsightConnString);
                blConnections = new BLConnections(GlobalVariables.InsightConnString);
                blParam = new BLParam(GlobalVariables.InsightConnString);

                // isLoading brackets LoadData and is false once the constructor ends.
                isLoading = true;
                LoadData();
                isLoading = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Opens frmParameter in Add mode for the current level's owner and, if the dialog reports
        /// a valid parameter, copies its other levels' inherited values from the business layer
        /// onto it and adds it to lstParameter and to the grid. Errors from the dialog or the
        /// lookups are shown in a message box.
        /// </summary>
        private void btnAddParameter_Click(Object sender, EventArgs e)
        {
            try
            {
                int ID = 0;

                // Picks the owner's ID for the level, e.g. Project uses projectID; a level outside
                // the three cases leaves ID at 0.
                switch (this.level)
                {
                    case ParamLevel.Project:
                        ID = this.projectID;
                        break;
                    case ParamLevel.Solution:
                        ID = this.solutionId;
                        break;
                    case ParamLevel.Model:
                        ID = this.modelID;
                        break;
                }
                
                // The dialog receives the current list and the owner's name from AttachedTo before
                // it is shown; ShowDialog blocks until it closes.
                frmParameter formParameter = new frmParameter(EditModes.Add, this.Level, ID);
                formParameter.CopyParameterList(lstParameter);
                formParameter.AttachedTo = this.AttachedTo;
                formParameter.ShowDialog();

                #region New Code

                // Nothing changes unless frmParameter reports the entered parameter valid.
                if (formParameter.IsValid)
                {
                    SlnParam param = null;

                    // Looks up the same-named parameter across levels: Model asks blModels under
                    // ProjectID, Project asks blProjects under SolutionID, and Solution asks
                    // blProjects with 0.
                    if (this.Level == ParamLevel.Model)
                    {
                        param = blModels.GetAllLevelParams(formParameter.SelectedParam.Name, this.ProjectID);
                    }
                    else if (this.Level == ParamLevel.Project)
                    {
                        param = blProjects.GetAllLevelParams(formParameter.SelectedParam.Name, this.SolutionID);
                    }
                    else if (this.Level == ParamLevel.Solution)
                    {
                        param = blProjects.GetAllLevelParams(formParameter.SelectedParam.Name, 0);
                    }

                    // Copies the project, solution and global inherited flags and values from the
                    // lookup onto the new parameter before it is listed.
                    formParameter.SelectedParam.ProjectInherited = param.ProjectInherited;
                    formParameter.SelectedParam.ProjectValue = param.ProjectValue;
                    formParameter.SelectedParam.SolutionInherited = param.SolutionInherited;
                    formParameter.SelectedParam.SolutionValue = param.SolutionValue;
                    formParameter.SelectedParam.GlobalValue = param.GlobalValue;

                    // lstParameter can still be null if no load has assigned it; it is created
                    // here directly rather than through ListParameter.
                    if (this.lstParameter == null)
                    {
                        this.lstParameter = new List<TreeGridBaseData>();
                    }

                    // Later edits find this list entry by ID when its ID is above 0, otherwise by
                    // name.
                    this.lstParameter.Add(formParameter.SelectedParam);
                    igvParameters.AddNodeToGrid(formParameter.SelectedParam);

                    // After an add the list holds at least one entry, so Edit and Delete are
                    // enabled.
                    if (this.lstParameter.Count > 0)
                    {
                        this.btnEditParameter.Enabled = true;
                        this.btnDeleteParameter.Enabled = true;
                    }
                    else
                    {
                        this.btnEditParameter.Enabled = false;
                        this.btnDeleteParameter.Enabled = false;
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Edits the selected, non-inherited parameter in frmParameter and, if the result is valid,
        /// updates its grid row and the matching lstParameter entry; a change of TypeId moves the
        /// row by removing it and adding it again.
        /// </summary>
        private void btnEditParameter_Click(Object sender, EventArgs e)
        {
            try
            {
                // igvNode is null when nothing or a group row was selected, so the click then does
                // nothing.
                if (igvNode != null && !igvNode.IsGroupNode)
                {
                    // Cells[2] is the Inherit column; a checked row is refused with a message.
                    if (!Convert.ToBoolean(igvNode.Cells[2].Value))
                    {
                        // this.Id holds the selected parameter's ID, set by
                        // igvParameters_SelectionChanged, so a parameter with no ID passes 0.
                        frmParameter formParameter = new frmParameter(EditModes.Update, this.Level, this.Id);

                        formParameter.CopyParameterList(lstParameter);
                        formParameter.AttachedTo = this.AttachedTo;

                        // OldParam keeps a duplicate of the node's parameter as it was, used below
                        // to detect a type change and to find an unsaved list entry by its old
                        // name.
                        formParameter.OldParam = new SlnParam();
                        formParameter.OldParam.GetDuplicate(igvNode.NodeData as SlnParam);

                        //if this is a new node
                        if (this.Id == 0)
                        {
                            formParameter.SelectedParam = igvNode.NodeData as SlnParam;
                            formParameter.EditMode = EditModes.Update;
                        }

                        formParameter.ShowDialog();

                        if (formParameter.IsValid)
                        {
                            // A new TypeId removes the node from its parent, renumbers the
                            // parent's remaining nodes with ReCreateIndex, and calls AddNodeToGrid
                            // with the updated parameter; an unchanged TypeId only refreshes the
                            // node in place.
                            if (formParameter.OldParam.TypeId != formParameter.SelectedParam.TypeId)
                            {
                                InsightTreeGridNode oldParent = igvNode.Parent;
                                //Remove The Old Node
                                oldParent.Nodes.RemoveAt(igvNode.Index);
                                oldParent.Nodes.ReCreateIndex();

                                //Add New Node With Updated Info
                                igvParameters.AddNodeToGrid(formParameter.SelectedParam);

                            }
                            else
                            {
                                igvNode.RefreshNode(formParameter.SelectedParam);
                            }

                            //Change Name In List
                            SlnParam param = lstParameter.Find(delegate(TreeGridBaseData data)
                            {
                                // Each entry is judged on its own: entries with an ID above 0 are
                                // compared by ID with the edited parameter, the others by name
                                // with OldParam. For example, renaming unsaved P1 to P2 matches
                                // the entry still named P1.
                                SlnParam sParam = data as SlnParam;

                                if (sParam.ID > 0)
                                {
                                    return sParam.ID.CompareTo(formParameter.SelectedParam.ID) == 0;
                                }
                                else
                                {
                                    return sParam.Name.CompareTo(formParameter.OldParam.Name) == 0;
                                }
                            }) as SlnParam;

                            // Copies name, description, data type, parameter type, TypeId and
                            // ModelValue; the entry's inherited flags and other levels' values are
                            // left as they were.
                            if (param != null && formParameter.SelectedParam != null)
                            {
                                param.Name = formParameter.SelectedParam.Name;
                                param.Description = formParameter.SelectedParam.Description;
                                param.DataType = formParameter.SelectedParam.DataType;
                                param.ParameterType = formParameter.SelectedParam.ParameterType;
                                param.TypeId = formParameter.SelectedParam.TypeId;
                                param.ModelValue = formParameter.SelectedParam.ModelValue;
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("Parameter cannot be modified as it is inherited.", Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Sets which cells of a parameter row may be edited as the current cell moves: Parameter
        /// and DataType cells are locked, Inherit is editable only if the business layer says the
        /// parameter is inheritable at this level, and Value is locked while Inherit is checked.
        /// </summary>
        private void igvParameters_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                //If Nothing Is Loading Then
                if (!this.isLoading && igvParameters.Rows.Count >= e.RowIndex)
                {
                    // This local shadows the igvNode field, so entering a cell does not change the
                    // node Edit and Delete use.
                    InsightTreeGridNode igvNode = igvParameters.GetNodeForRow(e.RowIndex);

                    if (igvNode != null && !igvNode.IsGroupNode)
                    {
                        // BeginEdit(false) starts editing without selecting the cell's text.
                        igvParameters.BeginEdit(false);

                        //Disable all cells except inherit in key level
                        DataGridViewRow row = igvParameters.Rows[e.RowIndex];
                        row.Cells[0].ReadOnly = true;
                        row.Cells[1].ReadOnly = true;

                        bool isInheritable = false;
                        // The inheritance check runs on every cell entry, whatever the column,
                        // with the level's parent scope: Solution passes 0, Project the solution
                        // ID, Model the project ID, each with the parameter name from Cells[0].
                        switch (this.level)
                        {
                            case ParamLevel.Solution:
                                isInheritable = blParam.IsParamInheritable("Solution", 0, row.Cells[0].Value.ToString());
                                break;
                            case ParamLevel.Project:
                                isInheritable = blParam.IsParamInheritable("Project", this.solutionId, row.Cells[0].Value.ToString());
                                break;
                            case ParamLevel.Model:
                                isInheritable = blParam.IsParamInheritable("Model", this.projectID, row.Cells[0].Value.ToString());
                                break;
                        }

                        // ReadOnly changes only for the column being entered; e.g. entering Value
                        // re-reads Inherit, so a row just marked inherited is locked when its
                        // Value cell is entered.
                        if (e.ColumnIndex == 2)
                        {
                            if (isInheritable)
                            {
                                row.Cells[2].ReadOnly = false;
                            }
                            else
                            {
                                row.Cells[2].ReadOnly = true;
                            }
                        }

                        if (e.ColumnIndex == 3)
                        {
                            if (Convert.ToBoolean(row.Cells[2].Value))
                            {
                                row.Cells[3].ReadOnly = true;
                            }
                            else
                            {
                                row.Cells[3].ReadOnly = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Deletes the selected parameter after confirmation by flagging it IsDeleted and removing
        /// its node; the list entry is flagged too but stays in lstParameter. Parameters with an ID
        /// that the business layer reports as in use are refused before any prompt.
        /// </summary>
        private void btnDeleteParameter_Click(Object sender, EventArgs e)
        {
            try
            {
                if (igvNode != null && !igvNode.IsGroupNode)
                {
                    SlnParam paramToDelete = igvNode.NodeData as SlnParam;
                    //Check If Parameter Is In Use, If It Is Then Dont Delete
                    if (paramToDelete.ID > 0)
                    {
                        // Only parameters with an ID above 0 are checked for use; one with no ID
                        // goes straight to the confirmation.
                        if (blParam.CheckIfParameterInUse(paramToDelete.ID))
                        {
                            MessageBox.Show("Parameter is in use. It cannot be deleted.", Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }

                    if (MessageBox.Show(Resources.ParameterDeleteConfirmation, Resources.InsightMessageCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        if (paramToDelete != null)
                        {
                            // The node's parameter is flagged first, then its node is removed and
                            // the parent's remaining nodes renumbered.
                            paramToDelete.IsDeleted = true;

                            InsightTreeGridNode oldParent = igvNode.Parent;
                            //Remove The Old Node
                            oldParent.Nodes.RemoveAt(igvNode.Index);
                            
                            oldParent.Nodes.ReCreateIndex();

                            //Change Name In List
                            SlnParam param = ListParameter.Find(delegate(TreeGridBaseData data)
                            {
                                // The list entry is found by name, whatever its ID, and flagged as
                                // deleted as well.
                                SlnParam sParam = data as SlnParam;
                                return sParam.Name.CompareTo(paramToDelete.Name) == 0;
                            }) as SlnParam;

                            if (param != null)
                            {
                                param.IsDeleted = true;
                            }
                        }
                    }

                    // Flagged entries still count, so after deleting the only parameter the
                    // buttons stay enabled as long as its entry is in lstParameter.
                    if (lstParameter.Count > 0)
                    {
                        this.btnEditParameter.Enabled = true;
                        this.btnDeleteParameter.Enabled = true;
                    }
                    else
                    {
                        this.btnEditParameter.Enabled = false;
                        this.btnDeleteParameter.Enabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Applies a parameter-grid edit to the row's parameter and its lstParameter entry:
        /// checking Inherit fills Value with the derived value and locks it, unchecking restores
        /// the stored or last entered value and unlocks it, and editing Value stores the new text.
        /// It does nothing while loading or during its own cell writes.
        /// </summary>
        private void igvParameters_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                //If Nothing Is Loading Then
                if (!isLoading && !this.isUpdating)
                {
                    //Current Row
                    DataGridViewRow row = igvParameters.Rows[e.RowIndex];
                    // A local node, not the field, so the edited row is used whatever row is
                    // selected.
                    InsightTreeGridNode igvNode = igvParameters.GetNodeForRow(e.RowIndex);

                    // Group rows and rows without data are ignored.
                    if (igvNode != null && !igvNode.IsGroupNode && igvNode.NodeData != null)
                    {
                        SlnParam param = igvNode.NodeData as SlnParam;
                        // The list entry is matched by ID, or by name for an unsaved parameter, so
                        // grid edits reach lstParameter, the list frmParameter receives through
                        // CopyParameterList.
                        SlnParam paramToReplace = lstParameter.Find(delegate(TreeGridBaseData slnData)
                        {
                            // Within the lookup, a parameter with no ID matches only an entry that
                            // also has ID 0 and the same name; e.g. a new P1 never matches a saved
                            // P1.
                            SlnParam actualParam= slnData as SlnParam;
                            if (param.ID > 0)
                            {
                                return actualParam.ID.CompareTo(param.ID) == 0;
                            }
                            return actualParam.ID == 0 && actualParam.Name.CompareTo(param.Name) == 0;
                        }) as SlnParam;
                        
                        //When Inherited Checkbox Is Modified
                        if (e.ColumnIndex == 2)
                        {
                            //If Current Slected Row Is Inherited
                            if ((bool)row.Cells[2].Value)
                            {
                                // The derived value's scope depends on mode and level: in Add mode
                                // Project passes solutionId, Model passes projectID and Solution
                                // no parent; in Update mode no parent ID is passed at any level.
                                if (this.editMode == EditModes.Add)
                                {
                                    if (this.level == ParamLevel.Project)
                                    {
                                        // isUpdating is set before each programmatic write to
                                        // Cells[3] so the CellValueChanged that write raises is
                                        // skipped.
                                        this.isUpdating = true;
                                        //Store The Values From Database To Actual Value Cell
                                        igvNode.Cells[3].Value = blParam.GetDerivedParameterValue(param, this.solutionId);
                                    }
                                    else if (this.level == ParamLevel.Model)
                                    {
                                        this.isUpdating = true;
                                        //Store The Values From Database To Actual Value Cell
                                        igvNode.Cells[3].Value = blParam.GetDerivedParameterValue(param, this.projectID);
                                    }
                                    else if (this.level == ParamLevel.Solution)
                                    {
                                        this.isUpdating = true;
                                        //Store The Values From Database To Actual Value Cell
                                        igvNode.Cells[3].Value = blParam.GetDerivedParameterValue(param);
                                    }
                                }
                                else if (this.editMode == EditModes.Update)
                                {
                                    this.isUpdating = true;
                                    //Store The Values From Database To Actual Value Cell
                                    igvNode.Cells[3].Value = blParam.GetDerivedParameterValue(param);
                                }

                                //Set Actual Value Readonly
                                igvNode.Cells[3].ReadOnly = true;

                                // Saved parameters also store the derived text as ModelValue; a
                                // parameter with no ID keeps its entered ModelValue, which the
                                // unchecked branch writes back. For example, a new parameter with
                                // value 5 shows the derived value while inherited and shows 5
                                // again once unchecked.
                                paramToReplace.Inherited = true;
                                if (paramToReplace.ID > 0)
                                {
                                    paramToReplace.ModelValue = igvNode.Cells[3].Value.ToString();
                                }
                                //Store In Param Model
                                param.Inherited = true;
                            }
                            else
                            {
                                //if This Is An Existing Param, Copy From Database
                                if (param.ID > 0)
                                {
                                    // For a saved parameter the stored copy is reloaded by ID and
                                    // its ModelValue shown; param now refers to that copy, so the
                                    // Inherited flag set below lands on it and not on the node's
                                    // data.
                                    this.isUpdating = true;
                                    //Get Param From Database
                                    param = blParam.GetSelectedParameter(param.ID);
                                    //Set Value From Database
                                    igvNode.Cells[3].Value = param.ModelValue;
                                }
                                //If This Is New Param
                                else
                                {
                                    // A parameter with no ID has nothing stored, so the list
                                    // entry's ModelValue is shown again.
                                    this.isUpdating = true;
                                    igvNode.Cells[3].Value = paramToReplace.ModelValue;
                                }

                                //Unset Actual Value Readonly
                                param.Inherited = false;
                                // The shown value becomes the entry's ModelValue, so a saved
                                // parameter's entry takes the stored value.
                                paramToReplace.ModelValue = igvNode.Cells[3].Value.ToString();
                                igvNode.Cells[3].ReadOnly = false;
                            }

                            // The entry's Inherited follows param in both branches.
                            paramToReplace.Inherited = param.Inherited;
                        }
                        else if (e.ColumnIndex == 3)
                        {
                            // A cleared Value cell (null) leaves ModelValue unchanged.
                            if (row.Cells[3].Value != null)
                            {
                                paramToReplace.ModelValue = row.Cells[3].Value.ToString();
                            }
                        }
                    }
                }

                // Cleared on every call, including skipped ones, so the nested call raised by a
                // write clears it before the outer call resumes; each write therefore needs the
                // flag set just before it.
                this.isUpdating = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Tracks the selected parameter row in igvNode and copies its ID to Id; selecting a group
        /// row clears igvNode, and an empty selection leaves both as they were.
        /// </summary>
        private void igvParameters_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if (!isLoading && igvParameters.SelectedRows.Count > 0)
                {
                    //Get The Selected Row
                    DataGridViewRow row = igvParameters.SelectedRows[0];
                    //Get The Node From The Row
                    igvNode = igvParameters.GetNodeForRow(row.Index);

                    if (igvNode != null)
                    {
                        if (igvNode.IsGroupNode)
                        {
                            igvNode = null;
                        }
                        else if (!igvNode.IsGroupNode && igvNode.NodeData != null)
                        {
                            // Id follows the selection so Edit opens frmParameter with the
                            // selected parameter's ID.
                            SlnParam param = igvNode.NodeData as SlnParam;
                            this.Id = param.ID;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Committing here raises CellValueChanged while the cell is still current, which is where
        /// the Inherit logic runs.
        /// </summary>
        private void igvParameters_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            try
            {
                //Force Grid Data To Cell, Else Checkbox Update Will Not Reflect Immediately
                igvParameters.CommitEdit(DataGridViewDataErrorContexts.CurrentCellChange);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //Create Default Dropdown List In DropDown Listing Cells In Settings Grid
        private void insightGridView1_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Prepares each settings row as it is added: group rows get an azure background;
            // setting rows get the choices for their four value combo boxes (Model, Project,
            // Solution and Global Value), a selected value in each, and locked or greyed cells for
            // the current settings level.
            try
            {
                //Get The Current Row
                DataGridViewRow row = this.insightGridView1.Rows[e.RowIndex];
                // Each row is resolved to its tree node; a node whose NodeData is not an
                // SlnSetting is treated as a group row below.
                InsightTreeGridNode node = this.insightGridView1.GetNodeForRow(row);

                SlnSetting model;
                SettingValue modelSetting;
                // A new list for each row; it becomes the DataSource of all four combos of that
                // row.
                List<SettingValue> settingValues = new List<SettingValue>();

                //If It Is Not The Group Node
                if (node.NodeData as SlnSetting != null)
                {
                    model = node.NodeData as SlnSetting;

                    //If This Is Connection String Settings, Add Connection Names
                    if (model.Name == "Single Connection String")
                    {
                        // Single Connection String offers each connection name from the first
                        // column of the first returned table, plus an empty choice inserted at the
                        // top; Archive Connection String gets the names without that empty choice.
                        DataSet ds = blConnections.GetConnectionNames();
                        DataTable dt = ds.Tables[0];

                        foreach (DataRow dr in dt.Rows)
                        {
                            modelSetting = new SettingValue();
                            modelSetting.Name = dr[0].ToString();
                            settingValues.Add(modelSetting);
                        }

                        // With the empty choice first, a level whose value and DefaultValue are
                        // both empty selects it, leaving no connection picked.
                        modelSetting = new SettingValue();
                        modelSetting.Name = string.Empty;
                        settingValues.Insert(0, modelSetting);
                    }
                    else if (model.Name == "Archive Connection String")
                    {
                        DataSet ds = blConnections.GetConnectionNames();
                        DataTable dt = ds.Tables[0];

                        foreach (DataRow dr in dt.Rows)
                        {
                            modelSetting = new SettingValue();
                            modelSetting.Name = dr[0].ToString();
                            settingValues.Add(modelSetting);
                        }
                    }
                    //Else Add All Other Keys
                    else
                    {
                        // Other settings take their choices from ValueList split on commas with no
                        // trimming, e.g. "On,Off" gives On and Off while "On, Off" gives a second
                        // choice starting with a space; an empty ValueList gives no choices.
                        if (!string.IsNullOrEmpty(model.ValueList))
                        {
                            string[] strValues = model.ValueList.Split(new char[] { ',' });

                            if (strValues != null)
                            {
                                foreach (string str in strValues)
                                {
                                    modelSetting = new SettingValue();
                                    modelSetting.Name = str;
                                    settingValues.Add(modelSetting);
                                }
                            }
                        }
                    }

                    // Cells 2, 5, 8 and 10 are the per-level value combo columns; an as-cast gives
                    // null if the cell is not a combo, and that combo is then skipped.
                    DataGridViewComboBoxCell comboModel = row.Cells[2] as DataGridViewComboBoxCell;
                    DataGridViewComboBoxCell comboProject = row.Cells[5] as DataGridViewComboBoxCell;
                    DataGridViewComboBoxCell comboSolution = row.Cells[8] as DataGridViewComboBoxCell;
                    DataGridViewComboBoxCell comboGlobal = row.Cells[10] as DataGridViewComboBoxCell;

                    //Process Normal Key Values, If It Has List Options And Not A Group Node
                    if (!string.IsNullOrEmpty(model.ValueList) || settingValues != null)
                    {
                        if (!node.IsGroupNode)
                        {
                            if (comboModel != null)
                            {
                                // Each combo shows its SettingValue items by Name. The value
                                // picked is the level's own value trimmed, else DefaultValue
                                // trimmed, else the first choice's Name; e.g. an empty ModelValue
                                // with DefaultValue "Off" selects Off.
                                comboModel.DisplayMember = "Name";
                                comboModel.DataSource = settingValues;
                                
                                if (!string.IsNullOrEmpty(model.ModelValue))
                                {
                                    comboModel.Value = model.ModelValue.ToString().Trim();
                                }
                                else
                                {
                                    comboModel.Value = model.DefaultValue.ToString().Trim();
                                    if (string.IsNullOrEmpty(model.DefaultValue.ToString().Trim()))
                                    {
                                        if (comboModel.Items != null && comboModel.Items.Count > 0)
                                        {
                                            SettingValue settings = comboModel.Items[0] as SettingValue;
                                            if (settings != null)
                                            {
                                                comboModel.Value = settings.Name;
                                            }
                                        }
                                    }
                                }
                            }

                            // Same choice order as the Model combo, using ProjectValue.
                            if (comboProject != null)
                            {
                                comboProject.DisplayMember = "Name";
                                comboProject.DataSource = settingValues;
                                
                                if (!string.IsNullOrEmpty(model.ProjectValue))
                                {
                                    comboProject.Value = model.ProjectValue.ToString().Trim();
                                }
                                else
                                {
                                    comboProject.Value = model.DefaultValue.ToString().Trim();
                                    if (string.IsNullOrEmpty(model.DefaultValue.ToString().Trim()))
                                    {
                                        if (comboProject.Items != null && comboProject.Items.Count > 0)
                                        {
                                            SettingValue settings = comboProject.Items[0] as SettingValue;
                                            if (settings != null)
                                            {
                                                comboProject.Value = settings.Name;
                                            }
                                        }
                                    }
                                }
                            }

                            // Same choice order, using SolutionValue.
                            if (comboSolution != null)
                            {
                                comboSolution.DisplayMember = "Name";
                                comboSolution.DataSource = settingValues;
                                
                                if (!string.IsNullOrEmpty(model.SolutionValue))
                                {
                                    comboSolution.Value = model.SolutionValue.ToString().Trim();
                                }
                                else
                                {
                                    comboSolution.Value = model.DefaultValue.ToString().Trim();
                                    if (string.IsNullOrEmpty(model.DefaultValue.ToString().Trim()))
                                    {
                                        if (comboSolution.Items != null && comboSolution.Items.Count > 0)
                                        {
                                            SettingValue settings = comboSolution.Items[0] as SettingValue;
                                            if (settings != null)
                                            {
                                                comboSolution.Value = settings.Name;
                                            }
                                        }
                                    }
                                }
                            }

                            // Same choice order, using GlobalValue.
                            if (comboGlobal != null)
                            {
                                comboGlobal.DisplayMember = "Name";
                                comboGlobal.DataSource = settingValues;
                                
                                if (!string.IsNullOrEmpty(model.GlobalValue))
                                {
                                    comboGlobal.Value = model.GlobalValue.ToString().Trim();
                                }
                                else
                                {
                                    comboGlobal.Value = model.DefaultValue.ToString().Trim();
                                    if (string.IsNullOrEmpty(model.DefaultValue.ToString().Trim()))
                                    {
                                        if (comboGlobal.Items != null && comboGlobal.Items.Count > 0)
                                        {
                                            SettingValue settings = comboGlobal.Items[0] as SettingValue;
                                            if (settings != null)
                                            {
                                                comboGlobal.Value = settings.Name;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    //Disable Fields That Has Not Been Applicable
                    switch (this.SettingsLevel)
                    {
                        // Only the current settings level's cells are adjusted. For Model, an
                        // inherited setting locks its Value Detail cell, an empty ModelTwoPart
                        // shows TwoPartValue there, a setting with TwoPartValue but no ValueList
                        // locks and greys its combo, and one without TwoPartValue greys the detail
                        // cell while leaving it editable.
                        case SettingsLevel.Model:

                            if (model.ModelInherited)
                            {
                                row.Cells[3].ReadOnly = true;
                            }

                            if (string.IsNullOrEmpty(model.ModelTwoPart))
                            {
                                row.Cells[3].Value = model.TwoPartValue;
                            }

                            if (!string.IsNullOrEmpty(model.TwoPartValue) && string.IsNullOrEmpty(model.ValueList))
                            {
                                row.Cells[2].ReadOnly = true;
                                row.Cells[2].Style.BackColor = Color.LightGray;
                            }
                            
                            if (string.IsNullOrEmpty(model.TwoPartValue))
                            {
                                row.Cells[3].Style.BackColor = Color.LightGray;
                            }

                            break;

                        // Project applies the Model rules to cells 5 and 6 with the Project
                        // fields.
                        case SettingsLevel.Project:

                            if (model.ProjectInherited)
                            {
                                row.Cells[6].ReadOnly = true;
                            }

                            if (string.IsNullOrEmpty(model.ProjectTwoPart))
                            {
                                row.Cells[6].Value = model.TwoPartValue;
                            }

                            if (!string.IsNullOrEmpty(model.TwoPartValue) && string.IsNullOrEmpty(model.ValueList))
                            {
                                row.Cells[5].ReadOnly = true;
                                row.Cells[5].Style.BackColor = Color.LightGray;
                            }
                            
                            if (string.IsNullOrEmpty(model.TwoPartValue))
                            {
                                row.Cells[6].Style.BackColor = Color.LightGray;
                            }

                            break;

                        // Solution applies the same rules to cells 8 and 9 with the Solution
                        // fields.
                        case SettingsLevel.Solution:

                            if (model.SolutionInherited)
                            {
                                row.Cells[9].ReadOnly = true;
                            }

                            if (string.IsNullOrEmpty(model.SolutionTwoPart))
                            {
                                row.Cells[9].Value = model.TwoPartValue;
                            }

                            if (!string.IsNullOrEmpty(model.TwoPartValue) && string.IsNullOrEmpty(model.ValueList))
                            {
                                row.Cells[8].ReadOnly = true;
                                row.Cells[8].Style.BackColor = Color.LightGray;
                            }
                            
                            if (string.IsNullOrEmpty(model.TwoPartValue))
                            {
                                row.Cells[9].Style.BackColor = Color.LightGray;
                            }

                            break;

                        // Global uses its own fields: a GlobalTwoPart with an empty GlobalValue
                        // locks and greys the Global Value combo, and an empty GlobalTwoPart greys
                        // its Value Detail cell; there is no inherited case here.
                        case SettingsLevel.Global:

                            if (!string.IsNullOrEmpty(model.GlobalTwoPart) && string.IsNullOrEmpty(model.GlobalValue))
                            {
                                row.Cells[10].ReadOnly = true;
                                row.Cells[10].Style.BackColor = Color.LightGray;
                            }
                            
                            if (string.IsNullOrEmpty(model.GlobalTwoPart))
                            {
                                row.Cells[11].Style.BackColor = Color.LightGray;
                            }

                            break;
                    }
                }
                else
                {
                    // Rows without setting data are the group rows.
                    row.DefaultCellStyle.BackColor = Color.Azure;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Decides whether an entered settings cell stays in edit mode: for a setting with a
        /// TwoPartValue other than string.Empty the cell enters editing, and for an int setting its
        /// TextBox editor is limited to six characters and filtered by CurrentTextbox_KeyDown;
        /// otherwise a TextBox editor is closed again at once while a combo editor stays open.
        /// </summary>
        private void insightGridView1_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (this.insightGridView1.RowCount > 0)
                {
                    // Local node, separate from the parameter tab's igvNode field.
                    InsightTreeGridNode igvNode = this.insightGridView1.GetNodeForRow(e.RowIndex);

                    if (igvNode != null && !igvNode.IsGroupNode)
                    {
                        // A null TwoPartValue also differs from string.Empty, so it takes this
                        // branch.
                        if ((igvNode.NodeData as SlnSetting).TwoPartValue != string.Empty)
                        {
                            insightGridView1.BeginEdit(false);
                            
                            // The previous editor's key filter is removed before a new one may be
                            // added, so an editor entered again does not filter twice and a
                            // non-int cell is not filtered.
                            if (CurrentTextbox != null)
                            {
                                CurrentTextbox.KeyDown -= new KeyEventHandler(CurrentTextbox_KeyDown);
                                CurrentTextbox = null;
                            }

                            // DataType is compared lower-cased, so Int or INT also count as int.
                            if ((insightGridView1.EditingControl != null) && (insightGridView1.EditingControl is TextBox) && (igvNode.NodeData as SlnSetting).DataType.ToLower() == "int")
                            {
                                CurrentTextbox = insightGridView1.EditingControl as TextBox;
                                // Six characters cap the value, e.g. at most 999999 if only digits
                                // are typed.
                                CurrentTextbox.MaxLength = 6;
                                CurrentTextbox.KeyDown += new KeyEventHandler(CurrentTextbox_KeyDown);
                            }
                        }
                        else
                        {
                            // BeginEdit followed by EndEdit on a TextBox editor leaves text cells
                            // of settings without a TwoPartValue out of edit mode.
                            insightGridView1.BeginEdit(false);
                            
                            if ((insightGridView1.EditingControl != null) && (insightGridView1.EditingControl is TextBox))
                            {
                                insightGridView1.EndEdit();
                            }
                        }

                        // Mono's combo editor opens on its list's first item; it is set to the
                        // cell's value, so entering a cell does not change the setting.
                        ComboBox combo = insightGridView1.EditingControl as ComboBox;
                        if (combo != null)
                            combo.Text = Convert.ToString(insightGridView1[e.ColumnIndex, e.RowIndex].Value);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Accepts only the keys in the listed KeyValue ranges, and suppresses even those while
        /// Shift is held; any other key is suppressed, so neither KeyPress nor the character
        /// reaches the TextBox.
        /// </summary>
        void CurrentTextbox_KeyDown(object sender, KeyEventArgs e)
        {
            //Allow Numbers Only
            if ((e.KeyValue >= 48 && e.KeyValue <= 57) || (e.KeyValue >= 96 && e.KeyValue <= 105) || e.KeyValue == 8 || (e.KeyValue >= 35 && e.KeyValue <= 37) || (e.KeyValue == 39) || (e.KeyValue == 46))
            {
                if (e.Shift)
                {
                    e.SuppressKeyPress = true;
                }
            }
            else
            {
                e.SuppressKeyPress = true;
            }
        }
        
        /// <summary>
        /// Handling DataError with an empty body stops the grid from showing its default error
        /// dialog for settings-grid data errors.
        /// </summary>
        private void insightGridView1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {

        }
        /// <summary>
        /// Stores a settings-grid edit in the TreeGridBaseDataList entry with the row's SettingId
        /// and sets IsDirty. Toggling an inherit checkbox copies the next level's value and detail
        /// into this level's cells and locks them, or unlocks them, resets the value to
        /// DefaultValue when there is one and clears the detail.
        /// </summary>
        private void insightGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (this.insightGridView1.RowCount > 0)
                {
                    DataGridViewRow row = this.insightGridView1.Rows[e.RowIndex];
                    InsightTreeGridNode node = this.insightGridView1.GetNodeForRow(e.RowIndex);

                    // Group rows and rows without data are ignored.
                    if (!node.IsGroupNode && node.NodeData != null)
                    {
                        SlnSetting model = node.NodeData as SlnSetting;

                        // The list entry, not the node's data, receives the edit; a row with no
                        // matching SettingId changes nothing.
                        SlnSetting settingToModify = this.TreeGridBaseDataList.Find(delegate(TreeGridBaseData info)
                        {
                            SlnSetting setting = info as SlnSetting;
                            return setting.SettingId == model.SettingId;
                        }) as SlnSetting;

                        if (model != null && settingToModify != null)
                        {
                            #region Group Checkbox - CellIndex 1, 4, 7
                            // Model inherits from Project: cells 5 and 6 are copied into 2 and 3.
                            // Each of these cell writes raises CellValueChanged again, and those
                            // nested calls store ModelValue and ModelTwoPart through the column 2
                            // and 3 branches below.
                            if (e.ColumnIndex == 1)
                            {
                                 settingToModify.ModelInherited = System.Convert.ToBoolean(row.Cells[1].Value);

                                if (settingToModify.ModelInherited)
                                {
                                    row.Cells[2].Value = row.Cells[5].Value;
                                    row.Cells[3].Value = row.Cells[6].Value;
                                    row.Cells[2].ReadOnly = settingToModify.ModelInherited;
                                    row.Cells[3].ReadOnly = settingToModify.ModelInherited;
                                    settingToModify.ModelValue = row.Cells[5].Value.ToString();
                                    settingToModify.ModelTwoPart = Convert.ToString(row.Cells[6].Value);

                                    this.IsDirty = true;
                                }
                                else
                                {
                                    // Unchecked: the cells become editable, and writing
                                    // DefaultValue to cell 2 and an empty string to cell 3 raises
                                    // nested edits that set ModelValue to the default and
                                    // ModelTwoPart to empty. E.g. DefaultValue "Off" leaves the
                                    // model combo at Off with no detail.
                                    row.Cells[2].ReadOnly = settingToModify.ModelInherited;
                                    row.Cells[3].ReadOnly = settingToModify.ModelInherited;

                                    if (!string.IsNullOrEmpty(settingToModify.DefaultValue))
                                    {
                                        row.Cells[2].Value = settingToModify.DefaultValue;
                                    }

                                    row.Cells[3].Value = string.Empty;

                                    this.IsDirty = true;
                                }
                            }

                            // Project inherits from Solution the same way, copying cells 8 and 9
                            // into 5 and 6.
                            if (e.ColumnIndex == 4)
                            {
                                settingToModify.ProjectInherited = System.Convert.ToBoolean(row.Cells[4].Value);

                                if (settingToModify.ProjectInherited)
                                {
                                    row.Cells[5].Value = row.Cells[8].Value;
                                    row.Cells[6].Value = row.Cells[9].Value;
                                    row.Cells[5].ReadOnly = settingToModify.ProjectInherited;
                                    row.Cells[6].ReadOnly = settingToModify.ProjectInherited;
                                    settingToModify.ProjectValue = row.Cells[8].Value.ToString();
                                    settingToModify.ProjectTwoPart = Convert.ToString(row.Cells[9].Value);

                                    this.IsDirty = true;
                                }
                                else
                                {
                                    row.Cells[5].ReadOnly = settingToModify.ProjectInherited;
                                    row.Cells[6].ReadOnly = settingToModify.ProjectInherited;

                                    if (!string.IsNullOrEmpty(settingToModify.DefaultValue))
                                    {
                                        row.Cells[5].Value = settingToModify.DefaultValue;
                                    }

                                    row.Cells[6].Value = string.Empty;

                                    this.IsDirty = true;
                                }
                            }

                            // Solution inherits from Global, copying cells 10 and 11 into 8 and 9.
                            if (e.ColumnIndex == 7)
                            {
                                settingToModify.SolutionInherited = System.Convert.ToBoolean(row.Cells[7].Value);

                                if (settingToModify.SolutionInherited)
                                {
                                    row.Cells[8].Value = row.Cells[10].Value;
                                    row.Cells[9].Value = row.Cells[11].Value;
                                    row.Cells[8].ReadOnly = settingToModify.SolutionInherited;
                                    row.Cells[9].ReadOnly = settingToModify.SolutionInherited;
                                    settingToModify.SolutionValue = row.Cells[10].Value.ToString();
                                    settingToModify.SolutionTwoPart = Convert.ToString(row.Cells[11].Value);

                                    this.IsDirty = true;
                                }
                                else
                                {
                                    row.Cells[8].ReadOnly = settingToModify.SolutionInherited;
                                    row.Cells[9].ReadOnly = settingToModify.SolutionInherited;

                                    if (!string.IsNullOrEmpty(settingToModify.DefaultValue))
                                    {
                                        row.Cells[8].Value = settingToModify.DefaultValue;
                                    }

                                    row.Cells[9].Value = string.Empty;

                                    this.IsDirty = true;
                                }
                            }
                            #endregion

                            #region Model
                            // From here each column index maps one cell to one field: 1 to 3 are
                            // Model inherit, value and detail, 4 to 6 Project, 7 to 9 Solution, 10
                            // and 11 Global value and detail; the inherit columns are stored a
                            // second time with the same value.
                            if (e.ColumnIndex == 1)
                            {
                                settingToModify.ModelInherited = System.Convert.ToBoolean(row.Cells[1].Value);
                                this.IsDirty = true;
                            }

                            if (e.ColumnIndex == 2)
                            {
                                settingToModify.ModelValue = System.Convert.ToString(row.Cells[2].Value);
                                this.IsDirty = true;
                            }

                            if (e.ColumnIndex == 3)
                            {
                                settingToModify.ModelTwoPart = System.Convert.ToString(row.Cells[3].Value);
                                this.IsDirty = true;
                            }
                            #endregion

                            #region Project
                            if (e.ColumnIndex == 4)
                            {
                                settingToModify.ProjectInherited = System.Convert.ToBoolean(row.Cells[4].Value);
                                this.IsDirty = true;
                            }

                            if (e.ColumnIndex == 5)
                            {
                                settingToModify.ProjectValue = System.Convert.ToString(row.Cells[5].Value);
                                this.IsDirty = true;
                            }

                            if (e.ColumnIndex == 6)
                            {
                                settingToModify.ProjectTwoPart = System.Convert.ToString(row.Cells[6].Value);
                                this.IsDirty = true;
                            }
                            #endregion

                            #region Solution
                            if (e.ColumnIndex == 7)
                            {
                                settingToModify.SolutionInherited = System.Convert.ToBoolean(row.Cells[7].Value);
                                this.IsDirty = true;
                            }

                            if (e.ColumnIndex == 8)
                            {
                                settingToModify.SolutionValue = System.Convert.ToString(row.Cells[8].Value);
                                this.IsDirty = true;
                            }

                            if (e.ColumnIndex == 9)
                            {
                                settingToModify.SolutionTwoPart = System.Convert.ToString(row.Cells[9].Value);
                                this.IsDirty = true;
                            }
                            #endregion

                            #region Global
                            // Global has no inherit column, so only its value and detail are
                            // stored.
                            if (e.ColumnIndex == 10)
                            {
                                settingToModify.GlobalValue = System.Convert.ToString(row.Cells[10].Value);
                                this.IsDirty = true;
                            }

                            if (e.ColumnIndex == 11)
                            {
                                settingToModify.GlobalTwoPart = System.Convert.ToString(row.Cells[11].Value);
                                this.IsDirty = true;
                            }
                            #endregion
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same commit as on the parameter grid, so an inherit checkbox takes effect on the click.
        /// </summary>
        private void insightGridView1_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            try
            {
                //Force Grid Data To Cell, Else Checkbox Update Will Not Reflect Immediately
                this.insightGridView1.CommitEdit(DataGridViewDataErrorContexts.CurrentCellChange);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Toggles the higher-level settings columns by the button's text: Expand shows them
        /// read-only, Collapse hides them.
        /// </summary>
        private void btnExpandCollapse_Click(object sender, EventArgs e)
        {
            try
            {
                string strText = this.btnExpandCollapse.Text;
                // The text becomes Collapse before the branch and the collapse branch sets it back
                // to Expand, so the old text decides the direction.
                this.btnExpandCollapse.Text = "Collapse";
                
                if (strText == "Expand")
                {
                    // Model shows Project (4 to 6), Solution (7 to 9) and Global (10, 11); Project
                    // shows Solution and Global; Solution shows Global. At Global level no columns
                    // change, and LoadSettings hides this button there.
                    if (this.SettingsLevel == SettingsLevel.Model)
                    {
                        this.insightGridView1.Columns[4].Visible = true;
                        this.insightGridView1.Columns[5].Visible = true;
                        this.insightGridView1.Columns[6].Visible = true;

                        this.insightGridView1.Columns[7].Visible = true;
                        this.insightGridView1.Columns[8].Visible = true;
                        this.insightGridView1.Columns[9].Visible = true;

                        this.insightGridView1.Columns[10].Visible = true;
                        this.insightGridView1.Columns[11].Visible = true;

                        // Column-level ReadOnly locks each cell of these columns; collapsing only
                        // hides them and leaves ReadOnly set.
                        this.insightGridView1.Columns[4].ReadOnly = true;
                        this.insightGridView1.Columns[5].ReadOnly = true;
                        this.insightGridView1.Columns[6].ReadOnly = true;

                        this.insightGridView1.Columns[7].ReadOnly = true;
                        this.insightGridView1.Columns[8].ReadOnly = true;
                        this.insightGridView1.Columns[9].ReadOnly = true;

                        this.insightGridView1.Columns[10].ReadOnly = true;
                        this.insightGridView1.Columns[11].ReadOnly = true;
                    }

                    if (this.SettingsLevel == SettingsLevel.Project)
                    {
                        this.insightGridView1.Columns[7].Visible = true;
                        this.insightGridView1.Columns[8].Visible = true;
                        this.insightGridView1.Columns[9].Visible = true;

                        this.insightGridView1.Columns[10].Visible = true;
                        this.insightGridView1.Columns[11].Visible = true;

                        this.insightGridView1.Columns[7].ReadOnly = true;
                        this.insightGridView1.Columns[8].ReadOnly = true;
                        this.insightGridView1.Columns[9].ReadOnly = true;

                        this.insightGridView1.Columns[10].ReadOnly = true;
                        this.insightGridView1.Columns[11].ReadOnly = true;
                    }

                    if (this.SettingsLevel == SettingsLevel.Solution)
                    {
                        this.insightGridView1.Columns[10].Visible = true;
                        this.insightGridView1.Columns[11].Visible = true;

                        this.insightGridView1.Columns[10].ReadOnly = true;
                        this.insightGridView1.Columns[11].ReadOnly = true;
                    }
                }
                else
                {
                    // Collapse hides the same columns per level.
                    if (this.SettingsLevel == SettingsLevel.Model)
                    {
                        this.insightGridView1.Columns[4].Visible = false;
                        this.insightGridView1.Columns[5].Visible = false;
                        this.insightGridView1.Columns[6].Visible = false;

                        this.insightGridView1.Columns[7].Visible = false;
                        this.insightGridView1.Columns[8].Visible = false;
                        this.insightGridView1.Columns[9].Visible = false;

                        this.insightGridView1.Columns[10].Visible = false;
                        this.insightGridView1.Columns[11].Visible = false;
                    }

                    if (this.SettingsLevel == SettingsLevel.Project)
                    {
                        this.insightGridView1.Columns[7].Visible = false;
                        this.insightGridView1.Columns[8].Visible = false;
                        this.insightGridView1.Columns[9].Visible = false;

                        this.insightGridView1.Columns[10].Visible = false;
                        this.insightGridView1.Columns[11].Visible = false;
                    }

                    if (this.SettingsLevel == SettingsLevel.Solution)
                    {
                        this.insightGridView1.Columns[10].Visible = false;
                        this.insightGridView1.Columns[11].Visible = false;
                    }

                    this.btnExpandCollapse.Text = "Expand";
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Private Functions
        /// <summary>
        /// Rereads the stored parameters for the level in update mode, then fills igvParameters: an
        /// empty grid is initialised from lstGroup and ListParameter, while a grid that already has
        /// nodes gets each parameter added again unless the view is expanded. It finishes by
        /// enabling Edit and Delete when the list has entries and clearing isLoading.
        /// </summary>
        private void LoadParameters()
        {
            try
            {
                // DesignMode here is the process-name test, so nothing runs in the designer.
                if (this.DesignMode)
                {
                    return;
                }
                
                //In Edit Mode, Get Stored Values
                if (this.EditMode == EditModes.Update && !this.isViewExpanded)
                {
                    // Only update mode reads stored parameters, and not on a collapse. In add mode
                    // lstParameter keeps whatever was added so far.
                    switch (this.Level)
                    {
                        case ParamLevel.Model:
                            this.lstParameter = blModels.GetModelParameters(this.ModelID);
                            break;
                        case ParamLevel.Project:
                            this.lstParameter = blProjects.GetProjectParameters(this.ProjectID);
                            break;
                        case ParamLevel.Solution:
                            this.lstParameter = blSolutions.GetSolutionParameters(this.SolutionID);
                            break;
                    }
                }

                // Nodes already in the grid are not cleared here; each parameter is passed to
                // AddNodeToGrid again.
                if (igvParameters.Nodes.Count > 0)
                {
                    //Show All
                    if (!this.isViewExpanded)
                    {
                        foreach (SlnParam param in lstParameter)
                        {
                            igvParameters.AddNodeToGrid(param);
                        }
                    }
                }
                else
                {
                    // lstGroup comes from LoadData; ListParameter gives an empty list when none
                    // was loaded.
                    igvParameters.InitializeDataGrid(lstGroup, this.ListParameter);
                }

                //Make buttons accessable in edit mode
                if (this.lstParameter != null)
                {
                    // A null or empty list disables Edit and Delete.
                    if (this.lstParameter.Count > 0)
                    {
                        this.btnEditParameter.Enabled = true;
                        this.btnDeleteParameter.Enabled = true;
                    }
                    else
                    {
                        this.btnEditParameter.Enabled = false;
                        this.btnDeleteParameter.Enabled = false;
                    }
                }
                else
                {
                    this.btnEditParameter.Enabled = false;
                    this.btnDeleteParameter.Enabled = false;
                }

                //Loading Is Over
                isLoading = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Loads the settings groups and settings for the current mode and level, fills that
        /// level's empty values from the defaults, initialises insightGridView1 when there is data,
        /// and then shows only the current level's columns; at Global level it also removes the
        /// Parameters tab and hides the settings Expand button.
        /// </summary>
        private void LoadSettings()
        {
            try
            {
                //In Edit Mode, Get Stored Values
                if (this.EditMode == EditModes.Update)
                {
                    switch (this.SettingsLevel)
                    {
                        // Update at Model level reads the owning solution from the project, and
                        // passes this.id, which igvParameters_SelectionChanged also writes.
                        case SettingsLevel.Model:
                            SlnProject project = this.blProjects.GetSelectedProject(this.projectID);
                            this.SlnModelActionGroupList = this.blModels.GetSettingsGroup(this.id, this.ProjectID, project.SolutionID);
                            this.TreeGridBaseDataList = this.blModels.GetSettings(this.id, this.ProjectID, project.SolutionID);

                            // Empty level values take DefaultValue and empty level details take
                            // TwoPartValue, so the grid and IsValidConnectionString see a value.
                            foreach (SlnSetting setting in this.TreeGridBaseDataList)
                            {
                                if (string.IsNullOrEmpty(setting.ModelValue))
                                {
                                    setting.ModelValue = setting.DefaultValue;
                                }

                                if (string.IsNullOrEmpty(setting.ModelTwoPart))
                                {
                                    setting.ModelTwoPart = setting.TwoPartValue;
                                }
                            }

                            break;
                        case SettingsLevel.Project:

                            project = this.blProjects.GetSelectedProject(this.projectID);
                            // Project update reads with no model ID, the project and its solution.
                            this.SlnModelActionGroupList = this.blModels.GetSettingsGroup(null, this.ProjectID, project.SolutionID);
                            this.TreeGridBaseDataList = this.blModels.GetSettings(null, this.ProjectID, project.SolutionID);

                            foreach (SlnSetting setting in this.TreeGridBaseDataList)
                            {
                                if (string.IsNullOrEmpty(setting.ProjectValue))
                                {
                                    setting.ProjectValue = setting.DefaultValue;
                                }

                                if (string.IsNullOrEmpty(setting.ProjectTwoPart))
                                {
                                    setting.ProjectTwoPart = setting.TwoPartValue;
                                }
                            }

                            break;
                        case SettingsLevel.Solution:
                            // Solution update reads with only the solution ID; Global update below
                            // reads with no IDs.
                            this.SlnModelActionGroupList = this.blModels.GetSettingsGroup(null, null, this.SolutionID);
                            this.TreeGridBaseDataList = this.blModels.GetSettings(null, null, this.SolutionID);

                            foreach (SlnSetting setting in this.TreeGridBaseDataList)
                            {
                                if (string.IsNullOrEmpty(setting.SolutionValue))
                                {
                                    setting.SolutionValue = setting.DefaultValue;
                                }

                                if (string.IsNullOrEmpty(setting.SolutionTwoPart))
                                {
                                    setting.SolutionTwoPart = setting.TwoPartValue;
                                }
                            }
                            break;
                        case SettingsLevel.Global:
                            // Global settings are not filled from DefaultValue; only the two
                            // connection settings get a value below.
                            this.SlnModelActionGroupList = this.blModels.GetSettingsGroup(null, null, null);
                            this.TreeGridBaseDataList = this.blModels.GetSettings(null, null, null);

                            foreach (SlnSetting setting in this.TreeGridBaseDataList)
                            {
                                // In update mode at global level, both connection settings are set
                                // to the first connection name when no GlobalValue was loaded.
                                if ((setting.Name == "Archive Connection String" || setting.Name == "Single Connection String") && string.IsNullOrEmpty(setting.GlobalValue))
                                {
                                    // The first connection name is the first column of the first
                                    // row of the first table; with no rows, GlobalValue stays
                                    // empty.
                                    DataSet ds = this.blConnections.GetConnectionNames();

                                    if (ds != null && ds.Tables.Count > 0)
                                    {
                                        DataTable dt = ds.Tables[0];

                                        if (dt != null && dt.Rows.Count > 0 && dt.Rows[0].ItemArray != null)
                                        {
                                            setting.GlobalValue = dt.Rows[0].ItemArray[0].ToString();
                                        }
                                    }
                                }
                            }
                            break;
                    }
                }
                else if (this.EditMode == EditModes.Add)
                {
                    // In Add mode each level reads with the arguments its parent level uses in
                    // update mode: Model with the project and solution, Project with the solution,
                    // Solution with none.
                    switch (this.SettingsLevel)
                    {
                        case SettingsLevel.Model:
                            
                            SlnProject project = this.blProjects.GetSelectedProject(this.projectID);
                            this.SlnModelActionGroupList = this.blModels.GetSettingsGroup(null, this.ProjectID, project.SolutionID);
                            this.TreeGridBaseDataList = this.blModels.GetSettings(null, this.ProjectID, project.SolutionID);

                            foreach (SlnSetting setting in this.TreeGridBaseDataList)
                            {
                                if (string.IsNullOrEmpty(setting.ModelValue))
                                {
                                    setting.ModelValue = setting.DefaultValue;
                                }

                                if (string.IsNullOrEmpty(setting.ModelTwoPart))
                                {
                                    setting.ModelTwoPart = setting.TwoPartValue;
                                }

                                // Archive Connection String is set to the first connection name
                                // whether or not a value was loaded; Single Connection String
                                // keeps its value or default.
                                if (setting.Name == "Archive Connection String")
                                {
                                    DataSet ds = blConnections.GetConnectionNames();
                                    if (ds != null && ds.Tables.Count > 0)
                                    {
                                        DataTable dt = ds.Tables[0];
                                        if (dt != null && dt.Rows.Count > 0 && dt.Rows[0].ItemArray != null)
                                        {
                                            setting.ModelValue = dt.Rows[0].ItemArray[0].ToString();
                                        }
                                    }
                                }
                            }

                            break;
                        case SettingsLevel.Project:

                            this.SlnModelActionGroupList = this.blModels.GetSettingsGroup(null, null, this.SolutionID);
                            this.TreeGridBaseDataList = this.blModels.GetSettings(null, null, this.SolutionID);

                            foreach (SlnSetting setting in this.TreeGridBaseDataList)
                            {
                                if (string.IsNullOrEmpty(setting.ProjectValue))
                                {
                                    setting.ProjectValue = setting.DefaultValue;
                                }

                                if (string.IsNullOrEmpty(setting.ProjectTwoPart))
                                {
                                    setting.ProjectTwoPart = setting.TwoPartValue;
                                }

                                // Same first-connection rule for the Project value.
                                if (setting.Name == "Archive Connection String")
                                {
                                    DataSet ds = blConnections.GetConnectionNames();
                                    if (ds != null && ds.Tables.Count > 0)
                                    {
                                        DataTable dt = ds.Tables[0];
                                        if (dt != null && dt.Rows.Count > 0 && dt.Rows[0].ItemArray != null)
                                        {
                                            setting.ProjectValue = dt.Rows[0].ItemArray[0].ToString();
                                        }
                                    }
                                }
                            }

                            break;
                        case SettingsLevel.Solution:
                            this.SlnModelActionGroupList = this.blModels.GetSettingsGroup(null, null, null);
                            this.TreeGridBaseDataList = this.blModels.GetSettings(null, null, null);

                            foreach (SlnSetting setting in this.TreeGridBaseDataList)
                            {
                                if (string.IsNullOrEmpty(setting.SolutionValue))
                                {
                                    setting.SolutionValue = setting.DefaultValue;
                                }

                                if (string.IsNullOrEmpty(setting.SolutionTwoPart))
                                {
                                    setting.SolutionTwoPart = setting.TwoPartValue;
                                }

                                // Same first-connection rule for the Solution value.
                                if (setting.Name == "Archive Connection String")
                                {
                                    DataSet ds = blConnections.GetConnectionNames();
                                    if (ds != null && ds.Tables.Count > 0)
                                    {
                                        DataTable dt = ds.Tables[0];
                                        if (dt != null && dt.Rows.Count > 0 && dt.Rows[0].ItemArray != null)
                                        {
                                            setting.SolutionValue = dt.Rows[0].ItemArray[0].ToString();
                                        }
                                    }
                                }
                            }
                            break;
                    }
                }

                // The grid is initialised only when groups exist and at least one setting was
                // loaded; otherwise it keeps whatever rows it had.
                if (this.SlnModelActionGroupList != null && this.TreeGridBaseDataList != null && this.TreeGridBaseDataList.Count > 0)
                {
                    insightGridView1.InitializeDataGrid(this.SlnModelActionGroupList, this.TreeGridBaseDataList);
                }
                
                // The Setting name column is locked.
                insightGridView1.Columns[0].ReadOnly = true;

                // Shows only the current level's columns next to Setting: Solution keeps 7 to 9,
                // Project 4 to 6, Model 1 to 3 and Global 10 and 11.
                switch (this.SettingsLevel)
                {
                    #region Solution Level Settings
                    //Expand/Collapse For Solution
                    case SettingsLevel.Solution:
                        insightGridView1.Columns[1].Visible = false;
                        insightGridView1.Columns[2].Visible = false;
                        insightGridView1.Columns[3].Visible = false;

                        insightGridView1.Columns[4].Visible = false;
                        insightGridView1.Columns[5].Visible = false;
                        insightGridView1.Columns[6].Visible = false;

                        insightGridView1.Columns[10].Visible = false;
                        insightGridView1.Columns[11].Visible = false;
                        break;
                    #endregion

                    #region Project Level Settings
                    //Expand/Collapse For Project
                    case SettingsLevel.Project:
                        insightGridView1.Columns[1].Visible = false;
                        insightGridView1.Columns[2].Visible = false;
                        insightGridView1.Columns[3].Visible = false;

                        insightGridView1.Columns[7].Visible = false;
                        insightGridView1.Columns[8].Visible = false;
                        insightGridView1.Columns[9].Visible = false;

                        insightGridView1.Columns[10].Visible = false;
                        insightGridView1.Columns[11].Visible = false;
                        break;
                    #endregion

                    #region Model Level Settings
                    //Expand/Collapse For Model
                    case SettingsLevel.Model:
                        insightGridView1.Columns[4].Visible = false;
                        insightGridView1.Columns[5].Visible = false;
                        insightGridView1.Columns[6].Visible = false;

                        insightGridView1.Columns[7].Visible = false;
                        insightGridView1.Columns[8].Visible = false;
                        insightGridView1.Columns[9].Visible = false;

                        insightGridView1.Columns[10].Visible = false;
                        insightGridView1.Columns[11].Visible = false;
                        break;
                    #endregion

                    #region Global Settings
                    //To Make Settings For Only First Two Columns
                    case SettingsLevel.Global:
                        insightGridView1.Columns[1].Visible = false;
                        insightGridView1.Columns[2].Visible = false;
                        insightGridView1.Columns[3].Visible = false;

                        insightGridView1.Columns[4].Visible = false;
                        insightGridView1.Columns[5].Visible = false;
                        insightGridView1.Columns[6].Visible = false;

                        insightGridView1.Columns[7].Visible = false;
                        insightGridView1.Columns[8].Visible = false;
                        insightGridView1.Columns[9].Visible = false;

                        // At Global level the Parameters tab is removed from the tab control.
                        TabPage tabPage = this.tabPage2;
                        if (tabPage != null)
                        {
                            this.tcSettingsAndParameters.TabPages.Remove(tabPage2);
                        }

                        // The path relies on the designer's add order: Controls[0] is tabPage1,
                        // its Controls[1] is panel1 (added after panel2), and the button is found
                        // by name; if that layout changes the lookup gives null or throws. The
                        // same button is the btnExpandCollapse field.
                        Button btnExpCollapse = this.tcSettingsAndParameters.Controls[0].Controls[1].Controls["btnExpandCollapse"] as Button;
                        if (btnExpCollapse != null)
                        {
                            btnExpCollapse.Visible = false;
                        }

                        break;
                    #endregion
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// No code in this class sets it back to false; the host can read and reset it through the
        /// setter.
        /// </summary>
        public bool IsDirty
        {
            get { return this.isDirty; }
            set { this.isDirty = value; }
        }
        
        /// <summary>
        /// Matches digits only; the * also accepts an empty string, e.g. "" and "123" pass, "12a"
        /// and "-1" fail.
        /// </summary>
        private bool IsValidInput(string value)
        {
            Regex rExp = new Regex("^[0-9]*$");

            return rExp.IsMatch(value);
        }
        /// <summary>
        /// Runs IsValidInput and shows a plain message box for a non-numeric value before returning
        /// the result.
        /// </summary>
        private bool Validate(string value)
        {
            bool isValid = IsValidInput(value);
            if (!isValid)
            {
                MessageBox.Show("Please Enter Numeric Value.");
            }
            return isValid;
        }

        /// <summary>
        /// Reads all parameter types and builds one group per type in lstGroup, the groups
        /// LoadParameters hands to igvParameters.InitializeDataGrid.
        /// </summary>
        public void LoadData()
        {
            try
            {
                //For Design Mode
                if (this.DesignMode)
                {
                    return;
                }

                //Load Parameter Type
                lstParameterType = blParamType.GetAllParameterTypes();

                //Initialize Model List
                lstGroup = new List<SlnModelActionGroup>();
                SlnModelActionGroup group;

                //Assign Parameter Type Into Model List
                foreach (MetaParamType pType in lstParameterType)
                {
                    group = new SlnModelActionGroup();
                    // GroupID takes the type's ParamTypeId, ParentGroupID is 0 for each group, and
                    // IsAddedToGrid starts false.
                    group.GroupID = (int)pType.ParamTypeId;
                    group.GroupName = pType.ParamType;
                    group.IsAddedToGrid = false;
                    group.ParentGroupID = 0;

                    lstGroup.Add(group);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Removes four of the settings grid's handlers, leaving CurrentCellDirtyStateChanged
        /// attached; DetachSettingsGridEvents removes all five.
        /// </summary>
        public void DeAttachedEvents()
        {
            try
            {
                // A new delegate removes the attached one because delegates compare equal by
                // target and method.
                this.insightGridView1.CellValueChanged -= new DataGridViewCellEventHandler(insightGridView1_CellValueChanged);
                this.insightGridView1.RowsAdded -= new DataGridViewRowsAddedEventHandler(insightGridView1_RowsAdded);
                this.insightGridView1.DataError -= new DataGridViewDataErrorEventHandler(insightGridView1_DataError);
                this.insightGridView1.CellEnter -= new DataGridViewCellEventHandler(insightGridView1_CellEnter);            
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Public Functions

        /// <summary>
        /// Returns false, with a message, when at the given level Single Connection String Mode is
        /// On but Single Connection String is empty. The scan keeps the first non-empty mode value
        /// it finds and checks the connection setting only after that, so the mode setting must
        /// come earlier in TreeGridBaseDataList.
        /// </summary>
        public bool IsValidConnectionString(SettingsLevel settingsLevel)
        {
            try
            {
                bool valid = true;
                // Holds the mode value once found; an empty mode value leaves it empty, so a later
                // mode entry may still set it.
                string action = string.Empty;

                foreach (SlnSetting setting in this.TreeGridBaseDataList)
                {
                    if (settingsLevel == SettingsLevel.Model)
                    {
                        if (setting.Name == "Single Connection String Mode" && string.IsNullOrEmpty(action))
                        {
                            action = setting.ModelValue;
                        }

                        // Only string.Empty counts as missing, so a null value passes, and the
                        // match on On is exact and case-sensitive; e.g. mode On followed by an
                        // empty connection fails, mode Off passes.
                        if (setting.Name == "Single Connection String" && action == "On" && setting.ModelValue == string.Empty)
                        {
                            valid = false;
                            MessageBox.Show("Please Select Single Connection String Since Single Connection String Mode is On");
                            break;
                        }
                    }

                    if (settingsLevel == SettingsLevel.Project)
                    {
                        if (setting.Name == "Single Connection String Mode" && string.IsNullOrEmpty(action))
                        {
                            action = setting.ProjectValue;
                        }

                        if (setting.Name == "Single Connection String" && action == "On" && setting.ProjectValue == string.Empty)
                        {
                            valid = false;
                            MessageBox.Show("Please Select Single Connection String Since Single Connection String Mode is On");
                            break;
                        }
                    }

                    if (settingsLevel == SettingsLevel.Solution)
                    {
                        if (setting.Name == "Single Connection String Mode" && string.IsNullOrEmpty(action))
                        {
                            action = setting.SolutionValue;
                        }

                        if (setting.Name == "Single Connection String" && action == "On" && setting.SolutionValue == string.Empty)
                        {
                            valid = false;
                            MessageBox.Show("Please Select Single Connection String Since Single Connection String Mode is On");
                            break;
                        }
                    }

                    if (settingsLevel == SettingsLevel.Global)
                    {
                        if (setting.Name == "Single Connection String Mode" && string.IsNullOrEmpty(action))
                        {
                            action = setting.GlobalValue;
                        }

                        if (setting.Name == "Single Connection String" && action == "On" && setting.GlobalValue == string.Empty)
                        {
                            valid = false;
                            MessageBox.Show("Please Select Single Connection String Since Single Connection String Mode is On");
                            break;
                        }
                    }
                }

                // True when no empty required connection was found, including for an empty list.
                return valid;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Any exception is reported and counts as invalid.
                return false;
            }
        }

        /// <summary>
        /// Removes all five handlers the designer attached to insightGridView1, so later changes to
        /// the grid run none of them.
        /// </summary>
        public void DetachSettingsGridEvents()
        {
            try
            {
                this.insightGridView1.CellValueChanged -= new DataGridViewCellEventHandler(insightGridView1_CellValueChanged);
                this.insightGridView1.RowsAdded -= new DataGridViewRowsAddedEventHandler(insightGridView1_RowsAdded);
                this.insightGridView1.CurrentCellDirtyStateChanged -= new EventHandler(insightGridView1_CurrentCellDirtyStateChanged);
                this.insightGridView1.DataError -= new DataGridViewDataErrorEventHandler(insightGridView1_DataError);
                this.insightGridView1.CellEnter -= new DataGridViewCellEventHandler(insightGridView1_CellEnter);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Removes the parameter grid's handlers except DataError.
        /// </summary>
        public void DetachParameterGridEvents()
        {
            try
            {
                this.igvParameters.CellValueChanged -= new DataGridViewCellEventHandler(igvParameters_CellValueChanged);
                this.igvParameters.CurrentCellDirtyStateChanged -= new EventHandler(igvParameters_CurrentCellDirtyStateChanged);
                this.igvParameters.CellEnter -= new DataGridViewCellEventHandler(igvParameters_CellEnter);
                this.igvParameters.SelectionChanged -= new EventHandler(igvParameters_SelectionChanged);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        /// <summary>
        /// Toggles extra parameter columns by isViewExpanded: expanding shows the other levels'
        /// columns for the current level, collapsing restores the four base columns, hides 4 to 8
        /// and calls LoadParameters.
        /// </summary>
        private void btnExpand_Click(object sender, EventArgs e)
        {
            if (!isViewExpanded)
            {
                // Column indexes follow the designer: 4 and 5 are Project Inherited and Value, 6
                // and 7 Solution Inherited and Value, 8 Global Value. Model shows all five,
                // Project shows Solution and Global, Solution shows Global only.
                if (Level == ParamLevel.Model)
                {
                    igvParameters.Columns[4].Visible = true;
                    igvParameters.Columns[5].Visible = true;
                    igvParameters.Columns[6].Visible = true;
                    igvParameters.Columns[7].Visible = true;
                    igvParameters.Columns[8].Visible = true;
                }

                if (Level == ParamLevel.Project)
                {
                    igvParameters.Columns[2].Visible = true;
                    igvParameters.Columns[3].Visible = true;
                    igvParameters.Columns[4].Visible = false;
                    igvParameters.Columns[5].Visible = false;
                    igvParameters.Columns[6].Visible = true;
                    igvParameters.Columns[7].Visible = true;
                    igvParameters.Columns[8].Visible = true;
                }
                
                if (Level == ParamLevel.Solution)
                {
                    igvParameters.Columns[2].Visible = true;
                    igvParameters.Columns[3].Visible = true;
                    igvParameters.Columns[4].Visible = false;
                    igvParameters.Columns[5].Visible = false;
                    igvParameters.Columns[6].Visible = false;
                    igvParameters.Columns[7].Visible = false;
                    igvParameters.Columns[8].Visible = true;

                }

                btnExpand.Text = "Collapse";
                isViewExpanded = true;
            }
            else
            {
                igvParameters.Columns[0].Visible = true;
                igvParameters.Columns[1].Visible = true;
                igvParameters.Columns[2].Visible = true;
                igvParameters.Columns[3].Visible = true;
                igvParameters.Columns[4].Visible = false;
                igvParameters.Columns[5].Visible = false;
                igvParameters.Columns[6].Visible = false;
                igvParameters.Columns[7].Visible = false;
                igvParameters.Columns[8].Visible = false;
                // LoadParameters runs while isViewExpanded is still true, so it rereads nothing,
                // adds no rows to a grid that has nodes, and only refreshes the Edit and Delete
                // buttons and isLoading.
                LoadParameters();
                btnExpand.Text = "Expand";
                isViewExpanded = false;
            }
        }

        /// <summary>
        /// Empty handler, so parameter-grid data errors show no default error dialog.
        /// </summary>
        private void igvParameters_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
           
        }
    }
}

/*
 * Lets the user pick a solution and a project, then edit a grid of scenarios for that project,
 * where each row names a model and holds values for that model's parameters in extra columns.
 * dtScenarios holds five fixed string columns (ID, DisplayID, Scenario, ModelName, ModifiedFlag)
 * followed by one column per entry in ParamsColumnList, and RemoveParameterColumns treats table
 * column i as list entry i-5. Choosing a project loads models into dtModels and rebuilds rows from
 * stored scenario parameters through RefreshScenarioParamData, which adds columns with
 * RefreshScenarioParamColumns and then marks cells a row's model does not use as "NA" and
 * read-only through UpdateUnUsedParameters. Edits set ModifiedFlag and IsDirty, and Save turns the
 * flags into add, update and delete calls on the business layer objects before dropping columns no
 * row uses. Execute needs a saved grid and passes the scenarios to a separate dialog.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Insight.BusinessEntities;
using Insight.BusinessLayer;
using Insight.SSISEngine;
using Insight.PresentationLayer.Properties;
using Insight.PresentationLayer.Common;
using Insight.PresentationLayer.Validations;

namespace Insight.PresentationLayer
{
    public partial class frmScenarioDirector : Form
    {
        /// <summary>
        /// Row states kept as strings in the ModifiedFlag column: UnModified after loading or
        /// saving, Added for rows not yet stored, Modified for stored rows that were edited;
        /// btnSave_Click picks add, update or parameter insert from this value.
        /// </summary>
        private const string UnModified = "0";
        private const string Added = "1";
        private const string Modified = "2";
        /// <summary>
        /// Cell text for a parameter the row's model does not use. Such cells are made read-only,
        /// are left out when parameters are collected for saving, and count as empty when
        /// RemoveParameterColumns decides whether a column is still needed.
        /// </summary>
        private const string NA = "NA";

        /// <summary>
        /// Table bound to the grid. It is replaced by a new instance whenever the project changes,
        /// so code must go through this field rather than keep an older reference.
        /// </summary>
        private DataTable dtScenarios = new DataTable();
        /// <summary>
        /// Models of the current project with ModelName and ModelID columns. Several methods set
        /// its PrimaryKey to ModelName before Rows.Find, so model names are treated as unique keys.
        /// </summary>
        private DataTable dtModels = new DataTable();
        private BLSolutions objBLSolutions = new BLSolutions(GlobalVariables.InsightConnString);
        private BLProjects objBLProjects = new BLProjects(GlobalVariables.InsightConnString);
        private BLModels objBLModels = new BLModels(GlobalVariables.InsightConnString);
        private BLScenario objBLScenario = new BLScenario(GlobalVariables.InsightConnString);
        private BLScenarioParams objBLScenarioParam = new BLScenarioParams(GlobalVariables.InsightConnString);
        /// <summary>
        /// Descriptors for the parameter columns; each Name equals a dtScenarios column name,
        /// either a bare parameter name or "Model.Param". Also exposed as ParamsColumnList.
        /// </summary>
        private List<SlnParam> lstParamsColumnList = new List<SlnParam>();
        private string strCurrentModel = string.Empty;
        /// <summary>
        /// Parameter sets of rows processed by Save, keyed by trimmed scenario name; an entry with
        /// the same name is removed and the new one appended.
        /// </summary>
        private List<ScenarioParams> lstScenarioParams = new List<ScenarioParams>();
        /// <summary>
        /// IDs of stored scenarios removed from the grid. They reach the database only when Save
        /// runs, after which the list is emptied.
        /// </summary>
        private List<int> lstDeletedScenarious = new List<int>();
        

        private DataSet dsSolutions;
        /// <summary>
        /// Flat result of GetScenarioParameters for the project: one row per stored scenario
        /// parameter, read through its ScenarioID, ScenarioName, ModelName, ParamID, Name, DataType
        /// and ParamValue columns.
        /// </summary>
        private DataTable dtScenarioInfo;
        private BLParam blParam = new BLParam(GlobalVariables.InsightConnString);

        /// <summary>
        /// Text of the project last loaded; cmbProject_SelectedValueChanged compares against it to
        /// skip reloading when the same project is reported again.
        /// </summary>
        private string strPrevProject = string.Empty;
        /// <summary>
        /// Model cell value captured by CellValidating before a model edit is committed;
        /// CellValueChanged compares against it to ignore its own restore and writes it back when
        /// the parameter picker is cancelled.
        /// </summary>
        private string strPrevSelectedModel = string.Empty;

        private string strSelectedModel = string.Empty;
        private string strSelectedProject = string.Empty;
        private string strSelectedSolution = string.Empty;

        /// <summary>
        /// Set by grid edits and the add, delete and parameter buttons, cleared at the end of Save.
        /// Cancel asks for confirmation while it is true and Execute refuses to run.
        /// </summary>
        private bool isDirty = false;
        /// <summary>
        /// Next DisplayID to hand out. RowsAdded assigns and increments it,
        /// UpdateScenarioDisplayIDs renumbers from 1 and leaves it one past the last row, and a
        /// project change resets it to 1.
        /// </summary>
        private int iRowNumber = 1;
        /// <summary>
        /// True only while the Load handler runs, so value changes raised by the initial binding
        /// mark rows Modified without making the form dirty.
        /// </summary>
        private bool bIsLoading = false;

        /// <summary>
        /// Snapshot of one grid row built by GetScenarioInfoForCurrentRow: stored scenario ID (0
        /// for a new row), model ID and name, scenario name, and the parameters whose cells hold a
        /// value other than empty or "NA".
        /// </summary>
        public class ScenarioParams
        {
            public int scenarioID = 0;
            public int modelID = 0;
            public string scenarioName = string.Empty;
            public string modelName = string.Empty;
            public List<SlnParam> lstParms = new List<SlnParam>();
            public ScenarioParams()
            {


            }
        };

        /// <summary>
        /// Plain stored value; no code here reads it.
        /// </summary>
        public string SelectedModel
        {
            get { return strSelectedModel; }
            set { strSelectedModel = value; }
        }
        /// <summary>
        /// Set by the caller before showing the form; Load applies it to cmbProject by display
        /// text, not by ID, and an empty string leaves the default selection.
        /// </summary>
        public string SelectedProject
        {
            get { return strSelectedProject; }
            set { strSelectedProject = value; }
        }
        /// <summary>
        /// Applied to cmbSolution by display text in Load; must be set before the form is shown to
        /// have any effect.
        /// </summary>
        public string SelectedSolution
        {
            get { return strSelectedSolution; }
            set { strSelectedSolution = value; }
        }
        /// <summary>
        /// Same list as lstParamsColumnList; replacing it from outside changes which grid columns
        /// later methods treat as parameters, so it should stay matched to the columns of
        /// dtScenarios.
        /// </summary>
        public List<SlnParam> ParamsColumnList
        {
            get { return lstParamsColumnList; }
            set { lstParamsColumnList = value; }
        }
        /// <summary>
        /// Read by Cancel and Execute and by Save to decide whether to show the completion message.
        /// </summary>
        public bool IsDirty
        {
            get { return isDirty; }
            set { isDirty = value; }
        }

        /// <summary>
        /// Only builds the controls; all data loading waits for the Load event, whose handler the
        /// designer code attaches here.
        /// </summary>
        public frmScenarioDirector()
        {
            InitializeComponent();
        }

        #region Event Handlers

        /// <summary>
        /// Appends a row flagged Added at the end of the table. It needs a positive project ID, at
        /// least one model and every existing row to have both a model and a non-blank name; the
        /// editing buttons are switched on before those checks, so they stay on even when the
        /// method returns early.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // SelectedValue is unboxed as int because the combo's ValueMember is ProjectID; null
            // appears while the combo has no selection.
            if (cmbProject.SelectedValue == null || (int)cmbProject.SelectedValue <= 0)
                return;
            
            //Enable Controls
                btnAddParam.Enabled = true;
                btnDelete.Enabled = true;
                btnExecute.Enabled = true;
                btnSave.Enabled = true;

            if (dtModels != null && dtModels.Rows.Count <= 0)
            {
                MessageBox.Show("No Models defined for selected project.", Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // A new row cannot be added while any other row still lacks a model or a name, which
            // keeps the user finishing one row before starting the next.
            if (!ValidateScenarios())
            {
                MessageBox.Show("Please enter values or save existing scenarios.", Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                // NewRow leaves ID, Scenario and ModelName as DBNull; DisplayID is filled by the
                // RowsAdded handler when the grid shows the new row, and the empty ID later parses
                // to 0, which Save and Delete read as not yet stored.
                DataRow row = dtScenarios.NewRow();
                {
                    row["ModifiedFlag"] = Added;
                    dtScenarios.Rows.Add(row);

                    dgvScenarios.DataSource = dtScenarios;
                    IsDirty = true;
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Same checks as Add, but inserts the new row above the current one and does nothing on an
        /// empty table; the designer hides this button.
        /// </summary>
        private void btnInsert_Click(object sender, EventArgs e)
        {
            if (dtModels != null && dtModels.Rows.Count <= 0)
            {
                MessageBox.Show("No Models defined for selected project.", Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (!ValidateScenarios())
            {
                MessageBox.Show("Please enter values or save existing scenarios.", Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                if (cmbProject.SelectedValue == null || (int)cmbProject.SelectedValue <= 0)
                    return;
                if (dtScenarios.Rows.Count > 0)
                {
                    DataRow row = dtScenarios.NewRow();
                    // The grid row index is used directly as the table position, which holds only
                    // while grid and table share one order; every column is made unsortable to
                    // keep it that way.
                    if (row != null && dgvScenarios.CurrentCell.RowIndex >= 0)
                    {
                        row["ModifiedFlag"] = Added;
                        dtScenarios.Rows.InsertAt(row, dgvScenarios.CurrentCell.RowIndex);
                        dgvScenarios.DataSource = dtScenarios;
                        IsDirty = true;
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Removes the current row. A stored row, one whose ID parses above 0, is queued for
        /// deletion on Save; a row never saved simply disappears. Removing the last row also drops
        /// every parameter column and disables the buttons that need rows.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (cmbProject.SelectedValue == null || (int)cmbProject.SelectedValue <= 0)
                    return;
                if (dtScenarios.Rows.Count > 0 && dgvScenarios.CurrentCell != null)
                {
                    int iID = 0;
                    // New rows hold DBNull in ID, whose text is empty, so TryParse leaves 0 and
                    // nothing is queued.
                    int.TryParse(dgvScenarios["ID", dgvScenarios.CurrentCell.RowIndex].Value.ToString(), out iID);
                    if (iID > 0)
                        lstDeletedScenarious.Add(iID);
                    dtScenarios.Rows.RemoveAt(dgvScenarios.CurrentCell.RowIndex);
                    // Renumbers the remaining rows; deleting the second of rows 1, 2, 3 leaves
                    // DisplayIDs 1, 2 rather than 1, 3.
                    UpdateScenarioDisplayIDs();
                    dgvScenarios.DataSource = dtScenarios;
                    IsDirty = true;

                    // With no rows left, both the parameter columns and their descriptors are
                    // cleared so the next model choice starts from the five fixed columns only.
                    if (dtScenarios.Rows.Count <= 0)
                    {
                        //Clear all controls
                        dtScenarios.Clear();
                        ParamsColumnList.Clear();
                        ClearScenarioGridColumns();

                        //Disable Controls
                        btnAddParam.Enabled = false;
                        btnDelete.Enabled = false;
                        btnExecute.Enabled = false;
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Rewrites DisplayID as 1..n in table order and leaves iRowNumber at n+1, so a row added
        /// afterwards continues the sequence. A DataRow indexer returns DBNull rather than null for
        /// an empty cell, so the null test passes for every row.
        /// </summary>
        private void UpdateScenarioDisplayIDs()
        {
            try
            {
            iRowNumber = 1;
            foreach (DataRow row in dtScenarios.Rows)
            {
                if (row["DisplayID"] != null)
                {
                    row["DisplayID"] = iRowNumber;
                    iRowNumber++;
                }
            }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }
        
        /// <summary>
        /// With unsaved changes, OK closes the form and discards them, Cancel keeps it open;
        /// without changes the form closes directly.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                if (isDirty)
                {
                    DialogResult retVal = MessageBox.Show(Resources.FormCloseConfirmation, Resources.InsightMessageCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (retVal == DialogResult.OK)
                    {
                        this.Close();
                    }
                    else if (retVal == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                else
                {
                    this.Close();
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Opens the execution dialog only for a saved grid with at least one row, passing the
        /// scenarios built from the rows together with solution and project names and IDs.
        /// </summary>
        private void btnExecute_Click(object sender, EventArgs e)
        {
            try
            {
                if (isDirty)
                {
                    MessageBox.Show("Please save changes done to continue.", Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (dtScenarios.Rows.Count <= 0)
                    return;

                frmExecuteScenario frmExecuteScenario = new frmExecuteScenario();
                {
                    // Each SlnScenario carries the stored ID, the model ID looked up by name, the
                    // scenario name and the DisplayID.
                    frmExecuteScenario.ScenarioList = GetScenarioList();
                    frmExecuteScenario.Solution = cmbSolution.Text;
                    frmExecuteScenario.Project = cmbProject.Text;
                    frmExecuteScenario.SolutionID = (int)cmbSolution.SelectedValue;
                    frmExecuteScenario.ProjectID = (int)cmbProject.SelectedValue;
                    frmExecuteScenario.ShowDialog();
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Marks a stored row Modified on any cell change, leaving Added rows as they are. When the
        /// change is in the model column, it opens the parameter picker for the newly chosen model
        /// and merges the chosen parameters into the grid, or writes back the previous model if the
        /// picker is cancelled.
        /// </summary>
        private void dgvScenarios_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex < 0)
                    return;
                if ((dgvScenarios["ModifiedFlag", e.RowIndex] != null) && (dgvScenarios["ModifiedFlag", e.RowIndex] != null))
                {
                    if (dgvScenarios["ModifiedFlag", e.RowIndex].Value.ToString() != Added)
                    {
                        dgvScenarios["ModifiedFlag", e.RowIndex].Value = Modified;
                        // Changes raised during Load update the flag but do not make the form
                        // dirty.
                        if (!bIsLoading)
                            IsDirty = true;
                    }
                }

                // Index 3 is the Model column in both the grid and the table, as the designer
                // column order and UpdateScenarioColumnInfo place it.
                if (e.ColumnIndex == 3)
                {
                    string modelName = string.Empty;
                    if (dgvScenarios.CurrentCell == null)
                        return;
                    modelName = dgvScenarios["Model", dgvScenarios.CurrentCell.RowIndex].Value.ToString();
                    // Putting the previous model back (Cancel below) raises this event again.
                    if (modelName == strPrevSelectedModel)
                        return;

                    int modelID = 0;
                    // Linear lookup of the model ID by name; an unknown or empty name leaves 0 and
                    // skips the picker.
                    foreach (DataRow dr in dtModels.Rows)
                    {
                        if (dr["ModelName"].ToString() == modelName)
                        {
                            int.TryParse(dr["ModelID"].ToString(), out modelID);
                            break;
                        }
                    }

                    if (modelID > 0)
                    {
                        // The picker is not shown while any row is incomplete; the new model value
                        // stays in the cell.
                        if (!ValidateScenarios())
                        {
                            MessageBox.Show("Please enter values or save existing scenarios.", Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        // A model without parameters is rejected before the picker opens; the new
                        // model value stays in the cell.
                        List<SlnParam> lstParams = blParam.GetModelParameters(modelID);
                        if (lstParams == null || lstParams.Count <= 0)
                        {
                            MessageBox.Show("No Parameter(s) used in model " + modelName, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        frmViewParameters frmViewParams = new frmViewParameters();
                        {
                            frmViewParams.ModelID = modelID;
                            frmViewParams.ProjectName = cmbProject.Text;
                            frmViewParams.ShowDialog();
                            if (!frmViewParams.Cancelled)
                            {
                                IsDirty = true;

                                // Columns are merged first so the new cells exist, then
                                // UpdateUnUsedParameters marks cells per row and removes stored
                                // values of deselected parameters, and only then are columns that
                                // no row uses dropped.
                                RefreshScenarioParamColumns(frmViewParams.SelectedParamsList, frmViewParams.DeSelectedParamsList);
                                UpdateUnUsedParameters(frmViewParams.DeSelectedParamsList);
                                if (frmViewParams.DeSelectedParamsList.Count > 0)
                                {
                                    RemoveParameterColumns();
                                }

                            }
                            else
                            {
                                // Writing the old model back raises this event again; the equality
                                // check against strPrevSelectedModel above ends that second call.
                                dgvScenarios["Model", dgvScenarios.CurrentCell.RowIndex].Value = strPrevSelectedModel; //Restore Model name
                            }
                        }
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Having a handler, even an empty one, stops the grid from showing its own error dialog,
        /// for example when a model cell holds a name that is not in dtModels.
        /// </summary>
        private void dgvScenarios_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }
        #endregion
        #region Helper Methods

        /// <summary>
        /// Adds the five fixed columns, all typed string, so ID and DisplayID are parsed with
        /// TryParse wherever they are read. Calling it twice on the same table throws because the
        /// names already exist, which is why the project handler builds a new table first.
        /// </summary>
        private void UpdateScenarioColumnInfo()
        {
            try
            {
                dtScenarios.Columns.Add("ID", typeof(string));
                dtScenarios.Columns.Add("DisplayID", typeof(string));
                dtScenarios.Columns.Add("Scenario", typeof(string));
                dtScenarios.Columns.Add("ModelName", typeof(string));
                dtScenarios.Columns.Add("ModifiedFlag", typeof(string));
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        #endregion

        /// <summary>
        /// Binds solutions and applies the caller's preselected solution and project text. Moving
        /// the combo selections runs the solution and project handlers, which load models and
        /// scenarios during this method; bIsLoading keeps those changes from making the form dirty.
        /// </summary>
        private void frmScenarioDirector_Load(object sender, EventArgs e)
        {
            bIsLoading = true;
            try
            {
                UpdateScenarioColumnInfo();

                dsSolutions = objBLSolutions.GetSolutions();
                DataTable dtSolutions = new DataTable();
                cmbSolution.DisplayMember = "SolutionName";
                cmbSolution.ValueMember = "SolutionID";

                cmbProject.DisplayMember = "ProjectName";
                cmbProject.ValueMember = "ProjectID";

                if (dsSolutions != null && dsSolutions.Tables.Count > 0)
                {
                    dtSolutions = dsSolutions.Tables[0];
                    // Binding a DataTable uses its DefaultView, so this filter hides solutions
                    // flagged as deleted from the combo.
                    dtSolutions.DefaultView.RowFilter = "IsDeleted=0";
                    cmbSolution.DataSource = dtSolutions;
                }
                if (SelectedSolution != string.Empty)
                {
                    cmbSolution.Text = SelectedSolution;
                }
                if (SelectedProject != string.Empty)
                {
                    cmbProject.Text = SelectedProject;
                }

                // Binds whatever dtScenarios holds after the project handler may have replaced it.
                dgvScenarios.DataSource = dtScenarios;


                // With no scenarios loaded, all buttons that need rows, including Save, start
                // disabled; Add enables them.
                if (dtScenarios.Rows.Count == 0)
                {
                    //Disable Controls
                    btnAddParam.Enabled = false;
                    btnDelete.Enabled = false;
                    btnExecute.Enabled = false;
                    btnSave.Enabled = false;
                }

            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); return; }
            finally
            {
                // Reset in finally so a failure during loading does not leave later edits unable
                // to set IsDirty.
                bIsLoading = false;
            }

        }

        /// <summary>
        /// Fills the project combo with the selected solution's projects that are not flagged
        /// deleted. When the solution has no project rows, the combo is disabled, the grid is
        /// emptied and strPrevProject is cleared so that choosing a project later reloads it.
        /// </summary>
        private void cmbSolution_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                DataTable dtProjects = null;
                if (cmbSolution.SelectedValue == null || (int)cmbSolution.SelectedValue <= 0)
                    return;

                if (objBLSolutions != null)
                {
                    DataSet dsProjects = this.objBLSolutions.GetSolutionProjects((int)cmbSolution.SelectedValue);
                    if (dsProjects != null && dsProjects.Tables.Count > 0)
                    {
                        dtProjects = dsProjects.Tables[0];
                        dtProjects.DefaultView.RowFilter = "IsDeleted = 0";
                        // Assigning the source moves the project selection, which runs
                        // cmbProject_SelectedValueChanged and reloads the scenarios.
                        cmbProject.DataSource = dtProjects;
                        cmbProject.DisplayMember = "ProjectName";
                        cmbProject.ValueMember = "ProjectID";

                        if (dtProjects.Rows.Count <= 0)
                        {
                            cmbProject.Enabled = false;
                            ClearScenarioGridColumns();
                            strPrevProject = string.Empty;
                        }
                        else
                            cmbProject.Enabled = true;
                    }
                    else
                    {
                        ClearScenarioGridColumns();
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Reloads everything tied to a project: its models into dtModels and the Model column, a
        /// fresh dtScenarios with only the fixed columns, and the stored scenarios. Selection
        /// events that report the same project text again are ignored.
        /// </summary>
        private void cmbProject_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (cmbProject.SelectedValue == null || (int)cmbProject.SelectedValue <= 0)
                    return;
                // An empty previous project never matches, so the first selection always loads.
                if ((strPrevProject == cmbProject.Text) && (strPrevProject != string.Empty))
                {
                    return;
                }
                strPrevProject = cmbProject.Text;

                if (objBLProjects != null)
                {
                    DataSet dsModels = objBLProjects.GetProjectModels((int)cmbProject.SelectedValue);
                    dtModels.Clear();
                    if (dsModels != null && dsModels.Tables.Count > 0)
                    {
                        // Copy gives an independent table, so setting its PrimaryKey later does
                        // not change the dataset returned by the business layer.
                        dtModels = dsModels.Tables[0].Copy();
                        // Mono raises no RowsAdded for bound rows, so the column carries the model list too.
                        Model.DisplayMember = Model.ValueMember = "ModelName";
                        Model.DataSource = dtModels;

                    }
                    // Numbering restarts before rows are created so the loaded scenarios get
                    // DisplayIDs 1..n.
                    iRowNumber = 1;
                    dtScenarios.Clear();
                    dtScenarios = null;

                    // A new table drops both the rows and the parameter columns of the previous
                    // project; UpdateScenarioColumnInfo then adds the five fixed columns.
                    dtScenarios = new DataTable();
                    UpdateScenarioColumnInfo();


                    // The descriptor list is cleared to stay in step with the new table, which has
                    // no parameter columns yet.
                    ParamsColumnList.Clear();

                    // Binds the grid to the new empty table before stored scenarios are added to
                    // it.
                    ClearScenarioGridColumns();
                    dtScenarioInfo = objBLScenarioParam.GetScenarioParameters((int)cmbProject.SelectedValue);
                    // The editing buttons are enabled only when the project has stored scenario
                    // parameters; otherwise Add enables them once a row exists.
                    if (dtScenarioInfo != null && dtScenarioInfo.Rows.Count > 0)
                    {
                        RefreshScenarioParamData();

                        btnAddParam.Enabled = true;
                        btnDelete.Enabled = true;
                        btnExecute.Enabled = true;
                        btnSave.Enabled = true;

                    }
                    else
                    {
                        btnAddParam.Enabled = false;
                        btnDelete.Enabled = false;
                        btnExecute.Enabled = false;
                        btnSave.Enabled = false;
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Removes every row and every column after the five fixed ones, then rebinds. A table with
        /// eight columns loses indexes 7, 6 and 5 in that order. ParamsColumnList is not touched;
        /// callers that reset the columns clear it themselves.
        /// </summary>
        public void ClearScenarioGridColumns()
        {
            try
            {
                dtScenarios.Rows.Clear();

                // Counting down keeps the remaining indexes valid while columns are removed.
                for (int columnCount = dtScenarios.Columns.Count - 1; columnCount > 4; columnCount--)
                {
                    dtScenarios.Columns.RemoveAt(columnCount);
                }
                dgvScenarios.DataSource = dtScenarios;
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        private void dgvScenarios_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// After checking that every row has a model, a name and at least one parameter value,
        /// builds a ScenarioParams per row and acts on its flag: Added rows are inserted and
        /// receive their new ID, Modified rows are updated, and unchanged rows get their parameter
        /// values sent again. Queued deletions follow, then unused columns are dropped, rows
        /// renumbered and IsDirty cleared.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (!ValidateScenarios())
            {
                MessageBox.Show("Please enter values or save existing scenarios.", Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Runs after ValidateScenarios, so every row already has a model and a name when
            // parameters are checked.
            if (!ValidateParams())
            {
                MessageBox.Show("Please select parameter(s) for scenario.", Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                foreach (DataRow row in dtScenarios.Rows)
                {
                    SlnScenario objScenario;
                    // The indexer returns DBNull rather than null, so every row goes through this
                    // branch.
                    if (row["ModifiedFlag"] != null)
                    {
                        ScenarioParams scenarioParams = GetScenarioInfoForCurrentRow(row, out objScenario);
                        if (scenarioParams != null)
                        {
                            // Entries are matched by trimmed scenario name; a matching entry is
                            // replaced by the new snapshot.
                            ScenarioParams prevScenarioParams = lstScenarioParams.Find(delegate(ScenarioParams info) { return (info.scenarioName.Trim().CompareTo(scenarioParams.scenarioName.Trim()) == 0); });
                            if (prevScenarioParams == null)
                            {
                                lstScenarioParams.Add(scenarioParams);
                            }
                            else
                            {
                                lstScenarioParams.Remove(prevScenarioParams);
                                lstScenarioParams.Add(scenarioParams);
                            }
                            if (row["ModifiedFlag"].ToString() == Added)
                            {
                                int iScenarioId = AddScenario(scenarioParams);
                                // When AddScenario returns -1 the row keeps its Added flag and
                                // empty ID, so the next Save tries to insert it again.
                                if (iScenarioId > 0)
                                {
                                    row["ID"] = iScenarioId.ToString();
                                    row["ModifiedFlag"] = UnModified;
                                }
                            }
                            else if (row["ModifiedFlag"].ToString() == Modified)
                            {
                                UpdateScenario(scenarioParams);
                                row["ModifiedFlag"] = UnModified;
                            }
                            else if (row["ModifiedFlag"].ToString() == UnModified && scenarioParams.lstParms.Count > 0)
                            {
                                AddScenarioParams(scenarioParams);
                            }
                        }
                    }
                }
                // Deletions run after all inserts and updates, then the queue is emptied so they
                // are not repeated.
                foreach (int scenarioID in lstDeletedScenarious)
                {
                    objBLScenario.DeleteScenario(scenarioID);
                }
                lstDeletedScenarious.Clear();

                RemoveParameterColumns();
                UpdateScenarioDisplayIDs();
                // The confirmation appears only when something was marked changed; IsDirty is
                // cleared either way.
                if (IsDirty)
                {
                    MessageBox.Show("Save changes completed.", Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                IsDirty = false;
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Opens the parameter picker for the current row's model, preselecting the parameters that
        /// already have a real value in that row, and merges the result into the grid the same way
        /// a model change does.
        /// </summary>
        private void btnAddParam_Click(object sender, EventArgs e)
        {
            try
            {
                if (dtModels != null && dtModels.Rows.Count <= 0)
                {
                    MessageBox.Show("No Models defined for selected project.", Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (!ValidateScenarios())
                {
                    MessageBox.Show("Please enter values or save existing scenarios.", Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (dgvScenarios.CurrentCell == null)
                    return;
                // An empty model cell gives an empty name here, the lookup finds no model, and the
                // method does nothing further.
                string modelName = dgvScenarios["Model", dgvScenarios.CurrentCell.RowIndex].Value.ToString();

                int modelID = 0;
                foreach (DataRow dr in dtModels.Rows)
                {
                    if (dr["ModelName"].ToString() == modelName)
                    {
                        int.TryParse(dr["ModelID"].ToString(), out modelID);
                        break;
                    }
                }

                if (modelID > 0)
                {
                    List<SlnParam> lstParams = blParam.GetModelParameters(modelID);
                    if (lstParams == null || lstParams.Count <= 0)
                    {
                        MessageBox.Show("No Paramters defined for model " + modelName, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    //Prepare a list of parameters aleady selected for this scenario as parameters in drop down are based on this
                    frmViewParameters frmViewParams = new frmViewParameters();
                    {
                        frmViewParams.SelectedParamsList.Clear();
                        int iScenarioRow = dgvScenarios.CurrentCell.RowIndex;
                        foreach (SlnParam param in ParamsColumnList)
                        {
                            // Cells holding "NA" or nothing are not preselected, so the picker
                            // starts with only parameters this row actually uses.
                            if (dgvScenarios[param.Name, iScenarioRow].Value != null && dgvScenarios[param.Name, iScenarioRow].Value.ToString() != NA &&
                                dgvScenarios[param.Name, iScenarioRow].Value.ToString() != string.Empty)
                            {
                                SlnParam objParam = new SlnParam();
                                // Column names may be qualified as "Model.Param"; the picker works
                                // with bare names, so "M1.Rate" is passed as "Rate".
                                objParam.Name = GetParameterName(param.Name);
                                objParam.DataType = param.DataType;
                                objParam.ID = param.ID;
                                objParam.ModelId = param.ModelId;
                                objParam.ProjectId = param.ProjectId;
                                objParam.SolutionId = param.SolutionId;
                                objParam.ModelValue = param.ModelValue;
                                objParam.Inherited = param.Inherited;
                                objParam.DataType = param.DataType;
                                frmViewParams.SelectedParamsList.Add(objParam);
                            }
                        }
                        frmViewParams.ModelID = modelID;
                        frmViewParams.ProjectName = cmbProject.Text;
                        frmViewParams.ShowDialog();
                        if (!frmViewParams.Cancelled)
                        {
                            IsDirty = true;

                            RefreshScenarioParamColumns(frmViewParams.SelectedParamsList, frmViewParams.DeSelectedParamsList);
                            UpdateUnUsedParameters(frmViewParams.DeSelectedParamsList);
                            if (frmViewParams.DeSelectedParamsList.Count > 0)
                            {
                                RemoveParameterColumns();
                            }

                        }
                        else
                        {
                            // Writes back the same model name read above, since this path does not
                            // change the model.
                            dgvScenarios["Model", dgvScenarios.CurrentCell.RowIndex].Value = modelName; //Restore Model name
                        }
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Runs before an edit is committed. It records the model held before a model edit, rejects
        /// a scenario name used by another row, and checks parameter values against their data
        /// type; setting e.Cancel keeps the edit open in the cell.
        /// </summary>
        private void dgvScenarios_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // The model cell still holds the model chosen before this edit.
            if (e.ColumnIndex == 3)
                strPrevSelectedModel = Convert.ToString(dgvScenarios[e.ColumnIndex, e.RowIndex].Value);
            if (e.ColumnIndex == 2)
            {
                // The comparison ignores case, so "Base" is rejected when another row is named
                // "BASE".
                if (!ValidateScenariosNames(e.RowIndex, e.FormattedValue.ToString()))
                {
                    MessageBox.Show("Please enter unique scenario names.", Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                }
            }
            //Validate the content in column of type parameter
            if (e.ColumnIndex > 4)
            {
                // "NA" is accepted in any parameter column without a type check.
                if (e.FormattedValue.ToString() != NA)
                {
                    // The grid column index is used to read the table column name, relying on grid
                    // and table columns sharing the same order.
                    SlnParam paramInfo = ParamsColumnList.Find(delegate(SlnParam param) { return (param.Name.CompareTo(dtScenarios.Columns[e.ColumnIndex].ColumnName) == 0); });
                    if (paramInfo != null)
                    {
                        if (dgvScenarios[4, e.RowIndex] != null && dgvScenarios[4, e.RowIndex].ToString() != string.Empty)
                        {
                            SlnParam param = new SlnParam();
                            param.DataType = paramInfo.DataType;
                            param.ModelValue = e.FormattedValue.ToString();
                            // Only int, datetime and decimal values are checked; varchar and any
                            // other type name pass.
                            if (!ValidateParamterDataType(param))
                            {
                                MessageBox.Show("Please enter value of type " + paramInfo.DataType + ".", Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                e.Cancel = true;
                            }
                        }
                    }
                }
            }
        }
        
        #region Helpers for controls displaying Scenario Info

        /// <summary>
        /// Merges lstParamList into ParamsColumnList and makes sure dtScenarios has a column for
        /// each entry. With a current row, an entry already listed with the same name and type is
        /// skipped, and a name already listed with another type is renamed "Model.Param" after the
        /// current row's model, unless that qualified name already exists. Without a current row
        /// every entry is added unchanged. Returns false after showing any error.
        /// </summary>
        private bool RefreshScenarioParamColumns(List<SlnParam> lstParamList, List<SlnParam> lstDeSelectParamList)
        {
            try
            {
                int currRowIndex = -1;
                if (dgvScenarios.CurrentCell != null)
                {
                    currRowIndex = dgvScenarios.CurrentCell.RowIndex;
                }
                foreach (SlnParam param in lstParamList)
                {
                    // Clear previous properties that are set by grid method
                    param.IsAddedToGrid = false;
                    param.IsDirty = false;

                    if (currRowIndex != -1)
                    {
                        DataRow currRow = dtScenarios.Rows[currRowIndex];
                        if (currRow != null)
                        {
                            string strModelName = currRow["ModelName"].ToString();
                            SlnParam sameParamInfo = ParamsColumnList.Find(delegate(SlnParam prm) { return (prm.Name.CompareTo(param.Name) == 0 && prm.DataType.CompareTo(param.DataType) == 0); });
                            if (sameParamInfo == null)
                            {
                                string paramName = strModelName + "." + param.Name;
                                SlnParam samePramModelParam = ParamsColumnList.Find(delegate(SlnParam prm) { return (prm.Name.CompareTo(paramName) == 0 && prm.DataType.CompareTo(param.DataType) == 0); });
                                SlnParam defaultParam = ParamsColumnList.Find(delegate(SlnParam prm) { return (prm.Name.CompareTo(param.Name) == 0); });
                                // Example: the list holds "Rate" as int and the row's model M2
                                // brings "Rate" as decimal, so it is added as "M2.Rate"; a second
                                // decimal "Rate" from M2 then finds "M2.Rate" and is not added.
                                if (samePramModelParam == null && defaultParam != null && ParamsColumnList.Count > 0)
                                {
                                    param.Name = strModelName + "." + param.Name;
                                }
                                if (samePramModelParam == null)
                                {
                                    param.IsAddedToGrid = true;
                                    param.IsDirty = true;
                                    ParamsColumnList.Add(param);
                                }
                            }
                        }
                    }
                    else
                    {
                        param.IsAddedToGrid = true;
                        param.IsDirty = true;
                        ParamsColumnList.Add(param);
                    }

                    // Runs for each incoming parameter and covers the whole list, so columns for
                    // every entry exist after the first pass through the outer loop.
                    foreach (SlnParam col in ParamsColumnList)
                    {
                        bool bAlreadyPresent = false;
                        foreach (DataColumn dtCol in dtScenarios.Columns)
                        {
                            if (dtCol.ColumnName.CompareTo(col.Name) == 0)
                            {
                                bAlreadyPresent = true;
                                break;
                            }
                        }
                        if (!bAlreadyPresent)
                            dtScenarios.Columns.Add(col.Name, typeof(string));

                        // If model is changed, update values of parameters (This is applicable when new project is created and model 
                        // controls has "over-ridden values of parameters)
                        if (currRowIndex != -1)
                        {
                            DataRow currRow = dtScenarios.Rows[currRowIndex];
                            if (currRow != null)
                            {
                                string strModelName = currRow["ModelName"].ToString();
                                DataColumn[] keys = new DataColumn[1];
                                keys[0] = dtModels.Columns["ModelName"];
                                // Find needs a primary key; setting ModelName as the key requires
                                // model names to be unique within the project.
                                dtModels.PrimaryKey = keys;
                                DataRow modelInfo = dtModels.Rows.Find(strModelName);
                                int modelId = 0;

                                if (modelInfo != null)
                                {
                                    int.TryParse(modelInfo["ModelID"].ToString(), out modelId);

                                    if (modelId > 0)
                                    {
                                        List<SlnParam> lstParams = blParam.GetModelParameters(modelId);
                                        if (lstParams != null && lstParams.Count > 0)
                                        {
                                            // The column name is stripped of any model prefix so
                                            // it can be compared with the model's bare parameter
                                            // names; name and data type must both match.
                                            string strColName = GetParameterName(col.Name);
                                            SlnParam modelParamInfo = lstParams.Find(delegate(SlnParam prm) { return (prm.Name.CompareTo(strColName) == 0 && prm.DataType.CompareTo(col.DataType) == 0); });
                                            if (modelParamInfo != null)
                                            {
                                                // Only empty or "NA" cells take the model's default
                                                // value, so a value the user typed is kept. A cell
                                                // holding "NA" with a model value of "5" becomes
                                                // "5".
                                                if (currRow[col.Name].ToString() == NA || currRow[col.Name].ToString() == string.Empty)
                                                {
                                                    currRow[col.Name] = modelParamInfo.ModelValue;
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }

                    //Update IDS of rows
                    if (ParamsColumnList.Count > 0)
                    {
                        // Renumbers and rebinds after each incoming parameter so the grid shows
                        // the columns just added.
                        UpdateScenarioDisplayIDs();
                        // Mono adds grid columns for new table columns only on a fresh binding.
                        dgvScenarios.DataSource = null;
                        dgvScenarios.DataSource = dtScenarios;
                        dgvScenarios.Refresh();
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); return false; }
            return true;
        }


        /// <summary>
        /// Visits every row and every parameter column (index 5 on) and decides whether the cell
        /// stays editable. A cell becomes "NA" and read-only when the row's model lacks that
        /// parameter by name and type, when the cell is empty or already "NA", or when the column
        /// is qualified with another model's name. Parameters in lstDeSelectParamList are also set
        /// to "NA" in the current row and their stored value is deleted for a stored scenario.
        /// </summary>
        private void UpdateUnUsedParameters(List<SlnParam> lstDeSelectParamList)
        {
            try
            {
                int iRow = 0;
                //Handle scenarios where model has been changed.
                foreach (DataRow row in dtScenarios.Rows)
                {
                    {
                        string strModelName = row["ModelName"].ToString();
                        int scenarioId = 0;
                        // New rows have an empty ID, which parses to 0, so no stored parameter is
                        // deleted for them.
                        int.TryParse(row["ID"].ToString(), out scenarioId);
                        DataColumn[] keys = new DataColumn[1];
                        keys[0] = dtModels.Columns["ModelName"];
                        dtModels.PrimaryKey = keys;
                        DataRow modelInfo = dtModels.Rows.Find(strModelName);
                        int modelId = 0;

                        if (modelInfo != null)
                        {
                            int.TryParse(modelInfo["ModelID"].ToString(), out modelId);

                            if (modelId > 0)
                            {
                                // Rows whose model is unknown or has no parameters are skipped, so
                                // their cells keep their current value and read-only state.
                                List<SlnParam> modelParams = blParam.GetModelParameters(modelId);

                                if (modelParams != null && modelParams.Count > 0)
                                {
                                    for (int iParamColumn = 5; iParamColumn < dtScenarios.Columns.Count; iParamColumn++)
                                    {
                                        SlnParam colInfo = ParamsColumnList.Find(delegate(SlnParam param) { return (param.Name.CompareTo(dtScenarios.Columns[iParamColumn].ColumnName) == 0); });
                                        string strColName = string.Empty;
                                        string strColModelName = string.Empty;
                                        // "Rate" splits into one part and "M2.Rate" into model and
                                        // name; a name with more than one dot leaves strColName
                                        // empty, so no model parameter matches and the cell
                                        // becomes "NA".
                                        string[] splitColNames = dtScenarios.Columns[iParamColumn].ColumnName.Split(".".ToCharArray());
                                        if (splitColNames != null && splitColNames.Length == 1)
                                        {
                                            strColName = splitColNames[0];
                                        }
                                        else if (splitColNames != null && splitColNames.Length == 2)
                                        {
                                            strColModelName = splitColNames[0];
                                            strColName = splitColNames[1];
                                        }

                                        SlnParam modelParamInfo = modelParams.Find(delegate(SlnParam param) { return (param.Name.CompareTo(strColName) == 0 && param.DataType.CompareTo(colInfo.DataType) == 0); });
                                        SlnParam blDeSelectedParam = null;
                                        if (lstDeSelectParamList != null && lstDeSelectParamList.Count > 0)
                                        {
                                            strColName = GetParameterName(dtScenarios.Columns[iParamColumn].ColumnName);
                                            blDeSelectedParam = lstDeSelectParamList.Find(delegate(SlnParam param) { return (param.Name.CompareTo(strColName) == 0 && param.DataType.CompareTo(colInfo.DataType) == 0); });
                                            // Deselection affects only the current row; other rows
                                            // keep their values for the same parameter.
                                            if (modelParamInfo != null && blDeSelectedParam != null && dgvScenarios[iParamColumn, iRow] != null && dgvScenarios.CurrentCell.RowIndex == iRow)
                                            {
                                                dgvScenarios[iParamColumn, iRow].Value = NA;
                                                dgvScenarios[iParamColumn, iRow].ReadOnly = true;
                                                if (blDeSelectedParam != null && scenarioId != 0)
                                                {
                                                    objBLScenarioParam.DeleteScenarioParam(scenarioId, blDeSelectedParam.ID);
                                                }
                                            }
                                        }
                                        // Empty cells are turned into "NA" here, so callers fill
                                        // model defaults through RefreshScenarioParamColumns
                                        // before calling this. Example: in a row whose model is
                                        // M1, a column "M2.Rate" becomes "NA".
                                        if (modelParamInfo == null || dgvScenarios[iParamColumn, iRow].Value.ToString() == string.Empty || dgvScenarios[iParamColumn, iRow].Value.ToString() == NA
                                            || (strColModelName != string.Empty && strColModelName != strModelName))
                                        {
                                            dgvScenarios[iParamColumn, iRow].Value = NA;

                                            dgvScenarios[iParamColumn, iRow].ReadOnly = true;
                                        }
                                        else
                                        {
                                            dgvScenarios[iParamColumn, iRow].ReadOnly = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The table row counter doubles as the grid row index, relying on both having
                    // the same order.
                    iRow++;
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Drops each parameter column in which every row holds "NA" or nothing, removing the list
        /// entry at index-5 along with it. It returns without changes when the table has no rows or
        /// only the fixed columns, and also marks each visited grid column as unsortable.
        /// </summary>
        private void RemoveParameterColumns()
        {
            try
            {

                if (dtScenarios.Rows.Count <= 0)
                    return;
                if (dtScenarios.Columns.Count <= 4)
                    return;

                for (int iColumn = 5; iColumn < dtScenarios.Columns.Count; iColumn++)
                {
                    if (dgvScenarios.Columns[iColumn] != null)
                        dgvScenarios.Columns[iColumn].SortMode = DataGridViewColumnSortMode.NotSortable;
                    bool bFullyUnUsed = true;
                    for (int iRow = 0; iRow < dtScenarios.Rows.Count; iRow++)
                    {
                        DataRow dtRow = dtScenarios.Rows[iRow];
                        if (dtRow != null && dtRow[iColumn].ToString() != NA && dtRow[iColumn].ToString() != string.Empty)
                        {
                            bFullyUnUsed = false;
                            break;
                        }
                    }
                    if (bFullyUnUsed)
                    {
                        if (iColumn - 5 >= 0)
                            ParamsColumnList.RemoveAt(iColumn - 5);
                        dtScenarios.Columns.RemoveAt(iColumn);
                        // Removal shifts later columns left, so the index is stepped back to look
                        // at the column now at this position. With columns 5, 6 and 7 where 5 is
                        // unused, the old column 6 is examined next as column 5.
                        iColumn--;
                    }

                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Returns the part after the dot for "Model.Param", the whole string when there is no dot,
        /// and the input unchanged when it has more than one dot. "M1.Rate" gives "Rate".
        /// </summary>
        private string GetParameterName(string strColumnName)
        {
            string strParamName = strColumnName;
            string[] splitColNames = strColumnName.Split(".".ToCharArray());
            if (splitColNames != null && splitColNames.Length == 1)
            {
                strParamName = splitColNames[0];
            }
            else if (splitColNames != null && splitColNames.Length == 2)
            {
                strParamName = splitColNames[1];
            }
            return strParamName;
        }

        /// <summary>
        /// Rebuilds grid rows from dtScenarioInfo in two passes. The first collects distinct
        /// parameter columns: a name already seen with another data type is qualified as
        /// "Model.Name", a name already seen with the same type is skipped. The second starts a
        /// table row each time ScenarioID differs from the previous info row and fills one
        /// parameter cell per info row, so rows of one scenario must arrive together.
        /// </summary>
        private void RefreshScenarioParamData()
        {
            try
            {
                if (dtScenarioInfo != null && dtScenarios != null)
                {
                    List<SlnParam> list = new List<SlnParam>();

                    foreach (DataRow row in dtScenarioInfo.Rows)
                    {
                        {
                            if (row["ParamID"] != null)
                            {
                                SlnParam param = new SlnParam();
                                if (row["ParamID"] != null && row["ParamID"].ToString() != string.Empty)
                                {
                                    // ParamID is unboxed as int, so the column must hold int
                                    // values; anything else throws and the error is shown.
                                    param.ID = (int)row["ParamID"];
                                    param.ModelValue = row["ParamValue"].ToString();
                                    param.Name = row["Name"].ToString();
                                    param.DataType = row["DataType"].ToString();
                                    //Check for same name but different data type
                                    SlnParam prmOtherType = list.Find(delegate(SlnParam prm) { return (prm.Name.CompareTo(param.Name) == 0 && prm.DataType.CompareTo(param.DataType) != 0); });
                                    SlnParam prmOtherModel = list.Find(delegate(SlnParam prm) { return (prm.Name.CompareTo(param.Name) == 0 && prm.DataType.CompareTo(param.DataType) == 0); });
                                    // Example: info rows give "Rate" as int for model M1, then
                                    // "Rate" as decimal for model M2, producing columns "Rate" and
                                    // "M2.Rate"; a later int "Rate" from another model adds
                                    // nothing.
                                    if (prmOtherType != null)
                                    {
                                        param.Name = row["ModelName"].ToString() + "." + row["Name"].ToString();
                                        list.Add(param);
                                    }
                                    else
                                    {
                                        if (prmOtherModel == null)
                                            list.Add(param);
                                    }
                                }
                            }
                        }
                    }

                    // The table was emptied by the project handler before this call, so the
                    // parameter columns are normally added without renaming.
                    if (RefreshScenarioParamColumns(list, null))
                    {
                        // iScenarioID is the index of the table row being filled. iPrevScenarioID
                        // starts at 0 so the first info row starts a new row; info rows ordered by
                        // IDs 7, 7, 9, 7 would give three rows, two of them for scenario 7.
                        int iScenarioID = -1;
                        int iPrevScenarioID = 0;
                        DataRow currRow = null;
                        foreach (DataRow row in dtScenarioInfo.Rows)
                        {
                            // ScenarioID is unboxed as int, so that column must hold int values.
                            int iCurrScenarioID = (int)row["ScenarioID"];
                            if (iPrevScenarioID != iCurrScenarioID)
                            {
                                dtScenarios.Rows.Add(dtScenarios.NewRow());
                                iScenarioID++;
                                currRow = dtScenarios.Rows[iScenarioID];

                                if (currRow != null)
                                {
                                    currRow["ModifiedFlag"] = UnModified;
                                    currRow["ID"] = iCurrScenarioID;
                                    if (row["ModelName"] != null)
                                    {
                                        currRow["ModelName"] = row["ModelName"];
                                    }

                                    if (row["ScenarioName"] != null)
                                    {
                                        currRow["Scenario"] = row["ScenarioName"];
                                    }

                                    string paramName = string.Empty;

                                    if (row["Name"] != null)
                                    {
                                        paramName = row["Name"].ToString();
                                    }
                                    if (row["ParamValue"] != null && paramName != string.Empty && row["ParamValue"].ToString() != string.Empty)
                                    {
                                        // Each row of a scenario looks for a
                                        // model-qualified column. Its value goes to "Model.Param"
                                        // when that column exists, and to the plain name
                                        // otherwise.
                                        string strParamName = currRow["ModelName"].ToString() + "." + paramName;
                                        SlnParam prmModel = lstParamsColumnList.Find(delegate(SlnParam prm) { return (prm.Name.CompareTo(strParamName) == 0); });
                                        if (prmModel == null)
                                            currRow[paramName] = row["ParamValue"].ToString();
                                        else
                                            currRow[strParamName] = row["ParamValue"].ToString();
                                    }
                                    iPrevScenarioID = iCurrScenarioID;
                                }
                            }
                            else
                            {
                                if (currRow != null)
                                {
                                    string paramName = string.Empty;

                                    if (row["Name"] != null)
                                    {
                                        paramName = row["Name"].ToString();
                                        string strParamName = currRow["ModelName"].ToString() + "." + paramName;
                                        if (lstParamsColumnList.Find(delegate(SlnParam prm) { return (prm.Name.CompareTo(strParamName) == 0); }) != null)
                                            paramName = strParamName;

                                        if (row["ParamValue"] != null)
                                        {
                                            currRow[paramName] = row["ParamValue"].ToString();
                                        }
                                    }
                                }
                            }

                        }
                    }
                }

                dgvScenarios.DataSource = dtScenarios;
                // Passing null means no stored values are deleted; this call only marks unused
                // cells "NA" and read-only.
                UpdateUnUsedParameters(null);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }
        #endregion

        #region Helpers for execution

        /// <summary>
        /// Sends each non-empty parameter value of an existing scenario to AddScenarioParam under
        /// its stored ID. Returns 0, or -1 after showing an error.
        /// </summary>
        private int AddScenarioParams(ScenarioParams scenarioParams)
        {
            try
            {
                if (scenarioParams != null)
                {
                    foreach (SlnParam parameter in scenarioParams.lstParms)
                    {
                        if (parameter.ModelValue != null && parameter.ModelValue != string.Empty)
                        {
                            objBLScenarioParam.AddScenarioParam(scenarioParams.scenarioID, parameter.ID, parameter.ModelValue);
                        }
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); return -1; }
            return 0;
        }

        /// <summary>
        /// Inserts the scenario when it has a name and, when a positive ID comes back, inserts each
        /// non-empty parameter value under that new ID. Returns the new ID, or -1 when the name is
        /// empty, the insert returns no positive ID, or an error is shown.
        /// </summary>
        private int AddScenario(ScenarioParams scenarioParams)
        {
            int iScenarioId = -1;
            try
            {
                if (scenarioParams != null)
                {
                    if (scenarioParams.scenarioName != string.Empty)
                    {
                        iScenarioId = objBLScenario.AddScenario(scenarioParams.scenarioID, scenarioParams.modelID, scenarioParams.scenarioName);
                    }
                    if (iScenarioId > 0)
                    {
                        foreach (SlnParam parameter in scenarioParams.lstParms)
                        {
                            if (parameter.ModelValue != null && parameter.ModelValue != string.Empty)
                            {
                                objBLScenarioParam.AddScenarioParam(iScenarioId, parameter.ID, parameter.ModelValue);
                            }
                        }
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); return -1; }
            return iScenarioId;
        }

        /// <summary>
        /// Updates the scenario's model and name when the name is set, then sends each non-empty
        /// parameter value through UpdateScenarioParam under the stored ID, even when the name is
        /// empty. Returns the business layer's result or -1.
        /// </summary>
        private int UpdateScenario(ScenarioParams scenarioParams)
        {
            int iScenarioId = -1;
            try
            {
                if (scenarioParams != null)
                {
                    if (scenarioParams.scenarioName != string.Empty)
                    {
                        iScenarioId = objBLScenario.UpdateScenario(scenarioParams.scenarioID, scenarioParams.modelID, scenarioParams.scenarioName);
                    }
                    foreach (SlnParam parameter in scenarioParams.lstParms)
                    {
                        if (parameter.ModelValue != null && parameter.ModelValue != string.Empty)
                        {
                            objBLScenarioParam.UpdateScenarioParam(scenarioParams.scenarioID, parameter.ID, parameter.ModelValue);
                        }
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); return -1; }
            return iScenarioId;
        }

        private int DeleteScenarios()
        {
            try
            {
                foreach (int iID in lstDeletedScenarious)
                {
                }
                lstDeletedScenarious.Clear();
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); return -1; }
            return -1;
        }

        #endregion

        /// <summary>
        /// Builds both the SlnScenario (returned through objScenario) and the ScenarioParams for
        /// one table row. The model ID is found by name in dtModels, ID and DisplayID are parsed
        /// from their string cells, and parameters are gathered from grid columns after index 4
        /// whose name matches a ParamsColumnList entry and whose value in this row is not empty or
        /// "NA". Returns null after showing an error.
        /// </summary>
        private ScenarioParams GetScenarioInfoForCurrentRow(DataRow curRow, out SlnScenario objScenario)
        {
            objScenario = null;
            ScenarioParams scenarioParams = new ScenarioParams();
            try
            {
                if (curRow != null)
                {
                    objScenario = new SlnScenario();

                    if (curRow["ModelName"] != null)
                    {
                        scenarioParams.modelName = curRow["ModelName"].ToString();
                        DataColumn[] keys = new DataColumn[1];
                        keys[0] = dtModels.Columns["ModelName"];
                        // Find needs ModelName as the key; a model name not in dtModels leaves the
                        // model ID at 0.
                        dtModels.PrimaryKey = keys;
                        DataRow modelInfo = dtModels.Rows.Find(scenarioParams.modelName);
                        if (modelInfo != null)
                        {
                            int modelId = 0;
                            int.TryParse(modelInfo["ModelID"].ToString(), out modelId);
                            if (modelId > 0)
                            {
                                objScenario.ModelID = modelId;
                            }
                        }
                    }
                    if (curRow["Scenario"] != null)
                    {
                        objScenario.ScenarioName = curRow["Scenario"].ToString();
                    }
                    if (curRow["ID"] != null)
                    {
                        int iScenarioID = 0;
                        int.TryParse(curRow["ID"].ToString(), out iScenarioID);
                        objScenario.ScenarioID = iScenarioID;
                    }
                    if (curRow["DisplayID"] != null)
                    {
                        int iID = 0;
                        int.TryParse(curRow["DisplayID"].ToString(), out iID);
                        objScenario.ID = iID;
                    }
                }
                scenarioParams.scenarioID = objScenario.ScenarioID;
                scenarioParams.scenarioName = objScenario.ScenarioName;
                scenarioParams.modelID = objScenario.ModelID;

                scenarioParams.lstParms.Clear();
                // Parameter columns are read in grid column order; a column with no matching list
                // entry is ignored.
                foreach (DataGridViewColumn col in dgvScenarios.Columns)
                {
                    if (col.Index > 4)
                    {
                        string strParamName = col.Name.ToString();
                        SlnParam curParam = lstParamsColumnList.Find(delegate(SlnParam info) { return (info.Name.Trim().CompareTo(strParamName.Trim()) == 0); });
                        if (curParam != null)
                        {
                            SlnParam param = new SlnParam();
                            // The assignment makes param the shared list entry itself, so
                            // ModelValue below is written into ParamsColumnList, each later row
                            // overwrites it, and the returned list holds those same shared
                            // objects; Save consumes each snapshot before building the next.
                            param = curParam;
                            param.ModelValue = curRow[param.Name].ToString();
                            if (param.ModelValue != NA && param.ModelValue != string.Empty)
                            {
                                scenarioParams.lstParms.Add(param);
                            }
                        }
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); return null; }
            return scenarioParams;
        }

        /// <summary>
        /// Returns false when any row other than iRowIndex has the same name, compared without
        /// regard to case. Example: editing row 2 to "Base" while row 0 holds "BASE" returns false.
        /// An empty cell reads as an empty string, so a blank candidate matches another row's blank
        /// name.
        /// </summary>
        private bool ValidateScenariosNames(int iRowIndex, string strScenarioName)
        {
            int iCount = 0;
            try
            {
                for (int iRow = iCount; iRow < dtScenarios.Rows.Count; iRow++)
                {
                    if (iRowIndex == iRow)
                        continue;
                    DataRow row = dtScenarios.Rows[iRow];
                    {
                        if (row != null)
                        {
                            if (row["Scenario"] != null || row["Scenario"].ToString() != string.Empty)
                            {
                                if (string.Compare(row["Scenario"].ToString(), strScenarioName, true) == 0)
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); return false; }
            return true;
        }

        /// <summary>
        /// Every row needs a model name and a scenario name that is not blank after trimming; an
        /// empty table passes.
        /// </summary>
        private bool ValidateScenarios()
        {
            try
            {
                foreach (DataRow row in dtScenarios.Rows)
                {
                    if (row["ModelName"] == null || row["ModelName"].ToString() == string.Empty)
                        return false;
                    if (row["Scenario"] == null || row["Scenario"].ToString() == string.Empty || row["Scenario"].ToString().Trim() == string.Empty)
                        return false;
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); return false; }
            return true;
        }

        /// <summary>
        /// Keeps only the SlnScenario half of each row snapshot. Returns null after showing an
        /// error.
        /// </summary>
        private List<SlnScenario> GetScenarioList()
        {
            try
            {
                List<SlnScenario> lstScenarios = new List<SlnScenario>();

                foreach (DataRow row in dtScenarios.Rows)
                {
                    SlnScenario objScenario;
                    if (row["ModifiedFlag"] != null)
                    {
                        GetScenarioInfoForCurrentRow(row, out objScenario);
                        if (objScenario != null)
                        {
                            lstScenarios.Add(objScenario);
                        }
                    }
                }
                return lstScenarios;
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); return null; }
        }

        /// <summary>
        /// Returns false when any row has no parameter value other than empty or "NA"; rows whose
        /// snapshot could not be built are skipped, and an empty table passes.
        /// </summary>
        private bool ValidateParams()
        {
            try
            {
                foreach (DataRow row in dtScenarios.Rows)
                {
                    SlnScenario objScenario;
                    if (row["ModifiedFlag"] != null)
                    {
                        ScenarioParams scenarioParams = GetScenarioInfoForCurrentRow(row, out objScenario);
                        if (scenarioParams != null)
                        {
                            if (scenarioParams.lstParms == null || scenarioParams.lstParms.Count <= 0)
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); return false; }
            return true;
        }

        /// <summary>
        /// Dispatches on the data type name as written, so only "int", "datetime" and "decimal" are
        /// validated; "varchar", any other type name, and a null param all return true.
        /// </summary>
        private bool ValidateParamterDataType(SlnParam param)
        {
            try
            {
                if (param != null)
                {
                    if (param.DataType.CompareTo("varchar") == 0)
                    {
                    }
                    else if (param.DataType.CompareTo("int") == 0)
                    {
                        return InputValidation.IsValidInteger(param.ModelValue);
                    }
                    else if (param.DataType.CompareTo("datetime") == 0)
                    {
                        return InputValidation.IsValidDateTime(param.ModelValue);
                    }
                    else if (param.DataType.CompareTo("decimal") == 0)
                    {
                        return InputValidation.IsValidDecimal(param.ModelValue);
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error); return false; }
            return true;
        }
        #region Grid View Event Handlers
        /// <summary>
        /// Also runs for columns the grid creates on its own from new table columns, which keeps
        /// every column unsortable and grid row indexes equal to table row indexes.
        /// </summary>
        private void dgvScenarios_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
        {
            //Sorting is disabled for all columns as new columns added may not retain this property.
            if (e.Column.SortMode != DataGridViewColumnSortMode.NotSortable)
            {
                e.Column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        /// <summary>
        /// Gives a newly shown row's model cell dtModels as its list and stamps the next DisplayID.
        /// Only the row at e.RowIndex is handled, not the remaining rows counted by e.RowCount.
        /// </summary>
        private void dgvScenarios_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                DataGridViewRow newRow = dgvScenarios.Rows[e.RowIndex];
                DataGridViewComboBoxCell cbCell = newRow.Cells[3] as DataGridViewComboBoxCell;
                if (cbCell != null)
                {
                    cbCell.DisplayMember = "ModelName";
                    cbCell.ValueMember = "ModelName";
                    // Each combo cell shows and stores the model name, matching the ModelName
                    // column the cell is bound to.
                    cbCell.DataSource = dtModels;
                }
                if (newRow != null)
                {
                    if (newRow.Cells[1] != null)
                    {
                        // Writing the grid cell stores the number in the bound row's DisplayID
                        // column and advances the counter used for the next row.
                        newRow.Cells[1].Value = iRowNumber;
                        iRowNumber++;
                    }
                }
            }
        }

        private void dgvScenarios_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
        }

        #endregion
    }
}

/*
 * Lets the user move scenarios of one project between a "defined" grid and a "scheduled" grid,
 * then build and run the scheduled ones as package files. Load fills the defined list from the
 * business layer and keeps the project's models in a table. The two arrow buttons copy checked
 * rows from one list to the other, and the select-all buttons toggle every row's Selected flag.
 * Build and Execute walk the scheduled list, derive one package path per model from its "Package
 * Path" setting, and rebuild a package when it is missing or its model changed after the last
 * build. Execute then runs each scheduled scenario that has parameters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Insight.BusinessLayer;
using Insight.PresentationLayer.Common;
using Insight.BusinessEntities;
using Insight.PresentationLayer.Properties;
using Insight.SSISEngine;
namespace Insight.PresentationLayer
{
    public partial class frmExecuteScenario : Form
    {
        #region Properties

        public int SolutionID { get; set; }
        public int ProjectID { get; set; }
        public string Project { get; set; }
        public string Solution { get; set; }
        public bool IsDirty { get; set; }
        public bool Cancelled { get; set; }
        /// <summary>
        /// Caller-supplied scenarios whose names are matched at load to copy their ID onto the
        /// freshly loaded defined scenarios.
        /// </summary>
        public List<SlnScenario> ScenarioList
        {
            get { return lstScenarioList; }
            set { lstScenarioList = value; }
        }

        #endregion

        #region Local Variables

        List<SlnScenario> lstScenarioList = new List<SlnScenario>();

        BLScenario objBLScenario = new BLScenario(GlobalVariables.InsightConnString);
        BLModels objBLModel = new BLModels(GlobalVariables.InsightConnString);
        BLScenarioParams objBLScenarioParams = new BLScenarioParams(GlobalVariables.InsightConnString);
        BLModels objBLModels = new BLModels(GlobalVariables.InsightConnString);
        BLProjects objBLProjects = new BLProjects(GlobalVariables.InsightConnString);

        /// <summary>
        /// Data source of dgvDefined; created at load only when ProjectID is positive, and edited
        /// in place by the arrow and select-all buttons.
        /// </summary>
        List<SlnScenario> lstDefinedScenario;
        /// <summary>
        /// Data source of dgvScheduled; starts empty at load and is the only list Build and Execute
        /// read.
        /// </summary>
        List<SlnScenario> lstScheduledScenario;

        /// <summary>
        /// Model rows of the project, read by GetModelName through the ModelID and ModelName
        /// columns; stays an empty table if the query returns no tables.
        /// </summary>
        DataTable dtModels = new DataTable();
        int iRowNumber = 1;

        /// <summary>
        /// Remembers the last select-all direction for the defined grid; reset each click from the
        /// grid's current check values.
        /// </summary>
        bool bDefinedSelected;
        bool bScheduledSelected;

        bool bIsLoading;

        #endregion

        public frmExecuteScenario()
        {
            InitializeComponent();
        }

        #region Methods

        /// <summary>
        /// Linear scan comparing IDs as strings; returns an empty string when no row matches, which
        /// still yields a package name ending in "_".
        /// </summary>
        private string GetModelName(int ID)
        {
            foreach (DataRow dr in dtModels.Rows)
            {
                if (dr["ModelID"].ToString() == ID.ToString())
                {
                    return dr["ModelName"].ToString();
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the TwoPartValue of the "Package Path" setting; if several settings have that
        /// name the last one wins, and an empty string comes back when none exists.
        /// </summary>
        private string GetApplicationPath(int iModelID)
        {
            string strAppPath = string.Empty;
            List<TreeGridBaseData> settings;
            try
            {
                settings = null;

                settings = objBLModels.GetSettings(iModelID, ProjectID, SolutionID);

                // The foreach casts each TreeGridBaseData to SlnSetting, so an element of another
                // type throws here and falls into the catch, which shows the message and returns
                // the path found so far.
                foreach (SlnSetting setting in settings)
                {
                    if (setting.Name == "Package Path")
                    {
                        strAppPath = setting.TwoPartValue;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return strAppPath;
            }
            return strAppPath;
        }

        /// <summary>
        /// Result is the check value of the last row whose colSelect cell is not null, because each
        /// such row overwrites bRetVal; with no such rows it returns false.
        /// </summary>
        private bool IsAllDefinedSelected()
        {
            bool bRetVal = false;

            foreach (DataGridViewRow dr in dgvDefined.Rows)
            {
                if (dr.Cells["colSelect"].Value != null)
                {
                    if ((bool)dr.Cells["colSelect"].Value)
                    {
                        bRetVal = true;
                    }
                    else
                    {
                        bRetVal = false;
                    }
                }
            }

            return bRetVal;
        }

        /// <summary>
        /// Mirror of IsAllDefinedSelected: the last non-null row decides, and with no such rows it
        /// returns true.
        /// </summary>
        private bool IsAllDefinedDeSelected()
        {
            bool bRetVal = true;

            foreach (DataGridViewRow dr in dgvDefined.Rows)
            {
                if (dr.Cells["colSelect"].Value != null)
                {
                    if ((bool)dr.Cells["colSelect"].Value)
                    {
                        bRetVal = false;
                    }
                    else
                    {
                        bRetVal = true;
                    }
                }
            }

            return bRetVal;
        }

        /// <summary>
        /// Same rule as IsAllDefinedSelected, applied to colSelect2 of the scheduled grid.
        /// </summary>
        private bool IsAllScheduledSelected()
        {
            bool bRetVal = false;

            foreach (DataGridViewRow dr in dgvScheduled.Rows)
            {
                if (dr.Cells["colSelect2"].Value != null)
                {
                    if ((bool)dr.Cells["colSelect2"].Value)
                    {
                        bRetVal = true;
                    }
                    else
                    {
                        bRetVal = false;
                    }
                }
            }

            return bRetVal;
        }

        /// <summary>
        /// Same rule as IsAllDefinedDeSelected, applied to colSelect2 of the scheduled grid.
        /// </summary>
        private bool IsAllScheduledDeSelected()
        {
            bool bRetVal = true;

            foreach (DataGridViewRow dr in dgvScheduled.Rows)
            {
                if (dr.Cells["colSelect2"].Value != null)
                {
                    if ((bool)dr.Cells["colSelect2"].Value)
                    {
                        bRetVal = false;
                    }
                    else
                    {
                        bRetVal = true;
                    }
                }
            }

            return bRetVal;
        }

        #endregion

        #region Events

        private void frmExecuteScenario_Load(object sender, EventArgs e)
        {
            try
            {
                // A new empty list, so each load starts with nothing scheduled.
                lstScheduledScenario =  new List<SlnScenario>();
                lstScheduledScenario.Clear();
                bIsLoading = true;
                lblProject.Text = Project;
                lblSolution.Text = Solution;


                colID2.ReadOnly = colID.ReadOnly = true;
                colScenarioName2.ReadOnly = colScenario.ReadOnly = true;

                // The check columns are made editable so a click writes straight through the
                // binding into each SlnScenario.Selected, which the arrow and select-all buttons
                // read.
                colSelect2.ReadOnly = colSelect.ReadOnly = false;

                // Turned off so only the three designer columns, bound by DataPropertyName, appear
                // instead of one column per SlnScenario property.
                dgvDefined.AutoGenerateColumns = false;
                dgvScheduled.AutoGenerateColumns = false;

                //Select the available models
                DataSet dsModels = objBLProjects.GetProjectModels(ProjectID);

                if (dsModels != null && dsModels.Tables.Count > 0)
                {
                    dtModels = dsModels.Tables[0];
                }

                // With no positive ProjectID the defined list is never created and the defined
                // grid stays empty.
                if (ProjectID > 0)
                {

                    lstDefinedScenario = new List<SlnScenario>();
                    lstDefinedScenario.Clear();

                    lstDefinedScenario = objBLScenario.GetScenarious(ProjectID);
                    if (ScenarioList != null)
                    {
                        foreach (SlnScenario scn in lstDefinedScenario)
                        {
                            // Names are matched exactly with CompareTo; for each loaded scenario
                            // the first caller entry with the same name supplies its ID, and
                            // unmatched scenarios keep the ID they loaded with.
                            SlnScenario objScn = ScenarioList.Find(scen => scen.ScenarioName.CompareTo(scn.ScenarioName) == 0);
                            if (objScn != null)
                            {
                                scn.ID = objScn.ID;
                            }
                        }
                    }
                    // Clearing the source first makes the grid drop its old rows before binding
                    // the new list.
                    dgvDefined.DataSource = null;
                    dgvDefined.DataSource = lstDefinedScenario;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Runs whether or not loading threw, since it sits after the catch.
            bIsLoading = false;

            // Nothing is scheduled yet, so both actions stay off until a move leaves at least one
            // scheduled row.
            btnExecute.Enabled = btnBuild.Enabled = false;

        }

        private void btnSelectDefined_Click(object sender, EventArgs e)
        {
            //1. All defined selected then set bDefinedSelected = true;
            //2. All defined deselected then make it bDefinedSelected = false;

            try
            {
                // Both checks read the same last non-null row, so exactly one fires: if that row
                // is checked everything is cleared, otherwise everything is checked; with no rows
                // holding a value, all rows get checked.
                if (IsAllDefinedSelected())
                {
                    bDefinedSelected = true;
                }
                if (IsAllDefinedDeSelected())
                {
                    bDefinedSelected = false;
                }

                if (bDefinedSelected)
                {
                    foreach (SlnScenario scn in lstDefinedScenario)
                    {
                        scn.Selected = false;
                    }
                    bDefinedSelected = false;
                }
                else
                {
                    foreach (SlnScenario scn in lstDefinedScenario)
                    {
                        scn.Selected = true;
                    }
                    bDefinedSelected = true;
                }

                // Reassigning the same List does not make the grid re-read it, so Refresh is what
                // repaints the changed check boxes.
                dgvDefined.DataSource = lstDefinedScenario;
                dgvDefined.Refresh();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same toggle as the defined grid, applied to the scheduled list and colSelect2.
        /// </summary>
        private void btnSelectScheduled_Click(object sender, EventArgs e)
        {
            try
            {
                if (IsAllScheduledSelected())
                {
                    bScheduledSelected = true;
                }
                if (IsAllScheduledDeSelected())
                {
                    bScheduledSelected = false;
                }

                if (bScheduledSelected)
                {
                    foreach (SlnScenario scn in lstScheduledScenario)
                    {
                        scn.Selected = false;
                    }
                    bScheduledSelected = false;
                }
                else
                {
                    foreach (SlnScenario scn in lstScheduledScenario)
                    {
                        scn.Selected = true;
                    }
                    bScheduledSelected = true;
                }

                dgvScheduled.DataSource = lstScheduledScenario;
                dgvScheduled.Refresh();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds one package per model used by the scheduled scenarios and reports a status line
        /// for each scenario it handled; Execute is disabled while this runs and re-enabled in
        /// finally.
        /// </summary>
        private void btnBuild_Click(object sender, EventArgs e)
        {
            try
            {
                BuildScenario objBuildScenario = new BuildScenario();
                btnExecute.Enabled = false;
                bool bBuildStatus = false;
                string sBuildMessage = string.Empty;
                // Models already handled in this click; a model listed here is not asked about
                // again, so scenarios sharing a model get at most one rebuild prompt.
                List<int> ModelIDs = new List<int>();

                foreach (SlnScenario scenario in lstScheduledScenario)
                {
                    List<SlnParam> lstParams = objBLScenarioParams.GetParametersForScenario(scenario.ScenarioID);

                    string sModelName = GetModelName(scenario.ModelID);

                    string sPath = GetApplicationPath(scenario.ModelID);

                    //For checking the data inside the model
                    ScnScenarioInfo ScenarioInfo = objBLScenario.GetScenarioInfo(scenario.ModelID);

                    SlnModel Model = objBLModel.GetSelectedModel(scenario.ModelID);
                    DialogResult dlg = DialogResult.None;

                    // A rebuild is offered only when a previous build end date exists and is
                    // earlier than the model's modified date; Cancel leaves the whole handler,
                    // dropping status lines gathered so far, though finally still resets the
                    // cursor and Execute.
                    if (!(ModelIDs.Contains(scenario.ModelID)))
                    {
                        if (ScenarioInfo != null)
                        {
                            if (ScenarioInfo.BuildEndDate != null)
                            {
                                if (ScenarioInfo.BuildEndDate < Model.ModifiedDate)
                                {
                                    dlg = MessageBox.Show("Model Data is Changed, Do you want to rebuild the Model?", Resources.InsightMessageCaption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk);
                                    if (dlg == DialogResult.Cancel)
                                    {
                                        return;
                                    }
                                }
                            }
                        }
                    }

                    // Package name is Solution_Project_ModelName; for Solution "S", Project "P"
                    // and model "M" the file is PackagePath\S_P_M.dtsx.
                    string sPName = Solution + "_" + Project + "_" + sModelName;
                    string sRetVal = string.Empty;
                    // Answering No skips this scenario without a status line and without adding
                    // its model, so a later scenario of the same model asks again.
                    if (dlg == DialogResult.None || dlg == DialogResult.Yes)
                    {
                        ModelIDs.Add(scenario.ModelID);

                        // A missing file forces a build even without a prompt; otherwise only Yes
                        // rebuilds. Example: two scenarios of a changed model, Yes on the first
                        // rebuilds it, and the second, with no prompt and the file now present,
                        // reports "Completion".
                        if (!System.IO.File.Exists(sPath + "\\" + sPName + ".dtsx") || dlg == DialogResult.Yes)
                        {
                            this.Cursor = Cursors.WaitCursor;

                            objBLScenario.BuildScenario(scenario.ModelID);

                            sRetVal = objBuildScenario.CreatePackage(scenario.ModelID, Solution + "_" + Project + "_" + sModelName, sPath + "\\" + Solution + "_" + Project + "_" + sModelName + ".dtsx", false, GlobalVariables.InsightConnString, false, 0);
                            bBuildStatus = true;
                            this.Cursor = Cursors.Default;
                        }
                        else
                        {
                            sRetVal = "Completion";
                        }
                        sBuildMessage = sBuildMessage + @"Scenario : " + scenario.ScenarioName + "\t Status : " + sRetVal + "\n";
                    }
                }

                // bBuildStatus is set only when some package was actually created, so the
                // per-scenario report appears only then.
                if (bBuildStatus)
                {
                    MessageBox.Show("Build Status : \n\n" + sBuildMessage, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBox.Show("Build already completed successfully.", Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
                btnExecute.Enabled = true;
            }


        }

        /// <summary>
        /// Two passes over the scheduled list: first make sure each model's package exists and is
        /// current, then run each scenario through its package; Build is disabled during the run
        /// and re-enabled in finally.
        /// </summary>
        private void btnExecute_Click(object sender, EventArgs e)
        {
            try
            {
                btnBuild.Enabled = false;
                BLScenario blScenario = new BLScenario(GlobalVariables.InsightConnString);
                BuildScenario objBuildScenario = new BuildScenario();
                bool bBuildStatus = false;
                string sBuildMessage = string.Empty;
                List<int> ModelIDs = new List<int>();

                foreach (SlnScenario scenario in lstScheduledScenario)
                {
                    string sModelName = GetModelName(scenario.ModelID);
                    string sPath = GetApplicationPath(scenario.ModelID);
                    string sPName = Solution + "_" + Project + "_" + sModelName;

                    // A missing package is built here with no prompt, no status line and no entry
                    // in ModelIDs.
                    if (!System.IO.File.Exists(sPath + "\\" + sPName + ".dtsx"))
                    {
                        blScenario.BuildScenario(scenario.ModelID);
                        objBuildScenario.CreatePackage(scenario.ModelID, sPName, sPath + "\\" + sPName + ".dtsx", false, GlobalVariables.InsightConnString, false, 0);
                    }
                    else
                    {
                        ScnScenarioInfo ScenarioInfo = blScenario.GetScenarioInfo(scenario.ModelID);
                        SlnModel Model = objBLModel.GetSelectedModel(scenario.ModelID);
                        DialogResult dlg = DialogResult.None;

                        // For an existing file the same staleness rule as Build applies, asked
                        // once per model; Cancel ends the handler before any scenario runs.
                        if (ScenarioInfo != null && !ModelIDs.Contains(scenario.ModelID))
                        {
                            if (ScenarioInfo.BuildEndDate != null)
                            {
                                if (ScenarioInfo.BuildEndDate < Model.ModifiedDate)
                                {
                                    dlg = MessageBox.Show("Model Data is Changed, Do you want to rebuild the Model?", Resources.InsightMessageCaption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk);
                                    if (dlg == DialogResult.Cancel)
                                    {
                                        return;
                                    }
                                }
                            }
                        }

                        if (dlg == DialogResult.None || dlg == DialogResult.Yes)
                        {
                            ModelIDs.Add(scenario.ModelID);

                            // In this branch the file already exists, so only a Yes answer causes
                            // a rebuild and a status line.
                            if (!System.IO.File.Exists(sPath + "\\" + sPName + ".dtsx") || dlg == DialogResult.Yes)
                            {
                                blScenario.BuildScenario(scenario.ModelID);
                                string sRetVal = objBuildScenario.CreatePackage(scenario.ModelID, Solution + "_" + Project + "_" + sModelName, sPath + "\\" + Solution + "_" + Project + "_" + sModelName + ".dtsx", false, GlobalVariables.InsightConnString, false, 0);
                                bBuildStatus = true;
                                sBuildMessage = sBuildMessage + @"Scenario : " + scenario.ScenarioName + " \tStatus : " + sRetVal + "\n";
                            }
                        }
                    }
                }
                if (bBuildStatus)
                {
                    MessageBox.Show("Build Status : \n\n" + sBuildMessage, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                // The wait cursor covers only the execution pass, not the build pass above.
                this.Cursor = Cursors.WaitCursor;
                //Executing the scenarios.
                string sStatus = string.Empty;

                foreach (SlnScenario scenario in lstScheduledScenario)
                {
                    List<SlnParam> lstParams = objBLScenarioParams.GetParametersForScenario(scenario.ScenarioID);

                    string sModelName = GetModelName(scenario.ModelID);

                    string sPath = GetApplicationPath(scenario.ModelID);

                    string sScenarioPackage = sPath + "\\" + Solution + "_" + Project + "_" + sModelName + ".dtsx";

                    string sPName = Solution + "_" + Project + "_" + sModelName;

                    string sStepStatus = string.Empty;


                    // Scenarios without parameters are skipped and get no line in the execution
                    // report; the package path is passed as both of the first two arguments.
                    if (lstParams.Count > 0)
                    {
                        sStepStatus = objBuildScenario.ExecuteScenario(sScenarioPackage, sScenarioPackage, lstParams);

                        sStatus = sStatus + @"Scenario : " + scenario.ScenarioName + "\tStatus : " + sStepStatus + "\n";
                    }
                }
                this.Cursor = Cursors.Default;
                MessageBox.Show("Execution Status : \n\n" + sStatus, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
                btnBuild.Enabled = true;
            }
        }

        /// <summary>
        /// Closes the form directly unless IsDirty is set, in which case the user must confirm with
        /// OK; Cancel keeps the form open.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                if (IsDirty)
                {
                    DialogResult dlgClose = MessageBox.Show(Resources.FormCloseConfirmation, Resources.InsightMessageCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (dlgClose == DialogResult.OK)
                    {
                        this.Close();
                    }
                    if (dlgClose == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                else
                {
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        /// <summary>
        /// Moves checked rows from the defined list to the end of the scheduled list, then enables
        /// Build and Execute only if something is scheduled.
        /// </summary>
        private void btnToScheduled_Click(object sender, EventArgs e)
        {
            try
            {
                // Unbinding before the list changes lets the reassignment below make the grid
                // re-read the list, since a plain List raises no change events.
                dgvScheduled.DataSource = null;

                for (int i = 0; i < lstDefinedScenario.Count; i++)
                {
                    // The scheduled entry is a new object with the same five values, so it arrives
                    // still checked and later edits on one side do not touch the other.
                    SlnScenario scn = new SlnScenario();
                    if (lstDefinedScenario[i] != null)
                    {
                        scn.Selected = lstDefinedScenario[i].Selected;
                        scn.ModelID = lstDefinedScenario[i].ModelID;
                        scn.ScenarioID = lstDefinedScenario[i].ScenarioID;
                        scn.ScenarioName = lstDefinedScenario[i].ScenarioName;
                        scn.ID = lstDefinedScenario[i].ID;

                        if (scn != null)
                        {
                            if (scn.Selected)
                            {
                                lstScheduledScenario.Add(scn);
                                // ScenarioID 0 marks the original for removal by RemoveAll below,
                                // so any defined entry whose ScenarioID is already 0 is dropped in
                                // the same pass.
                                lstDefinedScenario[i].ScenarioID = 0;
                            }
                        }
                    }
                }

                dgvScheduled.DataSource = lstScheduledScenario;
                dgvScheduled.Refresh();

                dgvDefined.DataSource = null;

                lstDefinedScenario.RemoveAll(scn => scn.ScenarioID == 0);

                dgvDefined.DataSource = lstDefinedScenario;

                dgvDefined.Refresh();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Placed after the catch so the button state is updated even when the move threw.
            if (lstScheduledScenario.Count > 0)
            {
                btnExecute.Enabled = btnBuild.Enabled = true;
                return;
            }
            btnExecute.Enabled = btnBuild.Enabled = false;
        }

        /// <summary>
        /// Reverse of btnToScheduled: checked scheduled rows are copied back to the end of the
        /// defined list, and ScenarioID 0 again marks the originals for removal.
        /// </summary>
        private void btnToDefined_Click(object sender, EventArgs e)
        {
            try
            {
                dgvDefined.DataSource = null;
                for (int i = 0; i < lstScheduledScenario.Count; i++)
                {
                    if (lstScheduledScenario[i] != null)
                    {
                        SlnScenario scn = new SlnScenario();
                        scn.Selected = lstScheduledScenario[i].Selected;
                        scn.ModelID = lstScheduledScenario[i].ModelID;
                        scn.ScenarioID = lstScheduledScenario[i].ScenarioID;
                        scn.ScenarioName = lstScheduledScenario[i].ScenarioName;
                        scn.ID = lstScheduledScenario[i].ID;

                        if (scn.Selected)
                        {
                            lstDefinedScenario.Add(scn);
                            lstScheduledScenario[i].ScenarioID = 0;
                        }
                    }
                }

                dgvDefined.DataSource = lstDefinedScenario;
                dgvDefined.Refresh();
                dgvScheduled.DataSource = null;
                lstScheduledScenario.RemoveAll(scn => scn.ScenarioID == 0);

                dgvScheduled.DataSource = lstScheduledScenario;

                dgvScheduled.Refresh();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.InsightMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Emptying the scheduled list turns Build and Execute off again.
            if (lstScheduledScenario.Count > 0)
            {
                btnExecute.Enabled = btnBuild.Enabled = true;
                return;
            }
            btnExecute.Enabled = btnBuild.Enabled = false;
        }

        /// <summary>
        /// An empty DataError handler stops the grid from showing its default error dialog for bad
        /// cell values.
        /// </summary>
        private void dgvDefined_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {

        }

        private void dgvScheduled_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {

        }

        private void dgvDefined_RowValidated(object sender, DataGridViewCellEventArgs e)
        {
        }
    }
}
